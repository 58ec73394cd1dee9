/*
 * Shows a full-screen credits image and goes back to the MainMenu scene when Escape is pressed.
 */
using System;
using UnityEngine;

[Serializable]
public class creditsMenuScript : MonoBehaviour
{
	public Texture2D mainTexture;

	public virtual void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("MainMenu");
		}
	}

	public virtual void OnGUI ()
	{
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), mainTexture);
	}
}
