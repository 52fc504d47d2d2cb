/*
 * Spawns a platformClone as its own child every 3 seconds; the first spawn waits for the
 * inspector's delay.
 */
using UnityEngine;

public class magicPlatformCreator : MonoBehaviour
{

    public GameObject platformClone;
    public float delay = 3f;

    void FixedUpdate()
    {
        delay -= Time.deltaTime;

        if (delay < 0f)
        {
            GameObject obj = Instantiate(platformClone, transform.position, transform.rotation);
            obj.transform.parent = this.transform;

            delay = 3f;
        }
    }
}
