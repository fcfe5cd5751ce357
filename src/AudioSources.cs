/*
 * Creates one child AudioSource for each AudioSourceType value when the component starts, then
 * lets any code play one-shot clips on them through the static Play. Before Start has run, Play
 * only logs and returns.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class AudioSources : MonoBehaviour
{
	static AudioSources instance = null;
	
	// Use this for initialization
	void Start ()
	{
		instance = this;
		// Map is static, so it is cleared first to drop sources left by an earlier instance.
		Map.Clear ();
		foreach (AudioSourceType type in Enum.GetValues (typeof(AudioSourceType))) {
			string sourceName = type.ToString ();
			GameObject go = new GameObject (sourceName);
			go.transform.parent = this.transform;
			go.transform.localPosition = Vector3.zero;
			Map [type] = go.AddComponent<AudioSource>();
		}
	}

	private static Dictionary<AudioSourceType, AudioSource> Map = new Dictionary<AudioSourceType, AudioSource>();

	public static void Play(AudioSourceType type, AudioClip clip)
	{
		if (instance == null) {
			Debug.Log("AudioSources not initialized!!!");
			return;
		}
		if (!Map.ContainsKey(type)) {
			return;
		}
		Map[type].PlayOneShot(clip);
	}
}
