/*
 * Pans the camera with the input axes, zooms it in steps through the distances array on scroll,
 * and parents it to a chosen target. ZoomIn and ZoomOut only pick targetDistanceIndex and arm
 * zoomTime. Update then slides the local z from the current distance to the target one and commits
 * distanceIndex when zoomTime runs out. SetCenterTarget does nothing while zooming, and it flags
 * only the new target as mainPlanet.
 */
using UnityEngine;

public class CameraControls : MonoBehaviour {
	public float[] distances;
	
	public float zoomSpeed = 10f;
	public float movementSpeed = 10f;

	public GameObject centerTarget;

	public int distanceIndex;
	private int targetDistanceIndex;

	private float zoomTime;

	public bool zooming;
	
	// Use this for initialization
	void Start () {
		targetDistanceIndex = distanceIndex;
		if(centerTarget != null) {
			SetCenterTarget(centerTarget);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Pan speed is scaled by 1/(distance+1) of the target distance. For example, at distance
		// 9, a full axis moves movementSpeed/10 units per second.
		transform.position += new Vector3(Input.GetAxis("Horizontal") * Time.deltaTime * movementSpeed * (1f / (distances[targetDistanceIndex] + 1)), Input.GetAxis("Vertical") * Time.deltaTime * movementSpeed * (1f / (1 + distances[targetDistanceIndex])), 0f);

		if(Input.GetAxis("Mouse ScrollWheel") < 0) {
			ZoomOut();
		} else if (Input.GetAxis("Mouse ScrollWheel") > 0) {
			ZoomIn();
		}

		if(zoomTime > 0) {
			zooming = true;
		} else {
			zooming = false;
		}

		if(distanceIndex != targetDistanceIndex) {
			// The fraction 1 - zoomTime/zoomSpeed grows from 0 to 1. For example, with zoomSpeed
			// 10 and zoomTime 5 the camera is halfway between the two distances.
			transform.localPosition = Vector3.Lerp(new Vector3(transform.localPosition.x, transform.localPosition.y, -distances[distanceIndex]), new Vector3(transform.localPosition.x, transform.localPosition.y, -distances[targetDistanceIndex]), 1 - (zoomTime / zoomSpeed));
			// zoomTime falls by 60 per second, so zoomSpeed 10 gives a zoom of about a sixth of a
			// second.
			zoomTime -= Time.deltaTime * 60;
			if(zoomTime/zoomSpeed <= 0) {
				// Clearing zoomTime and snapping to the exact target lets ZoomIn and ZoomOut
				// accept the next step.
				zoomTime = 0;
				distanceIndex = targetDistanceIndex;
				transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -distances[targetDistanceIndex]);
			}
		}
	}

	public void ZoomOut() {
		if(zoomTime > 0)
			return;
		// Clamped to the last index. At the far end the target equals the current index and no
		// zoom is armed.
		targetDistanceIndex = Mathf.Min(distanceIndex + 1, distances.Length - 1);
		if(targetDistanceIndex == distanceIndex)
			return;
		zoomTime = zoomSpeed;
	}

	public void ZoomIn() {
		if(zoomTime > 0)
			return;
		targetDistanceIndex = Mathf.Max(distanceIndex - 1, 0);
		if(targetDistanceIndex == distanceIndex)
			return;
		zoomTime = zoomSpeed;
	}

	public void SetCenterTarget(GameObject obj) {
		if(zooming)
			return;

		transform.parent = obj.transform;
		transform.localPosition = new Vector3(0, 0, -distances[distanceIndex]);

		// Every Planet-tagged object is cleared first, so the new target ends up as the only
		// flagged one among them.
		foreach(GameObject planetObject in GameObject.FindGameObjectsWithTag("Planet")) {
			planetObject.GetComponent<Planet>().mainPlanet = false;
		}

		if(obj.GetComponent<Planet>() != null) {
			obj.GetComponent<Planet>().mainPlanet = true;
		}
	}
}
