/*
 * Acts as a one-shot tutorial trigger: when the player first enters it, an optional message is
 * passed to the PauseScript on MainCam and, depending on type, one or two control buttons start
 * blinking. For types 1 to 4, Start hooks each assigned button so a press reports its number (Left
 * 1, Right 2, Power 3, Jump 4) to StopButtonBlinking, which stops the blink only when the pressed
 * button matches the type.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotifyUser : MonoBehaviour {
    public GameObject MainCam;
    public string Message;
    public GameObject Left;
    public GameObject Right;
    public GameObject Power;
    public GameObject Jump;
    public int type;
    public bool ButtonPressed;
    public bool oneTime;

	// Use this for initialization
	void Start () {
        // Types 0 and below or 5 and above add no listeners; the trigger starts no blinking for
        // them either.
        if (type > 0 && type < 5)
        {
            if (Left)
                Left.GetComponent<Button>().onClick.AddListener(() => StopButtonBlinking(1));
            if (Right)
                Right.GetComponent<Button>().onClick.AddListener(() => StopButtonBlinking(2));
            if (Power)
                Power.GetComponent<Button>().onClick.AddListener(() => StopButtonBlinking(3));
            if (Jump)
                Jump.GetComponent<Button>().onClick.AddListener(() => StopButtonBlinking(4));
        }
	}
	
    void StopButtonBlinking(int buttonSeq)
    {
        switch(type)
        {
            // Either Left or Right ends the blinking of both.
            case 1:
                if(buttonSeq == 1 || buttonSeq ==2)
                {
                    Left.GetComponent<ControlButtonBlink>().StopBlinking();
                    Right.GetComponent<ControlButtonBlink>().StopBlinking();
                }
                break;
            case 2:
                if(buttonSeq == 4)
                {
                    Jump.GetComponent<ControlButtonBlink>().StopBlinking();
                }
                break;
            case 3:
                if(buttonSeq == 3)
                {
                    Power.GetComponent<ControlButtonBlink>().StopBlinking();
                }
                break;
            // Type 4 stops both Right and Jump only when Jump is pressed; a Right press alone
            // leaves them blinking.
            case 4:
                if(buttonSeq == 4)
                {
                    Right.GetComponent<ControlButtonBlink>().StopBlinking();
                    Jump.GetComponent<ControlButtonBlink>().StopBlinking();
                }
                break;
            default:
                break;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player" && !oneTime)
        {
            oneTime = true;
            // A negative type still consumes the one-shot flag but shows no message and starts no
            // blinking.
            if (type >= 0)
            {
                // An empty Message skips the on-screen command while still starting the blink for
                // the type.
                if(!Message.Equals(string.Empty))
                {
                    MainCam.GetComponent<PauseScript>().showCommand(Message);
                }
                switch (type)
                {
                    case 1:
                        Left.GetComponent<ControlButtonBlink>().startBlink = true;
                        Right.GetComponent<ControlButtonBlink>().startBlink = true;
                        break;
                    case 2:
                        Jump.GetComponent<ControlButtonBlink>().startBlink = true;
                        break;
                    case 3:
                        Power.GetComponent<ControlButtonBlink>().startBlink = true;
                        break;
                    case 4:
                        Right.GetComponent<ControlButtonBlink>().startBlink = true;
                        Jump.GetComponent<ControlButtonBlink>().startBlink = true;
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
