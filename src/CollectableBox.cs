/*
 * Hides a collectable box once and restores it on Reset. Awake caches every SpriteRenderer and the
 * LandingBox under the parent. CollectAndHide disables the colliders and sprites, raises
 * OnItemCollect unless the box was missed, and notifies the LandingBox.
 */
using UnityEngine;

public class CollectableBox : MonoBehaviour {
	
	protected SpriteRenderer[] sprites;

	protected Vector3 initPosition;
	protected Quaternion initRotation;

	/// <summary>
	/// Guards CollectAndHide, so repeat calls do nothing until Reset clears this.
	/// </summary>
	protected bool collected = false;

	protected GameObject target;

	protected LandingBox landingBox;

	public delegate void VittuSaatana();
	public static event VittuSaatana OnItemCollect;

	// Use this for initialization
	protected void Awake () {
		if (sprites == null)
		{
			// Searches from the parent, so sibling sprites are hidden and shown along with this
			// box.
			sprites = transform.parent.GetComponentsInChildren<SpriteRenderer>();
		}

		if (landingBox == null)
		{
			landingBox = transform.parent.GetComponentInChildren<LandingBox> ();
		}
	}

	public void Reset()
	{
		target = null;

		if (sprites != null)
		{
			foreach (SpriteRenderer sprite in sprites)
			{
				sprite.enabled = true;
			}
		}

		// Re-enabling the colliders lets the box be collected again.
		foreach( Collider2D col2d in GetComponents<Collider2D>() )
		{
			col2d.enabled = true;
		}

		landingBox.Reset ();


		collected = false;
		transform.localPosition = this.initPosition;
		transform.rotation = this.initRotation;
	}

	/// <summary>
	/// A box the car missed is hidden the same way, with no collect event.
	/// </summary>
	public void CollectAndHide(bool missed = false)
	{
		if (!collected)
		{
			foreach( Collider2D col2d in GetComponents<Collider2D>() )
			{
				col2d.enabled = false;
			}

			if (!missed)
				OnItemCollect();

			collected = true;
			if (sprites != null)
			{
				foreach (SpriteRenderer sprite in sprites)
				{
					sprite.enabled = false;
				}
			}
		
			landingBox.Collected ();
		}
	}
}
