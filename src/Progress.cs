/*
 * Holds a player's progress counters and round-trips them through Boomlagoon JSON text.
 * Deserialize parses a string and passes the object to DeserializeJson, which fills a new
 * instance; Serialize goes the other way through SerializeJson. Each member is read or written
 * between a PintHelper.PushMemberName call carrying that member's key and a matching
 * PopMemberName. Writing and reading use the same key strings, so renaming a key on one side alone
 * loses that value on the next load.
 */
using System;
using System.Text;
using Boomlagoon.JSON;

///<summary>
/// Progress 
///</summary>
public class Progress
{
	/// <summary>
	/// currentGoal is the only int field; the other counters are 64-bit, and all of them are stored
	/// as JSON longs.
	/// </summary>
	public int currentGoal;
	public Int64 maxDistanceMoved;
	public Int64 totalDistanceMoved;
	public Int64 totalDistanceJumped;
	public Int64 totalDistanceFliedCopter;
	public Int64 totalDistanceFliedZeppelin;
	public Int64 totalDistanceRunned;
	public Int64 totalCoinsCollected;
	public Int64 totalTimesDied;
	public Int64 totalTransformsCollected;
	public Int64 totalObjectsDestroyed;
	public string completeAchievements;

	#region Serialize
	/// <summary>
	/// Returns whatever DeserializeJson gives for the parsed object, so a null parse result yields
	/// null rather than an exception.
	/// </summary>
	public static Progress Deserialize(string s)
	{
		return DeserializeJson(JsonObject.Parse(s));
	}
	
	///<summary>
	/// 反序列化
	///</summary>
	public static Progress DeserializeJson(JsonObject source)
	{
		if (source == null)
			return null;
		Progress ret = new Progress();
		// Every member is pushed before and popped after its read; adding a field means repeating
		// the same three-line pattern here and in SerializeJson.
		PintHelper.PushMemberName("currentGoal");
		// The value is stored as a long, so it is narrowed back to int here; values written by
		// SerializeJson fit because they began as an int.
		ret.currentGoal = (int)source.GetLong("currentGoal");
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("maxDistanceMoved");
		ret.maxDistanceMoved = source.GetLong("maxDistanceMoved");
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("totalDistanceMoved");
		ret.totalDistanceMoved = source.GetLong("totalDistanceMoved");
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("totalDistanceJumped");
		ret.totalDistanceJumped = source.GetLong("totalDistanceJumped");
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("totalDistanceFliedCopter");
		ret.totalDistanceFliedCopter = source.GetLong("totalDistanceFliedCopter");
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("totalDistanceFliedZeppelin");
		ret.totalDistanceFliedZeppelin = source.GetLong("totalDistanceFliedZeppelin");
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("totalDistanceRunned");
		ret.totalDistanceRunned = source.GetLong("totalDistanceRunned");
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("totalCoinsCollected");
		ret.totalCoinsCollected = source.GetLong("totalCoinsCollected");
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("totalTimesDied");
		ret.totalTimesDied = source.GetLong("totalTimesDied");
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("totalTransformsCollected");
		ret.totalTransformsCollected = source.GetLong("totalTransformsCollected");
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("totalObjectsDestroyed");
		ret.totalObjectsDestroyed = source.GetLong("totalObjectsDestroyed");
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("completeAchievements");
		// completeAchievements is the only text field, so it is read with GetString rather than
		// GetLong.
		ret.completeAchievements = source.GetString("completeAchievements");
		PintHelper.PopMemberName();
		return ret;
	}
	
	
	///<summary>
	/// 序列化
	///</summary>
	public string Serialize()
	{
		// Produces the text form of SerializeJson, which is the form Deserialize accepts.
		return SerializeJson().ToString();
	}
	
	///<summary>
	/// 序列化
	///</summary>
	public JsonObject SerializeJson()
	{
		JsonObject json = new JsonObject();
		PintHelper.PushMemberName("currentGoal");
		// Widened to long to match the GetLong read in DeserializeJson.
		json.Add("currentGoal", (long)this.currentGoal);
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("maxDistanceMoved");
		json.Add("maxDistanceMoved", this.maxDistanceMoved);
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("totalDistanceMoved");
		json.Add("totalDistanceMoved", this.totalDistanceMoved);
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("totalDistanceJumped");
		json.Add("totalDistanceJumped", this.totalDistanceJumped);
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("totalDistanceFliedCopter");
		json.Add("totalDistanceFliedCopter", this.totalDistanceFliedCopter);
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("totalDistanceFliedZeppelin");
		json.Add("totalDistanceFliedZeppelin", this.totalDistanceFliedZeppelin);
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("totalDistanceRunned");
		json.Add("totalDistanceRunned", this.totalDistanceRunned);
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("totalCoinsCollected");
		json.Add("totalCoinsCollected", this.totalCoinsCollected);
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("totalTimesDied");
		json.Add("totalTimesDied", this.totalTimesDied);
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("totalTransformsCollected");
		json.Add("totalTransformsCollected", this.totalTransformsCollected);
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("totalObjectsDestroyed");
		json.Add("totalObjectsDestroyed", this.totalObjectsDestroyed);
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("completeAchievements");
		json.Add("completeAchievements", this.completeAchievements);
		PintHelper.PopMemberName();
		return json;
	}
	#endregion
}
