/*
 * On each Fire1 press, casts the mouse ray onto the z=0 plane, offsets the hit by the terrain
 * position, adds it as a point, then rebuilds the terrain path and collider.
 */
using UnityEngine;

public class ProceduralInsert : MonoBehaviour {
	
	public Ferr2DT_PathTerrain terrain;
	
	void Update () {
		
		if(Input.GetButtonDown("Fire1")){
			Plane objPlane = new Plane(new Vector3(0,0,1), Vector3.zero );
			Ray mRay = Camera.main.ScreenPointToRay ( Input.mousePosition );
			
			float rayDistance;
			if (objPlane.Raycast (mRay, out rayDistance))
			{
				Vector3 mouse = mRay.GetPoint(rayDistance) - terrain.transform.position;
				terrain.AddAutoPoint(new Vector2(mouse.x, mouse.y));
				
				terrain.RecreatePath();
				terrain.RecreateCollider();
			}
		}
	}
}
