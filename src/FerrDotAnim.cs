/*
 * Exposes up to five chosen vertices of the attached Ferr2D_Path as plain Vector2 fields, so they
 * can be keyed, and writes them back to the path. The dot fields hold vertex indices, with -1
 * meaning unused, and the coords fields hold their positions. Update acts on three inspector
 * flags: SetFromPath copies the vertices into coords once, UpdateFromAnimation copies child
 * positions into coords and then into the path every frame, and syncChildren rebuilds one child
 * per vertex once. It runs in edit mode too.
 */
using System.Collections.Generic;

using UnityEngine;

[ExecuteInEditMode()]
public class FerrDotAnim : MonoBehaviour,Ferr2D_IPath {
	public bool syncChildren  = false;
	
	public List<GameObject> dotsForAnimation  = new List<GameObject>();
	
	public int sortingOrder = 0;
	public string sortingLayer = "Default";
	
	public int dot1 = -1;
	public int dot2 = -1;
	public int dot3 = -1;
	public int dot4 = -1;
	public int dot5 = -1;
	
	public Vector2 coords1;
	public Vector2 coords2;
	public Vector2 coords3;
	public Vector2 coords4;
	public Vector2 coords5;
	
	public bool SetFromPath = true;
	public bool UpdateFromAnimation = false;
	
	private Ferr2D_Path path;
	
	void Awake(){
		path = GetComponent<Ferr2D_Path>();
		SetOrder();
	}
	
	void OnEnable(){
		SetOrder();
	}
	
	void SetOrder(){
		// Needs a renderer on this object; Update reapplies this every edit-mode frame so
		// inspector changes show at once.
		renderer.sortingOrder = sortingOrder;
		renderer.sortingLayerName = sortingLayer;
	}
	
	void SyncGameObjects(){
		foreach (GameObject child in dotsForAnimation){
			if(child == null)
				Debug.Log ("Null gameobject!");
		}
		// Deleted children are dropped, so the list is refilled below with new ones.
		dotsForAnimation.RemoveAll(child => child == null);
		
		// Example: with 3 children and 5 vertices, two new Vert children are added at the local
		// origin; with 7 children, the last two are destroyed.
		int targetChildren = path.pathVerts.Count;
		if(dotsForAnimation.Count > targetChildren){
			int overflow = dotsForAnimation.Count - targetChildren;
			Debug.Log ("Removing " + overflow + " starting from " + targetChildren);
			
			for(int i=targetChildren;i<dotsForAnimation.Count;i++){
				DestroyImmediate(dotsForAnimation[i]);
			}
			
			dotsForAnimation.RemoveRange(targetChildren,overflow);
		}
		
		if(dotsForAnimation.Count < targetChildren){
			int newChildCount = targetChildren-dotsForAnimation.Count;
			for(int i=0;i<newChildCount;i++){
				GameObject GO = new GameObject();
				GO.name = "Vert";
				GO.transform.parent = transform;
				GO.transform.localPosition = Vector3.zero;
				GO.transform.localRotation = Quaternion.identity;
				GO.transform.localScale = Vector3.one;
	
				dotsForAnimation.Add(GO);
			}
		}
		
		// Child i is placed on vertex i, so after this the children match the path one to one.
		int index=0;
		foreach(Vector2 vert in path.pathVerts){
			dotsForAnimation[index].transform.name = "Vert" + index;
			dotsForAnimation[index].transform.localPosition = vert;
			index++;
		}
	}
	
	void Update () {
		if(!Application.isPlaying)
			SetOrder();
		
		if(SetFromPath){
			SetCoordsFromPath();
			
			// Cleared after one copy, so it acts as a trigger.
			SetFromPath = false;
		}
		
		if(UpdateFromAnimation){
			SetPathFromCoords();
		}
		
		if(syncChildren){
			SyncGameObjects();
			syncChildren = false;
		}
	}
	
	void CheckDot(){
		// Clamps each index into -1 to path.Count-1; with 4 vertices, for example, 7 becomes 3 and
		// -5 becomes -1.
		if(dot1<-1)
			dot1 = -1;
		if(dot1>=path.Count)
			dot1 = path.Count-1;
		
		if(dot2<-1)
			dot2 = -1;
		if(dot2>=path.Count)
			dot2 = path.Count-1;
		
		if(dot3<-1)
			dot3 = -1;
		if(dot3>=path.Count)
			dot3 = path.Count-1;
		
		if(dot4<-1)
			dot4 = -1;
		if(dot4>=path.Count)
			dot4 = path.Count-1;
		
		if(dot5<-1)
			dot5 = -1;
		if(dot5>=path.Count)
			dot5 = path.Count-1;
	}
	
	void SetPathFromCoords(){
		// The first five children in list order feed coords1 to coords5, whichever vertex each dot
		// index names.
		if(dotsForAnimation.Count>=1)
			coords1 = dotsForAnimation[0].transform.localPosition;
		if(dotsForAnimation.Count>=2)
			coords2 = dotsForAnimation[1].transform.localPosition;
		if(dotsForAnimation.Count>=3)
			coords3 = dotsForAnimation[2].transform.localPosition;
		if(dotsForAnimation.Count>=4)
			coords4 = dotsForAnimation[3].transform.localPosition;
		if(dotsForAnimation.Count>=5)
			coords5 = dotsForAnimation[4].transform.localPosition;
		
		if(dot1>-1)
			path.pathVerts[dot1] = coords1;
		if(dot2>-1)
			path.pathVerts[dot2] = coords2;
		if(dot3>-1)
			path.pathVerts[dot3] = coords3;
		if(dot4>-1)
			path.pathVerts[dot4] = coords4;
		if(dot5>-1)
			path.pathVerts[dot5] = coords5;
		
		path.UpdateDependants();
	}
	
	void SetCoordsFromPath(){
		CheckDot();
		
		if(dot1>-1)
			coords1 = path.pathVerts[dot1];
		if(dot2>-1)
			coords2 = path.pathVerts[dot2];
		if(dot3>-1)
			coords3 = path.pathVerts[dot3];
		if(dot4>-1)
			coords4 = path.pathVerts[dot4];
		if(dot5>-1)
			coords5 = path.pathVerts[dot5];
	}

	public void RecreatePath () {
		SetCoordsFromPath();
		SyncGameObjects();
	}
}
