using UnityEngine;

/// <summary>
/// Ground-checked character controller: right arrow walks forward, space jumps, but only while
/// standing on something.
/// </summary>
public class Behavior : MonoBehaviour
{
    public float speed = 1f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Input is ignored in the air, so movement and jump flags only change while grounded.
        if (CheckForGround())
        {
            this.GetComponent<Animator>().SetBool("airSpace", false); // anim saut

            //  déplacement

            if (Input.GetKey(KeyCode.RightArrow))
            {
                // The vertical part is kept, so a jump is not cut short while the ground ray still
                // meets the floor.
                this.GetComponent<Rigidbody>().velocity = this.transform.forward * this.speed + Vector3.up * this.GetComponent<Rigidbody>().velocity.y; // déplacement personnage

                this.GetComponent<Animator>().SetBool("moving", true); // anim marche
            }
            else
            {
                // Zeroing the horizontal velocity here also cancels any drift the moment the key is
                // released; the vertical part is kept for the same reason as above.
                this.GetComponent<Rigidbody>().velocity = Vector3.up * this.GetComponent<Rigidbody>().velocity.y;
                this.GetComponent<Animator>().SetBool("moving", false);
            }

            // saut

            bool jump = Input.GetKeyDown(KeyCode.Space);

            if (jump)
            {
                // A single physics step of upward force: with speed 1 and a mass of 1 it takes off at
                // 2 units per second.
                this.GetComponent<Rigidbody>().AddForce(Vector3.up * this.speed * 100);
                this.GetComponent<Animator>().SetBool("jump", true);
            }
            else
            {
                this.GetComponent<Animator>().SetBool("jump", false);
            }
        }
        else // reste en l'air
        {
            this.GetComponent<Animator>().SetBool("airSpace",true);
        }
        
    }

    private bool CheckForGround()
    {
        Debug.DrawLine(this.transform.position, this.transform.position - Vector3.up * 0.25f);

        // The ray reaches 0.25 units down the local up axis, so a tilted body probes at an angle
        // while the debug line stays vertical.
        return Physics.Raycast(this.transform.position, -this.transform.up, 0.25f);
    }
}
