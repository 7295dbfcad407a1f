/*
 * Waits one second after the object starts, then loads the ferri mountians scene.
 */
using System;
using UnityEngine;

[Serializable]
public class ferrimountiansload : MonoBehaviour
{
	public virtual System.Collections.IEnumerator Start()
	{
		yield return (object) new WaitForSeconds(1f);
		Application.LoadLevel("ferri mountians");
	}

	public virtual void Main()
	{
	}
}
