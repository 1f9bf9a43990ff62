using UnityEngine;

public class Follow_robot : MonoBehaviour
{
    public Transform robot;
    Vector3 initialPosition;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        // Eases toward a fixed offset behind the robot, closing about 5 × deltaTime of the gap
        // each step.
        transform.position = Vector3.Lerp(transform.position, robot.position + new Vector3(9, 5.4f, -10f), Time.deltaTime*5);
    }
}
