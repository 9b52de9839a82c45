/*
 * Animates the main menu and handles its buttons. Start tweens the title and three buttons down
 * into place, scales the bee and six flowers up to full size after random delays, and starts an
 * idle cycle for each flower. Update swaps sprite names on timers: the bee loops ten frames, and
 * each flower loops either 13 or 8 frames from one of two texture sets, or holds its first frame
 * while idle. MakeIdle and DontMakeIdle start each other in an endless loop per flower, toggling
 * the idle flags. The public methods load other scenes or open a web page.
 */
using UnityEngine;
using System.Collections;

public class MainMenuView : MonoBehaviour {

    public GameObject Bee;
    public GameObject Title;
    public GameObject Flower1,Flower2,Flower3,Flower4,Flower5,Flower6;
    public GameObject Play;
    public GameObject MoreGames;
    public GameObject Help;
    /// <summary>
    /// Only the texture names are used, as sprite names; Update reads entries 0 to 9, so this needs
    /// at least ten.
    /// </summary>
    public Texture2D[] BeeAnims;
    /// <summary>
    /// Shared by all six flowers: the 13-frame cycle reads entries 0 to 12, and idle shows entry 0.
    /// </summary>
    public Texture2D[] F1_Anims;
    /// <summary>
    /// Alternate eight-frame cycle, read at entries 0 to 7 by all six flowers.
    /// </summary>
    public Texture2D[] F1_Anims_2;

    /// <summary>
    /// Seconds per bee frame; ten frames make a loop of about 0.6 s.
    /// </summary>
    float B_timespan = .06f;
    float BTime;
    int b;

    /// <summary>
    /// Each flower has its own period, elapsed time, frame index and set choice, where 1 selects
    /// the 13-frame set and 0 the 8-frame set.
    /// </summary>
    float F1_timespan = .1f;
    float F1Time;
    int f1;
    int RandAnim_F1;

    float F2_timespan = .1f;
    float F2Time;
    int f2;
    int RandAnim_F2;

    float F3_timespan = .1f;
    float F3Time;
    int f3;
    int RandAnim_F3;

    float F4_timespan = .1f;
    float F4Time;
    int f4;
    int RandAnim_F4;

    float F5_timespan = .1f;
    float F5Time;
    int f5;
    int RandAnim_F5;

    float F6_timespan = .1f;
    float F6Time;
    int f6;
    int RandAnim_F6;

    /// <summary>
    /// True while a flower is held on its first frame; set by MakeIdle and cleared by DontMakeIdle.
    /// </summary>
    bool F1Idle,F2Idle,F3Idle,F4Idle,F5Idle,F6Idle;
    /// <summary>
    /// Seconds spent in each half of a flower's animate/idle cycle, fixed once in Start.
    /// </summary>
    int F1Idle_Rand, F2Idle_Rand, F3Idle_Rand, F4Idle_Rand, F5Idle_Rand, F6Idle_Rand;

	// Use this for initialization
	void Start () {

        TitleAnimation();
        // The bee scales to full size with no delay, over 5 s.
        StartCoroutine( ScaleUPAnimation( Bee, 0, 5f ) );
        PlayAnimation();
        MoreGamesAnimation();
        HelpAnimation();

        // The integer Random.Range excludes its upper bound, so each choice is 0 or 1 with even
        // odds.
        RandAnim_F1 = Random.Range(0, 2);
        RandAnim_F2 = Random.Range(0, 2);
        RandAnim_F3 = Random.Range(0, 2);
        RandAnim_F4 = Random.Range(0, 2);
        RandAnim_F5 = Random.Range(0, 2);
        RandAnim_F6 = Random.Range(0, 2);

        // Delays are whole seconds from 0 to 3, so the flowers grow in at staggered times.
        int delay = Random.Range(0, 4);
        StartCoroutine(ScaleUPAnimation(Flower1, delay, 3f));
        delay = Random.Range(0, 4);
        StartCoroutine(ScaleUPAnimation(Flower2, delay, 3f));
        delay = Random.Range(0, 4);
        StartCoroutine(ScaleUPAnimation(Flower3, delay, 3f));
        delay = Random.Range(0, 4);
        StartCoroutine(ScaleUPAnimation(Flower4, delay, 3f));
        delay = Random.Range(0, 4);
        StartCoroutine(ScaleUPAnimation(Flower5, delay, 3f));
        delay = Random.Range(0, 4);
        StartCoroutine(ScaleUPAnimation(Flower6, delay, 3f));


        // The upper bound is exclusive: Flower1 always gets 3, Flower2 gets 2 to 4, Flower6 gets 2
        // to 7 seconds.
        F1Idle_Rand = Random.Range(3, 4);
        F2Idle_Rand = Random.Range(2, 5);
        F3Idle_Rand = Random.Range(3, 6);
        F4Idle_Rand = Random.Range(2, 4);
        F5Idle_Rand = Random.Range(3, 5);
        F6Idle_Rand = Random.Range(2, 8);
        
        // The same delay is used for both halves, so Flower1 animates 3 s, idles 3 s, and repeats.
        StartCoroutine(MakeIdle(Flower1, F1Idle_Rand));
        StartCoroutine(MakeIdle(Flower2, F2Idle_Rand));
        StartCoroutine(MakeIdle(Flower3, F3Idle_Rand));
        StartCoroutine(MakeIdle(Flower4, F4Idle_Rand));
        StartCoroutine(MakeIdle(Flower5, F5Idle_Rand));
        StartCoroutine(MakeIdle(Flower6, F6Idle_Rand));
        

    }

    // Update is called once per frame
    void Update () {

        // Accumulates frame time and advances one frame once the period passes; resetting to 0
        // drops the overshoot, so slow frame rates stretch the loop.
        BTime = BTime + Time.deltaTime;
        if (BTime >= B_timespan)
        {
            BTime = 0;
            // Wraps after the tenth frame, e.g. b = 9 becomes 0.
            b = (b + 1) % 10;
            Bee.GetComponent<UISprite>().spriteName = BeeAnims[b].name;
            
        }

        // F1Time keeps growing while idle, so the first frame after idle ends advances at once.
        F1Time = F1Time + Time.deltaTime;
        if (F1Time >= F1_timespan && F1Idle == false)
        {
            F1Time = 0;
            if(RandAnim_F1 == 1)
            {
                f1 = (f1 + 1) % 13;
                Flower1.GetComponent<UISprite>().spriteName = F1_Anims[f1].name;
            }
            else
            {
                // The index carries over when the set changes; 12 from the 13-frame set becomes
                // (12 + 1) % 8 = 5, which stays in range.
                f1 = (f1 + 1) % 8;
                Flower1.GetComponent<UISprite>().spriteName = F1_Anims_2[f1].name;
            }
            
        }
        else if(F1Idle == true)
        {
            // Idle pins the sprite to the first 13-frame texture on every frame, whichever set was
            // playing.
            Flower1.GetComponent<UISprite>().spriteName = F1_Anims[0].name;
        }

        // Flowers 2 to 6 repeat Flower1's logic, each with its own timer, index, set and idle
        // flag.
        F2Time = F2Time + Time.deltaTime;
        if (F2Time >= F2_timespan && F2Idle == false)
        {
            F2Time = 0;
            if(RandAnim_F2 == 1)
            {
                f2 = (f2 + 1) % 13;
                Flower2.GetComponent<UISprite>().spriteName = F1_Anims[f2].name;
            }
            else
            {
                f2 = (f2 + 1) % 8;
                Flower2.GetComponent<UISprite>().spriteName = F1_Anims_2[f2].name;
            }                        
        }
        else if (F2Idle == true)
        {
            Flower2.GetComponent<UISprite>().spriteName = F1_Anims[0].name;
        }

        F3Time = F3Time + Time.deltaTime;
        if (F3Time >= F3_timespan && F3Idle == false)
        {
            F3Time = 0;
            if(RandAnim_F3 == 1){
                f3 = (f3 + 1) % 13;
                Flower3.GetComponent<UISprite>().spriteName = F1_Anims[f3].name;
            }
            else
            {
                f3 = (f3 + 1) % 8;
                Flower3.GetComponent<UISprite>().spriteName = F1_Anims_2[f3].name;
            }            
        }
        else if (F3Idle == true)
        {
            Flower3.GetComponent<UISprite>().spriteName = F1_Anims[0].name;
        }

        F4Time = F4Time + Time.deltaTime;
        if (F4Time >= F4_timespan && F4Idle == false)
        {
            F4Time = 0;
            if(RandAnim_F4 == 1)
            {
                f4 = (f4 + 1) % 13;
                Flower4.GetComponent<UISprite>().spriteName = F1_Anims[f4].name;
            }
            else
            {
                f4 = (f4 + 1) % 8;
                Flower4.GetComponent<UISprite>().spriteName = F1_Anims_2[f4].name;
            }             
        }
        else if (F4Idle == true)
        {
            Flower4.GetComponent<UISprite>().spriteName = F1_Anims[0].name;
        }

        F5Time = F5Time + Time.deltaTime;
        if (F5Time >= F5_timespan && F5Idle == false)
        {
            F5Time = 0;
            if(RandAnim_F5 == 1)
            {
                f5 = (f5 + 1) % 13;
                Flower5.GetComponent<UISprite>().spriteName = F1_Anims[f5].name;
            }
            else
            {
                f5 = (f5 + 1) % 8;
                Flower5.GetComponent<UISprite>().spriteName = F1_Anims_2[f5].name;
            }            
        }
        else if (F5Idle == true)
        {
            Flower5.GetComponent<UISprite>().spriteName = F1_Anims[0].name;
        }

        F6Time = F6Time + Time.deltaTime;
        if (F6Time >= F6_timespan && F6Idle == false)
        {
            F6Time = 0;
            if(RandAnim_F6 == 1)
            {
                f6 = (f6 + 1) % 13;
                Flower6.GetComponent<UISprite>().spriteName = F1_Anims[f6].name;
            }
            else
            {
                f6 = (f6 + 1) % 8;
                Flower6.GetComponent<UISprite>().spriteName = F1_Anims_2[f6].name;
            }             
        }
        else if (F6Idle == true)
        {
            Flower6.GetComponent<UISprite>().spriteName = F1_Anims[0].name;
        }

    }

    /// <summary>
    /// Waits delay seconds, then starts a tween of local scale to (1, 1, 1) with easeInOutQuint
    /// over time seconds; iTween runs it after this returns.
    /// </summary>
    IEnumerator ScaleUPAnimation(GameObject target,float delay,float time)
    {
        yield return new WaitForSeconds(delay);
        Vector3 scale = new Vector3(1f, 1f, 1f);
        iTween.ScaleTo(target, iTween.Hash("scale",scale, "islocal",true, "easetype",iTween.EaseType.easeInOutQuint, "time",time));        
    }

    void TitleAnimation()
    {
        // Drops the title to local y -35 with a bounce over 3 s; only y is given.
        iTween.MoveTo(Title, iTween.Hash("y",-35,"islocal",true, "easetype",iTween.EaseType.easeOutBounce, "time",3f));
    }
    void PlayAnimation()
    {
        // All three buttons share this target y and timing, so they land together.
        iTween.MoveTo(Play, iTween.Hash("y", -223.46f, "islocal", true, "easetype", iTween.EaseType.easeOutBounce, "time", 3f));
    }
    void MoreGamesAnimation()
    {
        iTween.MoveTo(MoreGames, iTween.Hash("y", -223.46f, "islocal", true, "easetype", iTween.EaseType.easeOutBounce, "time", 3f));
    }
    void HelpAnimation()
    {
        iTween.MoveTo(Help, iTween.Hash("y", -223.46f, "islocal", true, "easetype", iTween.EaseType.easeOutBounce, "time", 3f));
    }

    /// <summary>
    /// Matches the flower by a digit in its GameObject name rather than by reference, so each
    /// flower's name must contain its own number and no other flower's digit, or several flags
    /// change at once.
    /// </summary>
    IEnumerator MakeIdle(GameObject flower,int delay)
    {
        yield return new WaitForSeconds(delay);

        if (flower.name.Contains("1"))
        {
            // The wake-up is scheduled with the same delay that led here, so idle lasts as long as
            // the preceding animation.
            StartCoroutine(DontMakeIdle(Flower1, F1Idle_Rand));
            F1Idle = true;
        }
        if(flower.name.Contains("2"))
        {
            StartCoroutine(DontMakeIdle(Flower2, F2Idle_Rand));
            F2Idle = true;
        }
        if (flower.name.Contains("3")) 
        {
            StartCoroutine(DontMakeIdle(Flower3, F3Idle_Rand));
            F3Idle = true;
        }
        if (flower.name.Contains("4")) 
        {
            StartCoroutine(DontMakeIdle(Flower4, F4Idle_Rand));
            F4Idle = true;
        }
        if (flower.name.Contains("5")) 
        {
            StartCoroutine(DontMakeIdle(Flower5, F5Idle_Rand));
            F5Idle = true;
        }
        if (flower.name.Contains("6")) 
        {
            StartCoroutine(DontMakeIdle(Flower6, F6Idle_Rand));
            F6Idle = true;
        }
    }

    /// <summary>
    /// Waits out the idle period, clears the flag and restarts MakeIdle, closing the loop.
    /// </summary>
    IEnumerator DontMakeIdle(GameObject flower, int delay)
    {
        yield return new WaitForSeconds(delay);

        if (flower.name.Contains("1"))
        {
            F1Idle = false;
            StartCoroutine(MakeIdle(Flower1, F1Idle_Rand));
        }
        if (flower.name.Contains("2"))
        {
            F2Idle = false;
            StartCoroutine(MakeIdle(Flower2, F2Idle_Rand));
        }
        if (flower.name.Contains("3"))
        {
            F3Idle = false;
            StartCoroutine(MakeIdle(Flower3, F3Idle_Rand));
        }
        if (flower.name.Contains("4"))
        {
            F4Idle = false;
            StartCoroutine(MakeIdle(Flower4, F4Idle_Rand));
        }
        if (flower.name.Contains("5"))
        {
            F5Idle = false;
            StartCoroutine(MakeIdle(Flower5, F5Idle_Rand));
        }
        if (flower.name.Contains("6"))
        {
            F6Idle = false;
            StartCoroutine(MakeIdle(Flower6, F6Idle_Rand));
        }

        // Every flower's set is re-rolled whenever any one flower wakes, so a flower may switch
        // sets mid-animation.
        RandAnim_F1 = Random.Range(0, 2);
        RandAnim_F2 = Random.Range(0, 2);
        RandAnim_F3 = Random.Range(0, 2);
        RandAnim_F4 = Random.Range(0, 2);
        RandAnim_F5 = Random.Range(0, 2);
        RandAnim_F6 = Random.Range(0, 2);

    }

    public void PlayGame()
    {
        // Loads the gameplay scene by name; the name must match a scene in the build.
        Application.LoadLevel("GameLevelC#");
    }

    public void MoreGamesClicked()
    {
        // Opens the fixed web page in the external browser.
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }

    public void GoToHelp()
    {
        // Loads the Help scene, whose HelpView returns to MainMenu.
        Application.LoadLevel("Help");
    }



}
