// The host's editor part: the two scenes as saved, with the inspector's fields and events wired.
using System;
using DungeonArchitect;
using Invector.vCharacterController;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static PotionItem.PotionType;

/// <summary>
/// Builds each scene in code. Engine.Frame calls Menu or Level with its building flag set, so
/// AddComponent defers Awake until every field and listener below is wired. current records the
/// last scene built, for Look to print.
/// </summary>
static class Scenes
{
    internal static int current;

    /// <summary>
    /// With no parent, the local position is also the world position.
    /// </summary>
    static GameObject New(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Puts the component on a new child of the given component's object, named name.
    /// </summary>
    static T Add<T>(string name, Component parent) where T : Component, new()
    {
        return New(name, parent.transform).AddComponent<T>();
    }

    /// <summary>
    /// Both scenes build their own, since loading a scene destroys every object; each sound is a
    /// child AudioSource whose name appears in the printed sound lines.
    /// </summary>
    static void Sounds()
    {
        var sounds = New("SoundController").AddComponent<SoundController>();
        AudioSource Sound(string name) => Add<AudioSource>(name, sounds);
        sounds.clickSound = Sound("Click");
        sounds.winSound = Sound("Win");
        sounds.magicSound = Sound("Magic");
        sounds.music = Sound("Music");
        sounds.characterDeathSounds = new[] { Sound("Death1"), Sound("Death2") };
        sounds.largeMonsterDeathSounds = new[] { Sound("BigDeath") };
        sounds.smallMonsterDeathSounds = new[] { Sound("SmallDeath") };
    }

    /// <summary>
    /// A hidden menu has alpha 0 and blocks no raycasts, so Program neither lists it nor finds its
    /// controls.
    /// </summary>
    static T Menu<T>(string name, bool shown) where T : BaseMenu, new()
    {
        var menu = New(name);
        var group = menu.AddComponent<CanvasGroup>();
        group.alpha = shown ? 1 : 0;
        group.blocksRaycasts = shown;
        return menu.AddComponent<T>();
    }

    /// <summary>
    /// The label becomes the object's name and no Text is added, so Program finds the button by
    /// that name.
    /// </summary>
    static GameObject Button(Component menu, string label, UnityAction click)
    {
        var button = Add<Button>(label, menu);
        button.onClick.AddListener(click);
        return button.gameObject;
    }

    /// <summary>
    /// Through ToggleSlider, the slider's value turns into set(true) above 0.5 and set(false)
    /// otherwise.
    /// </summary>
    static ToggleSlider Toggle(Component menu, string label, Action<bool> set)
    {
        var toggle = Add<Slider>(label, menu).gameObject.AddComponent<ToggleSlider>();
        toggle.onTurnOn.AddListener(() => set(true));
        toggle.onTurnOff.AddListener(() => set(false));
        return toggle;
    }

    internal static void Menu()
    {
        current = 0;
        New("Main Camera", null, 0, 0, -10, "MainCamera").AddComponent<Camera>();
        Sounds();
        // Only the main menu starts shown.
        var main = Menu<MainMenu>("MainMenu", true);
        var options = Menu<OptionsMenu>("OptionsMenu", false);
        var levels = Menu<LevelsMenu>("LevelsMenu", false);
        var characters = Menu<CharactersMenu>("CharactersMenu", false);
        var loading = Menu<LoadingMenu>("LoadingMenu", false);
        main.optionsMenu = options;
        main.levelsMenu = levels;
        Button(main, "Play", main.PlayButtonEvent);
        Button(main, "Options", main.OptionsButtonEvent);
        Button(main, "Exit", main.ExitButtonEvent);
        options.mainMenu = main;
        options.musicSlider = Toggle(options, "Music", options.SetMusicEnabled);
        options.soundSlider = Toggle(options, "Sound", options.SetSoundEnabled);
        options.zoomSlider = Toggle(options, "Zoom", options.SetZoomEnabled);
        options.purchaseNoAdsButton = Button(options, "Remove Ads", options.PurchaseRemoveAds);
        options.restorePurchasesButton = Button(options, "Restore", options.RestorePurchases);
        Button(options, "Back", options.BackButtonEvent);
        levels.mainMenu = main;
        levels.charactersMenu = characters;
        // The level buttons are made from this object: marked as a prefab it is inactive to every
        // search and to Look, while its Instantiate copies are live.
        levels.contentRoot = New("Content", levels.transform).transform;
        levels.buttonPrefab = New("LevelButton");
        levels.buttonPrefab.prefab = true;
        levels.buttonPrefab.AddComponent<Button>();
        var level = levels.buttonPrefab.AddComponent<LevelButton>();
        level.levelText = Add<Text>("Text", level);
        level.lockIcon = Add<Image>("Lock", level);
        levels.purchaseButton = Button(levels, "Unlock Levels", levels.PurchaseLevels);
        Button(levels, "Back", levels.BackButtonEvent);
        characters.levelsMenu = levels;
        characters.loadingMenu = loading;
        // Kept inactive, so the two Player-tagged models at x -2 and 2 and their colliders are
        // skipped by searches, triggers and raycasts until it is activated.
        characters.charactersRoot = New("Characters");
        characters.charactersRoot.SetActive(false);
        New("1", characters.charactersRoot.transform, -2, 0, 0, "Player").AddComponent<Collider>();
        New("2", characters.charactersRoot.transform, 2, 0, 0, "Player").AddComponent<Collider>();
        Button(characters, "Buy Female", characters.PurchaseCharacter);
        Button(characters, "Back", characters.BackButtonEvent);
    }

    /// <summary>
    /// Drop templates pass prefab as true and stay out of the scene, while floor potions are live.
    /// A trigger collider of radius 0.5 meets the player's 0.5 once their centres are under 1
    /// apart.
    /// </summary>
    static GameObject Potion(string name, float x, PotionItem.PotionType type, bool prefab)
    {
        var potion = New(name, null, x);
        potion.prefab = prefab;
        potion.AddComponent<PotionItem>().type = type;
        potion.AddComponent<Collider>().isTrigger = true;
        return potion;
    }

    /// <summary>
    /// Awake runs after this, so currentHealth starts at the maxHealth set here: 100 for a big
    /// enemy, 50 for a small one, so "hit BigEnemy 100" kills it at once and onDead runs its
    /// OnCharacterDeath actions.
    /// </summary>
    static void Enemy(string name, float x, float z, bool big, GameObject[] drops)
    {
        var enemy = New(name, null, x, 0, z, "Enemy");
        var character = enemy.AddComponent<vCharacter>();
        character.maxHealth = big ? 100 : 50;
        enemy.AddComponent<Animator>();
        enemy.AddComponent<Collider>().radius = 1;
        var death = enemy.AddComponent<OnCharacterDeath>();
        death.bonusPrefabs = drops;
        death.isBig = big;
        character.onDead.AddListener(death.Actions);
        New("SphereSensor", enemy.transform);
        // The renderer sits on a Mesh child, and NPCOptimizer is pointed back at the enemy root.
        var mesh = New("Mesh", enemy.transform);
        mesh.AddComponent<Renderer>();
        mesh.AddComponent<NPCOptimizer>().rootObject = enemy;
        mesh.AddComponent<RandomSkin>().skins = new[] { new Texture { name = "Green" }, new Texture { name = "Grey" } };
    }

    internal static void Level()
    {
        current = 1;
        var player = New("Player", null, 0, 0, 0, "Player");
        // Ten units above the player, looking down, with a far clip of 15: the enemy at (0,0,4) is
        // 10.8 away and gets OnBecameVisible on the first frame, while the one at (16,0,0) and the
        // torch at (-16,0,0) are 18.9 away and stay unseen.
        var camera = New("Main Camera", player.transform, 0, 10, 0, "MainCamera");
        camera.transform.eulerAngles = new Vector3(90, 0, 0);
        camera.AddComponent<Camera>().farClipPlane = 15;
        Sounds();
        var dungeon = New("Dungeon");
        dungeon.AddComponent<MakeLevel>().dungeon = dungeon.AddComponent<Dungeon>();
        var game = New("GameController").AddComponent<GameController>();
        // The player's controller is also its vCharacter, and the one that Program's walk command
        // moves.
        var character = player.AddComponent<vThirdPersonController>();
        player.AddComponent<Animator>();
        player.AddComponent<Collider>();
        var magic = player.AddComponent<MagicAttack>();
        magic.castObject = New("MagicParticles", player.transform);
        magic.castObject.AddComponent<ParticleSystem>();
        magic.castObject.AddComponent<OnMagicCollision>();
        var death = player.AddComponent<OnCharacterDeath>();
        death.isEnemy = false;
        character.onDead.AddListener(death.Actions);
        var drops = new[] { Potion("HealthPotion", 0, Health, true), Potion("ManaPotion", 0, Mana, true) };
        Enemy("BigEnemy", 0, 4, true, drops);
        Enemy("SmallEnemy", 16, 0, false, drops);
        // Floor potions lie three units to either side of the start and are reached by walking.
        Potion("HealthPotion", -3, Health, false);
        Potion("ManaPotion", 3, Mana, false);
        // Eight units behind the start; its trigger meets the player's collider within 1 unit, and
        // the chest is an Animation on a child.
        var exit = New("Exit", null, 0, 0, -8, "LevelGoal");
        exit.AddComponent<Collider>().isTrigger = true;
        exit.AddComponent<LevelExit>().chest = Add<Animation>("Chest", exit.transform);
        var torch = New("Torch", null, -16);
        torch.AddComponent<ParticleSystem>();
        torch.AddComponent<Renderer>();
        torch.AddComponent<ParticleOptimizer>();
        var hud = New("HUD");
        // The default alpha of 1 and raycast blocking make the HUD's buttons usable by Program.
        hud.AddComponent<CanvasGroup>();
        // Found by its name Magic for hold and release, which call this component directly.
        var use = Add<UseMagicButton>("Magic", hud.transform);
        use.gameObject.AddComponent<Button>();
        use.manaSlider = Add<Slider>("Mana", use);
        var lockOn = Add<LockOnButton>("LockOn", hud.transform);
        lockOn.gameObject.AddComponent<Button>().onClick.AddListener(lockOn.OnClick);
        lockOn.lockIcon = Add<Image>("LockIcon", lockOn);
        // GameController.Start calls Init on this arrow, so it must be set here.
        game.directionArrow = Add<DirectionArrow>("Arrow", hud.transform);
        Add<Text>("FPS", hud.transform).gameObject.AddComponent<HUDFPS>();
    }
}
