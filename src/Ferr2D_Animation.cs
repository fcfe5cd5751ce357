using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class Ferr2D_Frame
{
	/// <summary>
	/// Index in the UV list you'd like to use
	/// </summary>
	public int index;
	/// <summary>
	/// How long you'd like that frame to last
	/// </summary>
	public float duration;
}

[Serializable]
public class Ferr2D_Animation
{
	/// <summary>
	/// The name of the animation
	/// </summary>
	public string name;
	/// <summary>
	/// The next animation to use when the animation is finished (animation is not looping and is not owned by its parent)
	/// </summary>
	public string next;
	
	/// <summary>
	/// Sum of frame durations, set only by CalcMax; call it again after editing frames.
	/// </summary>
	public float maxTime;
	
	public List<Ferr2D_Frame> frames;
	public Ferr2D_LoopMode loop;
	
	public Ferr2D_Animation( string aName )
	{
		name = aName;
		next = String.Empty;
        frames = new List<Ferr2D_Frame>();
	}
	
	/// <summary>
	/// Returns an index to a frame at a time t from the start of the animation
	/// </summary>
	/// <param name="aTime">The time to test, in seconds from the start of the animation</param>
	public int GetFrame(float aTime)
	{
			// A zero maxTime makes this NaN, so the last frame is returned; an empty frames list
			// throws there.
			if (loop == Ferr2D_LoopMode.Loop)
			aTime %= maxTime;
		
		float curLen = 0.0f;
		for (int i = 0; i < frames.Count; i++)
		{
			curLen += frames[i].duration;
			// A time exactly on a boundary picks the later frame.
			if (aTime < curLen)
				return frames[i].index;
		}
		
		// Looks like we went off the end - return the trailing frame
		return frames[frames.Count - 1].index;
	}
	
	/// <summary>
	/// Given the current elapsed time, updates the time and notifies the caller if changes were made
	/// </summary>
	/// <param name="aTime">Elapsed time in the current animation</param>
	public bool UpdateTime(ref float aTime)
	{
		if (aTime > maxTime)
		{
			// One maxTime is subtracted: with maxTime 1, 2.5 becomes 1.5, still past the end.
			// Other modes leave aTime unchanged but return true.
			if (loop == Ferr2D_LoopMode.Loop)
				// Truncate - when looping, we're never really at the very max time
				aTime = aTime - maxTime;
			else if (loop == Ferr2D_LoopMode.Once)
				// Go to the very end and stop.
				aTime = maxTime;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Populates <c>maxTime</c> based on the duration of all the <c>frames</c>
	/// </summary>
	public void CalcMax()
	{
		maxTime = 0.0f;
		// Total up all the duration values
		for (int i = 0; i < frames.Count; i++)
			maxTime += frames[i].duration;
	}
}
