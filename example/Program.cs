using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The start: does the engine's part. It builds the scenes in code (GameScenes), runs the frame loop
// and feeds keys and clicks read from standard input, one command a line:
//   press KEY | release KEY | click OBJECTNAME | wait N | quit
GameScenes.StartGame();
string line;
while (!Host.quitRequested && (line = Console.ReadLine()) != null)
{
    var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0 || words[0].StartsWith("#")) continue;
    string arg = words.Length > 1 ? words[1].Trim() : "";
    switch (words[0])
    {
        case "press": Host.Press(Enum.Parse<KeyCode>(arg, true)); break;
        case "release": Host.Release(Enum.Parse<KeyCode>(arg, true)); break;
        case "click":
            var button = GameObject.Find(arg)?.GetComponent<Button>();
            if (button != null && button.IsInteractable()) button.onClick.Invoke();
            else Console.WriteLine("no button to click: " + arg);
            break;
        case "wait":
            Host.Step(int.Parse(arg));
            Console.WriteLine(Status());
            break;
        case "quit": return;
        default: Console.WriteLine("unknown command: " + line); break;
    }
}

static string Status()
{
    var player = UnityEngine.Object.FindObjectOfType<OruController>();
    var pause = UnityEngine.Object.FindObjectOfType<PauseScript>();
    string notify = pause != null && pause.notifyText.gameObject.activeInHierarchy ? pause.notifyText.text : "";
    string state = player == null ? "no player" :
        $"player ({player.transform.position.x:F2}, {player.transform.position.y:F2}) health {player.health:F1} power {player.powerSeq}/{player.SuperPower:F1} score {GameManager.instance.ScoreText?.text}";
    var cam = UnityEngine.Object.FindObjectOfType<CameraFollow>();
    string dead = cam != null && cam.playerDead ? " [death screen]" : "";
    return $"t={Time.time:F2} scene {SceneManager.GetActiveScene().buildIndex} {state}{dead} notify \"{notify}\"";
}
