/*
 * Draws the level grid: two rows of five buttons in a fixed 800x1280 layout, scaled to the real
 * screen through GUI.matrix. Level 1 is always open. Each other level reads its "Level N"
 * PlayerPrefs key every frame and shows a lock while that value is 0.
 */
using System;
using UnityEngine;

[Serializable]
public class levelSelectScript : MonoBehaviour
{
	public Texture2D mainTexture;
	public GUIStyle gui;

	public Texture2D levelLocked;

	public Texture2D level1BtnTexture;
	public Texture2D level2BtnTexture;
	public Texture2D level3BtnTexture;
	public Texture2D level4BtnTexture;
	public Texture2D level5BtnTexture;
	public Texture2D level6BtnTexture;
	public Texture2D level7BtnTexture;
	public Texture2D level8BtnTexture;
	public Texture2D level9BtnTexture;
	public Texture2D level10BtnTexture;

	/// <summary>
	/// Buttons are positioned in this reference space, and the matrix below stretches it to the
	/// actual screen.
	/// </summary>
	public float originalWidth = 800f;
	public float originalHeight = 1280f;
	Vector3 scale;

	public virtual void OnGUI ()
	{
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), mainTexture);
		
		// The float division gives per-axis scale. On a 1600x2560 screen the scale is (2,2), so
		// the first button at (70,110) draws at (140,220).
		scale.x = Screen.width / originalWidth;
		scale.y = Screen.height / originalHeight;
		scale.z = 1;
		// GUI.matrix is saved here and restored at the end, so the scaling does not carry over to
		// other GUI drawing.
		var svMat = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);

		if(GUI.Button(new Rect(70, 110, 94, 91.5f), level1BtnTexture, gui))
		{
			// Level 1 loads asynchronously by scene name. Levels 2 to 10 load synchronously by
			// build index.
			Application.LoadLevelAsync("Level 1");
		}

		// GetInt returns 0 for a missing key, so a level stays locked until a nonzero value is
		// stored under its key. The locked button's click result is ignored.
		if(PlayerPrefs.GetInt("Level 2") == 0)		// Level Locked
		{
			GUI.Button(new Rect(170, 110, 94, 91.5f), levelLocked, gui);
		}
		else if(GUI.Button(new Rect(170, 110, 94, 91.5f), level2BtnTexture, gui))
		{
			Application.LoadLevel(2);
		}

		if(PlayerPrefs.GetInt("Level 3") == 0)		// Level Locked
		{
			GUI.Button(new Rect(270, 110, 94, 91.5f), levelLocked, gui);
		}
		else if(GUI.Button(new Rect(270, 110, 94, 91.5f), level3BtnTexture, gui))
		{
			Application.LoadLevel(3);
		}

		if(PlayerPrefs.GetInt("Level 4") == 0)		// Level Locked
		{
			GUI.Button(new Rect(370, 110, 94, 91.5f), levelLocked, gui);
		}
		else if(GUI.Button(new Rect(370, 110, 94, 91.5f), level4BtnTexture, gui))
		{
			Application.LoadLevel(4);
		}

		if(PlayerPrefs.GetInt("Level 5") == 0)		// Level Locked
		{
			GUI.Button(new Rect(470, 110, 94, 91.5f), levelLocked, gui);
		}
		else if(GUI.Button(new Rect(470, 110, 94, 91.5f), level5BtnTexture, gui))
		{
			Application.LoadLevel(5);
		}

		if(PlayerPrefs.GetInt("Level 6") == 0)		// Level Locked
		{
			// The second row starts 97.5 units lower. With 91.5-high buttons that leaves a 6-unit
			// gap, matching the 6-unit gap between 94-wide buttons spaced 100 apart.
			GUI.Button(new Rect(70, 207.5f, 94, 91.5f), levelLocked, gui);
		}
		else if(GUI.Button(new Rect(70, 207.5f, 94, 91.5f), level6BtnTexture, gui))
		{
			Application.LoadLevel(6);
		}

		if(PlayerPrefs.GetInt("Level 7") == 0)		// Level Locked
		{
			GUI.Button(new Rect(170, 207.5f, 94, 91.5f), levelLocked, gui);
		}
		else if(GUI.Button(new Rect(170, 207.5f, 94, 91.5f), level7BtnTexture, gui))
		{
			Application.LoadLevel(7);
		}

		if(PlayerPrefs.GetInt("Level 8") == 0)		// Level Locked
		{
			GUI.Button(new Rect(270, 207.5f, 94, 91.5f), levelLocked, gui);
		}
		else if(GUI.Button(new Rect(270, 207.5f, 94, 91.5f), level8BtnTexture, gui))
		{
			Application.LoadLevel(8);
		}

		if(PlayerPrefs.GetInt("Level 9") == 0)		// Level Locked
		{
			GUI.Button(new Rect(370, 207.5f, 94, 91.5f), levelLocked, gui);
		}
		else if(GUI.Button(new Rect(370, 207.5f, 94, 91.5f), level9BtnTexture, gui))
		{
			Application.LoadLevel(9);
		}

		if(PlayerPrefs.GetInt("Level 10") == 0)		// Level Locked
		{
			GUI.Button(new Rect(470, 207.5f, 94, 91.5f), levelLocked, gui);
		}
		else if(GUI.Button(new Rect(470, 207.5f, 94, 91.5f), level10BtnTexture, gui))
		{
			Application.LoadLevel(10);
		}

		GUI.matrix = svMat;
	}
}
