/*
 * Moves a 2D body by mouse. Releasing Fire1 pushes it by the drag in pixels times 2.1, or toward
 * the world point under the cursor times 100, and turns gravity on. On landing, gravity drops to
 * zero, the body stops and sleeps, and the visual aligns to the contact normal. A positive gravity
 * scale therefore marks it as airborne.
 */
using UnityEngine;

public class Toss : MonoBehaviour {
	Vector3 start;
	Vector3 velocity;
	public GameObject visual;
	public bool swipeToJump;
	Rigidbody2D body;

	void Start () {
		body = rigidbody2D;
		body.gravityScale = 1;
		visual.GetComponent<Ferr2D_Animator>().SetAnimation("fly");
	}

	// Update is called once per frame
	void Update () {
		if(body.gravityScale > 0){
		visual.transform.rotation = Quaternion.FromToRotation(Vector3.right, body.velocity);
		visual.transform.eulerAngles -= new Vector3(0,0,90);
		}

		if(Input.GetButtonDown("Fire1")){
			start = Input.mousePosition;
		}

		else if(Input.GetButtonUp("Fire1")){
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			float distance = 0;
			// This is the plane z equals the body's depth, so the cursor is read at the body's own
			// z.
			Plane mPlane = new Plane(-Vector3.forward, transform.position.z);

			mPlane.Raycast(ray, out distance);

			if(swipeToJump){
					body.AddForce((Input.mousePosition-start) * 2.1f);
			}else{
				body.AddForce((ray.GetPoint(distance) - transform.position) * 100);
			}
			
			visual.GetComponent<Ferr2D_Animator>().SetAnimation("jump");
			body.gravityScale = 1;
		}
	}

	void OnCollisionEnter2D(Collision2D collision){
		visual.GetComponent<Ferr2D_Animator>().SetAnimation("land");
		body.gravityScale = 0;
		body.velocity = Vector3.zero;
		body.Sleep();
		
		visual.transform.rotation = Quaternion.FromToRotation(Vector3.right, collision.contacts[0].normal);
		if(visual.transform.eulerAngles.y != 0){
			visual.transform.eulerAngles = new Vector3(0,0,visual.transform.eulerAngles.z-270);
		}else{
		    visual.transform.eulerAngles = new Vector3(0,0,visual.transform.eulerAngles.z-90);
		}
	}
}
