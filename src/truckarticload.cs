/*
 * Waits one second after the object starts, then loads the truck artic scene.
 */
using System;
using UnityEngine;

[Serializable]
public class truckarticload : MonoBehaviour
{
	public virtual System.Collections.IEnumerator Start()
	{
		yield return (object) new WaitForSeconds(1f);
		Application.LoadLevel("truck artic");
	}

	public virtual void Main()
	{
	}
}
