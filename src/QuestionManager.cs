/*
 * Holds one question and its answers with their human and mechanic points. Activating it fills the
 * question panel and stops robot movement.
 */
using UnityEngine;

public class QuestionManager : MonoBehaviour
{
    [System.Serializable]
    public struct Reponse
    {
        public string text;
        public int humanPoints;
        public int mecanicPoints;
    }
    public string m_Question;
    [SerializeField]
    public Reponse[] m_ReponseAnswer;

    public void ActiveQuestion()
    {
        QuestionShower.s_Instance.ActiveQuestion(this);
        Robot_Lvl1.instanceRobot.SetBoolDeplacement(false);
    }
}
