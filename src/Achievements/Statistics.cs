/*
 * Keeps lifetime gameplay counters and a per-run tally, and stores them as one serialized Progress
 * record under the PlayerPrefs key "progress". The static constructor loads the stored values the
 * first time the class is used. Gameplay calls such as Died, AddCoin, SetDistance, ObjectDestroyed
 * and TransformCollected raise the lifetime count, and most also raise the session count. Each of
 * them then asks AchievementSystem to check the matching condition type. Only Save and Reset write
 * to storage, so counts gathered since the last Save live only in memory. SetHeroType must be kept
 * current, because SetDistance books new distance under the active hero.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Achievements
{
    public static class Statistics
    {
        /// <summary>
        /// Highest absolute distance value ever passed to SetDistance; unlike the Total counters it
        /// is replaced, not summed.
        /// </summary>
        public static long MaxDistanceMoved { get; private set; }
        public static long TotalDistanceMoved { get; private set; }
        public static long TotalDistanceRunned { get; private set; }
        public static long TotalDistanceJumped { get; private set; }
        public static long TotalDistanceFliedCopter { get; private set; }
        public static long TotalDistanceFliedZeppelin { get; private set; }
        public static long TotalCoinsCollected { get; private set; }
        public static long TotalTimesDied { get; private set; }
        public static long TotalTransformsCollected { get; private set; }
        public static long TotalObjectsDestroyed { get; private set; }

        /// <summary>
        /// Ids of finished achievements; Save joins them with commas into one string and Load
        /// splits that string back.
        /// </summary>
        public static string[] completeIds = new string[0];
        /// <summary>
        /// Restored by Load and zeroed by Reset; no other code in this class changes it.
        /// </summary>
        public static int currentGoal = 0;

        public static HeroType heroType;
        /// <summary>
        /// Set from outside; SetDistance reads it to book non-flying distance as jumped instead of
        /// run.
        /// </summary>
        public static bool inJump = false;
        public static SessionStats sessionStats = new SessionStats();


        /// <summary>
        /// Runs once, before the first member access, so stored progress is in memory before any
        /// counter is read or raised.
        /// </summary>
        static Statistics()
        {
            Load();
        }

        public static void Load()
        {
            // GetString returns an empty string when the key is absent, so a first run falls
            // through to a fresh Progress.
            string data = PlayerPrefs.GetString("progress");
            Progress progress = string.IsNullOrEmpty(data)
                ? new Progress()
                : Progress.Deserialize(data);

            MaxDistanceMoved = progress.maxDistanceMoved;
            TotalDistanceMoved = progress.totalDistanceMoved;
            TotalDistanceRunned = progress.totalDistanceRunned;
            TotalDistanceJumped = progress.totalDistanceJumped;
            TotalDistanceFliedCopter = progress.totalDistanceFliedCopter;
            TotalDistanceFliedZeppelin = progress.totalDistanceFliedZeppelin;
            TotalCoinsCollected = progress.totalCoinsCollected;
            TotalTimesDied = progress.totalTimesDied;
            TotalTransformsCollected = progress.totalTransformsCollected;
            TotalObjectsDestroyed = progress.totalObjectsDestroyed;

            currentGoal = progress.currentGoal;
            // An empty stored string means no completed ids; Split would turn it into one empty id.
            completeIds = string.IsNullOrEmpty(progress.completeAchievements)
                ? new string[0]
                : progress.completeAchievements.Split(',');
        }

        /// <summary>
        /// Copies every lifetime counter and the goal state into a new Progress and overwrites the
        /// single stored string; sessionStats is never stored.
        /// </summary>
        public static void Save()
        {
            var progress = new Progress()
            {
                maxDistanceMoved = MaxDistanceMoved,
                totalDistanceMoved = TotalDistanceMoved,
                totalDistanceRunned = TotalDistanceRunned,
                totalDistanceJumped = TotalDistanceJumped,
                totalDistanceFliedCopter = TotalDistanceFliedCopter,
                totalDistanceFliedZeppelin = TotalDistanceFliedZeppelin,
                totalCoinsCollected = TotalCoinsCollected,
                totalTimesDied = TotalTimesDied,
                totalTransformsCollected = TotalTransformsCollected,
                totalObjectsDestroyed = TotalObjectsDestroyed,

                currentGoal = currentGoal,
                completeAchievements = string.Join(",", completeIds),
            };
            var serialized = progress.Serialize();
            PlayerPrefs.SetString("progress", serialized);
        }

        /// <summary>
        /// Clears memory and then calls Save, so the stored progress is wiped as well.
        /// </summary>
        public static void Reset()
        {
            MaxDistanceMoved = 0;
            TotalDistanceMoved = 0;
            TotalDistanceRunned = 0;
            TotalDistanceJumped = 0;
            TotalDistanceFliedCopter = 0;
            TotalDistanceFliedZeppelin = 0;
            TotalCoinsCollected = 0;
            TotalTimesDied = 0;
            TotalTransformsCollected = 0;
            TotalObjectsDestroyed = 0;

            currentGoal = 0;
            completeIds = new string[0];

            sessionStats.Reset();
            Save();
        }

        public static void ResetSession()
        {
            sessionStats.Reset();
        }


        public static void Died()
        {
            TotalTimesDied++;

            // The check runs after the increment, so it sees the new total.
            AchievementSystem.CheckCondition(ConditionType.Death);
        }

        public static void AddCoin(int value)
        {
            TotalCoinsCollected += value;
            sessionStats.coinsCollected += value;

            AchievementSystem.CheckCondition(ConditionType.Coin);
        }

        /// <summary>
        /// Leaving the Copter or Zeppelin form clears that form's session flight distance, while
        /// the lifetime total is kept; e.g. after 40 flown as Copter, switching away sets
        /// sessionStats.distanceFliedCopter from 40 to 0.
        /// </summary>
        public static void SetHeroType(HeroType type)
        {
            if (heroType == HeroType.Copter && type != HeroType.Copter)
            {
                // reset old session flight record
                sessionStats.distanceFliedCopter = 0;
            }

            if (heroType == HeroType.Zeppelin && type != HeroType.Zeppelin)
            {
                // reset old session flight record
                sessionStats.distanceFliedZeppelin = 0;
            }

            heroType = type;
        }

        /// <summary>
        /// value is the absolute distance for this session, not an increment. The difference from
        /// the last stored value is what gets added: previous 100, value 130 adds 30 to the totals
        /// and to one category. A repeated or lower value gives a diff of 0 or less, so it returns
        /// early, adds nothing and triggers no check.
        /// </summary>
        public static void SetDistance(int value)
        {
            long diff = value - sessionStats.distanceMoved;
            if (diff <= 0)
            {
                return;
            }

            if (MaxDistanceMoved < value)
            {
                MaxDistanceMoved = value;
            }

            TotalDistanceMoved += diff;
            sessionStats.distanceMoved = value;

            // Copter and Zeppelin take priority; only other hero types are split between jumped
            // and run by inJump.
            if (heroType == HeroType.Copter)
            {
                sessionStats.distanceFliedCopter += diff;
                TotalDistanceFliedCopter += diff;
            }
            else if (heroType == HeroType.Zeppelin)
            {
                sessionStats.distanceFliedZeppelin += diff;
                TotalDistanceFliedZeppelin += diff;
            }
            else if (inJump)
            {
                TotalDistanceJumped += diff;
                sessionStats.distanceJumped += diff;
            }
            else
            {
                TotalDistanceRunned += diff;
                sessionStats.distanceRunned += diff;
            }

            AchievementSystem.CheckCondition(ConditionType.Distance);
        }

        public static void ObjectDestroyed()
        {
            sessionStats.objectsDestroyed++;
            TotalObjectsDestroyed++;

            AchievementSystem.CheckCondition(ConditionType.ObjectDestroy);
        }

        public static void TransformCollected()
        {
            sessionStats.transformsCollected++;
            TotalTransformsCollected++;

            AchievementSystem.CheckCondition(ConditionType.Transform);
        }
    }

    /// <summary>
    /// Counters for the current run only; Statistics.ResetSession and Statistics.Reset clear them,
    /// and they are never saved.
    /// </summary>
    public class SessionStats
    {
        public long distanceMoved = 0L;
        public long distanceRunned = 0L;
        public long distanceJumped = 0L;
        public long distanceFliedCopter = 0L;
        public long distanceFliedZeppelin = 0L;
        public long coinsCollected = 0L;
        public int transformsCollected = 0;
        public long objectsDestroyed = 0L;

        public void Reset()
        {
            distanceMoved = 0L;
            distanceRunned = 0L;
            distanceJumped = 0L;
            distanceFliedCopter = 0L;
            distanceFliedZeppelin = 0L;
            coinsCollected = 0L;
            transformsCollected = 0;
            objectsDestroyed = 0L;
        }
    }
}
