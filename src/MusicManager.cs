using UnityEngine;

/// <summary>
/// Keeps one music player across scenes and loops through the songs.
/// </summary>
public class MusicManager : MonoBehaviour {
	static MusicManager instance = null;

	void Awake()
	{
		if (instance != null) {
			Destroy (gameObject);
			return;
		}

		instance = this;
	
	}

	void Start () {
		// Keeps the object alive when scenes load, so the music continues between screens.
		DontDestroyOnLoad (gameObject);
	}

	public AudioClip[] songs;

	void Update () {
		// Not while paused, when the source is disabled and cannot play.
		if (GetComponent<AudioSource> ().enabled && !GetComponent<AudioSource> ().isPlaying) {
			// Moves on once a song has played, and wraps the index back into range. songs must
			// not be empty, because % 0 throws.
			if (GetComponent<AudioSource> ().clip != null) {
				currentSong = currentSong + 1;
			}
			currentSong = (currentSong % songs.Length);
			GetComponent<AudioSource> ().clip = songs[currentSong];
			GetComponent<AudioSource> ().Play ();
		}
	}

	void OnDestroy()
	{
		if (instance == this) {
			instance = null;
		}
	}

	public void pauseMusic()
	{
		gameObject.GetComponent<AudioSource> ().enabled = false;
	}

	public void resumeMusic()
	{
		gameObject.GetComponent<AudioSource> ().enabled = true;
	}

	public int currentSong;

	public void changeMusic()
	{
		GetComponent<AudioSource> ().Stop ();
		// After the last song, moves back to song 0.
		if (currentSong < (songs.Length - 1)) {
			currentSong = currentSong + 1;
		} else {
			currentSong = 0;
		}
		GetComponent<AudioSource> ().clip = songs [currentSong];
		GetComponent<AudioSource> ().Play ();
	}

}
