/*
 * Holds RPM, speed and gear values for RCCUIDashboardDisplay to print.
 */
using UnityEngine;

public class RCCDashboardInputs : MonoBehaviour {

	public float RPM;
	public float KMH;
	public float Gear;

}
