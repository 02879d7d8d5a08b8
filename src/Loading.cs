/*
 * Shows a loading screen. On start it requests an interstitial from the persistent ad object and
 * picks one of eight driving tips at random; then, each frame, it checks whether scene 5 is
 * available and switches to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
		public Text messageText;

		// Use this for initialization
		void Start ()
		{
				// Relies on the GlobalGameObject kept alive by DontDestroyOnLoad in an earlier
				// scene.
				GameObject.Find ("GlobalGameObject").GetComponent<GlobalGameObject> ().showInterstitialAd ();
				// The int overload excludes its upper bound, so it gives 1 to 8 and a tip is always
				// shown.
				int i = UnityEngine.Random.Range (1, 9);
				if (i == 1) {
						messageText.text = "DRIVING IS BETTER THAN WALKING, BECAUSE HITTING IS BETTER THAN BEING HIT";
				} else if (i == 2) {
						messageText.text = "STRAIGHT ROADS DO NOT MAKE SKILLFUL DRIVERS";
				} else if (i == 3) {
						messageText.text = "YOU CAN NOT BUY HAPPINESS, BUT YOU CAN BUY CARS";
				} else if (i == 4) {
						messageText.text = "YOU ARE THE DRIVER OF YOUR OWN CAR, DON’T LET ANYONE STEAL YOUR SEAT";
				} else if (i == 5) {
						messageText.text = "GOOD DRIVERS INSPIRE THEMSELVES, GREAT DRIVERS INSPIRE OTHERS";
				} else if (i == 6) {
						messageText.text = "NEVER UNDERESTIMATE THE THERAPEUTIC POWER OF DRIVING";
				} else if (i == 7) {
						messageText.text = "DO NOT QUIT DRIVING ELSE YOU WILL GET RETIRED";
				} else if (i == 8) {
						messageText.text = "AVOID USING MOBILE PHONES WHILE DRIVING";
				}
		}

		void Update ()
		{
				// Streaming progress reaches 1.0 once level 5 is fully available. Until then the
				// tip stays on screen and the check repeats every frame.
				if (Application.GetStreamProgressForLevel (5) == 1.0f) {
						Application.LoadLevel (5);
				}
		}
}
