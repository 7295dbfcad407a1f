/*
 * Saves a screenshot to Screenshot.png whenever the Jump button is pressed.
 */
using System;
using UnityEngine;
[Serializable]
public class screenshot : MonoBehaviour
{
	public virtual void Start()
	{
	}
	public virtual void Update()
	{
		if (UnityEngine.Input.GetButtonDown("Jump"))
		{
			UnityEngine.Application.CaptureScreenshot("Screenshot.png");
		}
	}
}
