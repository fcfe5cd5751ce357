// Stand-in for NGUI's TweenRotation: turns its object to a rotation over a duration, frame by frame.
using UnityEngine;

public class TweenRotation : MonoBehaviour
{
	public Quaternion from;
	public Quaternion to;
	public float duration;

	float elapsed;
	bool running;

	/// <summary>
	/// Starts turning go from its current rotation to rotation over duration seconds, reusing the
	/// TweenRotation already on go if there is one.
	/// </summary>
	public static TweenRotation Begin(GameObject go, float duration, Quaternion rotation)
	{
		TweenRotation tween = go.GetComponent<TweenRotation>();
		if (tween == null)
			tween = go.AddComponent<TweenRotation>();
		tween.from = tween.transform.localRotation;
		tween.to = rotation;
		tween.duration = duration;
		tween.elapsed = 0f;
		tween.running = true;
		return tween;
	}

	void Update()
	{
		if (!running)
			return;
		elapsed += Time.deltaTime;
		float t = duration > 0f ? Mathf.Clamp(elapsed / duration, 0f, 1f) : 1f;
		transform.localRotation = Quaternion.Slerp(from, to, t);
		if (t >= 1f)
			running = false;
	}
}
