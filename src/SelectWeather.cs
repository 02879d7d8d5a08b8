/*
 * Sells the second and third weather for coins, with the balance and both unlock flags kept in
 * PlayerPrefs. Start restores the screen from the saved flags, hiding purchase buttons and
 * enabling weather buttons already bought. purchaseWeather checks the balance, saves the flag,
 * updates the buttons, then calls consumeCoins to deduct the price and refresh the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectWeather : MonoBehaviour {

	/// <summary>
	/// One price covers both unlockable weathers.
	/// </summary>
	public int coinsRequiredToUnlocked;
	public Text ourCoins;


	public GameObject weather2Button;
	public GameObject weather3Button;

	public GameObject purchaseButton_weather1;
	public GameObject purchaseButton_weather2;

	// Use this for initialization
	void Start () {
		updateOurCoins ();
		if (PlayerPrefs.GetInt ("weather2Unlocked") == 1) {
			purchaseButton_weather1.SetActive(false);
			weather2Button.GetComponent<Button> ().enabled = true;
		}
		if (PlayerPrefs.GetInt ("weather3Unlocked") == 1) {
			purchaseButton_weather2.SetActive(false);
			weather3Button.GetComponent<Button> ().enabled = true;
		}
	}

	void consumeCoins()
	{
		int ourCoinsValue = PlayerPrefs.GetInt ("ourCoins");
		// No balance check here; callers test it first, so 150 coins and a price of 100 leave 50.
		ourCoinsValue -= coinsRequiredToUnlocked;
		PlayerPrefs.SetInt ("ourCoins", ourCoinsValue);
		PlayerPrefs.Save ();
		ourCoins.text = string.Empty + ourCoinsValue;
		
	}

	void updateOurCoins()
	{
		int ourCoinsValue = PlayerPrefs.GetInt ("ourCoins");
		ourCoins.text = string.Empty + ourCoinsValue;

	}

	public void purchaseWeather(int number)
	{
		// Numbers other than 2 and 3 do nothing, and a short balance leaves flags, coins and
		// buttons unchanged.
		if (number == 2) {
			if(PlayerPrefs.GetInt("ourCoins")>=coinsRequiredToUnlocked)
			{
			PlayerPrefs.SetInt("weather2Unlocked", 1);
			PlayerPrefs.Save();
				purchaseButton_weather1.SetActive(false);
				weather2Button.GetComponent<Button> ().enabled = true;
				consumeCoins();
			}
			else
			{
			}
		}
		else if (number == 3) {
			if(PlayerPrefs.GetInt("ourCoins")>=coinsRequiredToUnlocked)
			{
				PlayerPrefs.SetInt("weather3Unlocked", 1);
				PlayerPrefs.Save();
				purchaseButton_weather2.SetActive(false);
				weather3Button.GetComponent<Button> ().enabled = true;
				consumeCoins();
			}
			else
			{
			}
		}
	}
}
