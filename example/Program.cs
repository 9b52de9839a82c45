// The start: does the engine's part for the scripts. It registers the scenes and loads MainMenu,
// then takes its steps from the command line: a number plays that many seconds at 60 frames a
// second and prints each object of the scene; a word clicks the button of that name.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        Application.LoadLevel("MainMenu");
        foreach (string step in args)
        {
            float seconds;
            Action click;
            if (float.TryParse(step, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
            {
                Play(seconds);
                Print();
            }
            else if (Scenes.buttons.TryGetValue(step, out click))
            {
                Console.WriteLine("Click " + step);
                click();
            }
            else
            {
                Console.WriteLine("No button " + step + " in " + Application.loadedLevelName);
            }
        }
    }

    // Plays that many seconds at 60 frames a second.
    public static void Play(float seconds)
    {
        for (int frame = 0; frame < Math.Round(seconds * 60f); frame++)
            Engine.PlayFrame(1f / 60f);
    }

    // One line an object: name, local position, local scale and what it shows.
    static void Print()
    {
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} at {1:F2} s", Application.loadedLevelName, Time.time));
        foreach (GameObject obj in Engine.sceneObjects)
        {
            UISprite sprite = obj.GetComponent<UISprite>();
            Renderer renderer = obj.GetComponent<Renderer>();
            string shows = sprite != null ? sprite.spriteName : renderer != null ? renderer.sharedMaterial.mainTexture.name : "-";
            Console.WriteLine("  {0,-12} {1,-26} {2,-20} {3}", obj.name, obj.transform.localPosition, obj.transform.localScale, shows);
        }
    }
}
