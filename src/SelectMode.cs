using UnityEngine;

public class SelectMode : MonoBehaviour {

	// Update is called once per frame
	void Update () {

		// Escape goes to scene 1, the same scene as the back button.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel(1);
		}
	}
}
