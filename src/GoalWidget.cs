using Achievements;
using UnityEngine;

/// <summary>
/// Shows a goal's localized text and what remains of it, refreshed on every statistic change; a
/// null goal shows nothing.
/// </summary>
public class GoalWidget : MonoBehaviour
{
    public UILabel descriptionLabel;
    public UILabel remainingLabel;

    private Achievement goal;

    void Awake()
    {
        AchievementSystem.onConditionChanged += ConditionChanged;
    }

    void OnDestroy()
    {
        AchievementSystem.onConditionChanged -= ConditionChanged;
    }

    public void SetAchievement(Achievement goal)
    {
        this.goal = goal;
        Refresh();
    }

    private void ConditionChanged(ConditionType type)
    {
        Refresh();
    }

    private void Refresh()
    {
        if (goal == null)
        {
            descriptionLabel.text = string.Empty;
            remainingLabel.text = string.Empty;
            return;
        }

        descriptionLabel.text = Localization.Get(goal.locale);
        // One line per condition, e.g. "50" between "" and "m to go".
        string remaining = string.Empty;
        foreach (Condition c in goal.conditions)
        {
            if (remaining.Length > 0)
            {
                remaining += "\n";
            }
            remaining += c.prefix + c.GetRemaining() + c.suffix;
        }
        remainingLabel.text = remaining;
    }
}
