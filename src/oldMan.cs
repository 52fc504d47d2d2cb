/*
 * Starts a conversation the first time the player enters this trigger: it shows the hidden first
 * child and that child's second child, hands dialogue to the DialogueManager, pauses background
 * music, and sets stopMoving on the player's controller.
 */
using UnityEngine;

public class oldMan : MonoBehaviour {
    public GameObject playerController;
    private int count;
    public Dialogue dialogue;


    // Use this for initialization
    void Start () {
        transform.GetChild(0).gameObject.SetActive(false);
        count = 0;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag  == "Player" && count == 0)
        {
            count++;
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
            FindObjectOfType<DialogueManager>().StartDialogue(dialogue);
            SoundManager.instance.PauseBackgroundMusic();
            // When GetSceneCount returns 12, a separate music track is started as well.
            if(GameManager.instance.GetSceneCount() == 12)
            {
                SoundManager.instance.playNimiWizardMusic();
            }
            this.playerController.GetComponent<playerController>().stopMoving = true;
        }
    }


}
