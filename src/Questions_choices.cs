/*
 * Handles the phase 1 colour question. Each colour button marks the question answered, tints the
 * robot light, hides this panel, reveals the unlock objects and hand info, and plays the next
 * voice line.
 */
using UnityEngine;

public class Questions_choices : MonoBehaviour {

    public void OnClickCouleurJaune()
    {
        // Setting clickCouleur first stops Phase1_State from showing the question again on its
        // next Update.
        Phase1_State.instance.clickCouleur = true;
        Color teinteChoisie = new Color(1, 0.8f, 0, 1);
        Robot_Lvl1.instanceRobot.SetMaterialColor(teinteChoisie);
        gameObject.SetActive(false);
        Phase1_State.instance.ActiveUnlockingObjects();
        ScoreShower.Instance.HandInfos.SetActive(true);
        SoundManager.PlaySound("Voice02");
    }
    public void OnClickCouleurBleu()
    {
        Phase1_State.instance.clickCouleur = true;
        Color teinteChoisie = new Color(0.5f, 0.7f, 1f, 1);
        Robot_Lvl1.instanceRobot.SetMaterialColor(teinteChoisie);
        gameObject.SetActive(false);
        Phase1_State.instance.ActiveUnlockingObjects();
        ScoreShower.Instance.HandInfos.SetActive(true);
        SoundManager.PlaySound("Voice02");
    }
    public void OnClickCouleurViolet()
    {
        Phase1_State.instance.clickCouleur = true;
        Color teinteChoisie = new Color(0.8f, 0.5f, 1, 1);
        Robot_Lvl1.instanceRobot.SetMaterialColor(teinteChoisie);
        gameObject.SetActive(false);
        Phase1_State.instance.ActiveUnlockingObjects();
        ScoreShower.Instance.HandInfos.SetActive(true);
        SoundManager.PlaySound("Voice02");
    }


    /// <summary>
    /// Turns robot movement on and leaves the other abilities as they are.
    /// </summary>
    public void OnClickDeplacement1()
    {
        Robot_Lvl1.instanceRobot.SetBoolDeplacement(true);
    }
}
