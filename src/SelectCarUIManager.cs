/*
 * Routes the car-selection buttons to the Select_Car component on scriptManager after playing the
 * click sound. Play saves the shown car number and loads scene 2, and back returns to scene 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectCarUIManager : MonoBehaviour
{
		public GameObject scriptManager;

		public void nextCarClicked ()
		{
				GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
				scriptManager.GetComponent<Select_Car> ().nextCarClicked ();
		}

		public void previousCarClicked ()
		{
				GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
				scriptManager.GetComponent<Select_Car> ().prevCarClicked ();
		}

		public void carUnlockClicked ()
		{
				GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
				scriptManager.GetComponent<Select_Car> ().unlockUpgradeCar ();
		}


		public void playClicked ()
		{
				GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
				int c = scriptManager.GetComponent<Select_Car> ().currentCarShowing;


				// A car whose unlocked flag is 0, or whose key was never written (GetInt then
				// returns 0), is ignored: the sound plays, but nothing is saved and the scene
				// stays.
				if (PlayerPrefs.GetInt ("car" + c + "unlocked") == 0) {
				} else {
						PlayerPrefs.SetInt ("carSelected", c);
						// Save writes the choice to disk at once, before the scene changes.
						PlayerPrefs.Save ();
						Application.LoadLevel (2);
				}
		}

		public void backClicked ()
		{
				GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
				Application.LoadLevel (0);
		}
}
