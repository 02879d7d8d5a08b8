/*
 * Pressing Escape on this screen quits the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{

		void Update ()
		{
				if (Input.GetKeyDown (KeyCode.Escape)) {
						Application.Quit ();
				}       
		}
}
