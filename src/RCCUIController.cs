/*
 * Turns holding down a UI element into an input value that ramps between 0 and 1.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RCCUIController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler{

	public float input;
	public float sensitivity = 3f;

	bool 
	pressing;

	public void OnPointerDown (PointerEventData eventData) {
		pressing = true;
	}

	public void OnPointerUp (PointerEventData eventData) {
		pressing = false;
	}

	void Update (){

		// At sensitivity 3 the input goes from 0 to 1 in about a third of a second.
		if(pressing)
			input += Time.deltaTime * sensitivity;
		else
			input -= Time.deltaTime * sensitivity;

		if(input < 0)
			input = 0;
		if(input > 1)
			input = 1;

	}


}
