/*
 * Runs the main menu: Start hides the achievement panel, Escape quits the application, and
 * PlayPressed shows the panel and starts a coroutine that displays the current goal's localized
 * text and counts down from five, one second per step, before loading the game scene.
 */
using Achievements;
using System.Collections;
using UnityEngine;

public class MenuUI : MonoBehaviour {
    private const float TimeToShowAchievements=5;
    public GameObject menuScreen;
	public GameObject achievementScreen;
	public UILabel achievementDescription;
	public UILabel countdownLabel;

	void Start () {
		CloseMissionScreen();
	}

	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
		}
	}

	public void CloseMissionScreen(){
		NGUITools.SetActive(achievementScreen, false);
	}
	
	public void PlayPressed () {
        NGUITools.SetActive(achievementScreen, true);
        StartCoroutine(ShowNextMission());
	}

    IEnumerator ShowNextMission()
    {
        Achievement ac=AchievementSystem.currentGoal;
        if(ac!=null)
        {
            achievementDescription.text = Localization.Get(ac.id);
            int secondLeft = (int)(TimeToShowAchievements);
            while(secondLeft>0) 
            {
                countdownLabel.text = "" + secondLeft;
                yield return new WaitForSeconds(1);
                secondLeft--;
            }
        }
        // With no current goal this point is reached at once; if CloseMissionScreen hid the panel
        // during the countdown, no scene is loaded.
        if(achievementScreen.activeSelf)
            LoadGame();

    }
	
	public void LoadGame () {
        Application.LoadLevel("GameScene");
	}
}
