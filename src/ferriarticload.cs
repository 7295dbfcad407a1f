/*
 * Waits one second after the object starts, then loads the ferri artic scene.
 */
using System;
using UnityEngine;

[Serializable]
public class ferriarticload : MonoBehaviour
{
	public virtual System.Collections.IEnumerator Start()
	{
		yield return (object) new WaitForSeconds(1f);
		Application.LoadLevel("ferri artic");
	}

	public virtual void Main()
	{
	}
}
