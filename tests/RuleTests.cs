/*
 * Checks the level rules on small maps built straight into level 0. Each pixel's colour picks a
 * block type through the level manager's prefab table, and its column and row give the block's
 * place. The last test plays a started game to show that nothing is carried and no mine kills
 * before the first item is unlocked.
 */
using System;
using UnityEngine;
using Xunit;
using BlockType = LevelManager.BlockType;

public class RuleTests : PlayTest
{
    static Color Pixel(BlockType type)
    {
        return Array.Find(LevelManager.Instance.m_TypedPrefabs, p => p.type == type).color;
    }

    // Builds level 0 from a map given bottom row first.
    static void Build(int width, params Color[] pixels)
    {
        // The height is the pixel count divided by the width, rounded down: 6 pixels at width 2
        // make 3 rows.
        var map = new Texture2D(width, pixels.Length / width);
        map.SetPixels(pixels);
        LevelManager.Instance.phase_Levels[0] = map;
        LevelManager.Instance.CreateLevel(0);
    }

    [Fact]
    public void LevelBuilding_RoundsColoursSkipsUnknownOnesAndPlacesBlocks()
    {
        Color fruit = Pixel(BlockType.Fruit);
        fruit.g = 0.503f;
        // Rows from z 0 are: fruit and Collider, Vide and an unknown grey, Mine2 and Plateforme.
        // Vide and the grey make no block, and the grey logs Wrong Color, which leaves 4 children.
        Build(2, fruit, Pixel(BlockType.Collider), Pixel(BlockType.Vide), new Color(0.3f, 0.3f, 0.3f), Pixel(BlockType.Mine2), Pixel(BlockType.Plateforme));
        Assert.Contains("[error] Wrong Color", Heard);
        Assert.Equal(4, LevelManager.Instance.levelData.childCount);
        Assert.Equal(Vector3.zero, Level("Fruit(Clone)").transform.position);
        Assert.Equal(new Vector3(1, 1, 0), Level("Collider(Clone)").transform.position);
        Assert.Equal(1, Level("Mine2(Clone)").transform.forward.x, 4);
        Assert.Equal(new Vector3(1, 0, 2), Level("Plateforme(Clone)").transform.position);

        // In the XY plane the map row becomes the height, so the platform on row 2 moves from z 2
        // to y 2.
        LevelManager.Instance.m_CurrentSceneType = LevelManager.GameType.XYPlane;
        LevelManager.Instance.CreateLevel(0);
        Engine.Frame();
        Assert.Equal(new Vector3(1, 2, 0), Level("Plateforme(Clone)").transform.position);
    }

    [Fact]
    public void Mines_TurnBackAtWallsAndAtOtherMines()
    {
        Color wall = Pixel(BlockType.Collider), floor = Pixel(BlockType.Plateforme), mine = Pixel(BlockType.Mine1);
        // The map is a one-wide column from z 0: wall, mine, floor, floor, mine, wall. Children 1
        // and 4 are the two mines, which must turn back at walls and at each other.
        Build(1, wall, mine, floor, floor, mine, wall);
        Transform lower = LevelManager.Instance.levelData.GetChild(1), upper = LevelManager.Instance.levelData.GetChild(4);
        float lowest = 1, highest = 1;
        for (int i = 0; i < 150; i++)
        {
            Engine.Frame();
            lowest = Math.Min(lowest, lower.position.z);
            highest = Math.Max(highest, lower.position.z);
            Assert.InRange(upper.position.z, 1.5f, 4.5f);
        }
        Assert.InRange(lowest, 0.5f, 1);
        Assert.InRange(highest, 1.5f, 3);
    }

    [Fact]
    public void Robot_NeitherCarriesNorDiesBeforeUnlocking()
    {
        StartGame();
        Walk(1, 3, 0.8f);
        Assert.Equal(new Vector3(1, 0, 3), Level("Fruit(Clone)").transform.position);
        Assert.DoesNotContain("[audio] Fruit", Heard);
        Walk(4, 1.5f, 2);
        Assert.Equal(0, ScoreShower.Instance.death);
        Assert.True(Level("Mine2(Clone)").activeSelf);
    }
}
