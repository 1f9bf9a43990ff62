/*
 * Builds each level from a map texture. Each pixel's colour, rounded to two decimals, is looked up
 * in tables that Init builds from the inspector prefab list, and the matching prefab is placed at
 * that pixel's grid spot under the level root. Awake sets the static instance and then runs Init,
 * which CreateLevel relies on. A rebuild first destroys the root's children.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public enum GameType
    {
        XZPlane,
        XYPlane,
        TPS
    }

    public enum BlockType
    {
        Start,
        End,
        Plateforme,
        Collider,
        Voiture,
        Vide,
        Arbre,
        Fruit,
        Verrou,
        Porte,
        Main,
        Crane,
        Portail1,
        Portail2,
        Mine1,
        Mine2,
        Count,
    }

    private static LevelManager s_Instance;

    [System.Serializable]
    public struct TypedPrefab
    {
        public BlockType type;
        public Color color;
        public GameObject prefab;
    }

    public Texture2D[] phase_Levels;
    public int m_CurrentLevelID;
    public static int m_MaxLevel = 3;
    public int m_PhaseID;
    public Transform levelData;
    public Collider m_MouseClickCollider;

    public float m_ScaleFactor;
    [SerializeField]
    public TypedPrefab[] m_TypedPrefabs;
    public Dictionary<BlockType, List<GameObject>> m_PrefabsDictionary;

    public static LevelManager Instance
    {
        get { return s_Instance; }
        set { s_Instance = value; }
    }

    public Dictionary<Color, List<BlockType>> m_ColorDictionary;

    // Level Based BS

    public GameType m_CurrentSceneType;
    public Texture2D m_ShadowMap;

    public void Awake()
    {
        s_Instance = this;
        Init();
    }

    #region Init



    /// <summary>
    /// Several entries can share a block type, which then gets a list of prefabs picked at random.
    /// Several types can share a colour, which then picks a random type per pixel.
    /// </summary>
    public void Init()
    {
        m_PrefabsDictionary = new Dictionary<BlockType, List<GameObject>>();
        m_ColorDictionary = new Dictionary<Color, List<BlockType>>();
        foreach (TypedPrefab elem in m_TypedPrefabs)
        {
            if (m_PrefabsDictionary.ContainsKey(elem.type))
            {
                m_PrefabsDictionary[elem.type].Add(elem.prefab);
            }
            else
            {
                m_PrefabsDictionary.Add(elem.type, new List<GameObject>());
                m_PrefabsDictionary[elem.type].Add(elem.prefab);
            }

            // Rounding to hundredths lets inspector colours and texture pixels compare equal
            // despite float noise, so 0.502 becomes 0.5. Alpha is not rounded, so it must match
            // exactly.
            Color c = elem.color;
            c.r = Mathf.Round(c.r * 100) / 100;
            c.g = Mathf.Round(c.g * 100) / 100;
            c.b = Mathf.Round(c.b * 100) / 100;
            if (m_ColorDictionary.ContainsKey(c))
            {
                m_ColorDictionary[c].Add(elem.type);
            }
            else
            {
                m_ColorDictionary.Add(c, new List<BlockType>());
                m_ColorDictionary[c].Add(elem.type);
            }
        }
    }

    /// <summary>
    /// levelID indexes phase_Levels, so it must lie within that array. isNewStart also resets the
    /// robot light to white.
    /// </summary>
    public void CreateLevel(int levelID, bool isNewStart = false)
    {
        m_CurrentLevelID = levelID;
        if (levelID == 0)
        {
            SoundManager.PlayMusic("Onze");
        }
        if (levelID > 0)
        {
            SoundManager.PlayMusic("Sur-mer");
        }

        Debug.Log(phase_Levels[m_CurrentLevelID]);
        m_ShadowMap = phase_Levels[m_CurrentLevelID];

        // The root is turned on first, because leaving the phase 1 state turns it off.
        levelData.gameObject.SetActive(true);
        DestroyLevel();
        m_MouseClickCollider.transform.position = new Vector3(m_ShadowMap.width, -1f, m_ShadowMap.height);
        m_MouseClickCollider.transform.localScale = new Vector3(m_ShadowMap.width * 2, 1, m_ShadowMap.height * 2);
        // GetPixels lists rows from the bottom, left to right, so pixel (x, y) sits at x + y *
        // width; for example, (3, 2) in a 20-wide map is index 43.
        Color[] colorTab = m_ShadowMap.GetPixels();
        for (int x = 0; x < m_ShadowMap.width; x++)
        {
            for (int y = 0; y < m_ShadowMap.height; y++)
            {
                Color c = colorTab[x + y * m_ShadowMap.width];
                c.r = Mathf.Round(c.r * 100) / 100;
                c.g = Mathf.Round(c.g * 100) / 100;
                c.b = Mathf.Round(c.b * 100) / 100;
                InstantiateBlockByColor(c, x, y);
            }
        }
        // activer les fonctionnalités
        if (levelID != 0)
        {
            // From level 1 on, every robot ability is turned on at once; level 0 leaves them as
            // they are.
            FindObjectOfType<Robot_Lvl1>().ActiveAllFunctionnalities();
        }

        if (isNewStart)
        {
            FindObjectOfType<Robot_Lvl1>().Light_robot.color = Color.white;
        }
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so childCount stays fixed and the index loop
    /// reaches every child.
    /// </summary>
    public void DestroyLevel()
    {
        for (int i = 0; i < levelData.childCount; i++)
        {
            Transform child = levelData.GetChild(i);
            Destroy(child.gameObject);
        }
    }

    #endregion

    #region Instantiate Level

    /// <summary>
    /// A colour found in no entry is logged and skipped, and Vide places nothing. Collider blocks
    /// are raised one unit and Mine2 blocks are turned 90 degrees about Y.
    /// </summary>
    void InstantiateBlockByColor(Color blockColor, int xPosition, int yPosition)
    {
        int id = GetBlockTypeByColor(blockColor);
        if (id < 0)
        {
            Debug.LogError("Wrong Color (" + blockColor + ") in shadowMap detected on pixel : " + xPosition + "/" + yPosition);
            return;
        }

        if (id == (int)BlockType.Vide)
        {
            return;
        }

        Vector3 position = GetBlockPositionByPixelPosition(xPosition, yPosition, m_CurrentSceneType);

        if (id == (int)BlockType.Collider)
        {
            position += Vector3.up;
        }

        List<GameObject> prefabList = m_PrefabsDictionary[(BlockType)id];

        int randomValue = 0;
        if (prefabList.Count > 1)
        {
            randomValue = Random.Range(0, prefabList.Count);
        }
        Quaternion rotation;
        if (id == (int)BlockType.Mine2)
        {
            rotation = Quaternion.Euler(0, 90, 0);
        }
        else
        {
            rotation = Quaternion.identity;
        }
        // Parenting each block to the level root is what lets DestroyLevel remove it on the next
        // rebuild.
        GameObject go = Instantiate(prefabList[randomValue], position, rotation) as GameObject;
        go.transform.SetParent(levelData, true);
    }

    #endregion

    int GetBlockTypeByColor(Color blockColor)
    {
        List<BlockType> typeList;
        if (m_ColorDictionary.TryGetValue(blockColor, out typeList))
        {
            // Random.Range with integers excludes the upper bound, so any index of the list can be
            // picked.
            return (int)typeList[Random.Range(0, typeList.Count)];
        }
        return -1;
    }

    /// <summary>
    /// The pixel's x becomes world X. Its y becomes Z for XZPlane and TPS or Y for XYPlane, and the
    /// result is scaled: pixel (3, 5) with factor 2 on XZPlane gives (6, 0, 10).
    /// </summary>
    Vector3 GetBlockPositionByPixelPosition(int xPosition, int yPosition, GameType gameType)
    {
        Vector3 returnValue = Vector3.zero;
        switch (gameType)
        {
            case GameType.XZPlane:
            case GameType.TPS:
                returnValue = new Vector3(xPosition, 0, yPosition);
                break;
            case GameType.XYPlane:
                returnValue = new Vector3(xPosition, yPosition, 0);
                break;
        }
        return returnValue * m_ScaleFactor;
    }
}
