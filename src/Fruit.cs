using UnityEngine;

public class Fruit : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0, 20 * Time.deltaTime, 0);
    }

    /// <summary>
    /// Only the robot reacts; whether the fruit is picked up is decided by the robot.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {

        Robot_Lvl1 robot = other.GetComponent<Robot_Lvl1>();
        if (robot != null)
        {
            robot.Action(this);
        }
    }
}
