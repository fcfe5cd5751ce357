/*
 * Start-screen UI for the fly level. It registers itself as The.uiFly and hides the scores button.
 * On the start click it sets the game to Started and removes the button and logo. Before the game
 * starts, the score label shows the saved high score.
 */
using UnityEngine;

public class GuiFly : MonoBehaviour
{
    public UIButton startButton;
    public UIButton scoresButton;
    public GameObject logo;

    public UILabel scoreText;
    public UILabel coinsText;

    private int score;

    public void Awake()
    {
        The.uiFly = this;
        NGUITools.SetActive(scoresButton.gameObject, false);
    }


    public int Score
    {
        get { return score; }
        set
        {
            score = value;
            // Every assignment refreshes the label.
            scoreText.text = "Score: " + score;
        }
    }

    public void EnableScoresButon()
    {
        NGUITools.SetActive(scoresButton.gameObject, true);
    }

    void Start()
    {
        EventDelegate.Set(startButton.onClick, () =>
        {
            The.gameLogicFly.State = GameState.Started;
            Destroy(startButton.gameObject);
            Destroy(logo);
        });

        if (The.gameLogicFly.state != GameState.Started)
        {
            scoreText.text = "High Score: " + PlayerPrefs.GetInt("HighScore", 0);
        }
    }
}
