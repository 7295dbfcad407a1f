/*
 * Waits one second after the object starts, then loads the sports artic scene.
 */
using System;
using UnityEngine;

[Serializable]
public class sportsarticload : MonoBehaviour
{
	public virtual System.Collections.IEnumerator Start()
	{
		yield return (object) new WaitForSeconds(1f);
		Application.LoadLevel("sports artic");
	}

	public virtual void Main()
	{
	}
}
