/*
 * Shows one thought bubble from ThoughtCanvas the first time the player enters this trigger, then
 * hides it after a delay; the done flag makes the whole sequence one-shot.
 */
using UnityEngine;

public class NimiThought : MonoBehaviour {
    public GameObject ThoughtCanvas;
    public GameObject stop;
    public int thoughtNumber;
    private bool done;

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player" && !done)
        {
            done = true;
            // All bubbles are hidden before the chosen one is shown.
            for (int i = 0; i < ThoughtCanvas.transform.childCount; i++)
            {
                ThoughtCanvas.transform.GetChild(i).gameObject.SetActive(false);
            }
            ThoughtCanvas.transform.GetChild(thoughtNumber).gameObject.SetActive(true);
            // Bubbles 2 and 3 stay up for 2 seconds, every other index for 1.5 seconds.
            if(thoughtNumber == 2)
            {
                Invoke("HideThought", 2);
            }
            else if (thoughtNumber == 3)
            {
                Invoke("HideThought", 2);
            }
            else
            {
                Invoke("HideThought", 1.5f);
            }
        }
    }

    void HideThought()
    {
        if (stop)
            stop.SetActive(false);
        // Bubble 4 chains to bubble 5, which hideLast clears 1.5 seconds later, so that sequence
        // lasts 3 seconds in all.
        if (thoughtNumber == 4)
        {
            ThoughtCanvas.transform.GetChild(thoughtNumber).gameObject.SetActive(false);
            ThoughtCanvas.transform.GetChild(5).gameObject.SetActive(true);
            Invoke("hideLast", 1.5f);
        }
        else
        {
            ThoughtCanvas.transform.GetChild(thoughtNumber).gameObject.SetActive(false);
        }
    }

    void hideLast()
    {
        ThoughtCanvas.transform.GetChild(5).gameObject.SetActive(false);
    }
}
