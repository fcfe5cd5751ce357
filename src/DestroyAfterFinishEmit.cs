/*
 * Destroys its game object once the attached particle system's duration has passed after Start.
 */
using UnityEngine;
using System.Collections;

public class DestroyAfterFinishEmit : MonoBehaviour
{
	public float Time;
	
	// Use this for initialization
	IEnumerator Start ()
	{
		yield return new WaitForSeconds(particleSystem.duration);

		GameObject.Destroy(this.gameObject);
	}
}
