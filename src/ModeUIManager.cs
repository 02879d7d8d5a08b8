/*
 * Menu button handlers that play the click sound, then either save the chosen mode to PlayerPrefs
 * and load build index 3, or go back to index 1.
 */
using UnityEngine;

public class ModeUIManager : MonoBehaviour {

	public void modeSelected(int number)
	{
		GameObject .Find ("SoundManager").GetComponent<SoundManager>().playSound ();
		// Any number other than 1 is saved as mode 2.
		if (number == 1) {
			PlayerPrefs.SetInt("modeSelected",1);
			PlayerPrefs.Save();
		
			Application.LoadLevel (3);
		} else
		{
			PlayerPrefs.SetInt("modeSelected",2);
			PlayerPrefs.Save();

			Application.LoadLevel (3);
		}
	}

	public void backClicked()
	{
		GameObject .Find ("SoundManager").GetComponent<SoundManager>().playSound ();
		Application.LoadLevel (1);
	}

	
	
}
