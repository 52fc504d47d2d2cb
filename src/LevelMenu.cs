/*
 * Sets up one level button in the level-select menu from the saved game. The level is locked
 * unless the previous level has a positive score, and the button shows this level's score and up
 * to three stars from LevelStars.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class LevelMenu : MonoBehaviour
{

    public int level;

    public GameObject star1;
    public GameObject star2;
    public GameObject star3;
    public GameObject LockedStone;
    public Text Number;
    private int score;

    // Start is called before the first frame update
    void Start()
    {
        //unlocking 
        if ((level > 0) && SaveAndLoad.savedGame[0].ScorePoints[level - 1] <= 0)
        {
            // Locked: every child is hidden, then LockedStone is shown again. Level 0 is never
            // locked and never reads index level - 1.
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
            LockedStone.SetActive(true);
        }
        else
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
            if (level > 0)
            {
                LockedStone.SetActive(false);
            }
        }

        // Stars start hidden so only the saved count shows; counts other than 1 to 3 show none.
        star1.SetActive(false);
        star2.SetActive(false);
        star3.SetActive(false);


        Number.text = SaveAndLoad.savedGame[0].ScorePoints[level] + string.Empty;

        switch (SaveAndLoad.savedGame[0].LevelStars[level])
        {
            case 1: star1.SetActive(true);
                break;
            case 2:
                star1.SetActive(true);
                star2.SetActive(true);
                break;
            case 3:
                star1.SetActive(true);
                star2.SetActive(true);
                star3.SetActive(true);
                break;
            default: break;
        }

    }

}
