/*
 * Keeps the first count entries of objects hidden until any collider enters this trigger, then
 * activates them all once; count must not exceed the array length or the loops go out of range.
 */
using UnityEngine;

public class ObectProducer : MonoBehaviour
{
    public GameObject[] objects;
    public int count;
    private bool active;

    // Use this for initialization
    void Start()
    {
        active = false;
        for (int j = 0; j < count; j++)
        {
            objects[j].SetActive(false);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!active)
        {
            active = true;
            int i = 0;
            while (i < count)
            {
                objects[i].SetActive(true);
                i++;
            }
        }
    }
}
