/*
 * Camera follow for a 2D target with speed-based zoom, reached through a lazily found static
 * instance. SetTarget must run before LateUpdate can work: it stores the target and its
 * Rigidbody2D, spawns the CameraSpot prefab as the aim point and seeds the previous positions.
 * Each LateUpdate places the aim point, moves the camera toward it with SuperSmoothLerp and saves
 * both positions for the next frame; ParallaxObject reads oldCameraPosition. During an event delay
 * the camera aims 107 units ahead at the car's height and zooms to 30.
 */
using UnityEngine;

public class SmoothCamera2D : MonoBehaviour {
	public float DampTimeX = 0.1f;
	public float DampTimeY = 0.25f;
	public GameObject CameraSpot;
	Transform target;
	GameObject cameraSpot;
	Vector3 point;
	Vector3 delta;
	Transform myTransform;
	float menuCameraPingPong;
	Camera kamera;

	Rigidbody2D targetRB;

	private static SmoothCamera2D _instance;
	Vector3 retVal;
	Vector3 decayingOffset;

	public Vector3 oldCameraPosition;
	public Vector3 oldTargetPosition;
	public Vector3 oldTargetFixedPosition;

	public static SmoothCamera2D instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<SmoothCamera2D>();
			}
			
			return _instance;
		}
	}
	
	public bool gameZoomMaxed;
	public bool CameraDelay;

	void Start() 
	{
		myTransform = transform;
		kamera = GetComponent<Camera>();

		if (GameInfo.EventGoingOn)
		{
			// During events CameraDelay turns on 1.2 seconds after start, which enables the
			// event-delay framing in LateUpdate.
			Invoke("CameraDelayTrue", 1.2f);
		}
	}

	void CameraDelayTrue()
	{
		CameraDelay = true;
	}

	void LateUpdate() 
	{
		if (GameManager.currentUIState == Enums.UIState.MainMenu && CarInfo.Speed > 10f)
		{
			// In the main menu with the car moving, the horizontal aim swings between 0.25 and
			// 0.85 of the viewport; the last value is kept after leaving the menu.
			menuCameraPingPong = 0.25f + Mathf.PingPong(Time.time * 0.2f, 0.6f);
		}

		if (Car.instance.EventDelay)
		{
			if (CameraDelay && Time.deltaTime != 0)
			{
				kamera.orthographicSize = Mathf.Lerp(GetComponent<Camera>().orthographicSize, 30f, Time.deltaTime);
				delta = new Vector3(target.position.x + 107f, Car.instance.transform.position.y, target.position.z);
				cameraSpot.transform.position = delta;
				myTransform.position = SuperSmoothLerp(oldCameraPosition, oldTargetPosition, cameraSpot.transform.position, Time.deltaTime, 1);
				oldCameraPosition = myTransform.position;
				oldTargetPosition = cameraSpot.transform.position;
			}
		}
		else
		{
			if (Time.deltaTime != 0 && target != null && targetRB != null)
			{
				// Puts the target at viewport x = menuCameraPingPong − 0.0068 × horizontal speed,
				// e.g. speed 50 shifts it 0.34 left and leaves more view to the right.
				delta = target.position - kamera.ViewportToWorldPoint(new Vector3(targetRB.velocity.x * -0.0068f + menuCameraPingPong, 0.5f, point.z));
				cameraSpot.transform.position = ((target.position + delta));
				myTransform.position = SuperSmoothLerp(oldCameraPosition, oldTargetPosition, cameraSpot.transform.position, Time.deltaTime, 1.9f);
				oldCameraPosition = myTransform.position;
				oldTargetPosition = cameraSpot.transform.position;
			}

			if (!gameZoomMaxed)
			{
				if (target != null && targetRB != null)
				{
					// Zoom eases toward 8 + half the speed, e.g. speed 20 aims at 18. Past 30 it
					// is clamped and gameZoomMaxed ends speed zoom, after which only death eases
					// it to 15.
					kamera.orthographicSize = Mathf.Lerp(GetComponent<Camera>().orthographicSize, 8 + targetRB.velocity.magnitude * 0.5f, Time.deltaTime);

					if (kamera.orthographicSize > 30)
					{
						kamera.orthographicSize = 30f;
						gameZoomMaxed = true;
					}
				}
			}
			else if (GameManager.IsDead)
			{
				kamera.orthographicSize = Mathf.Lerp(GetComponent<Camera>().orthographicSize, 15f, Time.deltaTime);
			}
		}
	}

	/// <summary>
	/// Exact step of exponential smoothing toward a target moving linearly from pastTargetPosition
	/// to targetPosition over time. The camera's lag decays by exp(-speed × time) while it keeps
	/// the target's velocity, and a higher speed follows more tightly. time must be nonzero, which
	/// both callers check.
	/// </summary>
	Vector3 SuperSmoothLerp(Vector3 pastPosition, Vector3 pastTargetPosition, Vector3 targetPosition, float time, float speed)
	{
		decayingOffset = pastPosition - pastTargetPosition + (targetPosition - pastTargetPosition) / (speed * time);
		retVal = targetPosition - (targetPosition - pastTargetPosition) / (speed * time) + decayingOffset * Mathf.Exp(-speed * time);
		return retVal;
	}

	public void SetTarget(Transform newTarget) 
	{
		target = newTarget;
		cameraSpot = Instantiate(CameraSpot);
		cameraSpot.transform.position = target.position;
		transform.position = target.position;
		oldCameraPosition = transform.position;
		oldTargetFixedPosition = cameraSpot.transform.position;
		oldTargetPosition = target.position;

		targetRB = target.GetComponent<Rigidbody2D>();
	} 
}
