// Stand-in for the two classes of the car-physics package that the scripts set, not the package: the
// fields hold what the scripts set, and no physics runs. Written for this project from its callers.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
	public float steeringWheelXOffset;
	public float steeringWheelYOffset;
	public bool useAccelerometerForSteer;
	public bool steeringWheelControl;
	public bool headLightsOn;
}

public class RCCCarCamera : MonoBehaviour
{
	public Transform playerCar;
}
