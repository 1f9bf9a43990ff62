using UnityEngine;

public class Lookat : MonoBehaviour
{
    public Transform target;
    // Start is called before the first frame update
    void Start()
    {
        // Only a direct child named Camera is found; if there is none, the target is null.
        target = transform.Find("Camera");
    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(target);
    }
}
