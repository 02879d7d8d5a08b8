using UnityEngine;

/// <summary>
/// Shows the quit confirmation popup that Back opens on the menu.
/// </summary>
public class PopUpManager : MonoBehaviour
{
		public GameObject applicationQuitPopup;

		public void displayApplicationQuitPopup ()
		{
				applicationQuitPopup.SetActive (true);
		}

		public void quitConfirmedClicked ()
		{
				GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
				Application.Quit ();
		}

		public void quitCancelledClicked ()
		{
				GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
				applicationQuitPopup.SetActive (false);
		}
}
