using UnityEngine;

/// <summary>
/// Has no behaviour of its own; it only marks objects.
/// </summary>
public class DestroyedOnTransformation : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
