/*
 * Runs phase 1. Entering it builds level 0 and hides the unlock objects and hand info. The colour
 * question appears two seconds later and stays until a colour is picked, after which
 * ActiveUnlockingObjects brings the unlock objects back.
 */
using UnityEngine;
using UnityEngine.UI;

public class Phase1_State : State
{
    public GameObject couleurQuestion;
    [HideInInspector]
    public bool clickCouleur;
    float timer;
    Unlock_functionalities[] unlockItems;
    public Image black;

    public static Phase1_State instance;

    void Awake()
    {
        instance = this;
    }

    public override void Init()
    {
        LevelManager.Instance.CreateLevel(0);
        clickCouleur = false;
        timer = Time.time;
        couleurQuestion.SetActive(false);
        unlockItems = FindObjectsOfType<Unlock_functionalities>();
        foreach (var item in unlockItems)
        {
            item.gameObject.SetActive(false);
        }
        ScoreShower.Instance.HandInfos.SetActive(false);
        SoundManager.PlaySound("Voice01");
    }

    void Update()
    {
        // CrossfadeOutImage
        black.CrossFadeAlpha(0, 4.5f, false);

        // timer holds the entry time, so the question shows once two seconds have passed and
        // clickCouleur is still unset.
        if (Time.time - timer > 2f && couleurQuestion != null && !clickCouleur)
        {
            couleurQuestion.SetActive(true);
        }
        else
        {
            couleurQuestion.SetActive(false);
        }

        if (black.color.a == 0)
        {
            black.gameObject.SetActive(false);
        }
    }

    public void ActiveUnlockingObjects()
    {
        foreach (var item in unlockItems)
        {
            // Unity reports destroyed objects as null, so items removed since Init are skipped.
            if (item != null)
            {
                item.gameObject.SetActive(true);
            }
        }
    }

    public override void Exit()
    {

        // Hides the level root on exit; CreateLevel turns it back on.
        LevelManager.Instance.levelData.gameObject.SetActive(false);
    }
}
