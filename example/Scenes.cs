// Builds the game's three scenes in code, as the engine would load them from the scene files, and
// registers them with the build settings; the art is blank placeholder textures.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Application.LoadLevel calls each builder below after removing the previous scene's objects. Each
/// builder first empties buttons, so the table holds only the buttons of the scene built last.
/// </summary>
public static class Scenes
{
    // What each button of the current scene calls when it is clicked, as NGUI's button would.
    public static readonly Dictionary<string, Action> buttons = new Dictionary<string, Action>();

    public static void Register()
    {
        // Application.LoadLevel is called with these same names. Registering a name again replaces
        // its builder.
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("Help", Help);
        Engine.AddScene("GameLevelC#", GameLevel);
    }

    static void MainMenu()
    {
        buttons.Clear();
        // The view's fields are all set here, before any frame runs. The engine sends Start only
        // on the next Engine.PlayFrame, so the fields are filled by the time Start can read them.
        MainMenuView view = new GameObject("MainMenu").AddComponent<MainMenuView>();
        view.BeeAnims = Frames("bee", 10);
        view.F1_Anims = Frames("flower_a", 13);
        view.F1_Anims_2 = Frames("flower_b", 8);
        // Bee and flowers start at scale 0; title and buttons start above where they slide to.
        view.Bee = Sprite("Bee", 0f, 120f, 0f, view.BeeAnims[0].name);
        view.Title = Sprite("Title", 0f, 400f, 1f, "title");
        // All six flowers start on the first frame of F1_Anims, whichever set each of them later
        // cycles.
        view.Flower1 = Sprite("Flower1", -500f, -120f, 0f, view.F1_Anims[0].name);
        view.Flower2 = Sprite("Flower2", -300f, -120f, 0f, view.F1_Anims[0].name);
        view.Flower3 = Sprite("Flower3", -100f, -120f, 0f, view.F1_Anims[0].name);
        view.Flower4 = Sprite("Flower4", 100f, -120f, 0f, view.F1_Anims[0].name);
        view.Flower5 = Sprite("Flower5", 300f, -120f, 0f, view.F1_Anims[0].name);
        view.Flower6 = Sprite("Flower6", 500f, -120f, 0f, view.F1_Anims[0].name);
        view.Play = Sprite("Play", -250f, 300f, 1f, "play");
        view.MoreGames = Sprite("MoreGames", 0f, 300f, 1f, "more_games");
        view.Help = Sprite("Help", 250f, 300f, 1f, "help");
        // The keys are the words Program matches from the command line. Each value is bound to
        // this view instance.
        buttons["Play"] = view.PlayGame;
        buttons["MoreGames"] = view.MoreGamesClicked;
        buttons["Help"] = view.GoToHelp;
    }

    static void Help()
    {
        buttons.Clear();
        HelpView view = new GameObject("Help").AddComponent<HelpView>();
        // The Back sprite is only shown. Its click goes through the buttons entry to the HelpView.
        Sprite("Back", 0f, -250f, 1f, "back");
        buttons["Back"] = view.BackFromhelp;
    }

    static void GameLevel()
    {
        buttons.Clear();
        // Every object gets every frame set and the same B_timespan. The tests show Swater
        // choosing a set by the object's name, so Coinblue cycles Melon_Anim. Rendered names the
        // material after the object and the texture in lower case, so this object's texture is
        // coinblue.
        foreach (string material in new[] { "Coin", "Coinblue", "Coinyellow", "Sun", "Sunflower", "Submarine" })
        {
            Swater swater = Rendered(material).AddComponent<Swater>();
            swater.B_timespan = .1f;
            swater.BAnim = Frames("submarine", 2);
            swater.Melon_Anim = Frames("melon", 5);
            swater.Grapes_Anim = Frames("grapes", 3);
            swater.Strawberry_Anim = Frames("strawberry", 4);
            swater.Sun_Anim = Frames("sun", 6);
            swater.SunFlower_Anim1 = Frames("sunflower_a", 4);
            swater.SunFlower_Anim2 = Frames("sunflower_b", 4);
        }
        Rendered("Bee").AddComponent<BeeAnimation>().BAnim = Frames("bee", 6);
        Rendered("CoinParticle").AddComponent<CoinParticle>();
        // The tests expect the camera, which starts at z -10, to stand at (18, 5, -10) after one
        // frame with the player at (30, 5, 0).
        GameObject player = Rendered("Player");
        player.transform.position = new Vector3(30f, 5f, 0f);
        GameObject camera = new GameObject("Camera");
        camera.transform.position = new Vector3(0f, 0f, -10f);
        camera.AddComponent<Follow>().target = player.transform;
    }

    static GameObject Sprite(string name, float x, float y, float scale, string spriteName)
    {
        GameObject obj = new GameObject(name);
        obj.transform.localPosition = new Vector3(x, y, 0f);
        // A scale of 0 on all three axes makes the sprite start collapsed until something scales
        // it up.
        obj.transform.localScale = new Vector3(scale, scale, scale);
        obj.AddComponent<UISprite>().spriteName = spriteName;
        return obj;
    }

    // An object with a renderer whose material has the object's name.
    static GameObject Rendered(string name)
    {
        GameObject obj = new GameObject(name);
        obj.AddComponent<Renderer>().sharedMaterial = new Material { name = name, mainTexture = new Texture2D { name = name.ToLowerInvariant() } };
        return obj;
    }

    /// <summary>
    /// Frame names run from name_0 to name_(count-1). Every call makes new textures, so each Swater
    /// holds arrays of its own, which the tests compare by reference.
    /// </summary>
    static Texture2D[] Frames(string name, int count)
    {
        Texture2D[] frames = new Texture2D[count];
        for (int i = 0; i < count; i++)
            frames[i] = new Texture2D { name = name + "_" + i };
        return frames;
    }
}
