/*
 * Pauses the game and shows a failure dialog when this object collides with anything not tagged
 * terrain or wall. The collision handler only sets two flags. Update copies the timeScale flag
 * into Time.timeScale every frame, and OnGUI draws the dialog while hittedSomething is true. The
 * dialog's restart and skip buttons clear the pause flag, then load the current scene or the scene
 * named by nextLevelName.
 */
using System;
using UnityEngine;

[Serializable]
public class hitSomething : MonoBehaviour
{
	public soundController sound;
	public bool hittedSomething = false;
	public Rect windowRect;
	public string nextLevelName;
	public Texture2D messageBoxTxt;
	public Texture2D restartBtn;
	public Texture2D skipBtn;
	public Texture2D transparentBackground;
	public Texture2D youFailedTexture;
	public GUIStyle gui;
	public bool timeScale = false;

	public virtual void Update ()
	{
		if(timeScale)
			Time.timeScale = 0;
		else
			Time.timeScale = 1;
	}

	public virtual void OnCollisionEnter (Collision hit)
	{
		// Terrain contact clears the failure flag, wall contact changes nothing, and any other tag
		// shows the dialog and pauses the game.
		if(hit.gameObject.tag == "terrain")
		{
			hittedSomething = false;
		}
		else if(hit.gameObject.tag == "wall"){}
		else
		{
			hittedSomething = true;
			timeScale = true;
		}
	}

	public virtual void OnGUI ()
	{
		if(hittedSomething)
		{
			// Centres a window that is 21% of the screen wide and 19% high. On a 1280x800 screen
			// it is 268.8x152 at (505.6, 324).
			windowRect = GUI.Window(0, new Rect(Screen.width/2 - (Screen.width*0.21f)/2, 
				Screen.height/2 - (Screen.height*0.19f)/2, Screen.width*0.21f, Screen.height*0.19f), hitSomethingWindow, string.Empty, gui);

			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), transparentBackground);
			GUI.DrawTexture(new Rect(Screen.width/2 - (Screen.width*.3f)/2, Screen.height/3 - (Screen.height*.096f)/2, Screen.width*.3f, Screen.height*.096f), youFailedTexture);
		}
	}

	public virtual void hitSomethingWindow (int windowID)
	{
		GUI.DrawTexture(new Rect(0,0,Screen.width*0.21f,Screen.height*.19f), messageBoxTxt);

		if(GUI.Button(new Rect(Screen.width*0.21f/2 - (Screen.width*.076f), Screen.height*.19f/2 - (Screen.height*.12f)/2, Screen.width*.076f, Screen.height*.12f), restartBtn, gui))
		{
			timeScale = false;
			Application.LoadLevel(Application.loadedLevelName);
		}

		if(GUI.Button(new Rect(Screen.width*0.21f/2, Screen.height*.19f/2 - (Screen.height*.12f)/2, Screen.width*.076f, Screen.height*.12f), skipBtn, gui))
		{
			timeScale = false;
			Application.LoadLevel(nextLevelName);
		}
	}
}
