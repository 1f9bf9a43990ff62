/*
 * Shows one question at a time in a panel under the first child and turns the chosen answer into
 * points. The robot stops when a question opens and moves again after it is answered.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestionShower : MonoBehaviour
{
    public static QuestionShower s_Instance;
    public Text m_AskText;
    public Text[] m_AnswerTab;
    private QuestionManager m_CurrentQuestion;
    public bool m_Active;

    // Use this for initialization
    void Start()
    {
        s_Instance = this;
        ActiveShower(false);
    }

    void ActiveShower(bool active)
    {
        transform.GetChild(0).gameObject.SetActive(active);
        m_Active = active;
    }

    public void ActiveQuestion(QuestionManager newQuestion)
    {
        ActiveShower(true);

        m_AskText.text = newQuestion.m_Question;
        // A question may not have more answers than there are labels, or indexing m_AnswerTab
        // throws.
        for (int i = 0; i < newQuestion.m_ReponseAnswer.Length; i++)
        {
            m_AnswerTab[i].text = newQuestion.m_ReponseAnswer[i].text;
        }
        // A label with no answer in this question is hidden, so no stale answer can be clicked.
        for (int i = 0; i < m_AnswerTab.Length; i++)
        {
            m_AnswerTab[i].gameObject.SetActive(i < newQuestion.m_ReponseAnswer.Length);
        }

        m_CurrentQuestion = newQuestion;
    }

    /// <summary>
    /// reponseID indexes the current question's answers. The question object is then hidden so it
    /// cannot be asked again.
    /// </summary>
    public void Answer(int reponseID)
    {
        ScoreShower.Instance.AddPoints(m_CurrentQuestion.m_ReponseAnswer[reponseID].humanPoints, m_CurrentQuestion.m_ReponseAnswer[reponseID].mecanicPoints);
        ActiveShower(false);
        m_CurrentQuestion.gameObject.SetActive(false);
        Robot_Lvl1.instanceRobot.SetBoolDeplacement(true);


        // The question object must carry an Unlock_functionalities component, whose type picks the
        // voice line to play.
        if (m_CurrentQuestion.GetComponent<Unlock_functionalities>().type == Unlock_functionalities.UNLOCK_ITEMS.FRUIT)
        {
            SoundManager.PlaySound("Voice03");
        }
        if (m_CurrentQuestion.GetComponent<Unlock_functionalities>().type == Unlock_functionalities.UNLOCK_ITEMS.MAIN)
        {
            SoundManager.PlaySound("Voice04");
        }
        if (m_CurrentQuestion.GetComponent<Unlock_functionalities>().type == Unlock_functionalities.UNLOCK_ITEMS.CRANE)
        {
            SoundManager.PlaySound("Voice05");
        }
    }
}
