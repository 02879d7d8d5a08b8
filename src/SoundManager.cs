/*
 * Plays soundToPlay from one object that is kept across scene loads. Any later copy destroys
 * itself in Awake, so only the first one stays. Play restarts the clip if it is still sounding.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	static SoundManager instance = null;

	public AudioClip soundToPlay;

	void Awake()
	{
		if (instance != null) {
			Destroy (gameObject);
			return;
		}

		instance = this;
	}

	void Start () {
		DontDestroyOnLoad (gameObject);
	}

	void Update () {
	
	}

	void OnDestroy()
	{
		if (instance == this) {
			instance = null;
		}
	}

	public void playSound()
	{
		GetComponent<AudioSource> ().clip = soundToPlay;
		GetComponent<AudioSource> ().Play ();
	}

}
