/*
 * Waits nine seconds after the object starts, then loads the game logo scene.
 */
using System;
using UnityEngine;

[Serializable]
public class LogoLoadDelay : MonoBehaviour
{
	public virtual System.Collections.IEnumerator Start()
	{
		yield return (object) new WaitForSeconds(9f);
		Application.LoadLevel("game logo");
	}

	public virtual void Main()
	{
	}
}
