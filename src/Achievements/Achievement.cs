/*
 * Tracks player goals and achievements against counters kept in Statistics, and both sides read
 * and write that state. A static constructor builds an ordered list of goals measured per session
 * and a list of lifetime achievements. It then sorts each achievement by the ids already saved in
 * Statistics.completeIds: finished ones are set aside, unlocked ones are indexed by condition
 * type, and ones still missing a required id wait under each of those ids. Gameplay code calls
 * CheckCondition with the ConditionType whose counter changed. That call raises events, tests the
 * current goal, and completes, records and saves any indexed achievement whose conditions now
 * hold, which may in turn unlock waiting ones. Each condition compares a threshold with one
 * Statistics counter and can report the difference as text.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace          Achievements
{
    /// <summary>
    /// All state lives in static fields filled by the static constructor. C# runs that constructor
    /// the first time any member is touched, so Statistics must already hold its saved data by
    /// then.
    /// </summary>
    public class AchievementSystem
    {

        /// <summary>
        /// Statistics.currentGoal is an index into this array, so inserting or reordering entries
        /// changes which goal a saved index points to. Goals are never indexed by type here; only
        /// currentGoal is tested.
        /// </summary>
        public static Achievement[] goals;
        /// <summary>
        /// These ids are what get stored in Statistics.completeIds, so renaming an id makes an
        /// earlier saved completion stop matching it.
        /// </summary>
        public static Achievement[] achievements;
		/// <summary>
		/// Filled at startup from saved ids and appended to as achievements complete.
		/// </summary>
		static List<Achievement> completeAchievements;
		/// <summary>
		/// Holds unfinished, unlocked achievements under the type of each of their conditions. One
		/// with conditions of two types sits in two lists until MarkAsComplete takes it out of the
		/// other.
		/// </summary>
		static Dictionary<ConditionType, List<Achievement>> actualTypeMap;
		/// <summary>
		/// Keyed by required id. An achievement with several requirements is listed under each of
		/// them.
		/// </summary>
		static Dictionary<string, List<Achievement>> dependables;

        /// <summary>
        /// Raised on every CheckCondition call made while the current goal's conditions hold,
        /// because CheckCondition never moves on to another goal.
        /// </summary>
        public static event Action<Achievement> onGoalComplete;
		public static event Action<Achievement> onAchievementComplete;
		/// <summary>
		/// Raised first on every CheckCondition call, even when no achievement is pending for that
		/// type.
		/// </summary>
		public static event Action<ConditionType> onConditionChanged;

		/// <summary>
		/// The collections must exist before the arrays are sorted into them, and goals must be
		/// built before FindCurrentGoal reads them.
		/// </summary>
		static AchievementSystem()
		{
			completeAchievements = new List<Achievement>();
			actualTypeMap        = new Dictionary<ConditionType, List<Achievement>>();
			dependables 		 = new Dictionary<string, List<Achievement>>();


            // Every goal uses a session counter, so its progress restarts each session. The prefix
            // and suffix are only stored with the condition; this class never reads them.
            goals = new Achievement[]{
				// GOALS
				new Achievement("Reach_50m_mark","Reach_50m_mark_D","run", 10, new Condition[]{ new SessionDistanceMoved (50) { prefix = string.Empty, suffix = "m to go" } }),
                new Achievement("Collect_50_coins","Collect_50_coins_D","coin", 10, new Condition[]{ new SessionCoinsCollected(50) { prefix = string.Empty, suffix = "coins to collect" } }, new Award[]{new ScoreAward(100)}),


			    new Achievement("Reach_125m_mark","Reach_125m_mark_D","run", 10, new Condition[]{ new SessionDistanceMoved(125){ prefix = string.Empty, suffix = "m to go" } }),
                new Achievement("Collect_100_coins","Collect_100_coins_D","coin", 10, new Condition[]{ new SessionCoinsCollected(100) { prefix = string.Empty, suffix = "coins to collect" } }, new Award[]{new ScoreAward(200)}),
			   
                new Achievement("Collect_200_coins", "Collect_200_coins_D", "coin", 10, new Condition[]{ new SessionCoinsCollected(200) { prefix = string.Empty, suffix = "coins to collect" } }, new Award[]{new ScoreAward(400)}),

				new Achievement("Collect_2_Transforms","Collect_2_Transforms_D","transform", 10, new Condition[]{new SessionTransformsCollected (2) { prefix = string.Empty, suffix = "transformaitions needed" } },new Award[]{new ScoreAward(500)}),
				
				new Achievement( "Fly_25m_Zeppelin","Fly_25m_Zeppelin_D","zeppelin",10,new Condition[]{new SessionDistanceFliedZeppelin(25){ prefix = string.Empty, suffix = "m remaining as Zeppelin" } }),
				
				new Achievement("Reach_300m_mark","Reach_300m_mark_D","run",10,new Condition[]{new SessionDistanceMoved(300){ prefix = string.Empty, suffix = "m to go" } }),
				
				new Achievement("Collect_350_coins","Collect_350_coins_D","coin",10,new Condition[]{new SessionCoinsCollected(350){ prefix = string.Empty, suffix = "coins to collect" } }, new Award[] { new ScoreAward(700) }),
				
				new Achievement("Fly_25m_Copter", "Fly_25m_Copter_D", "copter",10,new Condition[]{ new SessionDistanceFliedCopter(25){ prefix = string.Empty, suffix = "m remaining as Copter" } }),

                new Achievement("Collect_500_coins","Collect_500_coins_D","coin", 10, new Condition[]{ new SessionCoinsCollected(500) { prefix = string.Empty, suffix = "coins to collect" } },new Award[]{new ScoreAward(1000)}),

				new Achievement("Destroy_5_Obstacles","Destroy_5_Obstacles_D","kill", 10, new Condition[]{ new SessionObjectsDestroyed(5) { prefix = string.Empty, suffix = "obstacles remaining" } }),
				
				new Achievement("Collect_5_Transforms" ,"Collect_5_Transforms_D","transform", 10, new Condition[]{new SessionTransformsCollected (5) { prefix = string.Empty, suffix = "transformaitions needed" } }, new Award[]{new ScoreAward(2500)}),
				
				new Achievement("Reach_500m_mark", "Reach_500m_mark_D","run", 10, new Condition[]{new SessionDistanceMoved(500){ prefix = string.Empty, suffix = "m to go" } }, new Award[]{new ScoreAward(1000)}),
				
				new Achievement("Destroy_10_Obstacles","Destroy_10_Obstacles_D","kill", 10, new Condition[]{ new SessionObjectsDestroyed(10) { prefix = string.Empty, suffix = "obstacles remaining" } }),
				
				new Achievement("Collect_750_coins","Collect_750_coins_D","coin", 10, new Condition[]{ new SessionCoinsCollected(750) { prefix = string.Empty, suffix = "coins to collect" } },new Award[]{new ScoreAward(1500)}),
				
				new Achievement("Fly_50m_Zeppelin", "Fly_50m_Zeppelin_D","zeppelin", 10, new Condition[]{new SessionDistanceFliedZeppelin(50){ prefix = string.Empty, suffix = "m remaining as Zeppelin" } }),

				new Achievement("Destroy_20_Obstacles","Destroy_20_Obstacles_D","kill", 10, new Condition[]{ new SessionObjectsDestroyed(20) { prefix = string.Empty, suffix = "obstacles remaining" } }),
				
				new Achievement("Fly_50m_Copter","Fly_50m_Copter_D","copter", 10, new Condition[]{ new SessionDistanceFliedCopter(50){ prefix = string.Empty, suffix = "m remaining as Copter" } }),
				
				new Achievement("Reach_750m_mark","Reach_750m_mark_D","run",10, new Condition[]{new SessionDistanceMoved(750){ prefix = string.Empty, suffix = "m to go" } }, new Award[]{new ScoreAward(1500)}),

				new Achievement("Fly_75m_Copter", "Fly_75m_Copter_D","copter",10, new Condition[]{ new SessionDistanceFliedCopter(75){ prefix = string.Empty, suffix = "m remaining as Copter" } }),
                
				new Achievement("Reach_1000m_mark","Reach_1000m_mark_D","jump",10, new Condition[]{new SessionDistanceMoved(1000){ prefix = string.Empty, suffix = "m to go" } }, new Award[]{new ScoreAward(2000)}),
				
				new Achievement("Fly_75m_Zeppelin","Fly_75m_Zeppelin_D","zeppelin", 10, new Condition[]{ new SessionDistanceFliedZeppelin(75){ prefix = string.Empty, suffix = "m remaining as Zeppelin" } }),
				
				new Achievement("Collect_1000_coins","Collect_1000_coins_D","coin", 10, new Condition[]{ new SessionCoinsCollected(1000) { prefix = string.Empty, suffix = "coins to collect" } },new Award[]{new ScoreAward(2000)}),

				new Achievement("Reach_1500m_mark","Reach_1500m_mark_D","jump",10,new Condition[]{new SessionDistanceMoved(1500){ prefix = string.Empty, suffix = "m to go" } }, new Award[]{new ScoreAward(3000)}),
				
				new Achievement("Fly_100m_Zeppelin","Fly_100m_Zeppelin_D","zeppelin",10,new Condition[]{new SessionDistanceFliedZeppelin(100){ prefix = string.Empty, suffix = "m remaining as Zeppelin" } }),
				
				new Achievement("Collect_1500_coins","Collect_1500_coins_D","coin",10,new Condition[]{ new SessionCoinsCollected(1500) { prefix = string.Empty, suffix = "coins to collect" } },new Award[]{new ScoreAward(3000)}),
				
				new Achievement("Fly_100m_Copter", "Fly_100m_Copter_D","copter",10,new Condition[]{ new SessionDistanceFliedCopter(100){ prefix = string.Empty, suffix = "m remaining as Copter" } }),
				
				new Achievement("Collect_10_Transforms","Collect_10_Transforms_D","transform", 10,new Condition[]{new SessionTransformsCollected (10) { prefix = string.Empty, suffix = "transformaitions needed" } }, new Award[]{new ScoreAward(10000)}),
				
				new Achievement("Collect_2000_coins","Collect_2000_coins_D","coin",10,new Condition[]{ new SessionCoinsCollected(2000) { prefix = string.Empty, suffix = "coins to collect" } },new Award[]{new ScoreAward(4000)}),
				
				new Achievement("Reach_2000m_mark" ,"Reach_2000m_mark_D","jump",10,new Condition[]{new SessionDistanceMoved(2000){ prefix = string.Empty, suffix = "m to go" } }, new Award[]{new ScoreAward(4000)}),
				
				new Achievement("Collect_3000_coins","Collect_3000_coins_D","coin",10,new Condition[]{ new SessionCoinsCollected(3000) { prefix = string.Empty, suffix = "coins to collect" } },new Award[]{new ScoreAward(6000)}),
          };

            // Within each group, grade rises with the threshold, and all groups use lifetime
            // totals. No entry passes a requires list, so at startup each one is either already
            // finished or indexed straight away.
            achievements = new Achievement[]
            {
                // DISTANCE
                new Achievement("100m", "100m", "run", 0, new Condition[]{new TotalDistanceMoved(100)}),
                new Achievement("500m", "500m", "run", 1, new Condition[]{new TotalDistanceMoved(500)}),
                new Achievement("1km", "1km", "run", 2, new Condition[]{new TotalDistanceMoved(1000)}),
                new Achievement("2km", "2km", "run", 3, new Condition[]{new TotalDistanceMoved(2000)}),
                new Achievement("5km", "5km", "run", 4, new Condition[]{new TotalDistanceMoved(5000)}),
                new Achievement("10km", "10km", "run", 5, new Condition[]{new TotalDistanceMoved(10000)}),
                new Achievement("25km", "25km", "run", 6, new Condition[]{new TotalDistanceMoved(25000)}),
                new Achievement("50km", "50km", "run", 7, new Condition[]{new TotalDistanceMoved(50000)}),
                new Achievement("100km", "100km", "run", 8, new Condition[]{new TotalDistanceMoved(100000)}),
                new Achievement("250km", "250km", "run", 9, new Condition[]{new TotalDistanceMoved(250000)}),

                // COINS
                new Achievement("Gather_50_coins", "50coins", "coin", 0, new Condition[]{new TotalCoinsCollected(50)}),
                new Achievement("Gather_250_coins", "250coins", "coin", 1, new Condition[]{new TotalCoinsCollected(250)}),
                new Achievement("Gather_500_coins", "500coins", "coin", 2, new Condition[]{new TotalCoinsCollected(500)}),
                new Achievement("Gather_1000_coins", "1000coins", "coin", 3, new Condition[]{new TotalCoinsCollected(1000)}),
                new Achievement("Gather_2000_coins", "2000coins", "coin", 4, new Condition[]{new TotalCoinsCollected(2000)}),
                new Achievement("Gather_5000_coins", "5000coins", "coin", 5, new Condition[]{new TotalCoinsCollected(5000)}),
                new Achievement("Gather_10000_coins", "10000coins", "coin", 6, new Condition[]{new TotalCoinsCollected(10000)}),
                new Achievement("Gather_25000_coins", "25000coins", "coin", 7, new Condition[]{new TotalCoinsCollected(25000)}),
                new Achievement("Gather_50000_coins", "50000coins", "coin", 8, new Condition[]{new TotalCoinsCollected(50000)}),
                new Achievement("Gather_100000_coins", "100000coins", "coin", 9, new Condition[]{new TotalCoinsCollected(100000)}),
                new Achievement("Gather_250000_coins", "250000coins", "coin", 10, new Condition[]{new TotalCoinsCollected(250000)}),

                // TRANSFORMS
                new Achievement("Gather_1_Transforms", "1Transforms", "transform", 4, new Condition[]{ new TotalTransformsCollected(1) }),
                new Achievement("Gather_15_Transforms", "15Transforms", "transform", 4, new Condition[]{ new TotalTransformsCollected(15) }),
                new Achievement("Gather_50_Transforms", "50Transforms", "transform", 5, new Condition[]{ new TotalTransformsCollected(50) }),
                new Achievement("Gather_100_Transforms", "100Transforms", "transform", 6, new Condition[]{ new TotalTransformsCollected(100) }),
                new Achievement("Gather_200_Transforms", "200Transforms", "transform", 7, new Condition[]{ new TotalTransformsCollected(200) }),
                new Achievement("Gather_500_Transforms", "500Transforms", "transform", 8, new Condition[]{ new TotalTransformsCollected(500) }),
                new Achievement("Gather_1000_Transforms", "1000Transforms", "transform", 9, new Condition[]{ new TotalTransformsCollected(1000) }),

                // ZEPPELINS
                new Achievement("Fly_100m_Zeppelin", "100mZeppelin", "zeppelin", 4, new Condition[]{new TotalDistanceFliedZeppelin(100)}),
                new Achievement("Fly_250m_Zeppelin", "250mZeppelin", "zeppelin", 5, new Condition[]{new TotalDistanceFliedZeppelin(250)}),
                new Achievement("Fly_500m_Zeppelin", "500mZeppelin", "zeppelin", 6, new Condition[]{new TotalDistanceFliedZeppelin(500)}),
                new Achievement("Fly_1000m_Zeppelin", "1000mZeppelin", "zeppelin", 7, new Condition[]{new TotalDistanceFliedZeppelin(1000)}),
                new Achievement("Fly_2000m_Zeppelin", "2000mZeppelin", "zeppelin", 8, new Condition[]{new TotalDistanceFliedZeppelin(2000)}),
                new Achievement("Fly_5000m_Zeppelin", "5000mZeppelin", "zeppelin", 9, new Condition[]{new TotalDistanceFliedZeppelin(5000)}),

                // COPTERS
                new Achievement("Fly_100m_Copter", "100mCopter", "copter", 4, new Condition[]{new TotalDistanceFliedCopter(100)}),
                new Achievement("Fly_250m_Copter", "250mCopter", "copter", 5, new Condition[]{new TotalDistanceFliedCopter(250)}),
                new Achievement("Fly_500m_Copter", "500mCopter", "copter", 6, new Condition[]{new TotalDistanceFliedCopter(500)}),
                new Achievement("Fly_1000m_Copter", "1000mCopter", "copter", 7, new Condition[]{new TotalDistanceFliedCopter(1000)}),
                new Achievement("Fly_2000m_Copter", "2000mCopter", "copter", 8, new Condition[]{new TotalDistanceFliedCopter(2000)}),
                new Achievement("Fly_5000m_Copter", "5000mCopter", "copter", 9, new Condition[]{new TotalDistanceFliedCopter(5000)}),

                // DESTROY OBJECTS
                new Achievement("Kill_1_Obstacles", "1kill", "destroy", 3, new Condition[]{ new TotalObjectsDestroyed(1) }),
                new Achievement("Kill_25_Obstacles", "25kill", "destroy", 4, new Condition[]{ new TotalObjectsDestroyed(25) }),
                new Achievement("Kill_50_Obstacles", "50kill", "destroy", 5, new Condition[]{ new TotalObjectsDestroyed(50) }),
                new Achievement("Kill_100_Obstacles", "100kill", "destroy", 6, new Condition[]{ new TotalObjectsDestroyed(100) }),
                new Achievement("Kill_250_Obstacles", "250kill", "destroy", 7, new Condition[]{ new TotalObjectsDestroyed(250) }),
                new Achievement("Kill_500_Obstacles", "500kill", "destroy", 8, new Condition[]{ new TotalObjectsDestroyed(500) }),
                new Achievement("Kill_1000_Obstacles", "1000kill", "destroy", 9, new Condition[]{ new TotalObjectsDestroyed(1000) }),
            };


            // Selects the goal from the saved index before any achievement is sorted.
            FindCurrentGoal();
			Achievement[] all = achievements;
			// Saved ids are read once here. Contains is the LINQ extension on the array, so each
			// test is a linear scan.
			string[] cids = Statistics.completeIds;

			foreach(Achievement current in all)
			{
				// A saved id decides the case by itself; the achievement's conditions are not
				// tested again.
				if(cids.Contains(current.id))
				{
					completeAchievements.Add(current);
					continue;
				}
				else if(current.requires == null || current.requires.Length == 0)
				{
					// With no requirements, the achievement is tracked at once.
					AddActual(current);
					continue;
				}

				// Unlocked only if every required id is already saved; a single missing id keeps
				// it waiting.
				bool addNow = true;

				foreach(string require in current.requires)
				{
					if(!cids.Contains(require))
					{
						addNow = false;
						break;
					}
				}
				

				if(addNow)
				{
					AddActual(current);
				}
				else if(current.requires != null)
				{
					// Registers under every required id, including ones already finished.
					// CheckDependables re-tests the whole requires list, so the achievement
					// unlocks when the last missing id completes.
					foreach(string require in current.requires)
					{
						if(dependables.ContainsKey(require))
						{
							dependables[require].Add(current);
						}
						else
						{
							// The first waiter on an id creates that id's list.
							dependables[require] = new List<Achievement>{current};
						}
					}
				}
			}
		}

		
		/// <summary>
		/// Null when the saved goal index lies past the end of goals.
		/// </summary>
		public static Achievement currentGoal { get; private set; }


		
		/// <summary>
		/// Returns without effect on null input or null conditions. An achievement with two
		/// conditions of the same type is added twice to that type's list.
		/// </summary>
		static void AddActual(Achievement ac)
		{
			if(ac == null || ac.conditions == null) return;

			foreach(Condition condition in ac.conditions)
			{
				ConditionType key = condition.type;
				
				if(actualTypeMap.ContainsKey(key))
				{
					actualTypeMap[key].Add(ac);
				}
				else
				{
					actualTypeMap[key] = new List<Achievement>{ac};
				}
			}
		}

		/// <summary>
		/// Call this after a counter of the given type changes. Only achievements listed under that
		/// type are tested, so one whose conditions span several types completes only on a call for
		/// one of those types, made after all of them hold. Completions go into
		/// Statistics.completeIds, and a single Statistics.Save runs at the end only if something
		/// completed.
		/// </summary>
		public static void CheckCondition(ConditionType type)
		{
			if(onConditionChanged != null) onConditionChanged(type);

			// This only tests and reports the goal. Moving to the next goal needs
			// Statistics.currentGoal to change and FindCurrentGoal to run again.
			if(currentGoal != null && currentGoal.CheckConditions())
			{
				if(onGoalComplete != null) onGoalComplete(currentGoal);
			}

			bool saveIt = false;

			// Nothing is pending for this type, so nothing is completed or saved.
			if(!actualTypeMap.ContainsKey(type)) return;

			List<Achievement> current = actualTypeMap[type];

			// Count is read on every pass because completions shrink the list and CheckDependables
			// may append newly unlocked achievements of this type. Those new entries are then
			// tested in the same loop.
			for(int i = 0; i < current.Count; i++)
			{
				Achievement achievement = current[i];

				if(achievement.CheckConditions())
				{
					saveIt = true;

					// Mark it as complete
					List<string> ids = new List<string>(Statistics.completeIds);
					// completeIds is an array, so it is copied to a list, extended and assigned
					// back. This must happen before CheckDependables, which reads the new array to
					// see this id as done.
					ids.Add(achievement.id);
					Statistics.completeIds = ids.ToArray();
					completeAchievements.Add(achievement);
					// The post-decrement keeps i on the same slot so the element that shifts down
					// is not skipped. For example, removing index 2 sets i to 1, and the loop's
					// i++ then tests the new item at index 2.
					current.RemoveAt(i--);
					// Removes the achievement from other types' lists. This type's list is skipped
					// because it was just removed from it above.
					MarkAsComplete(achievement, type);
					CheckDependables(achievement.id);

					// Raised for each achievement, after anything that depends on it has been
					// unlocked.
					if(onAchievementComplete != null) onAchievementComplete(achievement);
				}
			}

			// One save per call, however many achievements completed.
			if(saveIt) Statistics.Save();
		}

		/// <summary>
		/// From each list except the given type's, removes the first entry that is the same object;
		/// only one copy per list goes. Only the lists change, not the dictionary, so enumerating
		/// the dictionary while doing this is allowed.
		/// </summary>
		static void MarkAsComplete(Achievement ac, ConditionType except)
		{
			foreach( KeyValuePair<ConditionType, List<Achievement>> current in actualTypeMap)
			{
				if(current.Key == except) continue;

				List<Achievement> list = current.Value;

				for(int i = 0; i < list.Count; i++)
				{
					if(list[i] == ac)
					{
						list.RemoveAt(i);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Re-tests each achievement waiting on the given id against the saved ids. Those whose
		/// requirements are now all met are indexed and removed from this id's list; an achievement
		/// also listed under other ids stays in those lists.
		/// </summary>
		static void CheckDependables(string id)
		{
			if(!dependables.ContainsKey(id)) return;

			string[] cids = Statistics.completeIds;
			List<Achievement> depList = dependables[id];

			for(int i = 0; i < depList.Count; i++)
			{
				Achievement current = depList[i];

				bool addNow = true;

				// Every requirement is checked, not just the id that triggered this call.
				foreach(string require in current.requires)
				{
					if(!cids.Contains(require))
					{
						addNow = false;
						break;
					}
				}

				if(addNow)
				{
					AddActual(current);
					// Same index step-back as in CheckCondition, so the next waiter is not skipped
					// after a removal.
					depList.RemoveAt(i--);
				}
			}
		}

        /// <summary>
        /// Reads the saved index. For example, index 0 selects the 50 m run goal, while an index
        /// equal to or past goals.Length gives null. currentGoal does not follow Statistics on its
        /// own, so this must be called again after the saved index changes.
        /// </summary>
        public static void FindCurrentGoal()
        {
            int curGoal = Statistics.currentGoal;

            currentGoal = goals != null && goals.Length > curGoal ? goals[curGoal] : null;
        }

    }

	/// <summary>
	/// Plain data holder. id links it to saved completion, requires names ids that must complete
	/// first, and awards is stored as given, possibly null.
	/// </summary>
	public class Achievement
	{
		public string id, locale, icon;
        public int grade;
		public Condition[] conditions;
		public Award[] awards;
		public string[] requires;

		public Achievement(string id, string locale, string icon, int grade, Condition[] conditions, Award[] awards = null, string[] requires = null)
		{
			this.id         = id;
			this.locale     = locale;
			this.icon       = icon;
            this.grade      = grade;
			this.conditions = conditions;
			this.awards     = awards;
			this.requires   = requires;
        }


        /// <summary>
        /// True only when every condition holds. An empty conditions array counts as met.
        /// </summary>
        public bool CheckConditions()
        {
            foreach (Condition current in conditions)
            {
                if (!current.IsMet()) return false;
            }

            return true;
        }
    }


    #region CONDITIONS
	/// <summary>
	/// Subclasses set type in their constructors, and AchievementSystem uses it to decide which
	/// achievements a CheckCondition call tests.
	/// </summary>
	public abstract class Condition
	{
		public string prefix, suffix;
		public ConditionType type { get; protected set; }

		public abstract bool IsMet();
		/// <summary>
		/// Implementations return threshold minus current counter as text, so the value goes
		/// negative once passed: 50 against 60 gives "-10".
		/// </summary>
		public abstract string GetRemaining();
	}

	public abstract class AmountCondition: Condition
	{
		/// <summary>
		/// The threshold, compared with a counter that must reach or exceed it.
		/// </summary>
		public long  amount;

		public AmountCondition(long amount)
		{
			this.amount = amount;
		}
	}

	/// <summary>
	/// Fixes type to Distance, so session and lifetime distance conditions are both tested by a
	/// CheckCondition(ConditionType.Distance) call.
	/// </summary>
	public abstract class DistanceCondition: AmountCondition
	{
		protected DistanceCondition(long distance) : base(distance)
        {
			type = ConditionType.Distance;
		}
	}




	public class MaxDistanceMoved: DistanceCondition
	{
		public MaxDistanceMoved(long distance) :base(distance) {}
		public override bool IsMet(){ return amount <= Statistics.MaxDistanceMoved; }
		public override string GetRemaining(){ return (amount - Statistics.MaxDistanceMoved) + string.Empty; }
	}
	
	/// <summary>
	/// Met once the counter reaches amount, and equality counts: 100 against a total of 100 is met.
	/// </summary>
	public class TotalDistanceMoved: DistanceCondition
	{
		public TotalDistanceMoved(long distance) :base(distance) {}
		public override bool IsMet(){ return amount <= Statistics.TotalDistanceMoved; }
		public override string GetRemaining(){ return (amount - Statistics.TotalDistanceMoved) + string.Empty; }
	}
	
	public class TotalDistanceRunned: DistanceCondition
	{
		public TotalDistanceRunned(long distance) :base(distance) {}
		public override bool IsMet(){ return amount <= Statistics.TotalDistanceRunned; }
		public override string GetRemaining(){ return (amount - Statistics.TotalDistanceRunned) + string.Empty; }
	}

	public class TotalDistanceJumped: DistanceCondition
	{
		public TotalDistanceJumped(long distance) :base(distance) {}
		public override bool IsMet(){ return amount <= Statistics.TotalDistanceJumped; }
		public override string GetRemaining(){ return (amount - Statistics.TotalDistanceJumped) + string.Empty; }
	}

	public class TotalDistanceFliedZeppelin: DistanceCondition
	{
		public TotalDistanceFliedZeppelin(long distance) :base(distance) {}
		public override bool IsMet(){ return amount <= Statistics.TotalDistanceFliedZeppelin; }
		public override string GetRemaining(){ return (amount - Statistics.TotalDistanceFliedZeppelin) + string.Empty; }
	}
	
	public class TotalDistanceFliedCopter: DistanceCondition
	{
		public TotalDistanceFliedCopter(long distance) :base(distance) {}
		public override bool IsMet(){ return amount <= Statistics.TotalDistanceFliedCopter; }
		public override string GetRemaining(){ return (amount - Statistics.TotalDistanceFliedCopter) + string.Empty; }
	}

	/// <summary>
	/// Session variants read Statistics.sessionStats instead of lifetime totals, so the goals built
	/// from them measure a single session.
	/// </summary>
	public class SessionDistanceMoved: DistanceCondition
	{
		public SessionDistanceMoved(long distance) :base(distance) {}
		public override bool IsMet(){ return amount <= Statistics.sessionStats.distanceMoved; }
		public override string GetRemaining(){ return (amount - Statistics.sessionStats.distanceMoved) + string.Empty; }
	}
	
	public class SessionDistanceRunned: DistanceCondition
	{
		public SessionDistanceRunned(long distance) :base(distance) {}
		public override bool IsMet(){ return amount <= Statistics.sessionStats.distanceRunned; }
		public override string GetRemaining(){ return (amount - Statistics.sessionStats.distanceRunned) + string.Empty; }
	}
	
	public class SessionDistanceJumped: DistanceCondition
	{
		public SessionDistanceJumped(long distance) :base(distance) {}
		public override bool IsMet(){ return amount <= Statistics.sessionStats.distanceJumped; }
		public override string GetRemaining(){ return (amount - Statistics.sessionStats.distanceJumped) + string.Empty; }
	}
	
	public class SessionDistanceFliedCopter: DistanceCondition
	{
		public SessionDistanceFliedCopter(long distance) :base(distance) {}
		public override bool IsMet(){ return amount <= Statistics.sessionStats.distanceFliedCopter; }
		public override string GetRemaining(){ return (amount - Statistics.sessionStats.distanceFliedCopter) + string.Empty; }
	}

	public class SessionDistanceFliedZeppelin: DistanceCondition
	{
		public SessionDistanceFliedZeppelin(long distance) :base(distance) {}
		public override bool IsMet(){ return amount <= Statistics.sessionStats.distanceFliedZeppelin; }
		public override string GetRemaining(){ return (amount - Statistics.sessionStats.distanceFliedZeppelin) + string.Empty; }
	}




	/// <summary>
	/// Not an AmountCondition: it keeps its own int amount and sets type to Coin itself.
	/// </summary>
	public class TotalCoinsCollected : Condition
	{
		public int amount;
		public TotalCoinsCollected(int amount)
		{
			type = ConditionType.Coin;
			this.amount = amount;
		}

		public override bool IsMet(){ return amount <= Statistics.TotalCoinsCollected; }
		/// <summary>
		/// Subtraction and string concatenation share precedence and evaluate left to right, so the
		/// difference is computed before it becomes text: 50 minus 20 gives "30".
		/// </summary>
		public override string GetRemaining(){ return amount - Statistics.TotalCoinsCollected + string.Empty; }
	}

	/// <summary>
	/// Reuses the base constructor for amount and the Coin type, and only swaps which counter is
	/// read.
	/// </summary>
	public class SessionCoinsCollected : TotalCoinsCollected
	{
		public SessionCoinsCollected(int amount) :base(amount) { }
		public override bool IsMet(){ return amount <= Statistics.sessionStats.coinsCollected; }
		public override string GetRemaining(){ return amount - Statistics.sessionStats.coinsCollected + string.Empty; }
	}


	public class SessionTransformsCollected: AmountCondition
	{
		public SessionTransformsCollected(long amount) :base(amount) 
		{
			type = ConditionType.Transform;
		}

		public override bool IsMet(){ return amount <= Statistics.sessionStats.transformsCollected; }
		public override string GetRemaining(){ return amount - Statistics.sessionStats.transformsCollected + string.Empty; }
	}

	/// <summary>
	/// Derives from the session version to reuse its amount and Transform type, but reads the
	/// lifetime total instead.
	/// </summary>
	public class TotalTransformsCollected: SessionTransformsCollected
	{
		public TotalTransformsCollected(long amount) :base(amount) 
		{
			type = ConditionType.Transform;
		}

		public override bool IsMet(){ return amount <= Statistics.TotalTransformsCollected; }
		public override string GetRemaining(){ return amount - Statistics.TotalTransformsCollected + string.Empty; }
	}

	public class TotalObjectsDestroyed : AmountCondition
	{
		public TotalObjectsDestroyed(long amount) :base(amount) 
		{
			type = ConditionType.ObjectDestroy;
		}

		public override bool IsMet(){ return amount <= Statistics.TotalObjectsDestroyed; }
		public override string GetRemaining(){ return amount - Statistics.TotalObjectsDestroyed + string.Empty; }
	}
	
	/// <summary>
	/// Shares ConditionType.ObjectDestroy with TotalObjectsDestroyed, so one CheckCondition call
	/// tests both kinds.
	/// </summary>
	public class SessionObjectsDestroyed : AmountCondition
	{
		public SessionObjectsDestroyed(long amount) :base(amount) 
		{
			type = ConditionType.ObjectDestroy;
		}

		public override bool IsMet(){ return amount <= Statistics.sessionStats.objectsDestroyed; }
		public override string GetRemaining(){ return amount - Statistics.sessionStats.objectsDestroyed + string.Empty; }
	}


	#endregion


	#region Awards

	/// <summary>
	/// Base type with no members; subclasses carry the award data.
	/// </summary>
	public abstract class Award
	{
		protected Award()
		{

		}
	}

	/// <summary>
	/// Holds the score amount attached to a goal or achievement.
	/// </summary>
	public class ScoreAward : Award
	{
		public int amount;

		public ScoreAward(int amount)
		{
			this.amount = amount;
		}
	}

	#endregion
}
