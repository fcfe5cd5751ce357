using Achievements;
using UnityEngine;

/// <summary>
/// One achievement on the mission complete screen.
/// </summary>
public class Badge : MonoBehaviour
{
    public UILabel nameLabel;

    public void SetAchievement(Achievement ac)
    {
        nameLabel.text = Localization.Get(ac.locale);
    }
}
