using UnityEngine;

/// <summary>
/// Menu and score UI for the non-fly scene, driven through The.gameLogic.
/// </summary>
public class Gui : MonoBehaviour
{
    /// <summary>
    /// кнопка старта
    /// </summary>
    public UIButton startButton;

    /// <summary>
    /// кнопка таблицы рекордов
    /// </summary>
    public UIButton scoresButton;

    /// <summary>
    /// объект логотипа игры
    /// </summary>
    public GameObject logo;

    /// <summary>
    /// текст очков
    /// </summary>
    public UILabel scoreText;

    /// <summary>
    /// текст монет
    /// </summary>
    public UILabel coinsText;

    /// <summary>
    /// сообственно  очки
    /// </summary>
    public int score;

    public void Awake()
    {
        The.ui = this;
        // Hidden until EnableScoresButon is called.
        NGUITools.SetActive(scoresButton.gameObject, false);
    }

    public int Score
    {
        get { return score; }
        set
        {
            score = value;
            scoreText.text = "Score: " + score;
        }
    }

    /// <summary>
    /// Активизация кнопки Scores
    /// </summary>
    public void EnableScoresButon()
    {
        NGUITools.SetActive(scoresButton.gameObject, true);
    }

    void Start()
    {
        // Start removes the button and logo, so this handler can fire only once.
        EventDelegate.Set(startButton.onClick, () =>
            {
                The.gameLogic.State = GameState.Started;
                Destroy(startButton.gameObject);
                Destroy(logo);
            });

        // The scores button does nothing when clicked yet.
        EventDelegate.Set(scoresButton.onClick, () =>
            {
            });

        // Before a run starts the label shows the stored high score, defaulting to 0.
        if (The.gameLogic.state != GameState.Started)
        {
            scoreText.text = "High Score: " + PlayerPrefs.GetInt("HighScore", 0);
        }
    }
}
