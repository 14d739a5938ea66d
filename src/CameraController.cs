using UnityEngine;


public class CameraController : MonoBehaviour {
	public float rotateSpeed = 75f;
	public float returnSpeed = 2f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Only while the left button is held; on release the camera drifts back toward its local
		// identity rotation.
		if (Input.GetMouseButton(0)) {
			//Rotate camera when player hold
			transform.Rotate (
				-Input.GetAxis ("Mouse Y") * rotateSpeed * Time.deltaTime,
				Input.GetAxis ("Mouse X") * rotateSpeed * Time.deltaTime,
				0);

			//Lock Z axis
			Quaternion camRot = transform.rotation;
			// Rotating on two axes at once builds up roll, so Z is zeroed after each drag step to
			// keep the horizon level.
			camRot.eulerAngles = new Vector3 (camRot.eulerAngles.x, camRot.eulerAngles.y, 0);
			transform.rotation = camRot;
		} else {
			//Slowly returns to zero
			transform.localRotation = Quaternion.Lerp (transform.localRotation, Quaternion.identity, returnSpeed * Time.deltaTime);
		}
	}
}
