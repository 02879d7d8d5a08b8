/*
 * Handles the main-menu buttons. Each one plays the click sound through SoundManager and then
 * loads scene 1, forwards to the persistent ad object, or toggles the store panel. Escape opens
 * the quit popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuUIManager : MonoBehaviour
{

		public GameObject store;

		void Update ()
		{
				if (Input.GetKeyDown (KeyCode.Escape)) {
						// Escape asks PopupManager for its quit popup instead of quitting
						// directly.
						GameObject.Find ("PopupManager").GetComponent<PopUpManager> ().displayApplicationQuitPopup ();
				}
		}

		public void playClicked ()
		{
				GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
				Application.LoadLevel (1);

		}

		public void moreGamesClicked ()
		{  
				GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
				GameObject.Find ("GlobalGameObject").GetComponent<GlobalGameObject> ().showMoreApps ();
		}

		public void rateUsClicked ()
		{
				GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
				GameObject.Find ("GlobalGameObject").GetComponent<GlobalGameObject> ().showRateUs ();
		}

		public void getCoinsClicked ()
		{
				GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
				// Both an interstitial and a video are requested. Since showInterstitialAd can
				// itself fall back to showVideoAd, one click may make two video calls before the
				// store opens.
				GameObject.Find ("GlobalGameObject").GetComponent<GlobalGameObject> ().showInterstitialAd ();
				GameObject.Find ("GlobalGameObject").GetComponent<GlobalGameObject> ().showVideoAd ();
				store.SetActive (true);
		}

		public void closeStoreClicked ()
		{
				GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
				// Hides the store panel that getCoinsClicked opened.
				store.SetActive (false);
		}
}
