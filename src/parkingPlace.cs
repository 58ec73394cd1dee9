/*
 * Detects when the car comes to rest inside the parking lot's collider bounds at an accepted
 * heading, then freezes game time and shows a completion window. Update sets the timeScale flag
 * and the parked text. OnGUI reads that text to draw the overlay and the window. The window's
 * buttons clear the flag and reload the current level or load the next one.
 */
using UnityEngine;

[System.Serializable]
public class parkingPlace : MonoBehaviour
{
	
	//############################################################
	// Variables
	//############################################################
	public GameObject parkingLot;
	public GameObject car;
	
	public Rect windowRect;
	
	public string parked;
	
	public bool timeScale;
	
	public string nextLevelName;
	
	/// <summary>
	/// Two heading ranges, in degrees, are tested against eulerAngles.y, which Unity reports in [0,
	/// 360). A heading window that crosses 0 therefore has to be split across both ranges.
	/// </summary>
	public int minY;
	public int maxY;
	public int minY2;
	public int maxY2;
	
	public Texture2D messageBoxTxt;
	public Texture2D restartBtn;
	public Texture2D nextBtn;
	
	public Texture2D transparentBackground;
	public Texture2D wellDoneTexture;
	
	public GUIStyle gui;
	
	//############################################################
	// Methods
	//############################################################
	
	void Update ()
	{
		// The flag set below takes effect only on the next frame, so the freeze comes one frame
		// after parking.
		if(timeScale)
			Time.timeScale = 0;
		else
			Time.timeScale = 1;
		
		
		if(parkingLot.collider.bounds.Contains(car.transform.position) && car.transform.eulerAngles.y >= minY && car.transform.eulerAngles.y <= maxY)
		{
			parked = "Parked";
			timeScale = true;	
			// Nothing here ever clears parked or the flag, so the level stays finished until a
			// button loads a scene.
			return;
		}
		
		if(parkingLot.collider.bounds.Contains(car.transform.position) && car.transform.eulerAngles.y >= minY2 && car.transform.eulerAngles.y <= maxY2)
		{
			parked = "Parked";
			timeScale = true;	
		}
		
	}
	
	void OnGUI()
	{
		if (parked == "Parked")
		{
			windowRect = GUI.Window (0, new Rect (Screen.width/2 - Screen.width * 0.21f/2,Screen.height/2 - Screen.height * 0.19f/2,
			    Screen.width * 0.21f, Screen.height * 0.19f), nextLevelWindow, string.Empty,gui);

			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), transparentBackground);
			GUI.DrawTexture(new Rect(Screen.width/2 - Screen.width* 0.31f/2,Screen.height/3 - Screen.height * 0.096f/2,
			                         Screen.width * 0.31f, Screen.height * 0.096f), wellDoneTexture);
		}
	}
	
	void nextLevelWindow (int windowID)
	{
		GUI.DrawTexture (new Rect (0,0, Screen.width * 0.21f, Screen.height * 0.19f), messageBoxTxt);
		
		// The restart button ends at the window's horizontal center and the next button starts
		// there, so the two sit side by side.
		if (GUI.Button (new Rect (Screen.width * 0.21f/2 - Screen.width * 0.076f,Screen.height * 0.19f/2 - Screen.height * 0.12f/2, 
		                Screen.width * 0.076f, Screen.height * 0.12f), restartBtn,gui)) 
		{
			timeScale = false;
			Application.LoadLevel (Application.loadedLevelName);
		}
		
		if (GUI.Button (new Rect (Screen.width * 0.21f/2,Screen.height * 0.19f/2 - Screen.height * 0.12f/2,
		                Screen.width * 0.076f, Screen.height * 0.12f), nextBtn,gui)) 
		{
			// Stores 1 under a key equal to the next level's name before that level is loaded.
			PlayerPrefs.SetInt(nextLevelName,1);
			timeScale = false;
			Application.LoadLevel (nextLevelName);
		}

	}
}
