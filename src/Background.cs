/*
 * Moves a background sideways with the main camera by a parallax factor, while keeping its own y
 * and z. Init must record the starting position before Update runs. With localCamera set, the
 * follow fades out as the camera moves away horizontally.
 */
using UnityEngine;

public class Background : MonoBehaviour
{
    public float scale;
    public bool localCamera;

	internal Vector3 initialPosition;
	internal Vector3 cameraPosition;
	internal Vector3 cameraLocalPosition;
	private Vector3 initialPositionLocal;
	
	void Destroy() {
	}
	
	void Awake ()
	{
	}
	
	void Start ()
	{
		Init ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		Camera cam = Camera.main;
		Vector3 camPos = cam.transform.position;
		if (localCamera) {
			float scaleEx = 1f;
			// Multiplying the screen width by 10 makes the fade width ten times the camera's
			// visible width.
			int w = Screen.width * 10;
			int h = Screen.height;
			float aspectRatio = ((float)w / (float)h);
			float width = cam.orthographicSize * 2f * aspectRatio;
			float dx = Mathf.Abs(camPos.x - initialPosition.x);
			// Within one width of the start the follow is full; between one and two widths it
			// fades linearly; beyond that it stops. E.g. width 10 and dx 15 give scaleEx = 1 -
			// 5/10 = 0.5.
			if (dx > width) {
				scaleEx = 0f;
				if (dx < 2 * width) {
					scaleEx = 1f - (dx - width) / width;
				}
			}
			// The y term is multiplied by 0, so y always stays at initialPosition.y.
			SetPosition(new Vector3 ((camPos.x - cameraLocalPosition.x) * (scale * scaleEx) + initialPosition.x,
			                         (camPos.y - cameraLocalPosition.y) * (scale * scaleEx) * 0f + initialPosition.y,
			                         this.transform.position.z));
		} else {
			SetPosition(new Vector3 ((camPos.x - cameraPosition.x) * scale + initialPosition.x,
			                         (camPos.y - cameraPosition.y) * scale * 0f + initialPosition.y,
			                         this.transform.position.z));
		}
	}
	
	private void SetPosition (Vector3 newPos)
	{
		this.transform.position = newPos;
	}

	public void Revert ()
	{
		this.transform.localPosition = initialPositionLocal;
	}

	public void Init ()
	{
		this.initialPosition = this.transform.position;
		this.initialPositionLocal = this.transform.localPosition;
		this.cameraPosition = Vector3.zero;
		this.cameraLocalPosition = this.cameraPosition + this.initialPosition;
		// Without localCamera, Init throws if any ancestor also has a Background component.
		if (!localCamera) {
			Transform t = this.transform.parent;
			while (t != null) {
				if (t.GetComponent<Background>() != null) {
					throw new System.Exception (string.Format("Nested background components in {0} and {1}", t.name, this.name));
				}
				t = t.parent;
			}
		}
	}
}
