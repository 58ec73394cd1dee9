/*
 * Main menu with a full-screen background and two buttons that load the levelSelect and credits
 * scenes.
 */
using System;
using UnityEngine;

[Serializable]
public class mainMenuScript : MonoBehaviour
{
	public Texture2D mainTexture;
	public Texture2D startGameBtn;
	public Texture2D creditsBtn;
	public GUIStyle gui;

	public float originalWidth = 1280f;
	public float originalHeight = 800f;

	public virtual void OnGUI ()
	{
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), mainTexture);
		
		// Positions and sizes are fractions of the screen, so both buttons stay in the right-hand
		// fifth at any resolution.
		if(GUI.Button(new Rect(Screen.width*0.80f, Screen.height*0.63f, Screen.width*0.20f, Screen.height*0.2f), startGameBtn, gui))
		{
			Application.LoadLevel("levelSelect");
		}

		if(GUI.Button(new Rect(Screen.width*0.8f, Screen.height*0.8f, Screen.width*0.20f, Screen.height*0.2f), creditsBtn, gui))
		{
			Application.LoadLevel("credits");
		}
	}
}
