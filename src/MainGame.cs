/*
 * Sets up the driving scene from choices saved in PlayerPrefs: the car, weather, skybox and
 * steering mode. It hooks the main camera to that car, then shows the coin total and adds coins on
 * a timer. MainGameUIManager reaches the car through currentCar, which Start fills in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MainGame : MonoBehaviour {

	public Text text_coins;

	public GameObject[] cars;
	public GameObject currentCar;

	public GameObject rainyWeather;
	public GameObject snowyWeather;

	public Material dayMode;
	public Material nightMode;

	void Awake()
	{
		// Mutes the background music while driving; the replay and home buttons turn it back on.
		GameObject.Find ("MusicManager").GetComponent<MusicManager> ().pauseMusic ();
	}

	void Start () {

		// carSelected is 1-based: 1 picks cars[0], and 0 throws.
		int c = PlayerPrefs.GetInt ("carSelected");
		currentCar = cars [(c - 1)];
		currentCar.SetActive (true);

		currentCar.GetComponent<RCCCarControllerV2> ().steeringWheelXOffset = 20f;
		currentCar.GetComponent<RCCCarControllerV2> ().steeringWheelYOffset = 10f;

		Camera.main.GetComponent<RCCCarCamera>().playerCar = currentCar.transform;
		Camera.main.transform.SetParent (currentCar.transform);

		// 2 turns on rain, 3 turns on snow, and any other value turns on neither.
		if (PlayerPrefs.GetInt ("weatherSelected") == 2) {
			rainyWeather.SetActive (true);
		} else if (PlayerPrefs.GetInt ("weatherSelected") == 3) {
			snowyWeather.SetActive (true);
		}

		if (PlayerPrefs.GetInt ("modeSelected") == 1) {
			RenderSettings.skybox = dayMode;
		} else {
			RenderSettings.skybox = nightMode;
		}

		// 1 is steering wheel, 2 is buttons and 3 is accelerometer, the same mapping as
		// MainGameUIManager.switchControl.
		if (PlayerPrefs.GetInt ("controlSelected") == 1) {
			currentCar.GetComponent<RCCCarControllerV2> ().useAccelerometerForSteer = false;
			currentCar.GetComponent<RCCCarControllerV2> ().steeringWheelControl = true;
		} else if(PlayerPrefs.GetInt ("controlSelected") == 2) {
			currentCar.GetComponent<RCCCarControllerV2> ().useAccelerometerForSteer = false;
			currentCar.GetComponent<RCCCarControllerV2> ().steeringWheelControl = false;
		}else if(PlayerPrefs.GetInt ("controlSelected") == 3) {
			currentCar.GetComponent<RCCCarControllerV2> ().useAccelerometerForSteer = true;
			currentCar.GetComponent<RCCCarControllerV2> ().steeringWheelControl = false;
		}
		text_coins.text = "" + PlayerPrefs.GetInt ("ourCoins");

		StartCoroutine (updateUserCoins ());

	}

	void Update(){
		// Not once paused: MainGameUIManager.Update also pauses on Escape, in the same frame.
		if(Input.GetKeyDown (KeyCode.Escape) && Time.timeScale > 0)
		{
			GameObject.Find("UIManager").GetComponent<MainGameUIManager>().pauseClicked();
		}
	}

	/// <summary>
	/// Adds 2 coins every 3 seconds and then restarts itself; WaitForSeconds runs on scaled time,
	/// so no coins come while the game is paused.
	/// </summary>
	IEnumerator updateUserCoins()
	{
		yield return new WaitForSeconds (3);
		int coins = PlayerPrefs.GetInt ("ourCoins");
		coins = coins + 2;
		text_coins.text = "" + coins;
		PlayerPrefs.SetInt ("ourCoins", coins);
		PlayerPrefs.Save ();
		StartCoroutine (updateUserCoins ());
	}

}
