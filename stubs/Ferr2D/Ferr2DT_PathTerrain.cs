// Stand-in for Ferr2D's Ferr2DT_PathTerrain: terrain along the Ferr2D_Path on its object; no mesh
// is drawn, it keeps the path's bounds and fits the object's BoxCollider2D to them.
using System.Collections.Generic;
using UnityEngine;

public class Ferr2DT_PathTerrain : MonoBehaviour, Ferr2D_IPath
{
	const float MinColliderSize = 0.1f;

	// Bounds of the path points, local to the object, as of the last RecreatePath.
	bool hasBounds;
	float minX, minY, maxX, maxY;

	/// <summary>
	/// Inserts point into the path between the two ends of the segment nearest to it, or at the
	/// nearer end of the path when it lies beyond that end.
	/// </summary>
	public void AddAutoPoint(Vector2 point)
	{
		Ferr2D_Path path = GetComponent<Ferr2D_Path>();
		if (path == null)
			return;
		if (path.pathVerts == null)
			path.pathVerts = new List<Vector2>();
		List<Vector2> verts = path.pathVerts;
		if (verts.Count < 2)
		{
			verts.Add(point);
			return;
		}

		int nearest = 0;
		float nearestT = 0f;
		float nearestDistSq = float.MaxValue;
		for (int i = 0; i < verts.Count - 1; i++)
		{
			Vector2 a = verts[i];
			Vector2 b = verts[i + 1];
			float dx = b.x - a.x;
			float dy = b.y - a.y;
			float lenSq = dx * dx + dy * dy;
			// Where the point projects on the segment's line: 0 at a, 1 at b.
			float t = lenSq > 0f ? ((point.x - a.x) * dx + (point.y - a.y) * dy) / lenSq : 0f;
			float tc = Mathf.Clamp(t, 0f, 1f);
			float ex = a.x + dx * tc - point.x;
			float ey = a.y + dy * tc - point.y;
			float distSq = ex * ex + ey * ey;
			if (distSq < nearestDistSq)
			{
				nearestDistSq = distSq;
				nearest = i;
				nearestT = t;
			}
		}

		if (nearest == 0 && nearestT < 0f)
			verts.Insert(0, point);
		else if (nearest == verts.Count - 2 && nearestT > 1f)
			verts.Add(point);
		else
			verts.Insert(nearest + 1, point);
	}

	/// <summary>Rebuilds the kept terrain, the bounds of the path points, from the path.</summary>
	public void RecreatePath()
	{
		hasBounds = false;
		Ferr2D_Path path = GetComponent<Ferr2D_Path>();
		if (path == null || path.pathVerts == null)
			return;
		foreach (Vector2 v in path.pathVerts)
		{
			if (!hasBounds)
			{
				minX = maxX = v.x;
				minY = maxY = v.y;
				hasBounds = true;
				continue;
			}
			minX = Mathf.Min(minX, v.x);
			maxX = Mathf.Max(maxX, v.x);
			minY = Mathf.Min(minY, v.y);
			maxY = Mathf.Max(maxY, v.y);
		}
	}

	/// <summary>
	/// Fits the object's BoxCollider2D around the path as of the last RecreatePath (which it runs
	/// first if it has never run). A flat path still gets a thin box.
	/// </summary>
	public void RecreateCollider()
	{
		if (!hasBounds)
			RecreatePath();
		BoxCollider2D box = GetComponent<BoxCollider2D>();
		if (box == null || !hasBounds)
			return;
		box.center = new Vector2((minX + maxX) / 2f, (minY + maxY) / 2f);
		box.size = new Vector2(Mathf.Max(maxX - minX, MinColliderSize), Mathf.Max(maxY - minY, MinColliderSize));
	}
}
