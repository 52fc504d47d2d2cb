/*
 * Animates a Text label from "Loading" to "Loading..." by adding a dot every 0.3 s, then restarts
 * the 1.2 s cycle.
 */
using UnityEngine;
using UnityEngine.UI;

public class loadingScreen : MonoBehaviour
{
    private Text loading;

    private float delay = 1.2f;

    // Start is called before the first frame update
    void Start()
    {
        loading = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {

        delay -= Time.deltaTime;

        if (delay > 0.9f)
        {
            loading.text = "Loading";
        }
        else if (delay > 0.6f)
        {
            loading.text = "Loading.";
        }
        else if (delay > 0.3f)
        {
            loading.text = "Loading..";
        }
        else if (delay > 0)
        {
            loading.text = "Loading...";
        }
        else if (delay < 0)
        {
            // The rearming frame leaves the text unchanged, and the next frame starts again
            // without dots.
            delay = 1.2f;
        }
    }
}
