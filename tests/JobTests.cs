using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests : PlayTest
{
    [Fact]
    public void Menu_OpensEachScreenAndComesBack()
    {
        // The Score and Credits screens lead back through a Menu button, but the Quit screen is
        // left with Non, which must return to the menu rather than end the program.
        foreach (STATE screen in new[] { STATE.SCORE, STATE.CREDITS, STATE.QUIT })
        {
            Assert.True(Scene.Click(screen == STATE.SCORE ? "Score" : screen == STATE.CREDITS ? "Credits" : "Quit"));
            Assert.Equal(screen, Screen);
            Assert.True(Scene.Click(screen == STATE.QUIT ? "Non" : "Menu"));
            Assert.Equal(STATE.MENU, Screen);
        }
        Assert.Contains("[audio] Nuit", Heard);
    }

    [Fact]
    public void NewGame_ClearsDecalsResetsScoreBuildsLevelAndFades()
    {
        // A clone-named object registered in boomPrefabs stands for a decal left by an earlier
        // death, and starting a new game must destroy it.
        var decal = new GameObject("Boom(Clone)");
        LevelDataManager.levelinstance.boomPrefabs.Add(decal);
        // Gives the score nonzero points first, so that the reset to zero can be seen.
        ScoreShower.Instance.AddPoints(3, 4);
        Scene.Click("NewGame");
        // Uses == so that a destroyed object compares equal to null, as Unity objects do.
        Assert.True(decal == null);
        Assert.Equal(0, ScoreShower.Instance.humanPoints);
        Assert.Equal(STATE.NEW_GAME, Screen);
        // (1, 0, 5) is the robot's start point in level 0, and later tests walk from it.
        Assert.Equal(new Vector3(1, 0, 5), Robot.transform.position);
        Assert.Contains("[audio] Onze", Heard);
        Assert.Contains("[audio] Voice01", Heard);
        Image black = Phase1_State.instance.black;
        // The black fade is still under way 2 s after the click and finished by 4.6 s, when its
        // image is switched off.
        Scene.Wait(2);
        Assert.True(black.gameObject.activeSelf && black.color.a > 0);
        Scene.Wait(2.6f);
        Assert.False(black.gameObject.activeSelf);
    }

    [Fact]
    public void ColourQuestion_TintsTheRobotAndShowsTheItems()
    {
        Scene.Click("NewGame");
        // At 1.9 s the colour buttons still refuse clicks, and 0.2 s later the question takes
        // them.
        Scene.Wait(1.9f);
        Assert.False(Scene.Click("Bleu"));
        Scene.Wait(0.2f);
        Assert.True(Scene.Click("Bleu"));
        Assert.Equal(new Color(0.5f, 0.7f, 1f, 1), Robot.Light_robot.color);
        Assert.False(Phase1_State.instance.couleurQuestion.activeSelf);
        Assert.True(Level("Arbre(Clone)").activeSelf);
        Assert.True(ScoreShower.Instance.HandInfos.activeSelf);
        Assert.Contains("[audio] Voice02", Heard);
    }

    [Fact]
    public void Moving_WalksTowardTheHeldPointWithSoundAndTheCameraFollows()
    {
        StartGame();
        float cameraX = Camera.main.transform.position.x;
        // The camera looks straight down, so screen point (5, 5) is floor point x 5, z 5. From (1,
        // 0, 5) the robot heads along +x, and the range 2.5 to 3.1 after 0.3 s means 5 to 7 units
        // a second.
        Scene.Mouse(5, 5);
        Scene.Wait(0.3f);
        Assert.InRange(Robot.transform.position.x, 2.5f, 3.1f);
        Assert.True(Robot.transform.forward.x > 0.9f);
        Assert.True(Robot.GetComponent<AudioSource>().isPlaying);
        Assert.True(Camera.main.transform.position.x > cameraX);
        // Letting go of the mouse must stop the robot's AudioSource within 0.1 s.
        Scene.Release();
        Scene.Wait(0.1f);
        Assert.False(Robot.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void UnlockItem_AsksItsQuestionAndTheAnswerFreesTheRobot()
    {
        StartGame();
        // The tree near (1, 7) asks its question and holds the robot until it is answered.
        // Reponse1 gives 2 points to the machine and none to the human, and removes the tree.
        Walk(1, 7, 0.5f);
        Assert.False(Robot.deplacementFunction);
        Assert.Equal("Un fruit pend à l'arbre. Que fais-tu ?", QuestionShower.s_Instance.m_AskText.text);
        Assert.True(Scene.Click("Reponse1"));
        Assert.Equal(0, ScoreShower.Instance.humanPoints);
        Assert.Equal(2, ScoreShower.Instance.machinePoints);
        Assert.False(Level("Arbre(Clone)").activeSelf);
        Assert.False(QuestionShower.s_Instance.m_Active);
        Assert.True(Robot.deplacementFunction);
        Assert.Contains("[audio] Voice03", Heard);

        // Something near (4, 7) stops the robot again. Continuer lets it move on, and so does
        // Deplacement after movement is switched off by hand.
        Walk(4, 7, 0.7f);
        Assert.False(Robot.deplacementFunction);
        Assert.True(Scene.Click("Continuer"));
        Assert.True(Robot.deplacementFunction);
        Robot.SetBoolDeplacement(false);
        Assert.True(Scene.Click("Deplacement"));
        Assert.True(Robot.deplacementFunction);
    }

    [Fact]
    public void Fruit_CarriedToTheLockOpensEveryDoor()
    {
        StartGame();
        Walk(1, 7, 0.5f);
        Scene.Click("Reponse0");
        // Once the tree's question is answered, walking to (1, 3) picks up the fruit, which rides
        // 1 above the robot. Carried to the lock at (8, 3), it is set down at (8, 0.5, 3).
        Walk(1, 3, 0.8f);
        Transform fruit = Level("Fruit(Clone)").transform;
        Assert.Equal(Robot.transform.position.y + 1, fruit.position.y);
        Assert.Contains("[audio] Fruit", Heard);
        Walk(8, 3, 1.4f);
        Assert.Equal(new Vector3(8, 0.5f, 3), fruit.position);
        Assert.False(Level("Verrou(Clone)").transform.GetChild(0).gameObject.activeSelf);
        Assert.Contains("[audio] Porte", Heard);
        Transform door = Level("Porte(Clone)").transform.GetChild(0);
        // Within 4 s the door's first child must have risen to a local height of 3 or more.
        Scene.Wait(4);
        Assert.True(door.localPosition.y >= 3);
    }

    [Fact]
    public void Mine_KillsTheRobotAndTheLevelIsBuiltAgain()
    {
        StartGame();
        // Two walks reach the item near (7, 7), whose Reponse0 scores 2 human points, so the reset
        // to 0 after the mine can be seen.
        Walk(7, 5, 1.2f);
        Walk(7, 7, 0.5f);
        Scene.Click("Reponse0");
        Assert.Equal(2, ScoreShower.Instance.humanPoints);
        Robot_Lvl1 robot = Robot;
        Walk(4, 1.5f, 1.5f);
        Assert.Equal(1, ScoreShower.Instance.death);
        Assert.Equal(0, ScoreShower.Instance.humanPoints);
        Assert.Single(LevelDataManager.levelinstance.boomPrefabs);
        Assert.False(robot.GetComponent<MeshRenderer>().enabled);
        Assert.Contains("[audio] Explosion", Heard);
        // After the mine, the old robot stays hidden for about 2 s before it is destroyed and a
        // fresh robot is placed at the level-0 start.
        Scene.Wait(2.1f);
        Assert.True(robot == null);
        Assert.Equal(new Vector3(1, 0, 5), Robot.transform.position);
        Assert.Contains("[audio] Voice06", Heard);
    }

    [Fact]
    public void LevelEnd_LeadsThroughTheThreeLevelsToTheMenuAndSavesTheScore()
    {
        StartGame();
        Walk(1, 7, 0.5f);
        Scene.Click("Reponse1");
        // Each walk ends at a level exit: (11, 5) in level 0, then (1, 5) in level 1 and (5, 1) in
        // level 2. Finishing level 2 returns to the menu with the Phase2 button open.
        Walk(11, 5, 2);
        Assert.Equal(1, LevelManager.Instance.m_CurrentLevelID);
        Assert.Contains("[audio] Voice07", Heard);
        Assert.Contains("[audio] Sur-mer", Heard);
        Walk(1, 5, 0.6f);
        Assert.Equal(2, LevelManager.Instance.m_CurrentLevelID);
        Walk(5, 1, 1);
        Assert.Equal(STATE.MENU, Screen);
        Assert.True(Scene.Click("Phase2"));
        Assert.Equal(STATE.PHASE2, Screen);
        Scene.Click("Menu");
        Assert.True(Scene.Click("Score"));
        // The saved line holds the run's human and machine points, 0 and 2 from Reponse1, followed
        // by the time.
        Assert.StartsWith("Phase 1 : Humain 0, Machine 2, Temps ", ScoreSaver.Instance.phaseTexts[0].text);
    }

    [Fact]
    public void Phase2_BuildsLevel0AndPhase3IsAPlainScreen()
    {
        // Opens the Phase2 button directly, without playing phase 1, and ActiverPhase(2) does the
        // same for Phase3.
        Menu_StateMachine.instanceMenu.ActiverPhase(1);
        Assert.True(Scene.Click("Phase2"));
        Assert.Equal(STATE.PHASE2, Screen);
        Assert.Equal(new Vector3(1, 0, 5), Robot.transform.position);
        Assert.True(Scene.Click("Menu"));
        // Going back to the menu must leave the level with no blocks.
        Assert.Equal(0, LevelManager.Instance.levelData.childCount);
        Menu_StateMachine.instanceMenu.ActiverPhase(2);
        Assert.True(Scene.Click("Phase3"));
        Assert.Equal(STATE.PHASE3, Screen);
    }

    [Fact]
    public void Quit_YesEndsTheProgram()
    {
        // Program.Main reads commands from the console. After click Oui the program ends, so the
        // show command that follows must produce no Ecran : line.
        Console.SetIn(new StringReader("click Quit\nclick Oui\nshow\n"));
        Program.Main();
        Assert.True(Application.quitRequested);
        Assert.Contains("Quitter", Heard);
        Assert.DoesNotContain("Ecran :", Heard);
    }

    [Fact]
    public void Behavior_WalksAndJumpsOnlyOnTheGround()
    {
        var floor = new GameObject("Sol");
        floor.AddComponent<Collider>();
        floor.transform.position = new Vector3(50, 0, 0);
        var body = new GameObject("Perso");
        // The body starts 0.6 up, resting on the floor box. One frame with right and space held
        // must set moving and jump but not airSpace, and give a z velocity of 1.
        body.transform.position = new Vector3(50, 0.6f, 0);
        body.AddComponent<Rigidbody>();
        Animator animator = body.AddComponent<Animator>();
        body.AddComponent<Behavior>();
        Input.Hold(KeyCode.RightArrow, true);
        Input.Hold(KeyCode.Space, true);
        Engine.Frame();
        Assert.True(animator.GetBool("moving") && animator.GetBool("jump") && !animator.GetBool("airSpace"));
        Assert.Equal(1, body.GetComponent<Rigidbody>().velocity.z, 3);
        // Jump stays set for a single frame only, and 0.2 s later the body must be in the air
        // above 0.75.
        Engine.Frame();
        Assert.False(animator.GetBool("jump"));
        Scene.Wait(0.2f);
        Assert.True(animator.GetBool("airSpace") && body.transform.position.y > 0.75f);
    }

    [Fact]
    public void CraneDoor_RisesTwoUnitsInOneSecond()
    {
        var crane = new GameObject("Grue");
        crane.transform.position = new Vector3(1, 0, 0);
        crane.AddComponent<CraneDoor>().StartAnimation();
        // At 0.5 s the crane is between 0.5 and 1.5 up. By 1.1 s it must sit exactly 2 above its
        // start, so the rise stops at 2.
        Scene.Wait(0.5f);
        Assert.InRange(crane.transform.position.y, 0.5f, 1.5f);
        Scene.Wait(0.6f);
        Assert.Equal(new Vector3(1, 2, 0), crane.transform.position);
    }

    [Fact]
    public void Lookat_TurnsTowardItsCameraChild()
    {
        var head = new GameObject("Tete");
        var eye = new GameObject("Camera");
        eye.transform.SetParent(head.transform);
        // The child camera sits 3 units along -x from the head, so after one frame the head must
        // face straight along -x.
        eye.transform.position = new Vector3(-3, 0, 0);
        head.AddComponent<Lookat>();
        Engine.Frame();
        Assert.Equal(-1, head.transform.forward.x, 4);
    }
}
