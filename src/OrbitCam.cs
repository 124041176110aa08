/*
 * Orbits the camera around a center point: drag events set an angular speed, and Update applies it
 * as a rotation and then lets it decay each frame.
 */
using UnityEngine;

public class OrbitCam : MonoBehaviour
{

	public float dist;

	// Define speeds to allow for resolution-independent calculations.  Increase
	// to make it more responsive.
	public Vector3 center = Vector3.zero;
	public float orbitSpeedModifier = 1f;
	public float zoomSpeedModifier = 5f;
	public float rotateSpeedModifier = 1f;
	Vector2 orbitSpeed;
	float rotateSpeed;
	float zoomSpeed;

	void Start ()
	{
		// The starting z becomes the signed distance along the camera's own z axis, and Update
		// keeps it between -15 and -3.
		dist = transform.position.z;
	}

	void OnEnable()
	{
		Gesture.onDraggingE += OnDragging;
		Gesture.onRotateE += OnRotate;
		Gesture.onPinchE += OnPinch;
        Gesture.onUpE += OnUpE;
	}

	void OnDisable()
	{
		Gesture.onDraggingE -= OnDragging;
		Gesture.onRotateE -= OnRotate;
		Gesture.onPinchE -= OnPinch;
		Gesture.onUpE -= OnUpE;

	}

	void Update ()
	{
		// Zoom controls
		dist += Time.deltaTime * zoomSpeed * 0.01f;
		dist = Mathf.Clamp(dist, -15, -3);

		// The camera is placed at the center, rotated there, and then pushed dist along its own z,
		// so every rotation pivots around center.
		transform.position = center;
		transform.rotation *= Quaternion.Euler(-orbitSpeed.y, orbitSpeed.x, rotateSpeed);
		transform.position = transform.TransformPoint(new Vector3(0, 0, dist));

		// Each speed loses a share every frame; at 60 fps the orbit speed keeps 95% per frame,
		// which leaves about a fifth of it after half a second.
		orbitSpeed *= 1 - (Time.deltaTime * 3);
		rotateSpeed *= 1 - (Time.deltaTime * 4);
		zoomSpeed  *= 1 - (Time.deltaTime * 4);
	
    }

    void OnUpE(Vector2 pos) {
        Debug.Log("?????????????:"+orbitSpeed.SqrMagnitude());
    }
	void OnDragging(DragInfo dragInfo)
	{
		// Each drag replaces the orbit speed rather than adding to it.
		orbitSpeed = dragInfo.delta * orbitSpeedModifier;
	}

	void OnRotate(float val)
	{
        Debug.Log("?????????????");
	}

	void OnPinch(float val)
	{
		Debug.Log("111111111111111");
		zoomSpeed = val * zoomSpeedModifier;
	}
}
