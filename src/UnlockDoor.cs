using UnityEngine;

/// <summary>
/// The lock: the robot leaves its fruit here to open the doors. Its first child is the lock's visual.
/// </summary>
public class UnlockDoor : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        Robot_Lvl1 robot = other.GetComponent<Robot_Lvl1>();
        if (robot != null)
        {
            robot.LeaveFruit(this);
        }
    }
}
