// Stand-in for Ferr2D's Ferr2D_Path: the list of path points, local to its object.
using System.Collections.Generic;
using UnityEngine;

public class Ferr2D_Path : MonoBehaviour
{
	public List<Vector2> pathVerts = new List<Vector2>();

	/// <summary>Number of points in pathVerts.</summary>
	public int Count
	{
		get { return pathVerts.Count; }
	}

	/// <summary>Calls RecreatePath on every Ferr2D_IPath on this object.</summary>
	public void UpdateDependants()
	{
		foreach (Component component in GetComponents<Component>())
		{
			Ferr2D_IPath dependant = component as Ferr2D_IPath;
			if (dependant != null)
				dependant.RecreatePath();
		}
	}
}
