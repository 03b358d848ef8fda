/*
 * On the first trigger contact from the car container or a rear or front tire, it waits
 * WaitASecond seconds. It then swaps to spriteAfterCollision if one is set and plays the sound
 * once if SFX are enabled.
 */
using UnityEngine;

public class TickleTickle : MonoBehaviour 
{
	public float WaitASecond;
	public Sprite spriteAfterCollision;
	bool alreadyBreaking;

    [FMODUnity.EventRef]
    public string soundAsset;
    Bellaria.FMOD.BellariaSound sound;

	// Use this for initialization
	void Start ()
	{
        sound = new Bellaria.FMOD.BellariaSound(soundAsset);
	}

	void OnTriggerEnter2D(Collider2D collision)
	{
		if (!alreadyBreaking && (collision.transform.root.CompareTag("Car Container") || (collision.gameObject.CompareTag("rear_tire") || collision.gameObject.CompareTag("front_tire")) ) )
		{
			// Set before scheduling so contacts during the wait cannot queue a second Action; it
			// is never cleared, so this happens once.
			alreadyBreaking = true;
			Invoke("Action", WaitASecond);
		}
	}

	void Action()
	{
		if (spriteAfterCollision)
		{
			GetComponent<SpriteRenderer>().sprite = spriteAfterCollision;
		}
		PlaySound();
	}

    private void PlaySound()
    {
        if(SoundManager.SFXEnabled && sound != null)
        {
            sound.PlayOneShot();
        } 
    }
}
