/*
 * Keeps a list of spawned boom markers, reachable through a static instance that only the first
 * started copy claims.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelDataManager : MonoBehaviour
{
    [HideInInspector]
    public List<UnityEngine.Object> boomPrefabs;
    public static LevelDataManager levelinstance;

    void Start()
    {
        boomPrefabs = new List<Object>();

        if (levelinstance != null)
        {
            Debug.Log("Singleton twice");
            return;
        }
        levelinstance = this;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
