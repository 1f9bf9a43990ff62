using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in's scene is one static world: one test at a time, each on a freshly loaded scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class PlayTest
{
    readonly StringWriter m_Output = new StringWriter();

    protected PlayTest()
    {
        Console.SetOut(m_Output);
        Scene.Load();
    }

    protected string Heard
    {
        get { return m_Output.ToString(); }
    }

    protected static Robot_Lvl1 Robot
    {
        get { return Robot_Lvl1.instanceRobot; }
    }

    protected static STATE Screen
    {
        get { return Menu_StateMachine.instanceMenu.GetState(); }
    }

    protected static GameObject Level(string name)
    {
        return LevelManager.Instance.levelData.Find(name).gameObject;
    }

    protected static void Walk(float x, float z, float seconds)
    {
        Scene.Mouse(x, z);
        Scene.Wait(seconds);
        Scene.Release();
    }

    // A new game up to a yellow robot that may move.
    protected static void StartGame()
    {
        Scene.Click("NewGame");
        Scene.Wait(2.1f);
        Scene.Click("Jaune");
        Scene.Click("Deplacement");
    }
}
