/*
 * After five seconds, makes the mouse cursor visible again and loads the main menu scene.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuLoadDelay : MonoBehaviour
{
	public virtual System.Collections.IEnumerator Start()
	{
		yield return (object) new WaitForSeconds(5f);
		Screen.showCursor = true;
		Application.LoadLevel("main menu");
	}

	public virtual void Main()
	{
	}
}
