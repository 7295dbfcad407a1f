/*
 * Waits one second after the object starts, then loads the mini artic scene.
 */
using System;
using UnityEngine;

[Serializable]
public class miniarticload : MonoBehaviour
{
	public virtual System.Collections.IEnumerator Start()
	{
		yield return (object) new WaitForSeconds(1f);
		Application.LoadLevel("mini artic");
	}

	public virtual void Main()
	{
	}
}
