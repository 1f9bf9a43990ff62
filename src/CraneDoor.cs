/*
 * Raises this object two units straight up over a given time with a coroutine, then snaps it to
 * the exact end point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CraneDoor : MonoBehaviour
{
    public void StartAnimation()
    {
        StartCoroutine(C_DoorOpenAnimation(1));
    }

    public IEnumerator C_DoorOpenAnimation(float duration)
    {

        Vector3 startPosition = this.transform.position;

        float timer = 0;
        // Each frame moves it by the elapsed fraction, so 0.5 s of a 1 s run gives one unit; the
        // loop exits before t reaches 1.
        while (timer < duration)
        {
            this.transform.position = Vector3.Lerp(startPosition, startPosition + (Vector3.up * 2), timer / duration);
            yield return 0;
            timer += Time.deltaTime;
        }

        // round pos
        this.transform.position = (startPosition + (Vector3.up * 2));

    }
}
