/*
 * Waits one second after the object starts, then loads the ferri beach scene.
 */
using System;
using UnityEngine;

[Serializable]
public class ferribeachload : MonoBehaviour
{
	public virtual System.Collections.IEnumerator Start()
	{
		yield return (object) new WaitForSeconds(1f);
		Application.LoadLevel("ferri beach");
	}

	public virtual void Main()
	{
	}
}
