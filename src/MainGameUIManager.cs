/*
 * Handles the driving screen's buttons: horn, headlights, camera view, pause menu and steering
 * mode. Each car action goes through MainGame.currentCar on scriptManager. Pause, resume, replay
 * and home work through Time.timeScale and the MusicManager and SoundManager objects found by
 * name. The steering choice is saved to PlayerPrefs, so MainGame.Start also applies it in later
 * drives.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainGameUIManager : MonoBehaviour {

	public GameObject scriptManager;

	public GameObject pauseImage;
	public Text controlText;

	public Vector3[] carDashboardCameraPositions;

	/// <summary>
	/// Plays on press, and hornRemoved stops it on release, so the horn sounds only while the
	/// button is held.
	/// </summary>
	public void hornClicked()
	{
		scriptManager.GetComponent<MainGame> ().currentCar.gameObject.GetComponent<AudioSource> ().Play ();
	}

	public void hornRemoved()
	{
		scriptManager.GetComponent<MainGame> ().currentCar.gameObject.GetComponent<AudioSource> ().Stop ();
	}

	public void headLightClicked()
	{
		if (scriptManager.GetComponent<MainGame> ().currentCar.gameObject.GetComponent<RCCCarControllerV2> ().headLightsOn == true) {
			scriptManager.GetComponent<MainGame> ().currentCar.gameObject.GetComponent<RCCCarControllerV2> ().headLightsOn = false;
		} else {
			scriptManager.GetComponent<MainGame> ().currentCar.gameObject.GetComponent<RCCCarControllerV2> ().headLightsOn = true;
		}
	}

	/// <summary>
	/// Swaps between the follow camera and a fixed dashboard view. The camera is a child of the
	/// car, so the position taken from carDashboardCameraPositions is relative to the car. That
	/// array is indexed by carSelected minus 1.
	/// </summary>
	public void cameraClicked()
	{
		if (Camera.main.GetComponent<RCCCarCamera> ().enabled == true) {
			Camera.main.GetComponent<RCCCarCamera> ().enabled = false;

			int c = PlayerPrefs.GetInt ("carSelected");
			Camera.main.transform.localPosition = carDashboardCameraPositions [(c - 1)];
		
		} else {
			Camera.main.GetComponent<RCCCarCamera> ().enabled = true;
		}
	}

	void Update(){
		if(Input.GetKeyDown (KeyCode.Escape) && Time.timeScale > 0)
		{
			pauseClicked ();
		}
	}

	public void pauseClicked()
	{
		pauseImage.SetActive (true);
		// timeScale 0 freezes physics and scaled timers, and the timeScale checks in both Update
		// methods stop Escape from pausing a second time.
		Time.timeScale = 0;
		if (PlayerPrefs.GetInt ("controlSelected") == 1) {
			controlText.text = "CONTROL: STEERING WHEEL";
		} else if (PlayerPrefs.GetInt ("controlSelected") == 2) {
			controlText.text = "CONTROL: BUTTONS";
		}else if (PlayerPrefs.GetInt ("controlSelected") == 3) {
			controlText.text = "CONTROL: ACCELEROMETER";
		}

		GameObject.Find ("GlobalGameObject").GetComponent<GlobalGameObject> ().showVideoAd ();
		GameObject.Find ("GlobalGameObject").GetComponent<GlobalGameObject> ().showInterstitialAd ();
	}

	public void resumeClicked()
	{
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		pauseImage.SetActive (false);
		Time.timeScale = 1;
	}

	public void replayClicked()
	{
		GameObject.Find ("MusicManager").GetComponent<MusicManager> ().resumeMusic ();
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		// timeScale carries over to the next scene, so it is set back to 1 before build index 5 is
		// loaded.
		Time.timeScale = 1;
		Application.LoadLevel (5);
	}

	public void homeClicked()
	{
		GameObject.Find ("MusicManager").GetComponent<MusicManager> ().resumeMusic ();
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		Time.timeScale = 1;
		Application.LoadLevel (0);
	}

	public void controlClicked()
	{
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		int c = PlayerPrefs.GetInt ("controlSelected");
		// Cycles 1 to 2, 2 to 3 and 3 to 1. Any other value, such as an unset 0, is saved
		// unchanged and changes neither the label nor the controller.
		if (c == 1) {
			c = 2;
		} else if (c == 2) {
			c = 3;
		}else if (c == 3) {
			c = 1;
		}
		PlayerPrefs.SetInt ("controlSelected", c);
		PlayerPrefs.Save ();

		if (c == 1) {
			controlText.text = "CONTROL: STEERING WHEEL";
		} else if (c == 2) {
			controlText.text = "CONTROL: BUTTONS";
		}else if (c == 3) {
			controlText.text = "CONTROL: ACCELEROMETER";
		}

		switchControl (c);
	}

	/// <summary>
	/// Sets the car controller's two steering flags for the chosen mode, matching MainGame.Start.
	/// </summary>
	public void switchControl(int controlNumber)
	{
		if (controlNumber == 1) {
			scriptManager.GetComponent<MainGame> ().currentCar.GetComponent<RCCCarControllerV2> ().useAccelerometerForSteer = false;
			scriptManager.GetComponent<MainGame> ().currentCar.GetComponent<RCCCarControllerV2> ().steeringWheelControl = true;
		} else if (controlNumber == 2) {
			scriptManager.GetComponent<MainGame> ().currentCar.GetComponent<RCCCarControllerV2> ().useAccelerometerForSteer = false;
			scriptManager.GetComponent<MainGame> ().currentCar.GetComponent<RCCCarControllerV2> ().steeringWheelControl = false;
		}else if (controlNumber == 3) {
			scriptManager.GetComponent<MainGame> ().currentCar.GetComponent<RCCCarControllerV2> ().useAccelerometerForSteer = true;
			scriptManager.GetComponent<MainGame> ().currentCar.GetComponent<RCCCarControllerV2> ().steeringWheelControl = false;
		}
	}

}
