/*
 * Pressing Escape on this screen loads the scene at build index 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlSelection : MonoBehaviour
{

		void Update ()
		{
				if (Input.GetKeyDown (KeyCode.Escape)) {
						Application.LoadLevel (2);
				}       
		}
}
