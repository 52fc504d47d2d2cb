/*
 * Shows a dialogue one sentence at a time, typewriter style, with a voice sound. StartDialogue
 * hides the pause controls, opens the panel and queues the sentences. Each DisplayNextSentence
 * call dequeues one sentence, picks the speaker and restarts the typing coroutine; an empty queue
 * leads to EndDialogue, which restores the controls and music and hides the panel two seconds
 * later. When GetSceneCount returns 12, typing the second-last sentence triggers a one-off
 * power-up on the player, and hiding the panel loads scene 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Dialogue
{
	public string name1;
	public string name2;
	[TextArea(3, 10)]
	public string[] sentences;
}

public class DialogueManager : MonoBehaviour {
	public Text nameText;
	public Text dialogueText;
	public Animator animator;
	// Use this for initialization
	void Start () {
		GetComponent<AudioSource>().Pause();
	}
	
	bool done;
	public GameObject nimi;
	private string person1;
	private string person2;
	public PauseScript pause;
	private Queue<string> DialogueSentences;
	public AudioClip powerUpSound;
	string sentence;

	public void StartDialogue(Dialogue dialogue)
	{
		DialogueSentences = new Queue<string>();
		if(pause) {
			pause.controlsVisible = false;
		}
		animator.SetBool("isOpen", true);

		nameText.text = dialogue.name1;
		person1 = dialogue.name1;
		person2 = dialogue.name2;
		DialogueSentences.Clear();

		foreach (string sentence in dialogue.sentences) {
			DialogueSentences.Enqueue(sentence);

		}
		DisplayNextSentence();
		GetComponent<AudioSource>().Play();
	}

	public void DisplayNextSentence()
	{
		GetComponent<AudioSource>().UnPause();
		if(DialogueSentences.Count == 0)
		{
			EndDialogue();
			return ;

		}

		sentence = DialogueSentences.Dequeue();
		// A leading "0" marks a line spoken by name2: the marker is stripped and nimi is shown.
		// Any other line is spoken by name1.
		if(sentence.Substring(0,1).Equals("0")) {
			sentence = sentence.Substring(1);
			nimi.SetActive(true);

			nameText.text = person2;
		}
		else {
			nimi.SetActive(false);
			nameText.text = person1;
		}


		// Stopping the running coroutine first means a call made during typing starts the next
		// sentence instead of running two typings at once.
		StopAllCoroutines();
		StartCoroutine(TypeSentence(sentence));




	}

	IEnumerator TypeSentence(string sentence)
	{
		dialogueText.text = string.Empty;
		int i = 1;
		foreach (char letter in sentence.ToCharArray()) {
			// i counts letters from 1, so this branch runs as the last letter is added and pauses
			// the voice once the sentence is fully shown.
			if(i == sentence.Length) {
				GetComponent<AudioSource>().Pause();
				if(GameManager.instance.GetSceneCount() == 12 && DialogueSentences.Count == 1 && !done) {
					// done keeps the power-up from running more than once for this manager.
					done = true;
					GameObject player = GameObject.FindGameObjectsWithTag("Player")[0];
					player.transform.position = new Vector2(player.transform.position.x, player.transform.position.y + 1.2f);
					player.GetComponent<Animator>().SetTrigger("powerup");
					AudioSource.PlayClipAtPoint(powerUpSound, new Vector3(transform.position.x, transform.position.y, -10), 1f);
				}
			}

			i++;
			dialogueText.text +=letter;
			yield return null;
		}
	}
	void EndDialogue()
	{
		GetComponent<AudioSource>().Pause();
		if(pause) {
			pause.controlsVisible = true;
		}
		animator.SetBool("isOpen", false);
		// hideChatPanel runs 2 seconds after isOpen is cleared and deactivates the panel's parent.
		Invoke("hideChatPanel", 2f);
		SoundManager.instance.UnPauseBackgroundMusic();

	}
	void hideChatPanel() {
		transform.parent.gameObject.SetActive(false);
		if(GameManager.instance.GetSceneCount() == 12) {
			GameManager.instance.showAd = false;
			GameManager.instance.LoadTheScene(2);
		}
	}

}
