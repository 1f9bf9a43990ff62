/*
 * Builds the whole game scene in code, then drives it frame by frame for Program. Load clears the
 * engine and creates the managers and UI that are always present. It makes one screen per STATE,
 * with only the menu active, and an inactive Prefabs object whose children are the templates for
 * LevelManager's block types. It then plays one frame so every script gets Awake and Start. The
 * command methods act on that scene: Click presses an active button by name and plays a frame,
 * Mouse and Release hold or let go of the left button through Input, Wait plays frames for a span
 * of game time, and Show prints the current screen, its texts and the level.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the game's scene in code, as the engine would load it, and plays its frames.
/// </summary>
public static class Scene
{
    static GameObject s_Prefabs;

    public static void Load()
    {
        // Clearing first lets a later Load start from an empty scene, with time at zero. Nothing
        // made below gets Awake or Start until the Engine.Frame at the end of Load, so every field
        // assigned here is already set when those methods run.
        Engine.Clear();
        // Created first, so the frame loop, which walks objects in creation order, sends this
        // script Awake and Start before any other script.
        var machine = new GameObject("Menu_StateMachine").AddComponent<Menu_StateMachine>();

        // Always active: the HUD, the question panel, the level data, the scores and the sound.
        var hud = new GameObject("HUD");
        ScoreShower score = hud.AddComponent<ScoreShower>();
        score.scoreText = hud.AddComponent<Text>();
        score.HandInfos = Child(hud, "HandInfos");
        // While HandInfos is inactive, the Deplacement button placed under it later is skipped by
        // FindObjectsOfType, so "click Deplacement" finds nothing until HandInfos is shown.
        score.HandInfos.SetActive(false);
        Child(score.HandInfos, "Consigne").AddComponent<Text>().text = "Clique sur la main pour te déplacer";

        var shower = new GameObject("QuestionShower");
        QuestionShower questions = shower.AddComponent<QuestionShower>();
        DebugQuestions debug = shower.AddComponent<DebugQuestions>();
        GameObject panel = Child(shower, "Question");
        questions.m_AskText = Child(panel, "Intitule").AddComponent<Text>();
        questions.m_AnswerTab = new Text[3];
        for (int i = 0; i < 3; i++)
        {
            // A copy of the loop index is made per pass so each lambda keeps its own value;
            // capturing i itself would make all three buttons call Answer(3).
            int answer = i;
            // Makes buttons Reponse0, Reponse1 and Reponse2, whose Text components fill
            // m_AnswerTab in the same order; clicking Reponse1 calls questions.Answer(1).
            questions.m_AnswerTab[i] = Button(panel, "Reponse" + i, () => questions.Answer(answer)).AddComponent<Text>();
        }
        // Continuer calls the DebugQuestions script on the same object, not QuestionShower.
        Button(panel, "Continuer", debug.ContinueGame);

        new GameObject("LevelDataManager").AddComponent<LevelDataManager>();
        ScoreSaver saver = new GameObject("ScoreSaver").AddComponent<ScoreSaver>();
        SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        sound.musicSource = sound.gameObject.AddComponent<AudioSource>();
        sound.soundSource = sound.gameObject.AddComponent<AudioSource>();
        // Each space-separated word becomes one AudioClip, giving 13 clips.
        sound.clips = Array.ConvertAll("Nuit Onze Sur-mer Voice01 Voice02 Voice03 Voice04 Voice05 Voice06 Voice07 Porte Fruit Explosion".Split(' '), clip => new AudioClip(clip));

        // The screens, in STATE order.
        machine.stateGameObjectList = new State[7];
        // stateGameObjectList has one slot per STATE value and is filled by Screen at index
        // (int)state. The menu object holds Menu_State, which is the State stored in the list, and
        // a Buttons_State whose handlers its buttons call.
        Buttons_State menu = Screen<Menu_State>(machine, STATE.MENU).gameObject.AddComponent<Buttons_State>();
        machine.availablePhases = new bool[3];
        machine.availablePhasesButtons = new[]
        {
            Button(menu.gameObject, "NewGame", menu.OnClickPhase1).GetComponent<Button>(),
            Button(menu.gameObject, "Phase2", menu.OnClickPhase2).GetComponent<Button>(),
            Button(menu.gameObject, "Phase3", menu.OnClickPhase3).GetComponent<Button>(),
        };
        // All three phase buttons start with their Button component disabled; availablePhases has
        // one flag per button.
        foreach (Button phase in machine.availablePhasesButtons)
        {
            phase.enabled = false;
        }
        Button(menu.gameObject, "Score", menu.OnClickScore);
        Button(menu.gameObject, "Credits", menu.OnClickCredits);
        Button(menu.gameObject, "Quit", menu.OnClickQuit);

        Phase1_State phase1 = Screen<Phase1_State>(machine, STATE.NEW_GAME);
        // The colour question is a child of the NEW_GAME screen, with three buttons that call
        // Questions_choices on that child.
        phase1.couleurQuestion = Child(phase1.gameObject, "CouleurQuestion");
        Questions_choices choices = phase1.couleurQuestion.AddComponent<Questions_choices>();
        phase1.couleurQuestion.AddComponent<Text>().text = "De quelle couleur veux-tu être ?";
        Button(phase1.couleurQuestion, "Jaune", choices.OnClickCouleurJaune);
        Button(phase1.couleurQuestion, "Bleu", choices.OnClickCouleurBleu);
        Button(phase1.couleurQuestion, "Violet", choices.OnClickCouleurViolet);
        // Noir is an opaque black Image (alpha 1) kept in phase1.black.
        phase1.black = Child(phase1.gameObject, "Noir").AddComponent<Image>();
        phase1.black.color = new Color(0, 0, 0, 1);
        // The Deplacement button lives under the HUD's hidden HandInfos, not under the Phase1
        // screen, yet it calls the Phase1 choices script.
        Button(score.HandInfos, "Deplacement", choices.OnClickDeplacement1);

        Buttons_State scores = Screen<Buttons_State>(machine, STATE.SCORE);
        saver.phaseTexts = new Text[3];
        for (int i = 0; i < 3; i++)
        {
            // Texts Phase1 to Phase3 sit at indexes 0 to 2, and ScoreSaver.UpdateScore overwrites
            // them by phaseID, so phaseID 0 changes the text named Phase1.
            saver.phaseTexts[i] = Child(scores.gameObject, "Phase" + (i + 1)).AddComponent<Text>();
            saver.phaseTexts[i].text = "Phase " + (i + 1) + " : pas encore jouée";
        }
        Button(scores.gameObject, "Menu", scores.OnClickMenu);
        Buttons_State credits = Screen<Buttons_State>(machine, STATE.CREDITS);
        credits.gameObject.AddComponent<Text>().text = "Un robot apprend ses fonctions en répondant à des questions.";
        Button(credits.gameObject, "Menu", credits.OnClickMenu);
        // PHASE2 and PHASE3 only get a Menu button, wired to the menu screen's Buttons_State.
        Button(Screen<Phase2_State>(machine, STATE.PHASE2).gameObject, "Menu", menu.OnClickMenu);
        Button(Screen<Phase3_State>(machine, STATE.PHASE3).gameObject, "Menu", menu.OnClickMenu);
        Buttons_State quit = Screen<Buttons_State>(machine, STATE.QUIT);
        quit.gameObject.AddComponent<Text>().text = "Quitter le jeu ?";
        Button(quit.gameObject, "Oui", quit.OnClickDefinitiveQuit);
        Button(quit.gameObject, "Non", quit.OnClickMenu);

        // The level builder and its prefabs, kept as templates under one inactive object.
        s_Prefabs = new GameObject("Prefabs");
        // Inactive, so no template under it gets Update or trigger calls, and FindObjectsOfType
        // skips it. An Instantiate copy keeps the template's own active flag but has no parent, so
        // it is active.
        s_Prefabs.SetActive(false);
        // Layer 8 is the layer the robot's Sol mask selects below.
        var ground = new GameObject("Sol") { layer = 8 };
        ground.AddComponent<Collider>();
        LevelManager levels = new GameObject("LevelManager").AddComponent<LevelManager>();
        levels.levelData = new GameObject("Level").transform;
        levels.m_MouseClickCollider = ground.GetComponent<Collider>();
        levels.m_ScaleFactor = 1;
        levels.m_CurrentSceneType = LevelManager.GameType.XZPlane;
        levels.phase_Levels = new Texture2D[3];
        for (int i = 0; i < 3; i++)
        {
            levels.phase_Levels[i] = new Texture2D(1, 1) { name = "level" + i };
            // Each level is read from levels/level0.png to levels/level2.png next to the
            // executable. A missing file makes File.ReadAllBytes throw, which ends Load.
            levels.phase_Levels[i].LoadImage(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "levels", "level" + i + ".png")));
        }

        GameObject robot = Prefab("Robot");
        // Tagged Player, and its camera child MainCamera.
        robot.tag = "Player";
        Robot_Lvl1 robotScript = robot.AddComponent<Robot_Lvl1>();
        robot.AddComponent<Rigidbody>();
        robot.AddComponent<Collider>();
        robot.AddComponent<MeshRenderer>();
        robot.AddComponent<AudioSource>().clip = new AudioClip("Marche");
        robotScript.Target = Child(robot, "Target").transform;
        GameObject eye = Child(robot, "Camera");
        eye.tag = "MainCamera";
        // Children follow only their parent's position, so this camera stays offset by 9, 5.4 and
        // -10 from the robot whichever way the robot turns.
        eye.transform.localPosition = new Vector3(9, 5.4f, -10);
        eye.AddComponent<Camera>();
        eye.AddComponent<Follow_robot>().robot = robot.transform;
        robotScript.explodePrefab = Prefab("Explosion");
        robotScript.boomPrefab = Prefab("Boom");
        robotScript.Light_robot = new Material();
        // Builds a layer mask from the ground's layer: 1 << 8 = 256.
        robotScript.Sol = 1 << ground.layer;

        // Prefab's flag picks the collider: true gives a trigger, false a solid collider, and no
        // argument gives none.
        GameObject end = Prefab("End", true);
        end.AddComponent<LevelEnd>();
        // The wall is solid and 3 units tall. Contacts only reports pairs where one side is a
        // trigger, so two solid colliders never raise OnTriggerEnter.
        GameObject wall = Prefab("Collider", false);
        wall.transform.localScale = new Vector3(1, 3, 1);
        GameObject fruit = Prefab("Fruit", true);
        fruit.AddComponent<Fruit>();
        GameObject padlock = Prefab("Verrou", true);
        padlock.AddComponent<UnlockDoor>();
        Child(padlock, "Cadenas");
        GameObject door = Prefab("Porte");
        Child(door, "Battant").AddComponent<DoorBehaviour>();

        // The array's index is the BlockType value. There are 16 entries, and index 5 is null, so
        // that block type has no prefab.
        GameObject[] blocks =
        {
            robot, end, Prefab("Plateforme"), wall, Prefab("Voiture"), null,
            Item("Arbre", Unlock_functionalities.UNLOCK_ITEMS.FRUIT, "Un fruit pend à l'arbre. Que fais-tu ?", ("Je le cueille pour le partager", 2, 0), ("Je l'analyse avant d'y toucher", 0, 2), ("Je le laisse", 1, 1)),
            fruit, padlock, door,
            Item("Main", Unlock_functionalities.UNLOCK_ITEMS.MAIN, "Une main se tend vers toi. Que fais-tu ?", ("Je la serre", 2, 0), ("Je la scanne", 0, 2)),
            Item("Crane", Unlock_functionalities.UNLOCK_ITEMS.CRANE, "Un crâne gît au sol. Qu'en penses-tu ?", ("La vie est fragile", 2, 0), ("Une machine ne meurt pas", 0, 2), ("Je ne sais pas", 1, 1)),
            Prefab("Portail1"), Prefab("Portail2"), Mine("Mine1"), Mine("Mine2"),
        };
        // There are 16 colours, so colors[i] and blocks[i] line up for every i in the loop below.
        Color[] colors =
        {
            new Color(0, 1, 0), new Color(1, 0, 0), new Color(1, 1, 1), new Color(0, 0, 0), new Color(0.5f, 0.5f, 0.5f), new Color(0, 0, 1),
            new Color(0, 0.5f, 0), new Color(1, 0.5f, 0), new Color(1, 1, 0), new Color(0.5f, 0, 0), new Color(0, 1, 1), new Color(1, 0, 1),
            new Color(0, 0, 0.5f), new Color(0.5f, 0, 0.5f), new Color(0.5f, 0.5f, 0), new Color(0, 0.5f, 0.5f),
        };
        levels.m_TypedPrefabs = new LevelManager.TypedPrefab[blocks.Length];
        for (int i = 0; i < blocks.Length; i++)
        {
            levels.m_TypedPrefabs[i] = new LevelManager.TypedPrefab { type = (LevelManager.BlockType)i, color = colors[i], prefab = blocks[i] };
        }
        // This first frame sends Awake and Start to every script made above.
        Engine.Frame();
    }

    /// <summary>
    /// Creates a screen object named after its state and stores its State at index (int)state. For
    /// example, STATE.SCORE gives an inactive object "SCORE" in slot 2, while only MENU starts
    /// active.
    /// </summary>
    static T Screen<T>(Menu_StateMachine machine, STATE state) where T : State, new()
    {
        var screen = new GameObject(state.ToString());
        screen.SetActive(state == STATE.MENU);
        machine.stateGameObjectList[(int)state] = screen.AddComponent<T>();
        return (T)machine.stateGameObjectList[(int)state];
    }

    /// <summary>
    /// With worldPositionStays false, the child keeps its zero local position and sits exactly on
    /// its parent.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    static GameObject Button(GameObject parent, string name, Action onClick)
    {
        GameObject button = Child(parent, name);
        button.AddComponent<Button>().onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Every template goes under s_Prefabs, so Load must set s_Prefabs before the first call.
    /// </summary>
    static GameObject Prefab(string name, bool? trigger = null)
    {
        GameObject prefab = Child(s_Prefabs, name);
        if (trigger.HasValue)
        {
            prefab.AddComponent<Collider>().isTrigger = trigger.Value;
        }
        return prefab;
    }

    /// <summary>
    /// Makes an item template with a trigger, the unlock it grants and its question. Each answer
    /// tuple becomes a Reponse: ("Je le laisse", 1, 1) gives 1 human point and 1 machine point.
    /// </summary>
    static GameObject Item(string name, Unlock_functionalities.UNLOCK_ITEMS type, string question, params (string text, int human, int machine)[] answers)
    {
        GameObject item = Prefab(name, true);
        item.AddComponent<Unlock_functionalities>().type = type;
        QuestionManager manager = item.AddComponent<QuestionManager>();
        manager.m_Question = question;
        manager.m_ReponseAnswer = Array.ConvertAll(answers, a => new QuestionManager.Reponse { text = a.text, humanPoints = a.human, mecanicPoints = a.machine });
        return item;
    }

    /// <summary>
    /// A trigger template tagged "Mine" that carries MineBehaviour.
    /// </summary>
    static GameObject Mine(string name)
    {
        GameObject mine = Prefab(name, true);
        mine.tag = "Mine";
        mine.AddComponent<MineBehaviour>();
        return mine;
    }

    /// <summary>
    /// Plays round(seconds / 0.02) frames. "wait 1" gives 50 frames. "wait 0.03" gives round(1.5) =
    /// 2, and "wait 0.01" gives round(0.5) = 0, because Math.Round rounds halves to even. A quit
    /// request stops the loop early.
    /// </summary>
    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && !Application.quitRequested; i++)
        {
            Engine.Frame();
        }
    }

    // A click is taken within a frame, as the engine's event system takes it.
    public static bool Click(string name)
    {
        // Only active buttons are searched. Array.Exists stops at the first one with the given
        // name whose Click returns true, so at most one button is pressed.
        bool clicked = Array.Exists(UnityEngine.Object.FindObjectsOfType<Button>(), button => button.gameObject.name == name && button.Click());
        if (clicked)
        {
            Engine.Frame();
        }
        return clicked;
    }

    /// <summary>
    /// The two numbers become the screen position's x and y. The button stays held until Release,
    /// and no frame is played here, so a following wait lets scripts see it. GetKeyDown is true
    /// only in the first frame after the hold starts.
    /// </summary>
    public static void Mouse(float x, float z)
    {
        Input.mousePosition = new Vector3(x, z, 0);
        Input.Hold(KeyCode.Mouse0, true);
    }

    /// <summary>
    /// Ends the hold; scripts see it at the next frame.
    /// </summary>
    public static void Release()
    {
        Input.Hold(KeyCode.Mouse0, false);
    }

    public static void Show()
    {
        // Prints the current state, every active Text labelled by its object's name, then the
        // level.
        Console.WriteLine("Ecran : " + Menu_StateMachine.instanceMenu.GetState());
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            Console.WriteLine("  [" + text.gameObject.name + "] " + text.text);
        }
        ShowLevel(LevelManager.Instance.levelData);
    }

    /// <summary>
    /// Walks the whole level tree depth first, printing each active child that has a script, with
    /// its world position and, for the robot, its light colour. Children without a script are not
    /// printed but are still searched.
    /// </summary>
    static void ShowLevel(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            MonoBehaviour script = child.GetComponent<MonoBehaviour>();
            if (script != null && child.gameObject.activeInHierarchy)
            {
                Console.WriteLine("  " + child.gameObject.name + " " + child.position + (script is Robot_Lvl1 robot ? " couleur " + robot.Light_robot.color : ""));
            }
            ShowLevel(child);
        }
    }
}
