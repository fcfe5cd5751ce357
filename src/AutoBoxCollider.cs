using UnityEngine;

public class AutoBoxCollider : MonoBehaviour {
	public bool force3D = false;

	void Awake(){
		if(!force3D){
			/* 
			 * The point of this function is to take a 3d sprite and make it a 2d one, 
			 * since 3d RigidBodies and colliders react to Z position, and 2d physics don't
			 */
			Rigidbody rbTemp = GetComponent<Rigidbody>();
			// Read these before the 3D body is destroyed, because the new Rigidbody2D copies the
			// rotation lock and continuous collision from them.
			bool wasFixedAngle = rbTemp != null && ((int)rbTemp.constraints & (int)RigidbodyConstraints.FreezeRotationZ)>0;
			bool wasCont = rbTemp != null && (rbTemp.collisionDetectionMode == CollisionDetectionMode.Continuous);
			if(rbTemp!=null)
				DestroyImmediate(rbTemp);
			
			BoxCollider box = GetComponent<BoxCollider>();
			BoxCollider2D box2 = GetComponent<BoxCollider2D>();
			// An existing BoxCollider2D is kept as is.
			if(box!=null && box2==null){
				Vector3 boxCen = box.center;
				Vector3 boxSize = box.size;
				// DestroyImmediate is needed because Unity refuses to add a 2D physics component
				// while a 3D one is still on the object.
				DestroyImmediate(box);
				
				box2 = gameObject.AddComponent<BoxCollider2D>();
				box2.center = new Vector2(boxCen.x,boxCen.y);
				box2.size = new Vector2(boxSize.x,boxSize.y);
			}else if(box2==null){
				box2 = gameObject.AddComponent<BoxCollider2D>();
			}
			
			Rigidbody2D rb = GetComponent<Rigidbody2D>();
			if(rb==null){
				rb = gameObject.AddComponent<Rigidbody2D>();
			}
			
			if(wasFixedAngle){
				rb.fixedAngle = true;
			}
			if(wasCont){
				rb.collisionDetectionMode = CollisionDetectionMode2D.Continuous;
			}
		}else if(GetComponent<BoxCollider>() == null){
			gameObject.AddComponent<BoxCollider>();
		}
		// The component removes itself after this one conversion.
		Destroy(this);
	}
}
