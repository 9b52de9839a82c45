/*
 * Swaps the main texture of this object's material on a timer, choosing which frame set to cycle
 * by the material's name or, for some objects, by the GameObject's name. One timer and one frame
 * index b are shared by all branches. The sunflower's set is picked once at start.
 */
using UnityEngine;

public class Swater : MonoBehaviour {

    public Texture2D[] BAnim;
    /// <summary>
    /// Set per object in the inspector; at 0 a frame advances on every Update.
    /// </summary>
    public float B_timespan;
    float BTime;

    int b;

    public Texture2D[] Melon_Anim,Grapes_Anim,Strawberry_Anim;

    public Texture2D[] Sun_Anim;
    public Texture2D[] SunFlower_Anim1,SunFlower_Anim2;

    int FlowerIndex;

	// Use this for initialization
	void Start () {
        // 0 or 1, choosing between the two sunflower sets for this object's whole life.
        FlowerIndex = Random.Range(0, 2);
	}
	
	// Update is called once per frame
	void Update () {

        BTime = BTime + Time.deltaTime;
        if (BTime >= B_timespan)
        {
            BTime = 0;

            // Reading renderer.material gives a per-object copy whose name carries the "
            // (Instance)" suffix, hence the comparisons.
            if(transform.renderer.material.name == "Coinblue (Instance)")
            {
                // Wrapping by Length lets each set have any frame count.
                b = (b + 1) % Melon_Anim.Length;               
                transform.renderer.material.mainTexture = Melon_Anim[b];
            }

            else if (transform.renderer.material.name == "Coin (Instance)")
            {
                b = (b + 1) % Grapes_Anim.Length;
                transform.renderer.material.mainTexture = Grapes_Anim[b];
            }

            else if (transform.renderer.material.name == "Coinyellow (Instance)")
            {
                b = (b + 1) % Strawberry_Anim.Length;
                transform.renderer.material.mainTexture = Strawberry_Anim[b];
            }

            else if (transform.renderer.material.name == "Sunflower (Instance)")
            {
                if (FlowerIndex == 0)
                {
                    b = (b + 1) % SunFlower_Anim1.Length;
                    transform.renderer.material.mainTexture = SunFlower_Anim1[b];
                }
                else
                {
                    b = (b + 1) % SunFlower_Anim2.Length;
                    transform.renderer.material.mainTexture = SunFlower_Anim2[b];
                }
            }
            else if(transform.renderer.material.name == "Sun (Instance)")
            {
                b = (b + 1) % Sun_Anim.Length;                
                transform.renderer.material.mainTexture = Sun_Anim[b];
            }


            // Checked apart from the material checks above; if both match, b advances twice in one
            // step.
            if (transform.name.Contains("Submarine") || transform.name.Contains("Torpedo") || transform.name.Contains("Mine"))
            {
                b = (b + 1) % BAnim.Length;
                transform.renderer.material.mainTexture = BAnim[b];
            }
        }
	}
}
