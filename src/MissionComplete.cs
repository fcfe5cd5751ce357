/*
 * Builds and shows the mission-complete panel: it plays music, shows the current goal's localized
 * text, and lays out badges for the newest session achievements, newest first, up to four per row
 * on two rows. With no session achievements only the empty-state object is shown and both rows are
 * hidden. Finally the panel is activated and its animation played.
 */
using Achievements;
using System.Collections.Generic;
using UnityEngine;

public class MissionComplete : MonoBehaviour {
    public UILabel descriptionLabel;
    public GameObject noNewAcs;
    public Badge badgePrefab;
    public Transform line1;
    public Transform line2;

    public AudioClip music;

    public void Show()
    {
        GameLogicFly.PlayMusic(music, 0.3f);

        Achievement ac = AchievementSystem.currentGoal;
        descriptionLabel.text = Localization.Get(ac.locale);

        List<Achievement> sessionAc = The.gameLogicFly.sessionAchievements;
        if(sessionAc==null || sessionAc.Count<1)
        {
            noNewAcs.SetActive(true);
            line1.gameObject.SetActive(false);
            line2.gameObject.SetActive(false);
        }
        else
        {
            noNewAcs.SetActive(false);
            line1.gameObject.SetActive(true);
            line2.gameObject.SetActive(true);

            int count=sessionAc.Count;
            // Row one takes indexes count-1 down to count-4; for example, count 6 fills it with 5,
            // 4, 3, 2, and row two then gets 1 and 0.
            for (int i = count - 1; i > count - 5 && i>=0; i--)
            {
                Achievement a = sessionAc[i];
                Badge b=Instantiate(badgePrefab) as Badge;
                b.SetAchievement(a);
                // Reposition later overwrites each badge's local position, so this only matters
                // for badges left in place before it runs.
                b.transform.parent = line1;
                b.transform.localPosition = Vector3.zero;
                b.transform.localScale = Vector3.one;
            }
            for (int i = count - 5; i > count - 9 && i>=0; i--)
            {
                Achievement a = sessionAc[i];
                Badge b = Instantiate(badgePrefab) as Badge;
                b.SetAchievement(a);
                b.transform.parent = line2;
                b.transform.localPosition = Vector3.zero;
                b.transform.localScale = Vector3.one;
            }
            Reposition(line1);       
            Reposition(line2);
        }

        gameObject.SetActive(true);
        GetComponent<Animation>().Play();
    }
    static void Reposition(Transform transform)
    {
        // Centres the children 100 units apart around x=0, so three children sit at -100, 0 and
        // 100.
        float offset = -(100f * (transform.childCount - 1)) / 2f;
        foreach (Transform t in transform)
        {
            t.localPosition = new Vector3(offset, 0, 0);
            offset += 100;
        }
    }
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
