/*
 * Writes RPM, speed and gear from RCCDashboardInputs into text labels every frame.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof(RCCDashboardInputs))]
public class RCCUIDashboardDisplay : MonoBehaviour {

	private RCCDashboardInputs inputs;

	public Text RPMLabel;
	public Text KMHLabel;
	public Text GearLabel;

	void Start () {
		
		inputs = GetComponent<RCCDashboardInputs>();

	}


	
	void Update () {
		
		RPMLabel.text = inputs.RPM.ToString("0");
		KMHLabel.text = inputs.KMH.ToString("0");
		// Gear 0 shows as 1, and any negative gear shows as R.
		GearLabel.text = inputs.Gear >= 0 ? (inputs.Gear + 1).ToString("0") : "R";

	}



}
