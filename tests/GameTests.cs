/*
 * Tests the game end to end by feeding Program.Run a queue of text commands through Script and
 * asserting on the console log it writes: sound, scene, menu, prefs, object and HUD lines. Play
 * swaps Console.Out for a fresh StringWriter each call, so each returned string holds only that
 * run's output, while scene objects found afterwards still reflect the last run. Action entries
 * mixed into the queue run between commands to assert live object state. Saved prefs are wiped
 * before each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DungeonArchitect;
using EasyMobile;
using Invector.vCharacterController;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Steps from the main menu into a playable level, with waits so menu transitions and the scene
    /// load finish before the caller's own steps run.
    /// </summary>
    static readonly string[] ToLevel = { "tap Play", "wait 0.3", "tap 1", "wait 0.3", "touch -2 0", "wait 0.5" };

    /// <summary>
    /// Serves queued string steps as lines; Action steps are run in place and never reach the
    /// caller.
    /// </summary>
    class Script : TextReader
    {
        public Queue<object> steps;

        public override string ReadLine()
        {
            // Leading Actions run before the next line is handed out, so a check sees the state
            // left by every earlier command.
            for (; steps.Count > 0 && steps.Peek() is Action check; steps.Dequeue())
            {
                check();
            }
            // Null is the TextReader end-of-input value once the queue is empty; any item that is
            // neither a string nor an Action fails this cast.
            return steps.Count > 0 ? (string)steps.Dequeue() : null;
        }
    }

    /// <summary>
    /// xUnit creates a new instance for each test, so every test starts with empty saved
    /// preferences.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// String arrays are flattened into separate steps, so Play(ToLevel, "look") queues seven
    /// steps. Console.Out is not restored after the run.
    /// </summary>
    static string Play(params object[] steps)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Program.Run(new Script { steps = new Queue<object>(steps.SelectMany(s => s as string[] ?? new[] { s })) });
        return output.ToString();
    }

    /// <summary>
    /// Wraps a predicate as a queue step that fails the test if it is false when reached.
    /// </summary>
    static Action Check(Func<bool> check) => () => Assert.True(check());

    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    static vThirdPersonController Player => Get<vThirdPersonController>("Player");

    [Fact]
    public void MainMenuOpensLevelsAndExits()
    {
        Assert.Contains("sound Click play\nscene 0\nmenu LevelsMenu: Back 1 (locked)", Play("tap Play", "wait 0.3", "look"));
        Assert.EndsWith("sound Click play\n", Play("tap Exit", "look"));
    }

    [Fact]
    public void OptionsAreSavedAppliedAndShownAgain()
    {
        var o = Play("tap Options", "wait 0.3", "slide Sound 0", "slide Music 0", "slide Zoom 0", "tap Back", "wait 0.3", "look");
        Assert.EndsWith("sound Music pause\nscene 0\nmenu MainMenu: Play Options Exit\nprefs music=0 premium_levels=1 sound=0 zoom=0\n", o);
        Assert.EndsWith("Music=0 Sound=0 Zoom=0\nprefs music=0 premium_levels=1 sound=0 zoom=0\nsound Music play\n", Play("tap Options", "wait 0.3", "look", "slide Music 1"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void PurchasesUnlockOnlyWhenPaid(bool paid)
    {
        // Set before Play and reset right after, since the flag is static and would leak into
        // later tests.
        InAppPurchasing.paid = paid;
        var o = Play("tap Options", "wait 0.3", "tap Remove Ads", "look", "tap Back", "wait 0.3", "tap Play", "wait 0.3",
            (Action)(() => UnityEngine.Object.FindObjectsOfType<LevelsMenu>()[0].PurchaseLevels()), "look", "tap 1", "wait 0.3", "tap Buy Female", "look");
        InAppPurchasing.paid = false;
        Assert.Equal(paid ? 0 : 9, Regex.Matches(o, "purchase of product .* has failed").Count);
        Assert.Equal(paid, o.Contains("menu OptionsMenu: Back") && !o.Contains("(locked)") && o.Contains("char_purchased=1 level=0 music=1 no_ads=1"));
    }

    [Fact]
    public void LevelListOpensLevelsAndGoesBack()
    {
        var o = Play("tap Play", "wait 0.3", "look", "tap 1", "wait 0.3", "look", "tap Back", "wait 0.3", "tap Back", "wait 0.3", "look");
        // Level 1 is open and the other 49 buttons are locked, so the list shows 50 levels.
        Assert.Contains("Back 1" + string.Concat(Enumerable.Repeat(" (locked)", 49)) + "\n", o);
        Assert.Contains("menu CharactersMenu: Buy Female Back\nprefs level=0", o);
        Assert.Contains("menu MainMenu: Play Options Exit\nprefs level=0", o);
    }

    [Fact]
    public void TouchingACharacterLoadsTheLevel()
    {
        var o = Play("tap Play", "wait 0.3", "tap 1", "wait 0.3", "touch 0 3", "wait 0.5", "look", "touch 2 0", "wait 0.5", "look");
        Assert.Contains("scene 0\nmenu CharactersMenu: Buy Female Back\nprefs level=0 ", o);
        // Only output after the level scene loads is searched, so the prefs line must show the
        // character chosen by "touch 2 0".
        Assert.Contains("prefs character=2 level=0 ", o.Substring(o.IndexOf("scene 1")));
    }

    [Fact]
    public void LevelBuildsTheDungeonFromARandomSeed()
    {
        Play(ToLevel);
        // The seed is kept from the first run to compare with a second, separate level load.
        var seed = Get<Dungeon>("Dungeon").Config.Seed;
        Assert.Equal(30, Get<Dungeon>("Dungeon").transform.children.Count);
        Play(ToLevel);
        // Two loads of the same level must produce different seeds.
        Assert.NotEqual(seed, Get<Dungeon>("Dungeon").Config.Seed);
    }

    [Fact]
    public void MagicDrainsManaWhileHeldAndRefillsAfter()
    {
        Func<bool> cast = () => Player.GetComponent<Animator>().GetBool("cast") && Get<ParticleSystem>("MagicParticles").isPlaying && Player.freeSpeed.walkSpeed == 0;
        // Holding Magic stops walking; releasing it must restore walkSpeed 2. The final hold runs
        // until mana is almost empty.
        var o = Play(ToLevel, "hold Magic", "wait 1", "look", Check(cast), "release Magic", "wait 1", "look", Check(() => !cast() && Player.freeSpeed.walkSpeed == 2),
            "hold Magic", "wait 2.4", "hold Magic", "look");
        Assert.Contains("Mana=69.5\n", o);
        Assert.Contains("Mana=69.61", o);
        Assert.Contains("sound Magic stop\nscene 1\nmenu HUD: Magic LockOn Mana=0.1", o);
    }

    [Fact]
    public void MagicKillsOnlyEnemiesAheadOnce()
    {
        var o = Play(ToLevel, "hold Magic", "wait 0.5", "look", "hit SmallEnemy 50", "wait 3.1", "look");
        Assert.Matches("Player .* health 100\nBigEnemy .* health 0", o);
        Assert.Single(Regex.Matches(o, "sound BigDeath"));
        Assert.Single(Regex.Matches(o, "sound SmallDeath"));
        Assert.DoesNotContain("Enemy", o.Substring(o.LastIndexOf("scene 1")));
    }

    [Fact]
    public void PotionsSpinAndRefillHealthAndMana()
    {
        var o = Play(ToLevel, "look", "hit Player 40", "walk -1 0", "wait 1.2", "look", "walk 0 0", "hold Magic", "wait 0.5", "release Magic", "walk 1 0", "wait 3", "look");
        // Each "look" in a level prints "scene 1", so splitting on it gives looks[1] to looks[3]
        // for the three looks in order, and looks[0] for the output before them.
        var looks = o.Split("scene 1\n");
        Assert.DoesNotContain(Regex.Match(looks[1], "ManaPotion.*").Value, looks[2]);
        Assert.Matches("health 100\n(?!HealthPotion)", looks[2]);
        Assert.Contains("Mana=100\n", looks[3]);
        Assert.DoesNotContain("ManaPotion", looks[3]);
    }

    [Fact]
    public void PlayerDeathEndsTheLevel()
    {
        // 100 minus the first 60 leaves the 40 the first look shows; the two later hits kill the
        // player, yet the death sound must play just once.
        var o = Play(ToLevel, "hit Player 60", "look", "hit Player 40", "hit Player 40", "wait 3.1", "look");
        Assert.Contains(" health 40\n", o);
        Assert.Single(Regex.Matches(o, "sound Death1 play"));
        Assert.Contains("scene 0\nmenu MainMenu", o);
    }

    [Fact]
    public void ExitOpensTheChestAndWins()
    {
        var o = Play(ToLevel, "walk 0 -1", "wait 4", "look", Check(() => Get<Animation>("Chest").IsPlaying("open")), "wait 3", "look");
        Assert.Contains("sound Win play\nscene 1\n", o);
        Assert.Contains("completed=1 level=0", o);
        Assert.Contains("scene 0\nmenu MainMenu", o);
    }

    [Fact]
    public void HudShowsArrowFpsAndLock()
    {
        var o = Play(ToLevel, "wait 0.5", "look", "tap LockOn", "look", "walk 1 0", "wait 1", "tap LockOn", "look");
        // Before the lock is used, the lock colour has green 1; after the first tap it reads green
        // 0; after walking and a second tap it is back to green 1.
        Assert.Contains("fps 60.00 FPS\narrow -270\nlock Color { r = 1, g = 1,", o);
        Assert.Contains("arrow -270\nlock Color { r = 1, g = 0,", o);
        Assert.Contains("arrow 76\nlock Color { r = 1, g = 1,", o);
    }

    [Fact]
    public void OptimizersFollowTheCameraAndSkinsAreChosen()
    {
        Func<string, bool> awake = name => GameObject.Find(name).transform.Find("SphereSensor").gameObject.active && Get<Animator>(name).enabled;
        Func<bool> torch = () => Get<ParticleSystem>("Torch").isPlaying;
        var o = Play(ToLevel, "look", Check(() => awake("BigEnemy") && !awake("SmallEnemy") && !torch()), "walk 1 0", "wait 3",
            Check(() => awake("SmallEnemy") && !torch()), "walk -1 0", "wait 6", Check(() => !awake("SmallEnemy") && torch()));
        Assert.Matches("BigEnemy .* skin (Green|Grey)\nSmallEnemy .* skin (Green|Grey)\n", o);
    }

    [Fact]
    public void SoundsObeyTheSettings()
    {
        // Sound is muted from the options menu before the level loads, so the menu click played
        // before muting is logged once and the magic and death effects are not, while music keeps
        // playing.
        var o = Play(new[] { "tap Options", "wait 0.3", "slide Sound 0", "tap Back", "wait 0.3" }, ToLevel, "hold Magic", "wait 1", "hit Player 100",
            Check(() => SoundController.Instance.music.isPlaying));
        Assert.Single(Regex.Matches(o, "sound Click"));
        Assert.DoesNotMatch("sound Magic|Death", o);
    }
}
