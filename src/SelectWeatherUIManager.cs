/*
 * Weather menu handlers that play the click sound, then save the picked weather number and load
 * build index 3, pass unlock requests for weather 2 or 3 to SelectWeather on scriptManager, or
 * return to index 1.
 */
using UnityEngine;

public class SelectWeatherUIManager : MonoBehaviour {
	public GameObject scriptManager;
	public void weatherClicked(int number)
	{
		GameObject.Find ("SoundManager").GetComponent<SoundManager>().playSound ();
		PlayerPrefs.SetInt("weatherSelected",number);
		PlayerPrefs.Save();
		Application.LoadLevel (3);
	}

	public void rainyUnlockClicked()
	{
		GameObject.Find ("SoundManager").GetComponent<SoundManager>().playSound ();
		scriptManager.GetComponent<SelectWeather>().purchaseWeather (2);
		
	}
	
	public void snowyUnlockClicked()
	{
		GameObject.Find ("SoundManager").GetComponent<SoundManager>().playSound ();
		scriptManager.GetComponent<SelectWeather>().purchaseWeather (3);
	}
	
	public void backClicked()
	{
		GameObject .Find ("SoundManager").GetComponent<SoundManager>().playSound ();
		Application.LoadLevel (1);
	}
}
