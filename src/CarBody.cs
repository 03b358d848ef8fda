using UnityEngine;

public class CarBody : MonoBehaviour {

	public bool OnlyParticleSpawner;
	public bool IgnitesMotorOil;
	[HideInInspector]public bool touchingGround;

	// Private variables
	Transform myTransform;	
	float bodyAirTime;
	bool metalScrachingGround;
	RaycastHit2D[] hits;
	ContactPoint2D[] collisionContacts;
	
	// Event handlers
	public delegate void CarScreechEventHandler (bool play);
	public static event CarScreechEventHandler OnCarScreech;


	void Awake () {
		this.myTransform = transform;		
		// The first ray check runs at once and then every 0.15 s; spawner-only bodies never
		// raycast or count airtime.
		if (!this.OnlyParticleSpawner)
			InvokeRepeating ("RayCast", 0.0F, 0.15F);
	}
	
	void Update () {
		if (!this.OnlyParticleSpawner)
			this.bodyAirTime += Time.deltaTime;//Increase Body airtime
	}
	
	// If the car hits the ground -> reset airtime
	void OnCollisionEnter2D (Collision2D coll) {
		if (!this.OnlyParticleSpawner) {
			if (coll.gameObject.CompareTag ("terrain") || coll.gameObject.CompareTag ("terrainObject")) {
				//Body
				this.bodyAirTime = 0;
				
				// Car Info
				CarInfo.isAir = false;
				CarInfo.isBodyAir = false;
				this.touchingGround = true;
			}
		}
	}
	
	// While scraping the ground at speed -> play the screech sound and the 'Scrach' particle
	void OnCollisionStay2D (Collision2D coll) {
		// Make sure objects exists
		if (Car.instance.CarParticleManager.HitSparklesParticles != null && this.myTransform.root.CompareTag ("Car Container")) {
			if (coll.gameObject.CompareTag ("terrain") || coll.gameObject.CompareTag ("terrainObject")) {
				if (CarInfo.Speed > 10) {
					// See if we are already playing the screech sound
					if (!this.metalScrachingGround){
						// The flag raises the screech event once per scrape rather than every
						// physics step.
						OnCarScreech (true);
						this.metalScrachingGround = true;	
					}
					
					// Play particle effect
					if (CarInfo.Speed > 15){
						this.collisionContacts = coll.contacts;
						ParticlePlayer(this.collisionContacts[0].point);
						if(IgnitesMotorOil)
						{
							// This is called on every stay step while the speed stays above 15.
							MotorBreaker.instance.IgniteFire();
						}
					}
				}
			}	
		}
	}
	
	// If the body leaves the ground -> stop the screech sound
	void OnCollisionExit2D (Collision2D coll) {
		// The stop event is sent only if a screech was started.
		if (this.metalScrachingGround) {
			if (coll.gameObject.CompareTag ("terrain") || coll.gameObject.CompareTag ("terrainObject")) {
				if (this.myTransform.root.CompareTag ("Car Container")) {
					// Stop the screech sound
					this.metalScrachingGround = false;
					OnCarScreech (false);
				}
			}
		}
	}
	
	// Play 'Scrach' Particle
	public void ParticlePlayer (Vector2 position) {
		// Move the particle to the scene
		(Car.instance.CarParticleManager.HitSparklesParticles.transform).position = position;
					
		// Play the particles
		Car.instance.CarParticleManager.PlayHitSparkles();
	}
	
	// Detect ground + it's colliders
	void RayCast () {
		this.hits = Physics2D.RaycastAll (this.myTransform.position, Vector2.down);
		for (int i = 0; i < this.hits.Length; i++) {
			if (this.hits [i].collider != null) {
				if (this.hits [i].collider.CompareTag ("terrain") || this.hits [i].collider.CompareTag ("terrainObject")) {
					float distanceBetween = Vector2.Distance (this.hits [i].point, this.myTransform.position);

					// The ground flag clears only when the terrain below is over 1.5 units away
					// and the body has been airborne longer than 0.05 s, so a landing that just
					// reset the airtime isn't undone by the next ray check.
					if (distanceBetween > 1.5f && this.bodyAirTime > 0.05F) {
						this.touchingGround = false;
					}
				}
			}
		}
	}
}
