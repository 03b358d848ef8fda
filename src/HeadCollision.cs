/*
 * When this object hits something whose name contains "New Terrain", a particle burst plays at the
 * first contact point, and further such hits are ignored for one second.
 */
using System;
using UnityEngine;

public class HeadCollision : MonoBehaviour {

    public GameObject hitParticle;
    public bool stillTouching;
	
	// Use this for initialization
	void Start ()
    {
        hitParticle.GetComponent<Renderer>().sortingLayerName = "FrontOfStuff";
    }
	
	// Update is called once per frame
	void Update ()
	{
	    
	}

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.name.Contains("New Terrain"))
        {
            // Set here and cleared only by ResetGroudHit one second later, whether or not contact
            // has ended.
            if (stillTouching)
                return;

            stillTouching = true;
            var contactPoints = coll.contacts;
            hitParticle.transform.position = contactPoints[0].point;
            hitParticle.GetComponent<ParticleSystem>().Play();
            Invoke("ResetGroudHit", 1f);
        }
        if (coll.gameObject.name.Contains("Frame"))
        {
        }
    }

    void ResetGroudHit()
    {
        stillTouching = false;
    }
}
