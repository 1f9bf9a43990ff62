using UnityEngine;

public class MineBehaviour : MonoBehaviour
{
    int sens = 1;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The mine moves along its local z axis at 10 units per second and turns back on a wall
        // collider or another mine.
        transform.Translate(0, 0, sens * 10 * Time.deltaTime);
    }

    void OnTriggerEnter(Collider collider)
    {

        Robot_Lvl1 robot = collider.GetComponent<Robot_Lvl1>();
        if (robot != null)
        {
            robot.Death(this);
        }

        // Walls are recognised by their spawned clone name, so renaming the prefab stops mines
        // from reversing.
        if (collider.gameObject.name == "Collider(Clone)" || collider.CompareTag("Mine"))
        {
            sens = -sens;
        }
    }
}
