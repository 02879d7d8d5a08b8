/*
 * Car selection screen that pages through carImages and shows each car's lock and upgrade state
 * from PlayerPrefs keys built from the 1-based currentCarShowing. Each page change rerolls random
 * stat sliders, then adjustValues sets the labels and purchase button. unlockUpgradeCar unlocks
 * first and upgrades second at the same saved price, and carTransactionSuccessfull deducts that
 * price and refreshes the display.
 */
using UnityEngine;
using UnityEngine.UI;

public class Select_Car : MonoBehaviour {

	public AudioClip clickSound;
	public AudioClip coinsSound;

	/// <summary>
	/// carImages is read at currentCarShowing - 1, so car 1 uses element 0.
	/// </summary>
	public int currentCarShowing;
	/// <summary>
	/// Paging stops here; with maxCars 3 the last sprite shown is carImages[2].
	/// </summary>
	public int maxCars;
	public Image carImageContainer;
	public Sprite [] carImages;

	public  Text ourCoins;

	public Slider brakesValue;
	public Slider driftValue;
	public Slider handlingValue;
	public Slider speedValue;
	public Slider tyresValue;

	public Text availibility_Text;
	public Text coinsToUpgrade;
	public GameObject purchaseButton;
	public Text purchaseText;

	// Use this for initialization
	void Start () {
		currentCarShowing = 1;
		adjustSpecs ();
		adjustValues ();
		ourCoins.text = PlayerPrefs.GetInt("ourCoins").ToString();
		// Find returns null when no object has this name, so the scene must contain
		// GlobalGameObject.
		GameObject.Find ("GlobalGameObject").GetComponent<GlobalGameObject> ().showInterstitialAd ();

	}

	// Update is called once per frame
	void Update () {
	       if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel(0);
		}
	}

	void adjustSpecs()
	{
		// Display-only values between 0.3 and 1, rerolled on every page change and never saved.
		brakesValue.value = Random.Range (0.3f, 1f);
		driftValue.value = Random.Range (0.3f, 1f);
		handlingValue.value = Random.Range (0.3f, 1f);
		speedValue.value = Random.Range (0.3f, 1f);
		tyresValue.value = Random.Range (0.3f, 1f);


	}

	void showFullSpecs()
	{
		brakesValue.value = 1f;
		driftValue.value = 1f;
		handlingValue.value = 1f;
		speedValue.value = 1f;
		tyresValue.value = 1f;


	}

	public void nextCarClicked()
	{
		if (currentCarShowing< maxCars) {
			currentCarShowing++;
			carImageContainer.sprite = carImages [currentCarShowing - 1];
			adjustSpecs ();
			adjustValues();
		}


	}

	public void prevCarClicked()
	{
		if (currentCarShowing>1) {
			currentCarShowing--;
			carImageContainer.sprite = carImages [currentCarShowing - 1];
			adjustSpecs ();
			adjustValues();

		}


	}


	/// <summary>
	/// Missing keys read as 0, so a car with no saved flags shows as locked; an upgraded car hides
	/// the button and sets every slider to 1.
	/// </summary>
	void adjustValues()
	{
		if (PlayerPrefs.GetInt ("car" + currentCarShowing + "unlocked") == 0) {

			coinsToUpgrade.text = PlayerPrefs.GetInt ("coinsRequiredForCar_"+currentCarShowing).ToString () + " TO UNLOCK";
			availibility_Text.text = "LOCKED!";
			purchaseText.text = "UNLOCK";
			purchaseButton.SetActive (true);

		} else {
			availibility_Text.text = "AVAILABLE";
			purchaseButton.SetActive (true);
			if (PlayerPrefs.GetInt ("car" + currentCarShowing + "upgraded") == 0) {
				coinsToUpgrade.text = PlayerPrefs.GetInt ("coinsRequiredForCar_"+currentCarShowing).ToString () + " TO UPGRADE";
				purchaseText.text = "UPGRADE";
			} else 
			{
				purchaseButton.SetActive (false);
				availibility_Text.text = "AVAILABLE!";
				coinsToUpgrade.text = "FULLY UPGRADED";
				showFullSpecs ();
			}
		}

	}

	public void unlockUpgradeCar()
	{
		// The same stored price is charged for both unlocking and upgrading.
		int reqCoins = PlayerPrefs.GetInt ("coinsRequiredForCar_" + currentCarShowing);

		if (PlayerPrefs.GetInt ("car" + currentCarShowing + "unlocked") == 0) 
		{
			if(PlayerPrefs.GetInt("ourCoins")>=reqCoins)
			{
				PlayerPrefs.SetInt("car" + currentCarShowing + "unlocked", 1);
				PlayerPrefs.Save();
				// Arguments are (upgrade, unlock); passing 0 for upgrade leaves the random sliders
				// in place.
				carTransactionSuccessfull(0,1);
			}else
			{
				carTransactionUnSuccessfull();
			}
	
		}
		else if(PlayerPrefs.GetInt ("car" + currentCarShowing + "upgraded") == 0) 
		{
				if(PlayerPrefs.GetInt("ourCoins")>=reqCoins)
				{
					PlayerPrefs.SetInt ("car" + currentCarShowing + "upgraded",1);
					PlayerPrefs.Save();
					carTransactionSuccessfull(1,0);
				}else
				{
					carTransactionUnSuccessfull();
				}
		}
		else
		{
			//already unlocked and upgraded
		}



	}


	/// <summary>
	/// Swaps in the coin sound for this one playSound call, then restores clickSound for later
	/// button presses.
	/// </summary>
	void carTransactionSuccessfull(int upgrade,int unlock)
	{
		GameObject.Find ("SoundManager").GetComponent<SoundManager>().soundToPlay = coinsSound;
		GameObject.Find ("SoundManager").GetComponent<SoundManager>().playSound ();
		GameObject.Find ("SoundManager").GetComponent<SoundManager>().soundToPlay = clickSound;

		int reqCoins = PlayerPrefs.GetInt ("coinsRequiredForCar_" + currentCarShowing);
		int ourCoinsValue = PlayerPrefs.GetInt ("ourCoins");
		// With 500 coins and a price of 200 the balance becomes 300.
		ourCoinsValue -= reqCoins;
		PlayerPrefs.SetInt ("ourCoins", ourCoinsValue);
		PlayerPrefs.Save ();

		ourCoins.text = string.Empty + ourCoinsValue;
		// Runs after the flag is saved, so the labels show the new state.
		adjustValues ();

		if (upgrade == 1) {
			showFullSpecs ();
		}
	}

	/// <summary>
	/// A failed balance check leaves coins, flags and display as they were.
	/// </summary>
	void carTransactionUnSuccessfull()
	{
	}
}
