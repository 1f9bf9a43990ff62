using UnityEngine;

public class DoorBehaviour : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The door rises at 0.5 units per second until its local height reaches 3; when closed it
        // snaps back to its rest position every frame.
        if (Robot_Lvl1.doorOpen)
        {
            if (transform.localPosition.y < 3)
            {
                transform.Translate(new Vector3(0,0.5f*Time.deltaTime,0));
            }
        }
        else
        {
            transform.localPosition = new Vector3(-0.01274374f, 1.13f, 0.005160457f);
        }
    }
}
