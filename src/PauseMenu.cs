/*
 * Escape toggles a pause state, and a pause menu is drawn only while paused. Pausing sets time
 * scale and listener volume to zero and shows the cursor; resuming sets both back to one and hides
 * the cursor. The menu can load the main menu scene, reload the current scene, or open a column of
 * quality-level buttons beside the box.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class PauseMenu : MonoBehaviour
{
	public PauseMenu()
	{
	}

	public string mainMenuSceneName;

	public Font pauseMenuFont;

	private bool pauseEnabled;

	private bool showGraphicsDropDown;

	public virtual void Start()
	{
		this.pauseEnabled = false;
		// Time scale and listener volume are global and outlive scene loads, so Start sets them
		// back to one; Reset Level reloads without restoring them and relies on this.
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
		Screen.showCursor = false;
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown("escape"))
		{
			if (this.pauseEnabled)
			{
				this.pauseEnabled = false;
				Time.timeScale = 1f;
				AudioListener.volume = 1f;
				Screen.showCursor = false;
			}
			else if (!this.pauseEnabled)
			{
				this.pauseEnabled = true;
				AudioListener.volume = 0f;
				Time.timeScale = 0f;
				Screen.showCursor = true;
			}
		}
	}

	public virtual void OnGUI()
	{
		// The fonts are written into the shared skin on every GUI call, so other GUI code drawing
		// with the same skin also gets this font.
		GUI.skin.box.font = this.pauseMenuFont;
		GUI.skin.button.font = this.pauseMenuFont;
		if (this.pauseEnabled)
		{
			// The box is 250 by 200 pixels with its left edge 100 pixels left of centre; on a 1280
			// by 720 screen it spans x 540 to 790 and y 260 to 460.
			GUI.Box(new Rect((float)(Screen.width / 2 - 100), (float)(Screen.height / 2 - 100), (float)250, (float)200), "Pause Menu");
			if (GUI.Button(new Rect((float)(Screen.width / 2 - 100), (float)(Screen.height / 2 - 50), (float)250, (float)50), "Main Menu"))
			{
				// Both globals are restored before leaving, because otherwise the main menu would
				// start frozen and silent.
				Time.timeScale = 1f;
				AudioListener.volume = 1f;
				Application.LoadLevel(this.mainMenuSceneName);
			}
			if (GUI.Button(new Rect((float)(Screen.width / 2 - 100), (float)(Screen.height / 2), (float)250, (float)50), "Graphics"))
			{
				if (!this.showGraphicsDropDown)
				{
					this.showGraphicsDropDown = true;
				}
				else
				{
					this.showGraphicsDropDown = false;
				}
			}
			// The quality column starts 150 pixels right of centre, with one 50-pixel row per
			// level from Fastest at the top to Fantastic at the bottom.
			if (this.showGraphicsDropDown)
			{
				if (GUI.Button(new Rect((float)(Screen.width / 2 + 150), (float)(Screen.height / 2), (float)250, (float)50), "Fastest"))
				{
					QualitySettings.currentLevel = QualityLevel.Fastest;
				}
				if (GUI.Button(new Rect((float)(Screen.width / 2 + 150), (float)(Screen.height / 2 + 50), (float)250, (float)50), "Fast"))
				{
					QualitySettings.currentLevel = QualityLevel.Fast;
				}
				if (GUI.Button(new Rect((float)(Screen.width / 2 + 150), (float)(Screen.height / 2 + 100), (float)250, (float)50), "Simple"))
				{
					QualitySettings.currentLevel = QualityLevel.Simple;
				}
				if (GUI.Button(new Rect((float)(Screen.width / 2 + 150), (float)(Screen.height / 2 + 150), (float)250, (float)50), "Good"))
				{
					QualitySettings.currentLevel = QualityLevel.Good;
				}
				if (GUI.Button(new Rect((float)(Screen.width / 2 + 150), (float)(Screen.height / 2 + 200), (float)250, (float)50), "Beautiful"))
				{
					QualitySettings.currentLevel = QualityLevel.Beautiful;
				}
				if (GUI.Button(new Rect((float)(Screen.width / 2 + 150), (float)(Screen.height / 2 + 250), (float)250, (float)50), "Fantastic"))
				{
					QualitySettings.currentLevel = QualityLevel.Fantastic;
				}
				if (Input.GetKeyDown("escape"))
				{
					this.showGraphicsDropDown = false;
				}
			}
			if (GUI.Button(new Rect((float)(Screen.width / 2 - 100), (float)(Screen.height / 2 + 50), (float)250, (float)50), "Reset Level"))
			{
				// Reloads the current scene by its index, so the pause menu in the fresh scene
				// runs Start again.
				Application.LoadLevel(Application.loadedLevel);
			}
		}
	}

	public virtual void Main()
	{
	}
}
