/*
 * Stores the chosen control scheme, 1 to 3, as controlSelected and loads scene 4; back loads scene
 * 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectControlUIManager : MonoBehaviour
{

		public void controlSelected (int number)
		{       
				GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
				// Any number outside 1 to 3 only plays the click sound.
				if (number == 1) {
						PlayerPrefs.SetInt ("controlSelected", 1);
						PlayerPrefs.Save ();
						Application.LoadLevel (4);
				} else if (number == 2) {
						PlayerPrefs.SetInt ("controlSelected", 2);
						PlayerPrefs.Save ();
						Application.LoadLevel (4);
				} else if (number == 3) {
						PlayerPrefs.SetInt ("controlSelected", 3);
						PlayerPrefs.Save ();
						Application.LoadLevel (4);
				}
		}

		public void backClicked ()
		{
				GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
				Application.LoadLevel (2);
		}
}
