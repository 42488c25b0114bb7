// The host: does the engine's part for the game's scripts. It builds the scene "Flipman" in code (every object, tag,
// prefab and inspector value the scripts look up, art and sound as blank placeholders), steps its frames and runs typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

public class Host
{
    /// <summary>
    /// Path of the tab-separated prefs file; when null, prefs are neither loaded at start nor
    /// written after commands, so each run begins with empty PlayerPrefs.
    /// </summary>
    readonly string prefsPath;
    public Game game;
    public Unlock unlock;
    public MenuCamera menuCamera;

    public Host(string prefsPath)
    {
        this.prefsPath = prefsPath;
        // Engine state, the exception count and PlayerPrefs are wiped first, so the file read next
        // is the only source of prefs and a second Host starts from nothing left by an earlier
        // one.
        Engine.Clear(true);
        Engine.Exceptions = 0;
        PlayerPrefs.DeleteAll();
        if (prefsPath != null && File.Exists(prefsPath)) LoadPrefs();
        // Build is handed to Engine as its scene loader before the first build, so the same method
        // that makes the first scene is the one Engine holds for any later load by name.
        Engine.SceneLoader = Build;
        Build("Flipman");
        // One step after building lets the new objects run their first frame before any command
        // arrives.
        Engine.Step();
    }

    // ---------------------------------------------------------------- commands

    public string Run(string line)
    {
        // Runs of spaces are dropped, so "wait   2" reads as two words; a blank line returns at
        // once and skips the prefs save below.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string result;
        switch (words[0])
        {
            // The button name is every word after "click" up to the first integer word, and a
            // trailing integer picks among same-named buttons: "click Home 2" gives name "Home", n
            // 2, while "click Home" gives n 1.
            case "click": result = Click(string.Join(" ", words.Skip(1).TakeWhile(w => !int.TryParse(w, out _))), words.Length > 2 && int.TryParse(words[^1], out int n) ? n : 1); break;
            case "key": Engine.PressKey(KeyCode.Space); result = "space pressed"; break;
            // Commands that take arguments index words[1] and words[2] directly and parse them
            // with Number, which reads "0.5" with a dot whatever the machine culture.
            case "wait": Engine.Wait(Number(words[1])); result = "waited " + words[1] + " s"; break;
            case "turn": result = Turn(Number(words[1])); break;
            // A bare "land" lands on the current finish; any extra word, as in "land off", makes
            // it a landing away from the finish.
            case "land": result = Land(words.Length == 1); break;
            case "hit": result = Hit(words[1], Number(words[2])); break;
            case "show": result = Show(); break;
            case "prefs": result = Prefs(); break;
            default: result = "unknown command: " + words[0]; break;
        }
        // Prefs are written after every non-blank command, including unknown ones, so the file
        // always matches the state left by the last command.
        SavePrefs();
        return result;
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static string Name(GameObject go)
    {
        // Instantiated copies carry a "(Clone)" suffix; stripping it lets commands and Show refer
        // to prefab copies, such as jump boxes, by their base name.
        return go.name.Replace("(Clone)", "");
    }

    public string Click(string name, int n)
    {
        // Buttons are matched in the order Engine.ActiveObjects returns them, and n counts from 1
        // among matches only: with two active "Home" buttons, n 2 skips the first; n 0 or less
        // skips nothing, because Skip with a negative count skips none.
        Button button = Engine.ActiveObjects().Where(go => Name(go) == name).Select(go => go.GetComponent<Button>()).Where(b => b != null).Skip(n - 1).FirstOrDefault();
        if (button == null) return "no button " + name;
        // IsInteractable also weighs parent CanvasGroups, so a button under a group made
        // non-interactable is refused here rather than invoked.
        if (!button.IsInteractable()) return name + " can't be pressed now";
        button.onClick.Invoke();
        // The step after Invoke lets whatever the click started run a frame before the result is
        // reported.
        Engine.Step();
        return "clicked " + name;
    }

    string Turn(float degrees)
    {
        // Unity's bool conversion is false both for null and for a destroyed player, so this also
        // covers a jumper removed by a reset.
        if (!game.Player) return "no jumper";
        Transform body = game.JumpScript.NeckChest.transform;
        // The turn is spread over 30 frames of equal slices about the local z axis: 360 degrees
        // turns 12 degrees per frame.
        for (int i = 0; i < 30; i++)
        {
            // The chest is rechecked each frame because a step inside the loop may destroy the
            // jumper.
            if (body) body.localRotation = body.localRotation * Quaternion.Euler(0, 0, degrees / 30);
            Engine.Step();
        }
        return "turned " + degrees;
    }

    string Land(bool onFinish)
    {
        if (!game.Player) return "no jumper";
        Jump jump = game.JumpScript;
        // All rigidbodies under the jumper are stopped first, so the touchdown below is judged
        // without leftover motion.
        foreach (Rigidbody body in jump.GetComponentsInChildren<Rigidbody>()) body.velocity = Vector3.zero;
        // JumpNumber counts from 1, so jump 3 uses Finishes[2]; the trigger is sent with the back
        // foot's FootBackCollider, the box BuildJumper adds under the back foot.
        if (onFinish) game.Finishes[game.JumpNumber - 1].SendMessage("OnTriggerEnter", jump.backFoot.transform.Find("FootBackCollider").GetComponent<Collider>());
        // The made-up collision comes from the shared Ground collider at a gentle upward speed of
        // 2, one unit below the chest, with an upward normal.
        var touch = new Collision
        {
            relativeVelocity = Vector3.up * 2,
            contacts = new[] { new ContactPoint { point = jump.NeckChest.transform.position + Vector3.down, normal = Vector3.up } },
            collider = ground
        };
        // Both feet get the same contact, since each foot carries its own Land component from
        // BuildJumper.
        jump.backFoot.gameObject.SendMessage("OnCollisionEnter", touch);
        jump.frontFoot.gameObject.SendMessage("OnCollisionEnter", touch);
        Engine.Step();
        // The answer reads the jumper's isLanding after the step, so "touched down" means the feet
        // were touched but the landing was not taken.
        return jump.isLanding ? "landed" + (onFinish ? " on the finish" : " off the finish") : "touched down";
    }

    string Hit(string part, float speed)
    {
        if (!game.Player) return "no jumper";
        // The search takes the first transform with an exact name anywhere under the player, the
        // root included, so "hit Head 12" reaches the Head part and its Die component.
        Transform found = game.Player.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == part);
        if (found == null) return "no part " + part;
        // The contact sits at the part's own position and the relative velocity is straight up at
        // the given speed, so the speed number alone sets how hard the hit is.
        var col = new Collision
        {
            relativeVelocity = Vector3.up * speed,
            contacts = new[] { new ContactPoint { point = found.position, normal = Vector3.up } },
            collider = ground
        };
        found.gameObject.SendMessage("OnCollisionEnter", col);
        Engine.Step();
        return part + " hit at " + speed;
    }

    public string Show()
    {
        var text = new StringBuilder();
        foreach (GameObject go in Engine.ActiveObjects())
        {
            Text label = go.GetComponent<Text>();
            TextMeshProUGUI tmp = go.GetComponent<TextMeshProUGUI>();
            // An enabled Text wins over an enabled TextMeshPro text on the same object; an empty
            // string leaves the object out, so labels made with "" stay hidden until a script
            // fills them.
            string value = label != null && label.enabled ? label.text : tmp != null && tmp.enabled ? tmp.text : null;
            if (!string.IsNullOrEmpty(value)) text.AppendLine(Name(go) + ": " + value);
        }
        // Only buttons that pass IsInteractable are listed, under their names without the clone
        // suffix, which are the names Click accepts.
        IEnumerable<string> buttons = Engine.ActiveObjects().Select(go => go.GetComponent<Button>()).Where(b => b != null && b.IsInteractable()).Select(b => Name(b.gameObject));
        text.AppendLine("buttons: " + string.Join(", ", buttons));
        text.Append("exceptions: " + Engine.Exceptions);
        return text.ToString();
    }

    static string Format(object value)
    {
        // Floats use the round-trip "R" format in invariant culture so a saved value parses back
        // to the same float in LoadPrefs; ints and strings use ToString.
        return value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : value.ToString();
    }

    public string Prefs()
    {
        // One "key = value" line per stored pref, in the order PlayerPrefs.values yields them;
        // with no prefs the result is an empty string.
        return string.Join(Environment.NewLine, PlayerPrefs.values.Select(p => p.Key + " = " + Format(p.Value)));
    }

    void LoadPrefs()
    {
        foreach (string line in File.ReadAllLines(prefsPath))
        {
            // Each line is key, type and value separated by tabs; lines with fewer than three
            // fields are skipped, and any type word other than "int" or "float" stores the value
            // as a string.
            string[] parts = line.Split('\t');
            if (parts.Length < 3) continue;
            if (parts[1] == "int") PlayerPrefs.SetInt(parts[0], int.Parse(parts[2], CultureInfo.InvariantCulture));
            else if (parts[1] == "float") PlayerPrefs.SetFloat(parts[0], Number(parts[2]));
            else PlayerPrefs.SetString(parts[0], parts[2]);
        }
    }

    void SavePrefs()
    {
        if (prefsPath == null) return;
        // The type word is taken from the stored value's runtime type, which is what lets
        // LoadPrefs call the matching setter on the next start.
        File.WriteAllLines(prefsPath, PlayerPrefs.values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t" + Format(p.Value)));
    }

    // ---------------------------------------------------------------- the scene

    Collider ground;
    /// <summary>
    /// Root of every UI object; set in Build before any of the Build helpers that parent to it run.
    /// </summary>
    GameObject canvas;

    static AudioClip Clip(string name)
    {
        // Sound is a blank clip carrying only a name, often the name of the field it fills, so
        // lookups by name still work.
        return new AudioClip { name = name };
    }

    static Sprite Art(string name)
    {
        // Art is a blank sprite known only by its name.
        return new Sprite { name = name };
    }

    static GameObject Make(string name, GameObject parent, bool active = true, string tag = null)
    {
        var go = new GameObject(name);
        return Place(go, parent, active, tag);
    }

    /// <summary>
    /// UI objects get a RectTransform from the start, while Make gives a plain Transform.
    /// </summary>
    static GameObject UI(string name, GameObject parent, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        return Place(go, parent, active, null);
    }

    static GameObject Place(GameObject go, GameObject parent, bool active, string tag)
    {
        // Passing false keeps the local position, rotation and scale as set on the child instead
        // of keeping its world pose.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        // Tags are set only when one is given, because scripts find several scene objects through
        // their tags.
        if (tag != null) go.tag = tag;
        // Activation comes last, after parenting and tagging, so an object built inactive is
        // hidden from the start.
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, GameObject parent, string value = "")
    {
        // Label text defaults to the empty string, which Show treats as nothing to print.
        Text text = UI(name, parent).AddComponent<Text>();
        text.text = value;
        return text;
    }

    static TextMeshProUGUI Tmp(GameObject go, string value)
    {
        TextMeshProUGUI text = go.AddComponent<TextMeshProUGUI>();
        text.text = value;
        return text;
    }

    Button Btn(string name, GameObject parent, params UnityAction[] clicks)
    {
        // Each button gets an Image, then a Button whose listeners run in the order passed: Back
        // and Next first call their own handler, then game.ButtonCheckForward.
        GameObject go = UI(name, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        foreach (UnityAction click in clicks) button.onClick.AddListener(click);
        // Every button made here also gets a PlayButtonSound with a blank "click" clip.
        go.AddComponent<PlayButtonSound>().sound = Clip("click");
        return button;
    }

    static CanvasGroup Group(GameObject go)
    {
        return go.AddComponent<CanvasGroup>();
    }

    // five leaderboard rows under a panel's LeaderboardGroup
    static CustomLeaderboardFiledsHolder1[] Rows(GameObject group)
    {
        // Rows are numbered Row1 to Row5, and each row's rank, score and name labels are stored in
        // a CustomLeaderboardFiledsHolder1 so the leaderboard script can write into them.
        return Enumerable.Range(1, 5).Select(i =>
        {
            GameObject row = UI("Row" + i, group);
            var fields = row.AddComponent<CustomLeaderboardFiledsHolder1>();
            fields.rank = Label("Rank", row);
            fields.score = Label("RowScore", row);
            fields.playerName = Label("PlayerName", row);
            return fields;
        }).ToArray();
    }

    void Build(string scene)
    {
        // Everything made between BeginLoad and EndLoad belongs to this load.
        Engine.BeginLoad();
        RenderSettings.skybox = new Material { name = "Skybox" };

        // The manager is tagged "_manager" and holds Game, Unlock, billing, the ad scripts and the
        // leaderboard script on one object, which is why BuildTitle later takes the billing
        // manager from game's object.
        GameObject manager = Make("GameManager", null, true, "_manager");
        game = manager.AddComponent<Game>();
        AudioSource managerSource = manager.AddComponent<AudioSource>();
        managerSource.outputAudioMixerGroup = new AudioMixerGroup { name = "FX" };
        unlock = manager.AddComponent<Unlock>();
        manager.AddComponent<GameBillingManager>();
        var rewarded = manager.AddComponent<AndroidAdMobBannerRewardedVideo>();
        rewarded.RewardedVideoUnityId = "rewarded-video-unit";
        var interstitial = manager.AddComponent<AndroidAdMobBannerInterstitial>();
        interstitial.InterstitialUnityId = "interstitial-unit";
        var leaderboards = manager.AddComponent<PlayServiceCustomLBNew>();
        leaderboards.gameScript = game;
        // Nine leaderboard ids, level-0 to level-8, match the nine levels, 0 to 8, that the spawn
        // loop below builds.
        leaderboards.leaderboards = Enumerable.Range(0, 9).Select(i => "level-" + i + "-leaderboard").ToArray();
        game.chartboostexamplescript = manager.AddComponent<ChartboostExample>();
        game.interstitscript = interstitial;
        game.playServiceScript = leaderboards;
        game.unlockScript = unlock;
        game.mixer = new AudioMixer { name = "Mixer" };
        // Every public AudioClip field of Game is filled by reflection with a blank clip named
        // after the field, so new clip fields are covered without editing this line.
        foreach (FieldInfo field in typeof(Game).GetFields().Where(f => f.FieldType == typeof(AudioClip))) field.SetValue(game, Clip(field.Name));

        AudioSource music = Make("Music", null).AddComponent<AudioSource>();
        music.clip = Clip("music");

        // Sounds sits on its own object tagged "Audio1".
        GameObject sounds = Make("Sounds", null, true, "Audio1");
        sounds.AddComponent<AudioSource>();
        SetClips(sounds.AddComponent<Sounds>());

        // the world: camera, spawns, finishes, props and particles
        GameObject rig = Make("CameraRig", null);
        GameObject cameraGo = Make("Main Camera", rig, true, "MainCamera");
        cameraGo.transform.position = new Vector3(0, 2, -5);
        game.CameraScript = cameraGo.AddComponent<Camera1>();
        // The camera carries both the game camera and the menu camera; the game camera starts
        // disabled so the menu camera owns the view at start.
        game.CameraScript.enabled = false;
        menuCamera = cameraGo.AddComponent<MenuCamera>();
        // The three menu camera spots lie on the x axis at -10, 10 and 0.
        menuCamera.Spot1 = Make("Spot1", null);
        menuCamera.Spot1.transform.position = new Vector3(-10, 0, 0);
        menuCamera.Spot2 = Make("Spot2", null);
        menuCamera.Spot2.transform.position = new Vector3(10, 0, 0);
        menuCamera.Spot3 = Make("Spot3", null);
        menuCamera.Spot3.transform.position = new Vector3(0, 0, 0);
        menuCamera.panSpeed = 0.02f;

        // Ground is the only collider the made-up collisions of Land and Hit report as the other
        // body.
        ground = Make("Ground", null).AddComponent<BoxCollider>();
        // Level 0 gets one jump and levels 1 to 8 get ten, under parents tagged "Level{n}Spawn"
        // and "Level{n}Finish" so each level's spots can be found by tag.
        for (int level = 0; level <= 8; level++)
        {
            GameObject spawns = Make("Level" + level + "Spawn", null, true, "Level" + level + "Spawn");
            GameObject finishes = Make("Level" + level + "Finish", null, true, "Level" + level + "Finish");
            for (int jump = 1; jump <= (level == 0 ? 1 : 10); jump++)
            {
                GameObject spawn = Make("Spawn" + jump, spawns);
                spawn.AddComponent<SpawnTag>();
                // Spawns sit 200 units apart per level and 20 per jump: level 2, jump 3 lands at
                // (460, 3, 0).
                spawn.transform.position = new Vector3(level * 200 + jump * 20, 3, 0);
                // Every fifth jump, 5 and 10, faces the other way, turned 180 degrees about y.
                if (jump % 5 == 0) spawn.transform.rotation = Quaternion.Euler(0, 180, 0);
                // Finishes start inactive, 8 units right of their spawn, as trigger boxes
                // reporting to game through FinishTrigger.
                GameObject finish = Make("Finish" + jump, finishes, false);
                finish.transform.position = spawn.transform.position + Vector3.right * 8;
                finish.AddComponent<BoxCollider>().isTrigger = true;
                finish.AddComponent<FinishTrigger>().gameScript = game;
                // Only level 1, jump 3 gets a Checkpoint, a child of that finish tagged
                // "Checkpoint".
                if (level == 1 && jump == 3) Make("Checkpoint", finish, true, "Checkpoint").AddComponent<CheckpointTrigger>().gameScript = game;
            }
        }
        Make("CameraInterest", null, true, "CameraInterest");
        Make("Cone", null, true, "Cone");
        GameObject tire = Make("Tire", null, true, "ForReset");
        var tireScript = tire.AddComponent<TireScript>();
        tireScript.UpperTire = Make("UpperTire", tire);
        tireScript.LowerTire = Make("LowerTire", tire);
        tireScript.LowerTire.transform.localPosition = new Vector3(0, -2, 0);
        Make("Sparkle", null, true, "Sparkle").AddComponent<ParticleSystem>();
        Make("Blood", null, true, "BloodParticle").AddComponent<ParticleSystem>();
        Make("HitRays", null, true, "HitRayParticle").AddComponent<ParticleSystem>();
        Make("MenuPlayer1", null, true, "MenuPlayer");
        Make("MenuPlayer2", null, true, "MenuPlayer");
        game.monolith = Make("HowTo", null, false);
        game.monolithScript = game.monolith.AddComponent<HowToMonolith>();
        game.monolithScript.spot1 = new Vector3(0, 30, 0);
        // BuildJumper leaves the jumper in the scene, marked as a prefab, and returns it as the
        // template Game spawns from.
        game.prefab = BuildJumper();

        // the canvas
        canvas = UI("Canvas", null);
        GameObject inPoint = UI("InPoint", canvas);
        GameObject inSpot = UI("InSpot", canvas);
        GameObject highSpot = UI("Highspot", canvas);
        // Highspot sits 600 units up; the landed and unlock panels copy its local position in
        // BuildPanels.
        highSpot.transform.localPosition = new Vector3(0, 600, 0);
        UI("Dark", canvas).AddComponent<Image>();
        // The black fade image starts inactive.
        game.blackfadeimage = UI("BlackFade", canvas, false).AddComponent<Image>();

        // BuildInGame runs before the menu screens because BuildLevelSelect reads
        // game.otherButtonsCG, which only BuildInGame sets.
        BuildInGame(scene);
        var menu = canvas.AddComponent<MenuButtons>();
        menu.gamescript = game;
        menu.inPoint = inPoint;
        menu.cameraScript1 = menuCamera;
        menu.cameraScript2 = game.CameraScript;
        // GameObject.Find looks up "Dark" by name among active objects, and it works here because
        // Dark was made active just above.
        menu.darkpanel = GameObject.Find("Dark");
        BuildTitle(menu, game.CameraScript);
        // The music source and rewarded-video script built earlier are passed in because level
        // boxes and arcade panels keep references to them.
        BuildLevelSelect(menu, music, rewarded);
        BuildArcadeSelect(menu, music);
        BuildPanels(inSpot, highSpot, leaderboards);

        Engine.EndLoad();
    }

    static void SetClips(Sounds sounds)
    {
        // Five named blank clips; used for both the scene's Sounds object and the jumper's own.
        sounds.jumpClip = Clip("jump");
        sounds.waveClip = Clip("wave");
        sounds.landClip = Clip("land");
        sounds.hitClip = Clip("hit");
        sounds.gruntClip = Clip("grunt");
    }

    GameObject BuildJumper()
    {
        // The jumper root is tagged "Player"; its body hangs from NeckChest, which has a Rigidbody
        // and a Die component.
        GameObject player = Make("Jumper", null, true, "Player");
        var jump = player.AddComponent<Jump>();
        player.AddComponent<AudioSource>();
        jump.soundScript = player.AddComponent<Sounds>();
        SetClips(jump.soundScript);
        jump.Man = player;
        jump.NeckChest = Make("NeckChest", player, true, "NeckChest");
        jump.NeckChest.AddComponent<Rigidbody>();
        jump.NeckChest.AddComponent<Die>();
        // Each part is a child placed 0.4 units below its parent with its own Rigidbody, a Land
        // component on feet or Die on every other part, and a joint whose x drive uses spring 100,
        // damper 5 and force 1000.
        ConfigurableJoint Part(string name, GameObject parent, bool foot = false)
        {
            GameObject go = Make(name, parent);
            go.transform.localPosition = Vector3.down * 0.4f;
            go.AddComponent<Rigidbody>();
            if (foot) go.AddComponent<Land>();
            else go.AddComponent<Die>();
            ConfigurableJoint joint = go.AddComponent<ConfigurableJoint>();
            joint.angularXDrive = new JointDrive { positionSpring = 100, positionDamper = 5, maximumForce = 1000 };
            return joint;
        }
        jump.head = Part("Head", jump.NeckChest);
        // The head is moved to 0.4 above the chest after Part has put it below.
        jump.head.transform.localPosition = Vector3.up * 0.4f;
        jump.midBody = Part("MidBody", jump.NeckChest);
        // The chain runs chest, mid body, lower body, then femur, calf and foot for each leg,
        // while the arms hang from the chest.
        jump.lowerBody = Part("LowerBody", jump.midBody.gameObject);
        jump.backFemur = Part("BackFemur", jump.lowerBody.gameObject);
        jump.backCalf = Part("BackCalf", jump.backFemur.gameObject);
        jump.backFoot = Part("BackFoot", jump.backCalf.gameObject, true);
        jump.frontFemur = Part("FrontFemur", jump.lowerBody.gameObject);
        jump.frontCalf = Part("FrontCalf", jump.frontFemur.gameObject);
        jump.frontFoot = Part("FrontFoot", jump.frontCalf.gameObject, true);
        jump.backUpperarm = Part("BackUpperarm", jump.NeckChest);
        jump.backForearm = Part("BackForearm", jump.backUpperarm.gameObject);
        jump.backHand = Part("BackHand", jump.backForearm.gameObject);
        jump.frontUpperarm = Part("FrontUpperarm", jump.NeckChest);
        jump.frontForearm = Part("FrontForearm", jump.frontUpperarm.gameObject);
        jump.frontHand = Part("FrontHand", jump.frontForearm.gameObject);
        // FootBackCollider is the child whose collider the land command sends to the finish
        // trigger.
        Make("FootBackCollider", jump.backFoot.gameObject).AddComponent<BoxCollider>();
        jump.RayPointFoot = Make("RayPointFoot", jump.backFoot.gameObject);
        // Each public SpriteRenderer field of Jump gets a child of the root named after the field,
        // holding a blank sprite of that name.
        foreach (FieldInfo field in typeof(Jump).GetFields().Where(f => f.FieldType == typeof(SpriteRenderer)))
        {
            SpriteRenderer sprite = Make(field.Name, player).AddComponent<SpriteRenderer>();
            sprite.sprite = Art(field.Name);
            field.SetValue(jump, sprite);
        }
        Engine.MakePrefab(player);
        return player;
    }

    void BuildInGame(string scene)
    {
        GameObject panel = UI("InGamePanel", canvas);
        game.inGamePanelCG = Group(panel);
        // The Jump button's GameObject is stored, not the Button, while the move and switch
        // buttons are stored as Buttons.
        game.inGamePanelJumpButton = Btn("Jump", panel, game.jumpclicked).gameObject;
        game.move1 = Btn("Move1", panel, game.MoveButton1);
        game.move1Image = game.move1.GetComponent<Image>();
        game.move2 = Btn("Move2", panel, game.MoveButton2);
        game.move2Image = game.move2.GetComponent<Image>();
        game.switchButton = Btn("Switch", panel, game.SwitchPlayerDirection);
        // The second move button and the switch button are shared with Unlock, so it can act on
        // the same buttons the game shows.
        unlock.move2button = game.move2;
        unlock.directionbutton = game.switchButton;
        // Eleven blank trick sprites, trick0 to trick10.
        game.trickbuttonSprites = Enumerable.Range(0, 11).Select(i => Art("trick" + i)).ToArray();
        GameObject others = UI("OtherButtons", panel);
        game.otherButtonsCG = Group(others);
        Btn("Home", others, game.HomeButton);
        Btn("Retry", others, game.ResetJumpButton);
        game.classicmodeuibuttons = UI("ClassicButtons", others);
        game.BackJumpButton = Btn("Back", game.classicmodeuibuttons, game.BackButton, game.ButtonCheckForward);
        game.ForwardJumpButton = Btn("Next", game.classicmodeuibuttons, game.NextButton, game.ButtonCheckForward);
        Btn("SetUp", game.classicmodeuibuttons, game.SetUpButton);
        // UnlockCount is made with no click listeners, so clicking it only plays the click sound.
        unlock.testButton = Btn("UnlockCount", others);
        Label("Count", unlock.testButton.gameObject);
        game.scoreLabel = Label("Score", panel);
        game.comboLabel = Label("Combo", panel);
        game.comboLabel.transform.localPosition = new Vector3(0, 200, 0);
        game.scoretitlelabel = Label("ScoreTitle", panel);
        game.highScoreLabel = Label("HighScore", panel);
        game.rotationLabel = Label("Rotation", panel);
        // The multiplier label starts at "1X", the only in-game label with text from the start, so
        // it shows up in Show before play.
        game.multiplierLabel = Label("Multiplier", panel, "1X");
        game.multilabelborder = UI("MultiplierBorder", panel);
        game.checkPointUINumber = Label("CheckpointNumber", panel);
        game.checkLabel = Label("CheckpointLabel", panel, "Checkpoints");
        game.HealthGroup = UI("HealthGroup", panel);
        game.healthBar = UI("HealthBar", game.HealthGroup);
        game.healthBar.AddComponent<Image>();
        game.healthBarBoarder = UI("HealthBorder", game.HealthGroup);
        game.healthBarBoarder.AddComponent<Image>();
        game.healthHeart = UI("HealthHeart", game.HealthGroup);
        game.healthHeart.AddComponent<Image>();
        // The jump start label starts inactive and carries a CanvasGroup, an empty TextMeshPro
        // text and its effect script.
        game.jumpstartlabel = UI("JumpStartLabel", panel, false);
        Group(game.jumpstartlabel);
        Tmp(game.jumpstartlabel, "");
        game.jumpstartlabel.AddComponent<JumpLevelLabelEffect>();
    }

    void BuildTitle(MenuButtons menu, Camera1 camera)
    {
        GameObject title = UI("Title", canvas);
        Group(title);
        game.titlePanel = title;
        menu.titlepanel = title;
        UI("Logo", title).AddComponent<DropIn>();
        UI("Ragdoll", title).AddComponent<DropIn2>();
        GameObject tagline = UI("Tagline", title);
        Tmp(tagline, "Flip, land, repeat");
        tagline.AddComponent<DropIn3>();
        GameObject beam = UI("Beam", title);
        Group(beam);
        beam.AddComponent<BeamScript>();
        Button classic = Btn("Classic", title, menu.MaintoLevel);
        Button arcade = Btn("Arcade", title, menu.MaintoArcadeLevel);
        // Both play buttons get a CanvasGroup, a TextMeshPro text showing their own name, and a
        // pulse tween whose mode is 1 for Arcade and 0 for Classic.
        foreach (Button play in new[] { classic, arcade })
        {
            Group(play.gameObject);
            Tmp(play.gameObject, play.name);
            play.gameObject.AddComponent<PlayPulseTween>().ModeForInteractable = play == arcade ? 1 : 0;
        }
        // The stats panel starts hidden; the Stats button on the title shows it and its Close
        // button hides it again, both through lambdas over the same object.
        GameObject stats = UI("StatsPanel", canvas, false);
        var statsScript = stats.AddComponent<menustats>();
        statsScript.overallhighscorelabel = Label("OverallHighScore", stats);
        statsScript.overallhighmultiplierlabel = Label("OverallHighMultiplier", stats);
        statsScript.flipflopratiolabel = Label("FlipsFlops", stats);
        Btn("Close", stats, () => stats.SetActive(false));
        Btn("Stats", title, () => stats.SetActive(true));
        GameBillingManager billing = game.GetComponent<GameBillingManager>();
        // The AdFree button buys through the billing manager's purchase, and AdFreeButtonGate on
        // the title is handed that button.
        title.AddComponent<AdFreeButtonGate>().AdFreeButton = Btn("AdFree", title, billing.purchase).gameObject;
    }

    GameObject JumpBox(AudioSource music, AndroidAdMobBannerRewardedVideo rewarded)
    {
        // The jump box has no parent and becomes a prefab: one template that every level panel
        // below shares.
        GameObject box = UI("JumpBox", null);
        box.AddComponent<Image>();
        var jumpPrefab = box.AddComponent<JumpPrefab>();
        jumpPrefab.musicsource = music;
        jumpPrefab.sound = Clip("start");
        Button button = box.AddComponent<Button>();
        // The box's own Button starts the level through StartLevelAtJump on the JumpPrefab script
        // of the same object.
        button.onClick.AddListener(jumpPrefab.StartLevelAtJump);
        box.AddComponent<PlayButtonSound>().sound = Clip("click");
        // Big stars, the lock, the faded box, the unlock-video button and the timer start
        // inactive; the small stars and border start active.
        foreach (string name in new[] { "BigStar1", "BigStar2", "BigStar3" }) UI(name, box, false);
        foreach (string name in new[] { "SmallStar1", "SmallStar2", "SmallStar3" }) UI(name, box);
        UI("lock", box, false);
        UI("fadedbox", box, false);
        Label("PointsLabel", box);
        Tmp(UI("JumpNumLabel", box), "");
        UI("Boarder", box);
        Btn("LevelUnlockVideo", box, rewarded.ShowRewardedVideo).gameObject.SetActive(false);
        Tmp(UI("Timer", box, false), "");
        Engine.MakePrefab(box);
        return box;
    }

    void BuildLevelSelect(MenuButtons menu, AudioSource music, AndroidAdMobBannerRewardedVideo rewarded)
    {
        GameObject select = UI("LevelSelect", canvas, false);
        Group(select);
        menu.levelpanelparent = select;
        game.LevelSelectPanel = select;
        GameObject box = JumpBox(music, rewarded);
        // Eight level panels, of which only LevelPanel1 starts active; each gets its level number,
        // the shared box prefab and its own SpawnPoint child.
        for (int level = 1; level <= 8; level++)
        {
            GameObject panel = UI("LevelPanel" + level, select, level == 1);
            Label("LevelTitle", panel, "Level " + level);
            var script = panel.AddComponent<MenuLevelPanel>();
            script.LevelNum = level;
            script.prefab = box;
            script.gamescript = game;
            script.spawnPoint = UI("SpawnPoint", panel);
        }
        PanelButtons(menu, select);
        // The tutorial button is made without listeners and wired afterwards, because its handler
        // belongs to the TutorialMenuButton added after the button exists.
        Button start = Btn("Tutorial", select);
        var tutorial = start.gameObject.AddComponent<TutorialMenuButton>();
        start.onClick.AddListener(tutorial.StartLevelAtJump);
        tutorial.gameScript = game;
        tutorial.jumpNumber = 1;
        tutorial.sound = Clip("start");
        tutorial.musicsource = music;
        // These read game.otherButtonsCG and game.monolith, which must already be set by
        // BuildInGame and Build.
        tutorial.OtherButtonsCG = game.otherButtonsCG;
        tutorial.monolith = game.monolith;
    }

    void PanelButtons(MenuButtons menu, GameObject select)
    {
        // Both select screens get the same four buttons, so names such as "Home" also appear on
        // the in-game panel and may need an index with click.
        Btn("NextPanel", select, menu.NextLevelPanel);
        Btn("BackPanel", select, menu.BackLevelPanel);
        Btn("Home", select, menu.PanelToMain);
        Btn("Settings", select, game.SettingsButtonOnLevelSelect);
    }

    void BuildArcadeSelect(MenuButtons menu, AudioSource music)
    {
        GameObject select = UI("ArcadeLevelSelect", canvas, false);
        Group(select);
        menu.arcadeLevelPanelParent = select;
        game.ArcadeLevelSelectPanel = select;
        for (int level = 1; level <= 8; level++)
        {
            // As with the classic screen, only ArcadeLevel1 starts active.
            GameObject panel = UI("ArcadeLevel" + level, select, level == 1);
            Label("LevelTitle", panel, "Arcade Level " + level);
            var script = panel.AddComponent<ArcadeMenuLevelPanel>();
            script.LevelNum = level;
            script.Level = level;
            script.jumpNumber = 1;
            script.gamescript = game;
            // Both of the script's game fields and both of its level fields are filled with the
            // same values.
            script.gameScript = game;
            script.musicsource = music;
            script.sound = Clip("start");
            script.bigstar1 = UI("BigStar1", panel, false);
            script.bigstar2 = UI("BigStar2", panel, false);
            script.bigstar3 = UI("BigStar3", panel, false);
            script.smallstar1 = UI("SmallStar1", panel);
            script.smallstar2 = UI("SmallStar2", panel);
            script.smallstar3 = UI("SmallStar3", panel);
            script.lockpic = UI("lock", panel, false);
            // Unlike in the jump box, the arcade panel's faded box starts active and has a
            // CanvasGroup.
            script.fadedbox = UI("fadedbox", panel);
            Group(script.fadedbox);
            script.scorelabel = Label("PointsLabel", panel).gameObject;
            script.completedlabel = Label("CompletedLabel", panel).gameObject;
            // Each panel's start button calls StartLevelAtJump on that panel's own script,
            // starting at jump 1.
            script.arcadestartbutton = Btn("StartArcade", panel, script.StartLevelAtJump);
        }
        PanelButtons(menu, select);
    }

    void BuildPanels(GameObject inSpot, GameObject highSpot, PlayServiceCustomLBNew leaderboards)
    {
        GameObject landed = UI("LandedPanel", canvas, false);
        // The landed panel starts hidden at Highspot's local position.
        landed.transform.localPosition = highSpot.transform.localPosition;
        var panel = landed.AddComponent<LandedPanel>();
        game.LandedPanelScript = panel;
        game.leaderboardPanel = landed;
        panel.gameScript = game;
        panel.InSpot = inSpot;
        panel.Highspot = highSpot;
        panel.HighScoreGroup = UI("HighScoreGroup", landed);
        panel.HighHighScore = Label("HighScore", panel.HighScoreGroup);
        panel.HighStar1 = UI("HighStar1", panel.HighScoreGroup).transform;
        panel.HighStar2 = UI("HighStar2", panel.HighScoreGroup).transform;
        panel.HighStar3 = UI("HighStar3", panel.HighScoreGroup).transform;
        panel.HighMultiBox = UI("HighMultiBox", panel.HighScoreGroup, false);
        panel.HighMultiLabel = Label("HighMultiplier", panel.HighScoreGroup);
        panel.LowerScoreGroup = UI("LowerScoreGroup", landed);
        panel.LowerScore = Label("Score", panel.LowerScoreGroup);
        panel.LowerCurrentHigh = Label("CurrentHigh", panel.LowerScoreGroup);
        panel.LowStar1 = UI("LowStar1", panel.LowerScoreGroup).transform;
        panel.LowStar2 = UI("LowStar2", panel.LowerScoreGroup).transform;
        panel.LowStar3 = UI("LowStar3", panel.LowerScoreGroup).transform;
        panel.LowMultiBox = UI("LowMultiBox", panel.LowerScoreGroup, false);
        panel.LowMultiLabel = Label("LowMultiplier", panel.LowerScoreGroup);
        panel.LeaderboardGroup = UI("LeaderboardGroup", landed);
        Group(panel.LeaderboardGroup);
        // The landed panel's five leaderboard rows become the leaderboard script's lines; the game
        // over panel's rows fill arcadeLines below.
        leaderboards.lines = Rows(panel.LeaderboardGroup);
        // GooglePlayConnection.Instance is read here, when the delegate is made during Build, not
        // each time the button is clicked.
        panel.SignInButton = Btn("SignIn", landed, GooglePlayConnection.Instance.Connect).gameObject;
        panel.ReadOutLabel = Label("ReadOut", landed);
        panel.NextMultiplierButtonBox = Btn("NextJump", landed, game.NextButtonFromSuccessPanel).gameObject;
        panel.NextMultiplierButton = Label("NextMultiplier", panel.NextMultiplierButtonBox);
        SetStarSources(panel);

        // Unlike the landed panel, the game over panel is not moved to Highspot and has no
        // multiplier boxes.
        GameObject over = UI("GameOverPanel", canvas, false);
        var overPanel = over.AddComponent<GameOverArcadePanel1>();
        game.GameOverPanelScript = overPanel;
        game.gameoverpanelobject = over;
        overPanel.gameScript = game;
        overPanel.InSpot = inSpot;
        overPanel.PanelTitle = Tmp(UI("PanelTitle", over), "");
        overPanel.HighScoreGroup = UI("HighScoreGroup", over);
        overPanel.HighHighScore = Label("HighScore", overPanel.HighScoreGroup);
        overPanel.HighStar1 = UI("HighStar1", overPanel.HighScoreGroup).transform;
        overPanel.HighStar2 = UI("HighStar2", overPanel.HighScoreGroup).transform;
        overPanel.HighStar3 = UI("HighStar3", overPanel.HighScoreGroup).transform;
        overPanel.LowerScoreGroup = UI("LowerScoreGroup", over);
        overPanel.LowerScore = Label("Score", overPanel.LowerScoreGroup);
        overPanel.LowerCurrentHigh = Label("CurrentHigh", overPanel.LowerScoreGroup);
        overPanel.LowStar1 = UI("LowStar1", overPanel.LowerScoreGroup).transform;
        overPanel.LowStar2 = UI("LowStar2", overPanel.LowerScoreGroup).transform;
        overPanel.LowStar3 = UI("LowStar3", overPanel.LowerScoreGroup).transform;
        overPanel.LeaderboardGroup = UI("LeaderboardGroup", over);
        Group(overPanel.LeaderboardGroup);
        leaderboards.arcadeLines = Rows(overPanel.LeaderboardGroup);
        overPanel.SignInButton = Btn("SignIn", over, GooglePlayConnection.Instance.Connect).gameObject;
        overPanel.ReadOutLabel = Label("ReadOut", over);
        overPanel.NextMultiplierButtonBox = Btn("Continue", over, game.NextButtonFromArcadeGameover).gameObject;
        overPanel.ButtonLabel = Label("ButtonLabel", overPanel.NextMultiplierButtonBox);
        // Both result panels get their AudioSource and AudioClip fields filled through
        // SetStarSources.
        SetStarSources(overPanel);

        GameObject unlocked = UI("UnlockPanel", canvas, false);
        unlocked.transform.localPosition = highSpot.transform.localPosition;
        unlocked.AddComponent<UnlockedPlaySound>().sound = Clip("unlocked");
        unlock.gamescript = game;
        unlock.landedscript = panel;
        unlock.Unlockedpanel = unlocked;
        unlock.unlockedImage = UI("UnlockImage", unlocked).AddComponent<Image>();
        unlock.unlockPanelText = Label("UnlockText", unlocked);
        // Twelve blank unlock images match the twelve unlock texts below.
        unlock.unlockImages = Enumerable.Range(0, 12).Select(i => Art("unlock" + i)).ToArray();
        // Moves come from MoveNames[1] to MoveNames[9], Pike through Bolt, with Tuck at index 0
        // left out; three fixed lines follow for a total of twelve.
        unlock.unlocktext = Enumerable.Range(1, 9).Select(i => "New move: " + MoveNames[i])
            .Concat(new[] { "Second trick unlocked", "Direction switch unlocked", "Arcade mode unlocked" }).ToArray();
        Btn("OK", unlocked, unlock.UnlockPanelOkButton);

        GameObject complete = UI("TutorialCompletePanel", canvas, false);
        game.tutorialcompletePanel = complete;
        Label("CompleteText", complete, "Tutorial complete");
        Btn("Start", complete, game.StartButtonFromComplete);

        // The settings panel starts hidden; its buttons call reset and fill methods split between
        // Unlock and Game.
        GameObject settings = UI("SettingsPanel", canvas, false);
        game.SettingsPanell = settings;
        Btn("Done", settings, game.DoneButtonFromSettings);
        Btn("ResetScores", settings, unlock.ResetScores);
        Btn("FillScores", settings, unlock.FillScores);
        Btn("ResetUnlocks", settings, unlock.resetUnlockEvents);
        Btn("ResetGame", settings, unlock.ResetGame);
        Btn("ResetHighScores", settings, game.ResestScoresButton);
        Btn("Restart", settings, game.ResetLevel);
    }

    /// <summary>
    /// Ten move names; only indexes 1 to 9 are used, for the unlock texts.
    /// </summary>
    static readonly string[] MoveNames = { "Tuck", "Pike", "Scissor", "Knee Tuck", "Layout", "Super", "Stretched Pike", "Viper", "Plank", "Bolt" };

    void SetStarSources(MonoBehaviour panel)
    {
        // The public fields of the panel's runtime type are scanned, so each AudioSource field
        // gets its own child object named after the field.
        foreach (FieldInfo field in panel.GetType().GetFields().Where(f => f.FieldType == typeof(AudioSource)))
        {
            field.SetValue(panel, UI(field.Name, panel.gameObject).AddComponent<AudioSource>());
        }
        // AudioClip fields of the same panel get blank clips named after the field.
        foreach (FieldInfo field in panel.GetType().GetFields().Where(f => f.FieldType == typeof(AudioClip))) field.SetValue(panel, Clip(field.Name));
    }
}
