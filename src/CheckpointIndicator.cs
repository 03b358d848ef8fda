/*
 * Points an indicator from the Player-tagged object toward the checkpoint-tagged object and keeps
 * it inside the view. Each frame it rotates toward the target and clamps the target's viewport
 * position. It then places itself there through a second camera, undoes the rotation on the logo
 * and label, and shows the rounded distance.
 */
using UnityEngine;

public class CheckpointIndicator : MonoBehaviour {

	public GameObject Checkpoint;
	public GameObject Logo;
	public GameObject Pin;
	public GameObject DistanceTextObject;
	public TextMesh Distance;

	private bool isWithinRange;
	private bool hasArrived;

	private Transform target;
	private Transform player;

	private Quaternion defaultRotation;

	private Vector3 v3Screen;

	void Start () {
		target = GameObject.FindGameObjectWithTag ("checkpoint").transform;
		player = GameObject.FindGameObjectWithTag ("Player").transform;
		defaultRotation = Logo.transform.rotation;
	}

	void Update() {
		Vector3 dir = target.position - player.position;
		
		float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;

		// atan2 measures from the +x axis, so a target straight to the right (0°) gives 90° here.
		angle += 90;
		transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

		v3Screen = Camera.main.WorldToViewportPoint(target.position);

		v3Screen.x = Mathf.Clamp(v3Screen.x, 0.1f, 0.9f);
		// Min and max are equal, so y is always mid-screen, while x stays within 10% of either
		// edge.
		v3Screen.y = Mathf.Clamp(v3Screen.y, 0.5f, 0.5f);

		// The viewport point comes from the main camera but is mapped back through allCameras[1],
		// so at least two active cameras are required.
		this.transform.position = Camera.allCameras[1].ViewportToWorldPoint(v3Screen);
		Logo.transform.rotation = defaultRotation;
		DistanceTextObject.transform.rotation = defaultRotation;
		Distance.text = Vector3.Distance(player.position, target.position).ToString("0") + " M";
	}
}
