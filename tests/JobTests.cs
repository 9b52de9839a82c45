/*
 * Runs the scripts on the stub engine and checks timings and end states. Each test starts from a
 * reset engine, loads a level, and then advances time, either in whole seconds with Program.Play
 * or one frame at a time with Engine.PlayFrame. It then reads positions, scales, sprite names and
 * material textures off the objects that Find or a view's fields reach.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time, each on a fresh engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// xUnit builds a new JobTests for every test, so this runs before each one. Reset also forgets
    /// the registered scenes, which is why Register has to follow it.
    /// </summary>
    public JobTests()
    {
        Engine.Reset();
        Scenes.Register();
    }

    /// <summary>
    /// Returns the component of the first scene object that has one. First throws
    /// InvalidOperationException when no object has it.
    /// </summary>
    static T Find<T>() where T : Component
    {
        return Engine.sceneObjects.Select(obj => obj.GetComponent<T>()).First(component => component != null);
    }

    static float Y(GameObject obj)
    {
        return obj.transform.localPosition.y;
    }

    [Fact]
    public void MenuSlidesInAndScalesUp()
    {
        Application.LoadLevel("MainMenu");
        MainMenuView view = Find<MainMenuView>();
        // One second at 60 frames a second, since Play rounds seconds * 60 to a number of frames.
        Program.Play(1f);
        // The title is mid-slide: it has left its start at 400 but has not yet reached its end at
        // -35.
        Assert.InRange(Y(view.Title), -34f, 399f);
        Program.Play(2.1f);
        // These are exact float comparisons, so they hold only if each tween ends exactly on its
        // target, as the iTween stub does.
        Assert.Equal(-35f, Y(view.Title));
        Assert.Equal(-223.46f, Y(view.Play));
        Assert.Equal(-223.46f, Y(view.MoreGames));
        Assert.Equal(-223.46f, Y(view.Help));
        // MoveTo changes only y, so the button keeps the x that Scenes gave it.
        Assert.Equal(-250f, view.Play.transform.localPosition.x);
        Assert.InRange(view.Bee.transform.localScale.x, .01f, .99f);
        Program.Play(2f);
        Assert.Equal(new Vector3(1f, 1f, 1f), view.Bee.transform.localScale);
        Program.Play(1f);
        foreach (GameObject flower in new[] { view.Flower1, view.Flower2, view.Flower3, view.Flower4, view.Flower5, view.Flower6 })
            Assert.Equal(new Vector3(1f, 1f, 1f), flower.transform.localScale);
    }

    [Fact]
    public void BeeLoopStepsEvery006SecondsAndWraps()
    {
        Application.LoadLevel("MainMenu");
        MainMenuView view = Find<MainMenuView>();
        UISprite bee = view.Bee.GetComponent<UISprite>();
        // After 0.05 s the bee still shows frame 0. Each 0.06 s frame after that moves it on one
        // frame, and n % 10 wraps the count, so n = 10 expects BeeAnims[0] and n = 11 expects
        // BeeAnims[1].
        Engine.PlayFrame(.05f);
        Assert.Equal(view.BeeAnims[0].name, bee.spriteName);
        for (int n = 1; n <= 11; n++)
        {
            Engine.PlayFrame(.06f);
            Assert.Equal(view.BeeAnims[n % 10].name, bee.spriteName);
        }
    }

    [Fact]
    public void FlowersAnimateAndFlower1IdlesFrom3To6Seconds()
    {
        Application.LoadLevel("MainMenu");
        MainMenuView view = Find<MainMenuView>();
        string idle = view.F1_Anims[0].name;
        // One step in: the second frame of either set.
        Program.Play(.15f);
        foreach (GameObject flower in new[] { view.Flower1, view.Flower2, view.Flower3, view.Flower4, view.Flower5, view.Flower6 })
            Assert.Contains(flower.GetComponent<UISprite>().spriteName, new[] { view.F1_Anims[1].name, view.F1_Anims_2[1].name });

        UISprite flower1 = view.Flower1.GetComponent<UISprite>();
        // Time.time is now about 3.1 s. Flower1 must show its idle frame on every frame until 5.95
        // s, and after a further 0.15 s its 20 next frames must show more than one sprite.
        Program.Play(2.95f);
        while (Time.time < 5.95f)
        {
            Engine.PlayFrame(1f / 60f);
            Assert.Equal(idle, flower1.spriteName);
        }
        Program.Play(.15f);
        HashSet<string> woken = new HashSet<string>();
        for (int frame = 0; frame < 20; frame++)
        {
            Engine.PlayFrame(1f / 60f);
            woken.Add(flower1.spriteName);
        }
        Assert.True(woken.Count > 1);
    }

    [Fact]
    public void ButtonsLoadTheirScenesAndOpenTheStore()
    {
        Application.LoadLevel("MainMenu");
        Scenes.buttons["Help"]();
        Assert.Equal("Help", Application.loadedLevelName);
        Scenes.buttons["Back"]();
        Assert.Equal("MainMenu", Application.loadedLevelName);
        // Console output is captured so that the address printed by OpenURL can be checked. The
        // real writer is put back before the assert.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Scenes.buttons["MoreGames"]();
        Console.SetOut(console);
        Assert.Contains("https://play.google.com/store/apps/developer?id=Sample+Studio", output.ToString());
        // Finding a Swater proves that the game scene was built and not just named.
        Scenes.buttons["Play"]();
        Assert.Equal("GameLevelC#", Application.loadedLevelName);
        Assert.NotNull(Find<Swater>());
    }

    [Fact]
    public void BeeAnimationCyclesTheFirstSixFrames()
    {
        Application.LoadLevel("GameLevelC#");
        BeeAnimation bee = Find<BeeAnimation>();
        for (int n = 1; n <= 7; n++)
        {
            Engine.PlayFrame(.1f);
            // Each 0.1 s frame moves one texture on, and n % 6 wraps the count: n = 6 expects
            // BAnim[0] and n = 7 expects BAnim[1]. The first read of material gives the renderer
            // its own copy, which keeps the shared texture.
            Assert.Same(bee.BAnim[n % 6], bee.renderer.material.mainTexture);
        }
    }

    [Fact]
    public void SwaterPicksTheFrameSetByMaterialOrName()
    {
        Application.LoadLevel("GameLevelC#");
        // Added after the level loaded, yet the first PlayFrame still starts it, since Start goes
        // to every behaviour that has not started.
        GameObject rock = new GameObject("Rock");
        Texture2D rockTexture = new Texture2D { name = "rock" };
        rock.AddComponent<Renderer>().sharedMaterial = new Material { name = "Rock", mainTexture = rockTexture };
        rock.AddComponent<Swater>().B_timespan = .1f;
        // The expected frame set for each name. Sunflower is left out because it may use either of
        // two sets.
        Dictionary<string, Func<Swater, Texture2D[]>> sets = new Dictionary<string, Func<Swater, Texture2D[]>>
        {
            { "Coinblue", swater => swater.Melon_Anim },
            { "Coin", swater => swater.Grapes_Anim },
            { "Coinyellow", swater => swater.Strawberry_Anim },
            { "Sun", swater => swater.Sun_Anim },
            { "Submarine", swater => swater.BAnim }
        };
        Swater[] animators = Engine.sceneObjects.Select(obj => obj.GetComponent<Swater>()).Where(swater => swater != null).ToArray();
        Swater sunflower = animators.Single(swater => swater.name == "Sunflower");
        HashSet<Texture2D> sunflowerShown = new HashSet<Texture2D>();
        for (int n = 1; n <= 7; n++)
        {
            Engine.PlayFrame(.1f);
            foreach (Swater swater in animators.Where(swater => sets.ContainsKey(swater.name)))
            {
                Texture2D[] frames = sets[swater.name](swater);
                // For example, Submarine's two frames give BAnim[1] at n = 1 and BAnim[0] at n =
                // 2.
                Assert.Same(frames[n % frames.Length], swater.renderer.material.mainTexture);
            }
            sunflowerShown.Add(sunflower.renderer.material.mainTexture);
        }
        // The sunflower stays within one of its sets and still changes frames.
        Assert.True(sunflowerShown.IsSubsetOf(sunflower.SunFlower_Anim1) || sunflowerShown.IsSubsetOf(sunflower.SunFlower_Anim2));
        Assert.True(sunflowerShown.Count > 1);
        // A name that matches no set leaves the object's own texture in place.
        Assert.Same(rockTexture, rock.GetComponent<Renderer>().material.mainTexture);
    }

    [Fact]
    public void CoinParticleRemovesItselfAfter03Seconds()
    {
        Application.LoadLevel("GameLevelC#");
        GameObject particle = Find<CoinParticle>().gameObject;
        // 0.28 s rounds to 17 frames, so the particle is still there at about 0.283 s. The next
        // 0.07 s is 4 frames, which brings the time to 0.35 s.
        Program.Play(.28f);
        Assert.Contains(particle, Engine.sceneObjects);
        Program.Play(.07f);
        Assert.DoesNotContain(particle, Engine.sceneObjects);
    }

    [Fact]
    public void CameraFollows12UnitsLeftOfTheTarget()
    {
        Application.LoadLevel("GameLevelC#");
        Follow follow = Find<Follow>();
        Engine.PlayFrame(1f / 60f);
        // The camera takes the target's x minus 12 and the target's y, and keeps its own z of -10.
        // The second case shows that the target's z of 3 is not followed.
        Assert.Equal(new Vector3(18f, 5f, -10f), follow.transform.position);
        follow.target.position = new Vector3(50f, -8f, 3f);
        Engine.PlayFrame(1f / 60f);
        Assert.Equal(new Vector3(38f, -8f, -10f), follow.transform.position);
    }
}
