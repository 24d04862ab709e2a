/*
 * Builds the two scenes the engine loads by name. Register maps "menu" and "main" to builder
 * methods, and Engine.Load runs one after clearing the old objects. MainScene creates every object
 * through the Obj, Box, Sound and Button helpers and wires the scripts' fields by hand. Fill gives
 * each still-null public sound, clip, animator or material field a named placeholder. The order of
 * Fill against the hand assignments decides which value a field keeps: Fill never overwrites a
 * field already set, while a later assignment replaces a placeholder.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Builds the scenes "menu" and "main" from the game's scripts, on objects named, nested, placed,
/// sized and set as the scripts require. Sounds, clips and animators are blank placeholders named
/// after their fields. The player starts in the control room at z -11 facing the desk; the nest
/// lies beyond it, and the airlock runs west from the control room (doors at x -4 and x -8).
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // These names are the keys that Engine.Load and SceneManager.LoadScene look up. Objects a
        // builder creates while loading print no lines, because logging is off then.
        Engine.AddScene("menu", MenuScene);
        Engine.AddScene("main", MainScene);
    }

    static void MenuScene()
    {
        var menu = new GameObject("menu");
        // Alpha 0 leaves the menu uncovered. The main scene passes 1, so it starts under a fully
        // opaque black cover.
        transition trans = Cover(menu, 0);
        menu.AddComponent<menuHost>().tranScript = trans;
        menu.AddComponent<defaultOptions>();
    }

    static transition Cover(GameObject on, float alpha)
    {
        var trans = on.AddComponent<transition>();
        // The cover's RawImage sits on a separate, unparented object named "view blocker".
        trans.viewblocker = new GameObject("view blocker").AddComponent<RawImage>();
        trans.color = new Color(0, 0, 0, alpha);
        trans.transitionSpeed = 0.5f;
        trans.transitionSpeed_white = 1f;
        return trans;
    }

    /// <summary>
    /// The coordinates are local to the parent when one is given, otherwise world coordinates.
    /// </summary>
    static GameObject Obj(string name, float x, float y, float z, GameObject parent = null)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// Returns the same object so that it can wrap a creation call inline.
    /// </summary>
    static GameObject Hidden(GameObject g) { g.SetActive(false); return g; }

    /// <summary>
    /// The collider is an axis-aligned box of the given size centred on the object's position;
    /// trigger marks it as non-blocking.
    /// </summary>
    static GameObject Box(string name, Vector3 at, Vector3 size, GameObject parent = null, bool trigger = false)
    {
        GameObject g = Obj(name, at.x, at.y, at.z, parent);
        Collider c = g.AddComponent<Collider>();
        c.size = size;
        c.isTrigger = trigger;
        return g;
    }

    static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);

    static AudioSource Sound(string name, GameObject parent = null)
    {
        // The source and its clip share one name, so a play prints as "sound name: name".
        AudioSource s = Obj(name, 0, 0, 0, parent).AddComponent<AudioSource>();
        s.clip = new AudioClip { name = name };
        return s;
    }

    /// <summary>Gives each empty sound, clip and animator field of a script a blank placeholder.</summary>
    static T Fill<T>(T script) where T : MonoBehaviour
    {
        // Only public fields are scanned, and any field that already holds a value is skipped. A
        // field assigned before Fill keeps its value, and one assigned after Fill replaces the
        // placeholder.
        foreach (FieldInfo f in typeof(T).GetFields().Where(f => f.GetValue(script) == null))
        {
            // Placeholder sound objects are created unparented at the origin.
            if (f.FieldType == typeof(AudioSource)) f.SetValue(script, Sound(f.Name));
            else if (f.FieldType == typeof(AudioClip)) f.SetValue(script, new AudioClip { name = f.Name });
            else if (f.FieldType == typeof(Animator)) f.SetValue(script, Obj(f.Name, 0, 0, 0).AddComponent<Animator>());
            else if (f.FieldType == typeof(Material)) f.SetValue(script, new Material { name = f.Name });
        }
        return script;
    }

    /// <summary>A click target whose visuals and speaker are its children, in the order the script reads.</summary>
    static GameObject Button(string name, float x, params string[] children)
    {
        // Every button sits on the desk row at y 1.2, z -9.6; only x differs.
        GameObject b = Box(name, V(x, 1.2f, -9.6f), V(0.2f, 0.2f, 0.2f));
        b.AddComponent<MeshRenderer>();
        // Children are named "<button> <child>" and added in the given order, so the script's
        // GetChild indices follow the argument order.
        foreach (string child in children) Obj(name + " " + child, 0, 0, 0, b);
        // The last child is always the speaker and gets the AudioSource.
        b.transform.GetChild(children.Length - 1).gameObject.AddComponent<AudioSource>();
        // With three children (up, down, speaker), the middle one, "down", starts hidden.
        if (children.Length == 3) Hidden(b.transform.GetChild(1).gameObject);
        return b;
    }

    static void MainScene()
    {
        // "standalone managers" carries the crane, grab and linear scripts, and "managers" carries
        // the rest.
        var managers = new GameObject("standalone managers");
        var others = new GameObject("managers");
        var gl = managers.AddComponent<globalVariables>();
        gl.interactionDistance = 4f;
        var crane = Fill(managers.AddComponent<craneController>());
        var grab = Fill(managers.AddComponent<grabManager>());
        var linear = managers.AddComponent<linearHost>();

        // The player, with the camera as its child.
        GameObject player = Obj("player", 0, 1, -11);
        // The player's box spans y 0.1 to 1.9 around its centre at y 1, so it clears the floor,
        // whose top is at y 0, by 0.1.
        var controller = player.AddComponent<CharacterController>();
        controller.size = V(0.6f, 1.8f, 0.6f);
        var steps = Fill(player.AddComponent<footstep>());
        // As a child, the camera sits 0.6 above the player's centre, putting the eye at world y
        // 1.6.
        GameObject cam = Obj("Main Camera", 0, 0.6f, 0, player);
        var camera = cam.AddComponent<Camera>();
        var look = cam.AddComponent<MouseLook>();
        var torch = Fill(player.AddComponent<flashlight>());
        // As a camera child, the light turns with the view; it starts hidden.
        torch.flashlightObject = Hidden(Obj("flashlight light", 0, 0, 0.2f, cam));
        torch.playerCanUseFlashlight = true;
        var perms = others.AddComponent<permissions>();
        perms.mouseLookScript = look;
        perms.playerController = controller;
        perms.footstepScript = steps;
        // The scene starts under a full cover, alpha 1, held by the transition on "managers".
        transition trans = Cover(others, 1);

        // Settings, subtitles and the other screen parts.
        GameObject settings = Hidden(new GameObject("settings"));
        var options = others.AddComponent<optionsHost>();
        options.gl = gl;
        options.settingsParent = settings;
        options.mouseLookScript = look;
        options.playerCamera = camera;
        options.slider_mouse = Obj("slider_mouse", 0, 0, 0, settings).AddComponent<Slider>();
        // The slider starts at 200, the same value as MouseLook's default sensitivity.
        options.slider_mouse.value = 200;
        options.slider_fov = Obj("slider_fov", 0, 0, 0, settings).AddComponent<Slider>();
        options.slider_fov.value = 90;
        options.slider_volume = Obj("slider_volume", 0, 0, 0, settings).AddComponent<Slider>();
        options.slider_volume.value = 1;
        GameObject hint = Hidden(new GameObject("interact hint"));

        // The control desk: headset, manual, hatch button, crane buttons and grab button.
        Box("desk", V(0, 0.5f, -9.5f), V(4.6f, 1, 0.8f));
        // This solid box spans x -0.9 to 1.2 at z -9.9 to -9.8, just in front of the buttons at z
        // -9.7 to -9.5. From the player's side it is hit first for the six crane buttons and the
        // grab button at x 1.05. The hatch button at x -1.4 lies outside it.
        GameObject blocker = Box("control blocker", V(0.15f, 1.2f, -9.85f), V(2.1f, 0.5f, 0.1f));
        string[] ways = { "forward", "backward", "left", "right", "up", "down" };
        for (int i = 0; i < ways.Length; i++)
        {
            // The six buttons sit at x = -0.75 + 0.3i: -0.75, -0.45, -0.15, 0.15, 0.45 and 0.75.
            var branch = Fill(Button("button_" + ways[i], -0.75f + 0.3f * i, "visual", "speaker").AddComponent<buttonBranch>());
            branch.am = ways[i];
        }
        Fill(Button("grab button", 1.05f, "up", "down", "speaker").AddComponent<grabButton>());
        Fill(Button("hatch button", -1.4f, "up", "down", "speaker").AddComponent<hatchButton>());

        GameObject headset = Obj("headset", -1.8f, 1.1f, -9.6f);
        var pickup = Fill(others.AddComponent<headsetPickup>());
        pickup.linear = linear;
        pickup.gl = gl;
        // The headset's trigger is a child box centred on the headset.
        pickup.trig_headset = Box("trig_headset", V(0, 0, 0), V(0.4f, 0.3f, 0.4f), headset, true);
        pickup.ui_hint = hint;
        // Four clips named "clips 0" to "clips 3".
        pickup.clips = Enumerable.Range(0, 4).Select(i => new AudioClip { name = "clips " + i }).ToArray();
        pickup.startDelay = 3;
        pickup.delay = 6;

        GameObject manual = Obj("manual", 1.8f, 1.1f, -9.6f);
        var reading = Fill(others.AddComponent<operatorManual>());
        reading.gl = gl;
        reading.permScript = perms;
        reading.trig = Box("trig_manual", V(0, 0, 0), V(0.4f, 0.1f, 0.4f), manual, true);
        reading.manualParent = Hidden(new GameObject("manual view"));
        // Both scripts get the same source that pickup's field held after Fill ran on it.
        reading.speaker_standalone = pickup.speaker_standalone;

        // The crane, parked until dialogue 2 brings it to (0, 5, 0): sensors on each side, grab tip
        // and spawn point below, and the laser.
        GameObject craneParent = Obj("crane", 0, 8, 6);
        foreach (string way in ways)
        {
            // The sensor named forward sits on +x, backward on -x, left on +z, right on -z, up 0.5
            // above and down 1 below the crane's centre.
            Vector3 side = way == "forward" ? V(0.8f, -0.5f, 0) : way == "backward" ? V(-0.8f, -0.5f, 0)
                : way == "left" ? V(0, -0.5f, 0.8f) : way == "right" ? V(0, -0.5f, -0.8f) : way == "up" ? V(0, 0.5f, 0) : V(0, -1f, 0);
            // Each sensor is 0.2 thick along the axis it faces and 0.6 across the other two.
            Vector3 size = side.x != 0 ? V(0.2f, 0.6f, 0.6f) : side.z != 0 ? V(0.6f, 0.6f, 0.2f) : V(0.6f, 0.2f, 0.6f);
            var sensor = Box("sensor_" + way, side, size, craneParent, true).AddComponent<collisionChecker>();
            // Sets the active_<way> field that matches the sensor's side; a name with no such
            // field gives null from GetField and throws here.
            typeof(collisionChecker).GetField("active_" + way).SetValue(sensor, true);
        }
        // The grab tip is a trigger 1.8 below the crane's centre.
        GameObject tip = Box("grab tip", V(0, -1.8f, 0), V(0.3f, 0.3f, 0.3f), craneParent, true);
        crane.craneParent = craneParent;
        // The crane moves at velocity 3, and every direction starts allowed.
        crane.velocity = 3;
        crane.canMove_forward = crane.canMove_backward = crane.canMove_left = true;
        crane.canMove_right = crane.canMove_up = crane.canMove_down = true;
        GameObject laser = Obj("laser", 0, 0, 0, craneParent);
        var pointer = laser.AddComponent<laserPointer>();
        // The emitter sits 2.6 and the marker 3 below the laser object.
        pointer.emitter = Obj("laser emitter", 0, -2.6f, 0, laser);
        pointer.obj = Obj("laser marker", 0, -3f, 0, laser);

        // The nest: floor, roof, a wall, the invisible wall the crane passes, the sample region.
        Box("floor", V(-2, -0.5f, 0), V(30, 1, 30));
        Box("roof", V(-2, 10, 0), V(30, 1, 30));
        Box("wall_nest", V(9.5f, 6.5f, 0), V(1, 7, 30));
        // This wall is a thin solid slab at x 2 spanning y 3 to 6 and z -3 to 3.
        Box("inviswall_nest", V(2, 4.5f, 0), V(0.2f, 3, 6));
        // The sample region spans x 3 to 5, y -1 to 1.5 and z -1 to 1.
        GameObject sampleArea = Box("trig_sample region", V(4, 0.25f, 0), V(2, 2.5f, 2), null, true);
        sampleArea.AddComponent<MeshRenderer>();
        var regionSample = sampleArea.AddComponent<sampleRegion>();
        regionSample.grab = grab;
        regionSample.obj = tip;

        // The case, brought from (-11, 0, 8) to (-11, 0, -4) by dialogue 2.
        GameObject caseParent = Obj("case", -11, 0, 8);
        // This box is solid, not a trigger: the case's floor piece.
        GameObject insert = Box("trig_insert", V(0, 0.25f, 0), V(1.2f, 0.5f, 1.2f), caseParent);
        GameObject caseArea = Box("trig_case region", V(0, 2, 0), V(1.5f, 2.5f, 1.5f), caseParent, true);
        caseArea.AddComponent<MeshRenderer>();
        var regionCase = caseArea.AddComponent<caseRegion>();
        regionCase.grab = grab;
        regionCase.obj = tip;
        // This trigger sits on the case's -z side, toward the control room once the case is at
        // (-11, 0, -4).
        GameObject manualInsert = Box("trig_manual insert", V(0, 0.6f, -0.9f), V(1.2f, 0.5f, 0.3f), caseParent, true);
        var casing = others.AddComponent<casingHost>();
        // The four casings sit in a row at local x -0.45, -0.15, 0.15 and 0.45.
        casing.casings = Enumerable.Range(1, 4).Select(i => Obj("casing " + i, -0.75f + 0.3f * i, 0.3f, 0, caseParent)).ToArray();
        linear.light_case = Obj("case light", 0, 3, 0, caseParent).AddComponent<Light>();
        linear.light_case.enabled = false;

        // The sample, an asset outside the scene that the grabber copies.
        var sample = new GameObject("sample_crane");
        sample.AddComponent<MeshRenderer>();
        // In this engine a MeshCollider is the same size-set box as any other collider.
        sample.AddComponent<MeshCollider>().size = V(0.3f, 0.4f, 0.3f);
        sample.AddComponent<Rigidbody>();
        Obj("sample glow", 0, 0, 0, sample);
        var sampleScript = Fill(sample.AddComponent<sampleManager>());
        sampleScript.casing = casing;
        sampleScript.trig_region = insert;
        // Removing the sample and its child from the object list keeps it from updating, falling,
        // colliding or being found by name. It serves only as the original given to grab below.
        Engine.Asset(sample);

        grab.region_case = regionCase;
        grab.region_sample = regionSample;
        grab.arm_left = Obj("arm_left", -0.2f, -1.6f, 0, craneParent);
        grab.arm_right = Obj("arm_right", 0.2f, -1.6f, 0, craneParent);
        grab.craneParent = craneParent;
        grab.readout_black = new GameObject("readout_black");
        grab.readout_green = Hidden(new GameObject("readout_green"));
        grab.pos_spawn = Obj("spawn point", 0, -2.3f, 0, craneParent);
        grab.sample_crane_original = sample;

        // Scares and the crane breaker, on the crane's way.
        var spooks = others.AddComponent<spookActivator>();
        spooks.grabScript = grab;
        spooks.linear = linear;
        // The spook trigger is a bare object with no collider; it is used only as a position and
        // reference.
        spooks.trig = Obj("trig_spook", 2.5f, 5, 0);
        spooks.crane = craneParent;
        spooks.casing = casing;
        var breaker = Fill(others.AddComponent<craneBreaker>());
        breaker.craneConScript = crane;
        breaker.gl = gl;
        breaker.grabScript = grab;
        breaker.spooks = spooks;
        // The crane breaker's trigger is a bare object at (-11, 5, -13).
        breaker.trig = Obj("trig_cranebreak", -11, 5, -13);
        breaker.crane = craneParent;
        breaker.trig_insert = insert;
        breaker.casethrower = Hidden(new GameObject("casethrower"));
        breaker.panel_normal = new GameObject("panel_normal");
        breaker.panel_red = Hidden(new GameObject("panel_red"));

        // The airlock: crane-side door at x -4, outside door at x -8, the button between them, and
        // the triggers on the nest floor beyond.
        var airlock = Fill(others.AddComponent<airlockHost>());
        airlock.gl = gl;
        airlock.linear = linear;
        // Both preventers span z -16 to -6 and y -0.5 to 2.5. They are solid, so the player's box
        // cannot pass x -4 or x -8 while they are active.
        airlock.trig_button = Box("airlock button", V(-6, 1.5f, -12.3f), V(0.3f, 0.3f, 0.3f));
        airlock.preventer_craneside = Box("preventer_craneside", V(-4, 1, -11), V(0.4f, 3, 10));
        airlock.preventer_outside = Box("preventer_outside", V(-8, 1, -11), V(0.4f, 3, 10));
        linear.speaker_airlockAmbience = Sound("speaker_airlockAmbience");
        AudioSource crawlies = Sound("speaker_crawlies");
        var closerOutside = Box("trig_closer outside", V(-10, 1, -11), V(1, 3, 4), null, true).AddComponent<closerTrigger>();
        // A hidden object's colliders are left out of trigger checks, so this closer does nothing
        // until something activates it.
        GameObject closerCraneside = Hidden(Box("trig_closer craneside", V(-2.5f, 1, -11), V(1, 3, 4), null, true));
        var closerSecond = closerCraneside.AddComponent<closerTrigger>();
        // Only the crane-side closer is marked as the second one.
        closerSecond.activeSecond = true;
        // Both closers share the same airlock, player and speakers.
        foreach (closerTrigger closer in new[] { closerOutside, closerSecond })
        {
            closer.airlock = airlock;
            closer.player = player;
            closer.speaker_crawlies = crawlies;
            // The closers get the same source that linear holds, not a copy.
            closer.speaker_airlockamb = linear.speaker_airlockAmbience;
        }
        // The opener spans x -10 to -8.4 beyond the outside door and starts hidden. The crane-side
        // closer is handed to it, since the opener is the script that holds a reference to it.
        GameObject opener = Hidden(Box("trig_airlock opener", V(-9.2f, 1, -11), V(1.6f, 3, 6), null, true));
        var openerScript = opener.AddComponent<airlockOpener>();
        openerScript.player = player;
        openerScript.airlock = airlock;
        openerScript.speaker_airlockamb = linear.speaker_airlockAmbience;
        openerScript.closerTrigger = closerCraneside;
        GameObject cliff = Hidden(Box("trig_cliffspider", V(-10, 1, -8), V(1.5f, 3, 1.5f), null, true));
        var cliffScript = Fill(cliff.AddComponent<cliffspiderTrigger>());
        cliffScript.player = player;
        cliffScript.speaker_crawlies = crawlies;

        var insertion = Fill(others.AddComponent<manualInsertion>());
        insertion.trig_airlockOpener = opener;
        insertion.headset = pickup;
        insertion.gl = gl;
        insertion.trig_casing = manualInsert;
        insertion.trig_cliffspider = cliff;
        // The held sample is a camera child, offset right, down and forward so it stays in view.
        insertion.sample_held = Hidden(Obj("sample_held", 0.3f, -0.3f, 0.5f, cam));
        insertion.speaker_standalone = pickup.speaker_standalone;
        insertion.casing = casing;

        var entity = Fill(others.AddComponent<entityHost>());
        entity.entity = Hidden(new GameObject("entity"));

        // Fill on linear runs after speaker_airlockAmbience was assigned, so that field keeps the
        // source the closers and opener share.
        Fill(linear);
        linear.options = options;
        linear.creditsParent = Hidden(new GameObject("credits"));
        linear.entity = entity;
        linear.manual = reading;
        linear.permsScript = perms;
        linear.transScript = trans;
        linear.crane = crane;
        linear.craneParent = craneParent;
        linear.caseParent = caseParent;
        linear.laserObject = laser;
        linear.controlBlockerParent = blocker;
        linear.headsetParent = headset;
        linear.ui_interacthint = hint;
        linear.sub = new GameObject("subtitles").AddComponent<TMP_Text>();
        linear.obj_windowSpider = new GameObject("window spider");
        // Both windows are the same solid box at z -7.5, spanning x -4 to 4 and y 0.5 to 3.5; the
        // cracked one starts hidden.
        linear.window_normal = Box("window_normal", V(0, 2, -7.5f), V(8, 3, 0.1f));
        linear.window_cracked = Hidden(Box("window_cracked", V(0, 2, -7.5f), V(8, 3, 0.1f)));
        linear.obj_finalspider = Hidden(new GameObject("final spider"));
        linear.airlock = airlock;
        // The crane's and the case's positions once they arrive, matching the comments above their
        // creation.
        linear.pos_craneArrived = V(0, 5, 0);
        linear.pos_caseArrived = V(-11, 0, -4);

        // Ambience.
        for (int i = 0; i < 2; i++)
        {
            // Two blinkers at x 0.9 and 1.2, just in front of the desk.
            GameObject light = Obj("blinker " + i, 0.9f + 0.3f * i, 1.5f, -9.2f);
            light.AddComponent<MeshRenderer>();
            var blinker = Fill(light.AddComponent<blinkerScript>());
            blinker.range1 = 0.3f;
            blinker.range2 = 0.8f;
        }
        var pitches = others.AddComponent<pitchRandomizer>();
        // These are the placeholders that Fill gave the crane script; Fill must have run on crane
        // before this line.
        pitches.sources = new[] { crane.speaker_crane_forward, crane.speaker_crane_backward, crane.speaker_crane_left, crane.speaker_crane_right, crane.speaker_crane_up, crane.speaker_crane_down };
        pitches.range1 = 0.9f;
        pitches.range2 = 1.1f;
        var shaker = Obj("monologue text", 0, 0, 0).AddComponent<monologueshaker>();
        shaker.delay = 0.05f;
        // The text is offset between -0.02 and 0.02 on x and z, with a delay of 0.05.
        shaker.posX_value1 = shaker.posZ_value1 = -0.02f;
        shaker.posX_value2 = shaker.posZ_value2 = 0.02f;
        // The despawner spans x 5 to 7 and z 8 to 10, so both spiders, at x 5.6 and 6.4 and z 9,
        // start inside it.
        Box("spider despawner", V(6, 0.5f, 9), V(2, 1, 2), null, true).AddComponent<spiderDespawner>();
        Spider("spider", "spider collider", 5.6f);
        Spider("spider big", "spider collider big", 6.4f);
        GameObject siren = Obj("emergency light", 0, 3, -12);
        Obj("lamp", 0, 0, 0, siren).AddComponent<Light>();
        // The emergency light's velocity is 90.
        siren.AddComponent<emergencyLight>().velocity = 90;
    }

    /// <summary>A spider whose tagged collider is its root's grandchild, placed in the despawner.</summary>
    static void Spider(string name, string tag, float x)
    {
        GameObject root = Obj(name, x, 0.5f, 9);
        // The trigger box sits on root → body → collider and carries the tag, so a script that
        // reads the tag finds it two levels below the spider's root.
        Box("collider", V(0, 0, 0), V(0.3f, 0.3f, 0.3f), Obj("body", 0, 0, 0, root), true).tag = tag;
    }
}
