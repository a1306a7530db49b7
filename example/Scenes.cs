/*
 * Builds the three scenes that EngineHost can load. Each scene is a method that makes GameObjects,
 * adds the game's components and fills their fields the way the editor would. Register puts the
 * builders at build indexes 0, 1 and 2. EngineHost.Load calls one of them after clearing the
 * previous scene, with Building set so that hiding objects during the build reports nothing.
 * Materials, clips and the skin live in static fields, so the same instances, including any
 * colours set on the materials, carry over from one load to the next. Menu also fills Changed,
 * which Program.Set uses to call the menu's handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.CinematicEffects;

/// <summary>
/// The engine's part that the editor's scene files would do: each scene is built from the game's
/// classes with its fields wired. Assets are made once for the whole run; a scene's objects are
/// made anew each time it loads.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// One skin, shared by every component in every scene that takes gs.
    /// </summary>
    public static readonly GUISkin Skin = new GUISkin { name = "Skin" };

    /// <summary>
    /// These are shared across loads: a colour set on them during one visit to the facility is
    /// still there on the next visit.
    /// </summary>
    public static readonly Material LightMaterial = new Material { name = "LightMaterial" };
    public static readonly Material FloorMaterial = new Material { name = "FloorMaterial" };
    public static readonly Material[] ScreenMaterials = { new Material { name = "Screen1" }, new Material { name = "Screen2" } };
    public static readonly Material[] GateSkins = Enumerable.Range(0, 4).Select(i => new Material { name = "GateSkin" + i }).ToArray();

    /// <summary>
    /// The second argument is the clip's length in seconds, which is how long AudioSource.isPlaying
    /// stays true after Play.
    /// </summary>
    static readonly AudioClip[] intense = { Clip("Tense1", 4), Clip("Tense2", 5) };
    static readonly AudioClip[] ambience = { Clip("Ambience1", 4), Clip("Ambience2", 6) };
    static readonly AudioClip[] sounds3d = { Clip("Steps", 2), Clip("Scream", 3) };
    static readonly AudioClip[] finishAmbience = { Clip("Wind", 3), Clip("Hum", 4) };
    static readonly AudioClip pickup = Clip("Pickup", 1), gateSound = Clip("GateSound", 2), doorBreak = Clip("DoorBreak", 2),
        leverDown = Clip("LeverDown", 2), leverUp = Clip("LeverUp", 2), contain = Clip("Contain", 3), scp096Sound = Clip("SCP096", 3),
        shot = Clip("Shot", 1);
    /// <summary>
    /// Each animation clip is 2 seconds long, as set by Animation().
    /// </summary>
    static readonly AnimationClip gateDoor = Animation("GateDoor"), closeGate = Animation("CloseGate"),
        leverDownAnimation = Animation("LeverDown"), leverUpAnimation = Animation("LeverUp");

    /// <summary>The MainMenu handler that each menu control's change event is wired to.</summary>
    public static readonly Dictionary<string, Action> Changed = new Dictionary<string, Action>();

    static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };

    static AnimationClip Animation(string name) => new AnimationClip { name = name, length = 2 };

    public static void Register()
    {
        // SceneManager.LoadScene with 0, 1 or 2 reaches these builders; any other index makes Load
        // throw KeyNotFoundException.
        EngineHost.Scenes[0] = Menu;
        EngineHost.Scenes[1] = Facility;
        EngineHost.Scenes[2] = Finish;
    }

    /// <summary>
    /// The GameObject constructor already adds the object to EngineHost.Objects, so anything made
    /// here belongs to the scene being built and is dropped on the next load.
    /// </summary>
    static GameObject Make(string name, bool shown = true)
    {
        GameObject made = new GameObject(name);
        // EngineHost.Building is set during a build, so hiding an object here adds no report.
        made.SetActive(shown);
        return made;
    }

    /// <summary>
    /// Each call makes a new object named after the component, so every component added this way
    /// sits alone on its own object.
    /// </summary>
    static T Add<T>(string name, bool shown = true) where T : Component, new() => Make(name, shown).AddComponent<T>();

    static GameObject[] Hidden(params string[] names) => names.Select(n => Make(n, false)).ToArray();

    /// <summary>
    /// Adds a source with its clip already set, so Play on it reports that clip.
    /// </summary>
    static AudioSource Sound(GameObject on, AudioClip clip)
    {
        AudioSource source = on.AddComponent<AudioSource>();
        source.clip = clip;
        return source;
    }

    /// <summary>Sets a private serialized field, as the editor does.</summary>
    static void Wire(Component component, string field, object value) =>
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);

    static void Menu()
    {
        MainMenu menu = Add<MainMenu>("Menu");
        menu.optionsObj = Make("Options", false);
        menu.qualitySlider = Add<Slider>("QualitySlider");
        menu.qualityText = Add<Text>("QualityText");
        menu.loadinText = Make("Loading", false);
        menu.wholeCanvas = Make("Canvas");
        menu.ddControl = Add<Dropdown>("ControlDropdown");
        menu.aboutObj = Make("About", false);
        menu.mouseSens = Add<Slider>("MouseSlider");
        // The mouse slider starts at 2; the other controls keep their defaults of 0 or off.
        menu.mouseSens.value = 2;
        menu._toggle = Add<Toggle>("CosmeticsToggle");
        // Changed is static and outlives the scene, so it is emptied and refilled on each menu
        // load, pointing at the new MainMenu.
        Changed.Clear();
        Changed["QualitySlider"] = menu.ChangedSlider;
        Changed["MouseSlider"] = menu.ChangedMouseSens;
        Changed["CosmeticsToggle"] = menu.ChangedCE;
        Changed["ControlDropdown"] = menu.ChangedControlType;
    }

    static void Facility()
    {
        GameObject player = Make("Player");
        // Program's enter and exit commands use the object named Player when no second name is
        // given.
        player.tag = "Player";
        // EngineHost.Trigger passes the entering object's Collider, so without this the game would
        // receive null as the Collider.
        player.AddComponent<Collider>();
        PlayerInventory inventory = player.AddComponent<PlayerInventory>();
        // Six icons, all made hidden: three keycards, then the hand light, the pistol and the
        // mask.
        inventory.UIobjs = Hidden("LabKeycardIcon", "SecurityKeycardIcon", "AdminKeycardIcon", "HandLightIcon", "PistolIcon", "MaskIcon");
        inventory.toolObjs = Hidden("HandLight", "Pistol", "Mask");
        inventory.toolObjs[0].AddComponent<HandLightController>();
        inventory.controlTypes = Hidden("ControlType0", "ControlType1");

        GameObject camera = Make("Camera");
        camera.AddComponent<Camera>();
        Cosmetics cosmetics = camera.AddComponent<Cosmetics>();
        cosmetics._bloom = camera.AddComponent<Bloom>();
        cosmetics._la = camera.AddComponent<LensAberrations>();

        GameObject scp092 = Make("SCP-092");
        scp092.AddComponent<scp092>();
        scp092.transform.position = new Vector3(0, 0, -12);
        GameObject scp106 = Make("SCP-106");
        scp106.transform.position = new Vector3(20, 0, 20);
        GameObject scp096 = Make("SCP-096");
        scp096.tag = "SCP-096";
        scp096.AddComponent<Collider>();
        scp096.transform.position = new Vector3(-30, 0, 40);
        GameObject scp122 = Make("SCP-122", false);

        PlayerAffectionsController affections = player.AddComponent<PlayerAffectionsController>();
        // These fields are private, so Wire sets them through reflection.
        Wire(affections, "scp092", scp092);
        Wire(affections, "scp106", scp106);
        Wire(affections, "ambient", intense);
        affections.intenseas = player.AddComponent<AudioSource>();
        affections.la = cosmetics._la;
        affections.redCube = Make("RedCube", false);
        affections.oldCanvas = Make("HUD");
        affections.newCanvas = Make("DeathScreen", false);
        PlayerSCProoms rooms = player.AddComponent<PlayerSCProoms>();
        rooms.scp092 = true;
        rooms.scp092obj = scp092.transform;
        player.AddComponent<FirstPersonController>();

        string[] cards = { "LabKeycard", "SecurityKeycard", "AdminKeycard", "CorruptedKeycard" };
        string[] items = { "HandLightPickup", "PistolPickup", "MaskPickup", "CorruptedItem" };
        string[] gateNames = { "LabGate", "SecurityGate", "AdminGate", "SealedGate" };
        GameObject[] gates = new GameObject[4];
        // Index i ties the four sets together: card i, pickup i and gate i all carry the id i. For
        // example, LabKeycard and LabGate both get 0, and CorruptedKeycard and SealedGate both get
        // 3.
        for (int i = 0; i < 4; i++)
        {
            KeyCardController card = Add<KeyCardController>(cards[i]);
            card.idCard = i;
            card.gs = Skin;
            Sound(card.gameObject, pickup);

            ItemPickup item = Add<ItemPickup>(items[i]);
            item.itemId = i;
            item.gs = Skin;
            Sound(item.gameObject, pickup);

            GateController gate = Add<GateController>(gateNames[i]);
            gate.needKeyCard = true;
            gate.idKeyCard = i;
            gate.gs = Skin;
            gate.destroyDoor = doorBreak;
            // Each gate gets its own door object, named after the gate, for example LabGateDoor.
            gate.doorObj = Make(gateNames[i] + "Door");
            Sound(gate.gameObject, gateSound);
            Animation gateAnimation = gate.gameObject.AddComponent<Animation>();
            gateAnimation.AddClip(gateDoor, "GateDoor");
            gateAnimation.AddClip(closeGate, "CloseGate");
            // GateDoor is the default clip, so a plain Play() on the gate's Animation plays it;
            // CloseGate has to be played by name.
            gateAnimation.clip = gateDoor;
            gates[i] = gate.gameObject;
        }

        ElectricityLever lever = Add<ElectricityLever>("Lever");
        // This source has no clip, so Play on it reports nothing until a clip is set.
        lever.gameObject.AddComponent<AudioSource>();
        Animation leverAnimation = lever.gameObject.AddComponent<Animation>();
        leverAnimation.AddClip(leverDownAnimation, "LeverDown");
        leverAnimation.AddClip(leverUpAnimation, "LeverUp");
        lever.allLights = new[] { Add<Light>("LampA"), Add<Light>("LampB") };
        lever.lightMaterial = LightMaterial;
        lever.floorMat = FloorMaterial;
        lever.screenMat = ScreenMaterials;
        lever.audioEffects = new[] { leverDown, leverUp };
        lever.gs = Skin;
        lever.gateSkins = GateSkins;
        // The lever gets the four gate objects made in the loop, in the same order.
        lever.gates = gates;
        lever.scp122 = scp122;
        Wire(lever, "particle", Add<ParticleSystem>("Sparks").gameObject);
        lever.textS = Make("PowerText");

        // Both security cameras start on hidden objects.
        Add<CamOptimizer>("CamZone").cams = new[] { Add<Camera>("SecurityCam1", false), Add<Camera>("SecurityCam2", false) };

        DestroyThing door = Add<DestroyThing>("Door");
        door.particles = Add<ParticleSystem>("DoorParticles").gameObject;
        // The break sound sits on DoorParticles, not on the Door object.
        Sound(door.particles, doorBreak);
        door.brokenDoor = Make("BrokenDoor", false);
        door.activeDoor = Make("ActiveDoor");

        ContainKill containment = Add<ContainKill>("Containment");
        Wire(containment, "_as", Sound(containment.gameObject, contain));
        // The private field named scp092 is given the SCP-106 object.
        Wire(containment, "scp092", scp106);
        Wire(containment, "gs", Skin);

        Add<ObjectivesList>("Objectives").objList = Make("ObjectiveList", false);

        RSS rss = Add<RSS>("Ambience");
        rss.gameObject.AddComponent<AudioSource>();
        rss.sound3d = Make("Sound3D").transform;
        rss.sound3d.gameObject.AddComponent<AudioSource>();
        rss.ambienceSounds = ambience;
        rss.sounds3d = sounds3d;
        rss.SCP096 = scp096Sound;
        rss.player = player.transform;

        Image fade = Add<Image>("Fade");
        // Alpha 0, so the fade image starts fully transparent.
        fade.color = new Color(0, 0, 0, 0);
        Add<FinishTrigger>("Exit").fadeObj = fade;
    }

    static void Finish()
    {
        FinishPoll poll = Add<FinishPoll>("Poll");
        poll.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        // Nine hidden answers, Answer1 to Answer9.
        poll.answers = Hidden(Enumerable.Range(1, 9).Select(i => "Answer" + i).ToArray());
        for (int i = 0; i < 9; i++)
        {
            // Laid out in a row from x = -4 for Answer1 to x = 4 for Answer9, at height 1 and 5
            // units ahead.
            poll.answers[i].transform.position = new Vector3(i - 4, 1, 5);
        }
        poll.approved = Make("Approved", false);
        poll.rejected = Make("Rejected", false);
        poll.titles = Make("Titles", false);
        poll.cam = Add<Camera>("PollCamera");
        poll.pistol = Make("Pistol").transform;
        // The shot sound sits on the pistol object.
        Sound(poll.pistol.gameObject, shot);
        poll.canvas = Make("PollCanvas");

        FinishAmbience ambiencePlayer = Add<FinishAmbience>("FinishAmbience");
        ambiencePlayer.ambienceSounds = finishAmbience;
        ambiencePlayer._as = ambiencePlayer.gameObject.AddComponent<AudioSource>();
    }
}
