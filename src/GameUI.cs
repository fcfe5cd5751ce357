using Achievements;
using UnityEngine;

/// <summary>
/// The fly scene's HUD: score and coins through GuiFly, lifes and shells on its own labels, the
/// current goal, achievement popups and the mission complete screen.
/// </summary>
public class GameUI : MonoBehaviour
{
    public static GameUI instance;

    public UILabel lifesLabel;
    public UILabel shellsLabel;
    public GoalWidget goal;
    public GameObject achievementPopup;
    public UILabel achievementLabel;
    public MissionComplete missionComplete;

    void Awake()
    {
        instance = this;
    }

    public static int Score
    {
        set { The.uiFly.Score = value; }
    }

    public static int Coins
    {
        set { The.uiFly.coinsText.text = "Coins: " + value; }
    }

    public static int Lifes
    {
        set { instance.lifesLabel.text = "Lifes: " + value; }
    }

    public static int Shells
    {
        set { instance.shellsLabel.text = "Shells: " + value; }
    }

    /// <summary>
    /// Shows the unlocked achievement's localized name on the popup.
    /// </summary>
    public void ShowAchievement(Achievement ac)
    {
        achievementLabel.text = Localization.Get(ac.locale);
        achievementPopup.SetActive(true);
    }

    public void ShowMissionComplete()
    {
        missionComplete.Show();
    }
}
