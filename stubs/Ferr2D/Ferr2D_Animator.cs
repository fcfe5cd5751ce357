// Stand-in for Ferr2D's Ferr2D_Animator: plays Ferr2D_Animations by name and keeps the current frame.
using System.Collections.Generic;
using UnityEngine;

public class Ferr2D_Animator : MonoBehaviour
{
	public List<Ferr2D_Animation> animations = new List<Ferr2D_Animation>();

	/// <summary>The frame index (Ferr2D_Frame.index) of the current animation at the current time.</summary>
	public int currentFrame { get; private set; }

	Ferr2D_Animation current;
	float time;

	/// <summary>Switches to the animation called name, from its start. An unknown name changes nothing.</summary>
	public void SetAnimation(string name)
	{
		if (animations == null)
			return;
		foreach (Ferr2D_Animation animation in animations)
		{
			if (animation == null || animation.name != name)
				continue;
			current = animation;
			time = 0f;
			if (current.maxTime == 0f)
				current.CalcMax();
			UpdateFrame();
			return;
		}
	}

	void Update()
	{
		if (current == null)
			return;
		time += Time.deltaTime;
		if (current.UpdateTime(ref time) && current.loop != Ferr2D_LoopMode.Loop && !string.IsNullOrEmpty(current.next))
			SetAnimation(current.next);
		UpdateFrame();
	}

	void UpdateFrame()
	{
		if (current.frames != null && current.frames.Count > 0)
			currentFrame = current.GetFrame(time);
	}
}
