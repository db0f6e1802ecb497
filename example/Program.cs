// The start: plays the host. Loads the menu scene, then runs a frame after each command read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Invector;
using Invector.vCharacterController;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        Run(Console.In);
    }

    /// <summary>
    /// LoadScene only marks a scene as pending and Frame builds it, hence the frame before any
    /// command. Each line then runs one command and the frames it asks for.
    /// </summary>
    public static void Run(TextReader input)
    {
        // Static, so a flag left set by an earlier run would end this loop at once.
        Application.quitting = false;
        SceneManager.scenes = new List<Action> { Scenes.Menu, Scenes.Level };
        SceneManager.LoadScene(0);
        Engine.Frame();
        string line;
        while (!Application.quitting && (line = input.ReadLine()) != null && line.Trim() != "quit")
        {
            // A blank line gives no words and fails as an unknown command.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var frames = 1;
            try
            {
                frames = Command(words);
            }
            catch (Exception)
            {
                // Any failure, such as no matching control or a bad number, prints this and still
                // lets one frame pass, as frames stays 1.
                Console.WriteLine("cannot " + line);
            }
            for (var i = 0; i < frames; i++)
            {
                Engine.Frame();
            }
        }
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// With no Text at or below it, a control is known by its object's name, as the buttons from
    /// Scenes.Button are.
    /// </summary>
    static string Label(Component c) => c.GetComponentInChildren<Text>()?.text ?? c.name;

    /// <summary>
    /// The nearest CanvasGroup at or above the control decides; with none, the control is never
    /// usable.
    /// </summary>
    static bool Usable(Component c) => c.GetComponentInParent<CanvasGroup>() is CanvasGroup g && g.blocksRaycasts && g.alpha > 0;

    /// <summary>
    /// No match throws, which Run reports as cannot; non-buttons pass the interactable test because
    /// the cast gives null.
    /// </summary>
    static T Find<T>(string label) where T : Component => FindObjectsOfType<T>().First(c => Usable(c) && Label(c) == label && (c as Button)?.interactable != false);

    static int Command(string[] words)
    {
        // For "slide Music 1", rest is "Music 1" and head is "Music"; hit splits the same way into
        // object name and damage.
        var rest = string.Join(" ", words.Skip(1));
        var head = string.Join(" ", words.Skip(1).SkipLast(1));
        switch (words.FirstOrDefault())
        {
            case "tap":
                Find<Button>(rest).onClick.Invoke();
                break;
            case "slide":
                Find<Slider>(head).value = Number(words.Last());
                break;
            case "touch":
                Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2 { x = Number(words[1]), y = Number(words[2]) } } };
                break;
            case "hold":
            case "release":
                var magic = Find<Button>(rest).GetComponent<UseMagicButton>();
                (words[0] == "hold" ? (Action)magic.EnableMagic : magic.DisableMagic)();
                break;
            case "walk":
                // The controller divides the input by its length, so walk 3 4 moves as walk 0.6
                // 0.8, and walk 0 0 stops.
                FindObjectsOfType<vThirdPersonController>()[0].input = new Vector3(Number(words[1]), 0, Number(words[2]));
                break;
            case "hit":
                GameObject.Find(head).GetComponent<vCharacter>().TakeDamage(new vDamage(int.Parse(words.Last())));
                break;
            case "wait":
                // At 60 frames a second: wait 2.5 runs 150 frames, and a negative time runs none.
                return (int)Math.Round(Number(words[1]) * 60);
            case "look":
                Look();
                break;
            default:
                throw new ArgumentException();
        }
        return 1;
    }

    static void Look()
    {
        Console.WriteLine("scene " + Scenes.current);
        foreach (var g in FindObjectsOfType<CanvasGroup>().Where(g => g.alpha > 0))
        {
            // A control belongs to the nearest group above it; locked buttons print as (locked)
            // instead of their label.
            var buttons = FindObjectsOfType<Button>().Where(b => b.GetComponentInParent<CanvasGroup>() == g).Select(b => b.interactable ? Label(b) : "(locked)");
            var sliders = FindObjectsOfType<Slider>().Where(s => s.GetComponentInParent<CanvasGroup>() == g).Select(s => s.name + "=" + s.value.ToString(CultureInfo.InvariantCulture));
            Console.WriteLine("menu " + g.name + ": " + string.Join(" ", buttons.Concat(sliders)));
        }
        // Skin appears only when a Renderer at or below the character holds a main texture.
        var level = FindObjectsOfType<vCharacter>().Select(c => c.name + " " + c.transform.position + " health " + c.currentHealth + (c.GetComponentInChildren<Renderer>()?.material.mainTexture is Texture t ? " skin " + t.name : ""))
            .Concat(FindObjectsOfType<PotionItem>().Select(p => p.name + " " + p.transform.position + " turned " + Math.Round(p.transform.eulerAngles.y)))
            .Concat(FindObjectsOfType<HUDFPS>().Select(f => "fps " + f.GetComponent<Text>().text))
            .Concat(FindObjectsOfType<DirectionArrow>().Select(a => "arrow " + Math.Round(a.transform.eulerAngles.z)))
            .Concat(FindObjectsOfType<LockOnButton>().Select(l => "lock " + l.lockIcon.color))
            .Append("prefs " + string.Join(" ", PlayerPrefs.prefs.OrderBy(p => p.Key).Select(p => p.Key + "=" + p.Value)));
        Console.WriteLine(string.Join("\n", level));
    }
}
