/*
 * Tracks one car part's health and reacts to hard terrain hits. A hit faster than DestructionLimit
 * raises OnCarPart, may loosen or detach a hinge joint, and deals damage: non-vital parts take it
 * at the collision, while vital parts take it in the next FixedUpdate, based on the car's speed
 * change. The breaking flag admits one damage pass per DestructionWait window until resetBreaking
 * clears it. Damage and repairs swap the sprite and collider to the variation matching the health
 * band. Below zero health the part is hidden, vital parts report damage to CarHealth, and pooled
 * wreckage is thrown.
 */
using UnityEngine;
using System.Collections;

public class CarPartsBreaker : MonoBehaviour {

	public static event CarPartEventHandler OnCarPart;
	public delegate void CarPartEventHandler( float force );

	/// <summary>
	/// A hit counts only when the relative speed, after BoosterHandler.damageReducer is subtracted,
	/// exceeds this value.
	/// </summary>
	public int DestructionLimit = 15;
	/// <summary>
	/// Sets how long the breaking window lasts and how long a collider tween runs.
	/// </summary>
	private float DestructionWait = 0.1f;
	public float VitalHitMultiplier = 0.5f;
	public bool SpawnParticles;
	[Space( 10f )]
	public HingeJoint2D LoosingJoint;
	public bool LoosingObject;
	/// <summary>
	/// Between this limit and JointBreakLimit, a hit only turns off the joint motor. Above
	/// JointBreakLimit, the joint is detached. Neither case deals damage in the collision handler.
	/// </summary>
	public int JointReleaseLimit = 30;
	public int JointBreakLimit = 60;
	[Space( 10f )]
	public float Health = 100f;

	Vector3 CollisionPosition = new Vector3( 0f, 0f, 0f );
	[Space( 10f )]
	public bool VitalPart;

	private Transform myTransform;
	private DynamicPool WreckagePool;

	/// <summary>
	/// Set by a counted hit or external damage and cleared by resetBreaking. While it is set,
	/// further hits are ignored.
	/// </summary>
	private bool breaking;
	private bool spawningWreckages;

	private int currentPartIndex, partsCount;

	private CarPartsGraphics partGraphics;
	private CarPartsGraphics coloredPartGraphics;
	private SpriteRenderer coloredSpriteRenderer;
	private SpriteRenderer spriteRenderer;
	private CircleCollider2D[] damageColliders;
	private BrokenPartDispenser partDispenser;
	private CarBody carBody;
	private float damageReducingFactor;
	private float previousSpeed;
	/// <summary>
	/// externalDamageOngoing stops the vital ×5 multiplier and the wreckage burst. damageDealed
	/// limits the deferred vital damage to once per window.
	/// </summary>
	private bool externalDamageOngoing, damageDealed;
	private float collisionSpeed,speedChange;
	private GameObject wreckageGO;
	private Rigidbody2D wreckageRB;
	private Vector2 wreckageForce;

	void Start(){

		myTransform = transform;

		if(WreckagePool == null){
			WreckagePool = GameObject.Find( "FlyingWreckagePartsPool" ).GetComponent<DynamicPool>();
		}

		if( Health > 100f ){

		}

		damageColliders = GetComponents<CircleCollider2D>();
		spriteRenderer = GetComponent<SpriteRenderer>();
		partGraphics = GetComponent<CarPartsGraphics>();
		// Child 0 is treated as a colour layer whose graphics table is indexed in step with
		// partGraphics.
		if (transform.childCount > 0) {
			coloredPartGraphics = transform.GetChild (0).GetComponent<CarPartsGraphics> ();
			coloredSpriteRenderer = transform.GetChild (0).GetComponent<SpriteRenderer> ();
		}
		partDispenser = GetComponent<BrokenPartDispenser>();

		// Without CarPartsGraphics, partsCount stays 0 and UpdateGraphics changes nothing.
		if( partGraphics ){
			partsCount = partGraphics.PartVariations.Length;
		}

		// Particles need a CarBody, so the flag is turned off when there is none.
		if(SpawnParticles){
			carBody = GetComponent<CarBody>();
			if(carBody == null){
				SpawnParticles = false;
			}
		}

		// The vehicle level is scaled to 0..1, passed through the curve, and lerped from 1 down to
		// 0.5. A curve value of 0.5 gives 0.75, cutting damage by a quarter.
		damageReducingFactor = Mathf.Lerp( 1f, 0.5f, CarHealth.instance.LevelDamageReducingCurve.Evaluate( GameInfo.SelectedVehicle.Level / 99f ) );
	}

	public void FixedUpdate() {
		// Vital damage waits for the next physics step so that CarInfo's speed drop from the
		// impact can be measured.
		if(VitalPart && breaking && !externalDamageOngoing && !damageDealed) {
			damageDealed = true;
			speedChange = (Mathf.Abs( CarInfo.PreviousSpeed - CarInfo.Speed ));
			speedChange *= damageReducingFactor;
			// Example: a speed change of 20 with factor 0.75 gives 15, and a collisionSpeed of 40
			// gives 40/5 = 8. (15+8)/2 = 11.5, which DamageDealer multiplies by 5 to 57.5 for a
			// vital part.
			DamageDealer ((speedChange + collisionSpeed/5f) / 2f,CollisionPosition);
			// Restarts the string-started reset so the window counts from when the damage is
			// applied.
			StopCoroutine ("resetBreaking");
			StartCoroutine ("resetBreaking", DestructionWait);
		}
	}

	void OnCollisionEnter2D (Collision2D collision)
	{
        if (collision.gameObject.CompareTag("terrain") || collision.gameObject.CompareTag("terrainObject")) {
			if ( !BoosterHandler.immortalityShortTerm && !Car.instance.perfectLanding) {
				collisionSpeed = collision.relativeVelocity.magnitude - BoosterHandler.damageReducer;
				// A hit that is not counted, because a window is already open or the speed is too
				// low, starts the sunk-collider check while the car is slower than 15.
				if (!breaking && collisionSpeed > DestructionLimit) {

					CollisionPosition = collision.contacts [0].point;

					breaking = true;

					if (OnCarPart != null) {
						OnCarPart (collisionSpeed);
					}

					if (LoosingJoint) {

						// The highest limit is tested first. With the defaults, a speed of 45 only
						// releases the motor, and a speed of 70 breaks the joint.
						if (collisionSpeed > JointBreakLimit) {
							if (LoosingJoint.enabled) {
								StartCoroutine (jointBreak (0.2f));
							}
						} else if (collisionSpeed > JointReleaseLimit) {

							if (LoosingJoint.useMotor) {
								StartCoroutine (jointRelease (0.2f));
							}

						} else if (!VitalPart) {
							DamageDealer (collisionSpeed * damageReducingFactor, CollisionPosition);
						}

					} else if (!VitalPart) {
						DamageDealer (collisionSpeed * damageReducingFactor, CollisionPosition);
					}

					StartCoroutine ("resetBreaking", DestructionWait);
				} else if (CarInfo.Speed < 15f) {

					StartCoroutine ("CheckIfUnderGround", collision.contacts [0].point);

				}
			}
		}
	}

	/// <summary>
	/// After the delay, disables the joint, unparents the connected body and removes its
	/// CarPartsBreaker, so the loose piece takes no further damage.
	/// </summary>
	IEnumerator jointBreak (float seconds) {
		yield return new WaitForSeconds( seconds );

		if (LoosingJoint) {
			LoosingJoint.enabled = false;
			LoosingJoint.useMotor = false;
			LoosingJoint.connectedBody.transform.parent = null;
			Destroy (LoosingJoint.connectedBody.GetComponent<CarPartsBreaker> ());
		}
	}

	IEnumerator jointRelease (float seconds) {
		yield return new WaitForSeconds( seconds );
		LoosingJoint.useMotor = false;
	}

	/// <summary>
	/// Applies damage from sources other than collisions, at the part's own position. It is ignored
	/// while a window is open and marks the window as external.
	/// </summary>
	public void ExternalDamageDealer(float damage) {
		if (!breaking) {
			externalDamageOngoing = true;
			breaking = true;
			StartCoroutine (resetBreaking (DestructionWait));
			DamageDealer (damage,myTransform.position);
		}
	}

	public void DamageDealer (float damage, Vector3 collisionPosition) {

		if (externalDamageOngoing) {
			// 5*damage/5 equals damage, so external damage is applied unscaled.
			damage = 5 * damage / 5;
		}
		else if (VitalPart) {
			damage = 5 * damage;
		}
		Health -= damage;

		if(GameManager.IsDashboardBought){
			FindObjectOfType<DashboardManager> ().PartStatusUpdater( gameObject.tag, Health );
		}

		// A health of exactly 0 still counts as surviving. Only a negative value enters the
		// destroyed branch.
		if( Health >= 0f ){

			UpdateGraphics( true );

			if(SpawnParticles){
				carBody.ParticlePlayer( collisionPosition );
			}

		}else{

			Health = 0f;

			// Loosing objects stay visible at zero health. Other parts hide the base sprite, the
			// colour layer and, when the colour layer has children, the scene's StickerSpot
			// sprite.
			if(!LoosingObject){
				spriteRenderer.enabled = false;
				if (transform.childCount > 0) {
					coloredSpriteRenderer.enabled = false;

					if(coloredSpriteRenderer.transform.childCount > 0) {
						GameObject.FindGameObjectWithTag("StickerSpot").GetComponent<SpriteRenderer> ().enabled = false;
					}
				}
			}

			UpdateGraphics( true );

			if(VitalPart){
				// Example: damage 57.5 × multiplier 0.5 = 28.75, which Ceil rounds up to 29.
				CarHealth.instance.UpdateHealth( (int)Mathf.Ceil( damage*VitalHitMultiplier ) );
			}

			// Limits the three-piece wreckage burst to once per 0.25 s.
			if(!spawningWreckages && !externalDamageOngoing){
				spawningWreckages = true;
				SpawnWreckageParts( damage, 3 );
				StartCoroutine( resetWreckageSpawning( 0.25f ) );
			}
		}

		// A broken piece is dispensed on every damage pass, whatever the health. Damage over 50
		// adds one extra wreckage piece.
		if(partDispenser){
			partDispenser.SpawnBrokenPart( damage, collisionPosition, true );

			if(damage > 50f){
				SpawnWreckageParts( damage, 1 );
			}
		}
	}

	/// <summary>
	/// Places up to count pooled objects at the part's x/y, keeping their own z, and launches them.
	/// An object with speed 20 and hit 60 gets an x impulse of 10.5..16.8 and a y impulse of 3..9.
	/// When the pool returns null, that piece is skipped.
	/// </summary>
	void SpawnWreckageParts (float hit, int count) {
		for (int i = 0; i < count; i++) {
			wreckageGO = WreckagePool.nextThing;
			if (wreckageGO != null) {
				wreckageGO.transform.position = new Vector3 (myTransform.position.x, myTransform.position.y, wreckageGO.transform.position.z);
				wreckageRB = wreckageGO.GetComponent<Rigidbody2D> ();
				wreckageForce = (Vector2.right * (CarInfo.Speed + 1f) * Random.Range( 0.5f, 0.8f ) + Vector2.up * (hit / 2) * Random.Range( 0.1f, 0.3f ));
				wreckageRB.AddForce( wreckageForce, ForceMode2D.Impulse );
			}
		}
	}

	public void FixDealer(int fix){

		Health += fix;

		// The dashboard is told before the clamp below, so it can receive more than 100.
		if(GameManager.IsDashboardBought){
			FindObjectOfType<DashboardManager> ().PartStatusUpdater( gameObject.tag, Health );
		}

		if(Health > 100f){
			Health = 100f;
		}

		UpdateGraphics( false );
		// The renderers always end up enabled, so a part hidden at zero health becomes visible
		// again.
		if (!LoosingObject || !spriteRenderer.enabled) {
			spriteRenderer.enabled = true;
		}
		if (transform.childCount > 0) {
			if (!LoosingObject || !coloredSpriteRenderer.enabled) {
				coloredSpriteRenderer.enabled = true;
			}
		}
	}

	/// <summary>
	/// Each variation has a damage threshold. Breaking picks the smallest threshold above Health,
	/// and repairing picks the largest threshold at or below it. With thresholds 100/60/20 and
	/// Health 45, breaking picks 60 and repairing picks 20. offset starts at 100, so only
	/// thresholds within 100 qualify. If none qualifies, the sprite is left unchanged.
	/// </summary>
	void UpdateGraphics (bool breakCar) {

		float offset = 100f;
		int damageValue = 0;

		if (breakCar) {
			for (int i = 0; i < partsCount; i++) {
				damageValue = partGraphics.PartVariations [i].damage;
				if (Health < damageValue&&offset > (damageValue-Health)) {
					offset = (damageValue - Health);
					currentPartIndex = i;
					spriteRenderer.sprite = partGraphics.PartVariations [currentPartIndex].sprite;
					if (transform.childCount > 0) {
						coloredSpriteRenderer.sprite = coloredPartGraphics.PartVariations [currentPartIndex].sprite;						
					}
					if (damageColliders.Length > 0) {
						if (damageColliders [0].radius != partGraphics.PartVariations [currentPartIndex].colliderRadius || damageColliders [0].offset != partGraphics.PartVariations [currentPartIndex].colliderOffset) {
							StartCoroutine (ColliderVitutus (damageColliders [0].radius, partGraphics.PartVariations [currentPartIndex].colliderRadius, damageColliders [0].offset, partGraphics.PartVariations [currentPartIndex].colliderOffset));
						}
					}
				}
			}
		} else {
			for (int i = 0; i < partsCount; i++) {				
				damageValue = partGraphics.PartVariations [i].damage;
				if (Health >= damageValue&&offset > (Health-damageValue)) {
					offset = (Health - damageValue);
					currentPartIndex = i;
					spriteRenderer.sprite = partGraphics.PartVariations [currentPartIndex].sprite;
					if (transform.childCount > 0) {
						coloredSpriteRenderer.sprite = coloredPartGraphics.PartVariations [currentPartIndex].sprite;
						// Repairing shows the sticker again if it was hidden.
						if(coloredSpriteRenderer.transform.childCount > 0 && !GameObject.FindGameObjectWithTag("StickerSpot").GetComponent<SpriteRenderer>().enabled ) {
							GameObject.FindGameObjectWithTag("StickerSpot").GetComponent<SpriteRenderer> ().enabled = true;
						}
					}
					if (damageColliders.Length > 0) {
						if (damageColliders[0].radius != partGraphics.PartVariations [currentPartIndex].colliderRadius || damageColliders[0].offset != partGraphics.PartVariations [currentPartIndex].colliderOffset) {
							StartCoroutine (ColliderVitutus (damageColliders[0].radius, partGraphics.PartVariations [currentPartIndex].colliderRadius, damageColliders[0].offset, partGraphics.PartVariations [currentPartIndex].colliderOffset));
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Linearly interpolates the first collider's radius and offset over DestructionWait, one frame
	/// at a time, then snaps them to the target.
	/// </summary>
	IEnumerator ColliderVitutus(float startRadius,float targetRadius, Vector2 startOffset, Vector2 targetOffset) {
		float timex = 0f;
		float currentTime = 0f;
		float radius = 0f;
		while (currentTime < DestructionWait) {
			timex = currentTime / DestructionWait;
			radius = Mathf.Lerp (startRadius, targetRadius, timex);
			Vector2 offsetPos = Vector2.Lerp (startOffset, targetOffset, timex);
			damageColliders[0].radius = radius;
			damageColliders[0].offset = offsetPos;
			currentTime += Time.deltaTime;
			yield return null;
		}
		damageColliders[0].radius = targetRadius;
		damageColliders[0].offset = targetOffset;
		yield break;
	}

	/// <summary>
	/// After 0.3 s, each collider whose centre lies below the contact point is treated as sunk. A
	/// loosing object detaches its joint once. Any other part disables that collider.
	/// </summary>
	IEnumerator CheckIfUnderGround (Vector2 collisionPosition) {
		yield return new WaitForSeconds( 0.3f );
		foreach (CircleCollider2D damageCollider in damageColliders) {
			if (collisionPosition.y > damageCollider.bounds.center.y) {
				if (LoosingObject) {
					if (LoosingJoint.enabled) {
						StartCoroutine (jointBreak (0f));
						break;
					}
				} else {
					damageCollider.enabled = false;
				}
			}
		}
		yield return null;
	}

	IEnumerator resetBreaking (float seconds) {
		yield return new WaitForSeconds( seconds );
		breaking = false;
		externalDamageOngoing = false;
		damageDealed = false;
	}

	IEnumerator resetWreckageSpawning (float seconds) {
		yield return new WaitForSeconds( seconds );
		spawningWreckages = false;
	}
}
