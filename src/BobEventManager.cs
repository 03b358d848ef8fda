/*
 * Keeps one BobEventManager alive across scene loads, destroying later duplicates, and holds the
 * current mutator, which Awake resets to Empty.
 */
using UnityEngine;

public class BobEventManager : MonoBehaviour {

	public MutatorType CurrentMutator;
	public static BobEventManager instance;

	void Awake()
	{
		CurrentMutator = MutatorType.Empty;
		if(instance == null){
			instance = this;
		}else if(instance != this){
			Destroy (gameObject);
		}

		DontDestroyOnLoad (gameObject);
	}

	public enum MutatorType{
		MichaelBayMode,
		CopterMode,
		CowMode,
		Empty
	}

}
