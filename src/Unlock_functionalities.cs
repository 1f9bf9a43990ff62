using UnityEngine;

/// <summary>
/// An item that unlocks one function of the robot when touched, then asks its question.
/// </summary>
public class Unlock_functionalities : MonoBehaviour
{
    public enum UNLOCK_ITEMS
    {
        FRUIT,
        MAIN,
        CRANE
    }

    public UNLOCK_ITEMS type;

    void OnTriggerEnter(Collider other)
    {
        Robot_Lvl1 robot = other.GetComponent<Robot_Lvl1>();
        if (robot != null)
        {
            switch (type)
            {
                case UNLOCK_ITEMS.FRUIT:
                    robot.SetBoolAttraper(true);
                    break;
                case UNLOCK_ITEMS.MAIN:
                    robot.SetBoolDeplacement(true);
                    break;
                case UNLOCK_ITEMS.CRANE:
                    robot.SetBoolDeath(true);
                    break;
            }
            GetComponent<QuestionManager>().ActiveQuestion();
        }
    }
}
