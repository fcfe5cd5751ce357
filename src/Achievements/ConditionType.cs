namespace Achievements
{
    /// <summary>
    /// The statistic a condition watches; Statistics passes it to AchievementSystem.CheckCondition.
    /// </summary>
    public enum ConditionType
    {
        Distance,
        Coin,
        Transform,
        ObjectDestroy,
        Death
    }
}
