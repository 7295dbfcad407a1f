/*
 * Waits one second after the object starts, then loads the mini mountians scene.
 */
using System;
using UnityEngine;

[Serializable]
public class minimountiansload : MonoBehaviour
{
	public virtual System.Collections.IEnumerator Start()
	{
		yield return (object) new WaitForSeconds(1f);
		Application.LoadLevel("mini mountians");
	}

	public virtual void Main()
	{
	}
}
