// The host's part: the game's five scenes, built in code in place of the engine's scene files, with
// named placeholders for art and sounds. Each script's fields are filled as the scenes would fill them.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Engine.Build runs each builder with its scene marked as building, and Engine.Wake returns at
/// once while that mark is set. Once the builder has returned, Build wakes the scene's behaviours
/// that are active in the hierarchy and not yet awoken.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Program loads only Manager. The other builders wait under their names until Engine.Load
    /// queues that name, and the next Step then runs the builder.
    /// </summary>
    public static void Register()
    {
        Engine.Register("Manager", Manager);
        // Disclaimer and Credits hold just their script and one child text object, named by the
        // second argument and showing the default "placeholder".
        Engine.Register("Disclaimer", () => Text(Obj("Disclaimer").AddComponent<MANAGER_DISCLAIMER>().gameObject, "Disclaimer text"));
        Engine.Register("Credits", () => Text(Obj("Credits").AddComponent<MANAGER_CREDITS>().gameObject, "Credits text"));
        Engine.Register("MainMenu", MainMenu);
        Engine.Register("SampleScene", SampleScene);
    }

    static void Manager()
    {
        // The loading screen is a root object left off, so Build does not wake its scripts when
        // the scene loads.
        Obj("MANAGER").AddComponent<MANAGER>().loadingscreen = Obj("Loading screen", on: false);
        var options = Obj("OPTIONS").AddComponent<OPTIONS>();
        // The options menu is a child of OPTIONS and starts off; its Back button closes it through
        // OpenMenu(false).
        var menu = options.pauseMenu = Obj("Options menu", options.gameObject, on: false);
        // Volume starts at 0.6 and sensitivity at 2. Slider sets the value before adding its
        // listener, so building the scene calls neither Slider_Volume nor Slider_Sensitivity.
        options.slider_vol = Slider(menu, "Volume", 0.6f, options.Slider_Volume);
        options.sensitivity = Slider(menu, "Sensitivity", 2, options.Slider_Sensitivity);
        Button(menu, "Fullscreen", options.Button_ToggleFullscreen);
        Button(menu, "Back", () => options.OpenMenu(false));
        // This mute button sits inside the options menu, so it is active only while that menu is
        // on.
        MuteButton(menu, "Options mute music");
    }

    static void MainMenu()
    {
        // Each menu button is a root object of its own, not a child of Main menu.
        var menu = Obj("Main menu").AddComponent<MANAGER_MAINMENU>();
        MenuButton("Start", menu.Button_Start);
        MenuButton("Options", menu.Button_Options);
        MenuButton("Credits", menu.Button_Credits);
        MenuButton("Quit", menu.Button_Quit);
        // Only the last three buttons are flagged as social-media buttons on their
        // Button_LevelSelect.
        MenuButton("GameJolt", menu.Button_GameJolt, true);
        MenuButton("Itch", menu.Button_Itch, true);
        MenuButton("Patreon", menu.Button_Patreon, true);
        // With a null parent this mute button is a root object of the menu scene.
        MuteButton(null, "Mute music");
        Music("Menu music", "menu theme");
    }

    /// <summary>
    /// The level runs along z: Krabs door at 4, Krabs at 10, leave trigger at 14, final blockage at
    /// 16, vault A at 18, grandma at 20, chocolate spawns at 22 and 25, vault B at 24, chase lock
    /// trigger at 28, raisin at 32, main vault at 40, raisin talk and poof triggers at 42 and 44,
    /// close vault trigger at 46, and Krabs' final spot at 52.
    /// </summary>
    static void SampleScene()
    {
        var game = Obj("GAME").AddComponent<GAME>();
        // The pause menu starts off as a child of GAME, and its three buttons call straight into
        // GAME.
        var pause = game.pauseMenu = Obj("Pause menu", game.gameObject, on: false);
        Button(pause, "Resume", game.Button_UnPause);
        Button(pause, "Options", game.Button_Options);
        Button(pause, "Quit to menu", game.Button_QuitToMenu);
        game.krabsDoor = Obj("Krabs door", z: 4).AddComponent<door_krabsOffice>();
        game.krabsDoor.collider_closed = Box(Obj("Krabs door collider", game.krabsDoor.gameObject), 4, 3, 0.5f);
        game.winScreen = Obj("Win screen", on: false);
        game.winsound = new AudioClip("win");

        // The player
        var player = Obj("PLAYER").AddComponent<PLAYER>();
        // The controller, character controller, audio source and footsteps all sit on this child
        // body, not on PLAYER itself.
        var body = Obj("Player", player.gameObject);
        body.AddComponent<PlayerController>();
        // The controller is 1 × 2 × 1 with its centre at y 1, so it spans y 0 to 2 above the
        // body's origin.
        var cc = body.AddComponent<CharacterController>();
        (cc.center, cc.size) = (new Vector3(0, 1, 0), new Vector3(1, 2, 1));
        body.AddComponent<AudioSource>();
        var steps = body.AddComponent<Footsteps>();
        (steps.cc, steps.footstepFxs) = (cc, Clips("step 1", "step 2"));
        // The camera sits at y 1.6 on the body. The lantern and the chocolate in hand are its
        // children, start off, and sway with the settings Sway gives.
        var cam = Obj("Camera", body, y: 1.6f);
        cam.AddComponent<Camera>();
        player.lanternParts = new[] { Sway(Obj("Lantern", cam, on: false)) };
        player.chocolateInHand = Sway(Obj("Chocolate in hand", cam, on: false));
        player.clickSoundSource = Sound(Obj("Click sound", player.gameObject), "click", false);

        // The canvas starts off, and PLAYER keeps its GameObject rather than the PLAYER_CANVAS
        // script.
        var canvas = Obj("Player canvas", on: false).AddComponent<PLAYER_CANVAS>();
        player.player_canvas = canvas.gameObject;
        canvas.jumpscare = Obj("Jumpscare image", canvas.gameObject, on: false);
        // The mission brief is made by Engine.Asset, so it has no scene and is never woken or
        // updated; Engine.Clone wakes the copies made from it.
        canvas.missionBriefPref = Engine.Asset("Mission brief");
        canvas.missionBriefPref.AddComponent<missionBrief>();
        canvas.missionBriefPref.AddComponent<Animator>();
        Obj("Mission text", canvas.missionBriefPref).AddComponent<Text>();
        canvas.missionBriefParent = Obj("Mission briefs", canvas.gameObject).transform;
        canvas.dialogueScreen = Obj("Dialogue screen", canvas.gameObject, on: false);
        canvas.dialogueAnim = canvas.dialogueScreen.AddComponent<Animator>();
        canvas.dialogueText = Obj("Dialogue text", canvas.dialogueScreen).AddComponent<Text>();

        var jumpscare = Obj("JUMPSCARE").AddComponent<JUMPSCARE>();
        jumpscare.gameObject.AddComponent<AudioSource>();
        // The order fixes the indices: 0 is Chaser, 1 is Raisin and 2 is Grandma. Each graphic is
        // a root object left off.
        jumpscare.enemyGraphics = new[] { "Chaser", "Raisin", "Grandma" }.Select(n => Obj(n + " jumpscare", on: false)).ToArray();
        jumpscare.cam = Obj("Jumpscare camera", on: false);
        jumpscare.jumpscares_granny = Clips("granny scream 1", "granny scream 2");
        jumpscare.jumpscare_chaser = new AudioClip("chaser scream");

        var map = Obj("MAP").AddComponent<MAP>();
        map.markersParent = Obj("Map markers", map.gameObject).transform;
        Obj("Marker 0", map.markersParent.gameObject, on: false);
        Obj("Marker 1", map.markersParent.gameObject, on: false);

        var chocolate = Obj("Chocolate");
        // The chocolate carries a 1 × 2 × 1 trigger box, so Engine.Triggers sends OnTriggerEnter
        // and then OnTriggerStay to its scripts while another collider overlaps it.
        Box(chocolate, 1, 2, 1, true);
        var spawns = Obj("Chocolate spawns");
        // The spawns' parent stands at the origin, so these local positions are also world
        // positions.
        Obj("Chocolate spawn 0", spawns, z: 22);
        Obj("Chocolate spawn 1", spawns, z: 25);
        chocolate.AddComponent<chocolate_pickup>().spawnpointsParent = spawns.transform;

        // Mr. Krabs and his office
        var krabs = Obj("Mr. Krabs", z: 10).AddComponent<mr_krabs>();
        krabs.source_dialogue = krabs.gameObject.AddComponent<AudioSource>();
        krabs.meshRenderer = Obj("Krabs model", krabs.gameObject).AddComponent<SkinnedMeshRenderer>();
        // The trigger stands 2 before Krabs, at world z 8. It is not single use, so EngageDialogue
        // can reach Krabs on each entry.
        krabs.dialogueTrigger = Trigger(Obj("Dialogue trigger", krabs.gameObject, z: -2), 2, krabs.gameObject, "EngageDialogue", false);
        krabs.finalLocationMarker = Obj("Krabs final spot", z: 52).transform;
        krabs.krabsMaterial_happy = new Material("Krabs happy");
        // The first group has three lines with voices on the first two only; the second has two
        // lines and no voices.
        krabs.dialogueGroups = new[]
        {
            Dialogue(("Krabs line 1", "krabs voice 1"), ("Krabs line 2", "krabs voice 2"), ("Krabs line 3", null)),
            Dialogue(("Krabs line 4", null), ("Krabs line 5", null)),
        };
        // Walking past z 14 sends PlayerLeftKrabsRoom to GAME, once only, since singleUse defaults
        // to true.
        Trigger(Obj("Leave trigger", z: 14), 2, game.gameObject, "PlayerLeftKrabsRoom");

        var vaultA = Vault("Vault A", 0, 18, 4, 0.5f);
        // Vault B swaps width and depth, 0.5 wide and 4 deep, so its door blocks along z rather
        // than across it; no rotation is set.
        var vaultB = Vault("Vault B", 6, 24, 0.5f, 4);
        var mainVault = Vault("Main vault", 0, 40, 4, 0.5f);
        // Only vault A is listed to close when the chocolate is taken.
        player.doorCloseUponChocolate = new[] { vaultA };

        // Enemies and the final sequence
        var enemies = Obj("ENEMIES").AddComponent<ENEMIES>();
        // The chaser starts off at (12, 24), while grandma and raisin start on.
        var chaser = Enemy("Chaser", enemies.gameObject, 12, 24, false).AddComponent<enemy_chaser>();
        chaser.gameObject.AddComponent<NavMeshAgent>();
        // GetChild(0) is the model because Enemy makes it the object's first and only child.
        chaser.animator = chaser.transform.GetChild(0).gameObject.AddComponent<Animator>();
        // ~(1 << 8) sets every bit except bit 8, which gives ~256 = -257. Layer 8 is the one Enemy
        // puts every enemy on, and grandma and raisin reuse this mask.
        chaser.layer_excludeEnemy = ~(1 << 8);
        var blockerWaypoints = Obj("Blocker waypoints");
        // The blocker waypoints stand at x -8 and z 8, 20, 32 and 44.
        var taken = new[] { 8, 20, 32, 44 }.Select(z => Obj($"Blocker waypoint {z}", blockerWaypoints, -8, 0, z).AddComponent<occupied>()).ToArray();
        var grandma = Enemy("Grandma", enemies.gameObject, -8, 20, true).AddComponent<enemy_grandma>();
        (grandma.currentlyOccupiedWaypoint = taken[1]).isOccupied = true;
        grandma.layer_excludeEnemy = chaser.layer_excludeEnemy;
        var raisin = Enemy("Raisin", enemies.gameObject, -8, 32, true).AddComponent<Enemy_raisin>();
        (raisin.currentlyOccupiedWaypoint = taken[2]).isOccupied = true;
        raisin.layer_excludeEnemy = chaser.layer_excludeEnemy;
        enemies.chaser = chaser.gameObject;
        enemies.waypointsParent_blocker = blockerWaypoints.transform;
        enemies.waypointsParent_chaser = Obj("Chaser waypoints").transform;
        // The chaser waypoints stand at x 12, z 20 and z 28.
        Obj("Chaser waypoint 0", enemies.waypointsParent_chaser.gameObject, 12, 0, 20);
        Obj("Chaser waypoint 1", enemies.waypointsParent_chaser.gameObject, 12, 0, 28);
        enemies.pref_particles = Engine.Asset("Teleport particles");
        enemies.openUponPlayerLock = new[] { vaultB };
        enemies.chaserSpawnUponPlayerLock = Obj("Chaser lock spawn", null, -14, 0, 30);
        enemies.mainVault = mainVault;
        // The gong source plays on awake, but its object starts off. ENEMIES keeps the object, not
        // the source.
        enemies.gongSfx = Sound(Obj("Gong", on: false), "gong").gameObject;

        var endScares = Obj("End scares", on: false).AddComponent<EndScares>();
        enemies.endscares = endScares.gameObject;
        // Big Raisin's source does not play on awake. It belongs to End scares and starts off with
        // it, as do the two triggers below.
        endScares.bigRaisin = Sound(Obj("Big raisin", endScares.gameObject, 3, 0, 43), "big raisin talk", false).gameObject;
        endScares.particle_poof = Obj("Poof", endScares.gameObject, on: false).transform;
        // Both triggers are single use and 1 deep: the talk trigger covers z 41.5 to 42.5 and the
        // poof trigger 43.5 to 44.5.
        Trigger(Obj("Raisin talk trigger", endScares.gameObject, z: 42), 1, endScares.gameObject, "BigRaisinTalk");
        Trigger(Obj("Raisin poof trigger", endScares.gameObject, z: 44), 1, endScares.gameObject, "DeleteBigRaisin");
        // The chase lock trigger, the close vault trigger and the solid final blockage all start
        // off; PLAYER and ENEMIES hold them to switch on later.
        player.trigger_ChasePlayerLock = Trigger(Obj("Chase lock trigger", z: 28, on: false), 2, enemies.gameObject, "ChasePlayerLock");
        enemies.trigger_closeMainVault = Trigger(Obj("Close vault trigger", z: 46, on: false), 2, enemies.gameObject, "CloseMainVault");
        player.finalPathBlockage = Box(Obj("Final path blockage", z: 16, on: false), 4, 3, 0.5f);
        // The chase music plays on awake but starts off, with an Animator beside it.
        player.music_chase = Sound(Obj("Chase music", on: false), "chase theme").gameObject;
        player.music_chase.AddComponent<Animator>();
        Music("Music", "ambience");

        var chatter = Obj("Chatter").AddComponent<chatter_blockers>();
        chatter.source = chatter.gameObject.AddComponent<AudioSource>();
        (chatter.lure, chatter.chase) = (Clips("lure 1", "lure 2"), Clips("chase 1", "chase 2"));
        Obj("Sign", null, 2, 2, 6).AddComponent<LookAt>();
        // The fan is given a rotation of (0, 90, 0) in its own space.
        var fan = Obj("Fan", null, 0, 4, 10).AddComponent<constant_rotate>();
        (fan.rotation, fan.space) = (new Vector3(0, 90, 0), Space.Self);
    }

    /// <summary>
    /// Every object goes through here. A null parent makes it a root, whose local position is also
    /// its world position, and the active state is set last.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool on = true)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent?.transform);
        g.transform.localPosition = new Vector3(x, y, z);
        g.SetActive(on);
        return g;
    }

    static AudioClip[] Clips(params string[] names) => names.Select(n => new AudioClip(n)).ToArray();

    /// <summary>
    /// The source plays on awake unless told otherwise; Music and the click and Big Raisin sources
    /// pass false.
    /// </summary>
    static AudioSource Sound(GameObject g, string clip, bool playOnAwake = true)
    {
        var source = g.AddComponent<AudioSource>();
        (source.clip, source.playOnAwake) = (new AudioClip(clip), playOnAwake);
        return source;
    }

    static void Music(string name, string clip) => Sound(Obj(name), clip, false).gameObject.AddComponent<music_muter>();

    static void Text(GameObject parent, string name, string text = "placeholder")
        => Obj(name, parent).AddComponent<Text>().text = text;

    /// <summary>
    /// The button is a child of parent, or a root when parent is null, and its listener is called
    /// with no arguments.
    /// </summary>
    static Button Button(GameObject parent, string name, Action onClick)
    {
        var b = Obj(name, parent).AddComponent<Button>();
        b.onClick.AddListener(onClick);
        return b;
    }

    static void MenuButton(string name, Action onClick, bool socialMedia = false)
    {
        // The label child shows the button's own name. ButtonPressed is added after the menu
        // action passed in, and hovering drives Hover_Enter and Hover_Exit.
        var b = Button(null, name, onClick);
        Text(b.gameObject, name + " label", name);
        var select = b.gameObject.AddComponent<Button_LevelSelect>();
        select.isSocialMedia = socialMedia;
        b.onClick.AddListener(select.ButtonPressed);
        b.onPointerEnter.AddListener(select.Hover_Enter);
        b.onPointerExit.AddListener(select.Hover_Exit);
    }

    static void MuteButton(GameObject parent, string name)
    {
        var b = Button(parent, name, null);
        Text(b.gameObject, name + " text", "mute music");
        // The click handler is button_mutemusic.Pressed, added once that script exists on the
        // button.
        b.onClick.AddListener(b.gameObject.AddComponent<button_mutemusic>().Pressed);
    }

    static Slider Slider(GameObject parent, string name, float value, Action onChange)
    {
        var s = Obj(name, parent).AddComponent<Slider>();
        s.value = value;
        // The listener drops the new value, so the handler gets the value only by reading the
        // slider.
        s.onValueChanged.AddListener(_ => onChange());
        return s;
    }

    static GameObject Sway(GameObject g)
    {
        // The lantern and the chocolate use the same settings: amount 0.02, maximum 0.06,
        // smoothing 6.
        var sway = g.AddComponent<WeaponSway>();
        (sway.amount, sway.maxAmount, sway.smoothAmount) = (0.02f, 0.06f, 6);
        return g;
    }

    // A box collider centred at y 1.
    static GameObject Box(GameObject g, float x, float y, float z, bool trigger = false)
    {
        // The size is x by y by z about a centre at y 1. A height of 3 spans y -0.5 to 2.5, and a
        // height of 2 spans 0 to 2. The object is returned, not the collider, so calls can be
        // chained.
        var c = g.AddComponent<Collider>();
        (c.center, c.size, c.isTrigger) = (new Vector3(0, 1, 0), new Vector3(x, y, z), trigger);
        return g;
    }

    // A 4 × 2 × depth trigger that sends message to recipient when the player walks in.
    static GameObject Trigger(GameObject g, float depth, GameObject recipient, string message, bool singleUse = true)
    {
        // Width and height are fixed at 4 and 2. Depth spans z about the object, so depth 2 at z
        // 28 covers 27 to 29.
        var t = Box(g, 4, 2, depth, true).AddComponent<trigger_generic>();
        (t.recipient, t.message, t.singleUse) = (recipient, message, singleUse);
        return g;
    }

    static dialogueGroup Dialogue(params (string line, string voice)[] lines) => new dialogueGroup
    {
        elements = lines.Select(l => new dialogueElement { content = l.line, voiceClip = l.voice == null ? null : new AudioClip(l.voice) }).ToArray(),
    };

    static vaultDoor Vault(string name, float x, float z, float width, float depth)
    {
        var g = Obj(name, null, x, 0, z);
        var vault = g.AddComponent<vaultDoor>();
        g.AddComponent<AudioSource>();
        (vault.sfx_open, vault.sfx_close) = (new AudioClip("vault open"), new AudioClip("vault close"));
        vault.doorGraphic = Obj(name + " door", g).transform;
        vault.handleGraphic = Obj(name + " handle", g).transform;
        // The door collider is width × 3 × depth. The disuader is a trigger 2 larger in width and
        // depth and 5 high, so vault A's is 6 × 5 × 2.5.
        vault.collider_doorclosed = Box(Obj(name + " collider", g), width, 3, depth);
        var disuader = Box(Obj(name + " disuader", g), width + 2, 5, depth + 2, true).AddComponent<enemyDisuader>();
        disuader.source = disuader.gameObject.AddComponent<AudioSource>();
        disuader.knockSfx = new AudioClip("knock");
        vault.enemyDisuader = disuader.gameObject;
        vault.interactPrompt = Obj(name + " prompt", g);
        vault.interactPrompt.AddComponent<TextMesh>();
        return vault;
    }

    // An enemy: a solid 1 × 2 × 1 collider on layer 8 and its model as child 0.
    static GameObject Enemy(string name, GameObject parent, float x, float z, bool on)
    {
        // Box adds a component, not a child, so the model made next becomes child 0.
        var g = Box(Obj(name, parent, x, 0, z, on), 1, 2, 1);
        g.layer = 8;
        Obj(name + " model", g);
        return g;
    }
}
