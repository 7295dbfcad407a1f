/*
 * Waits one second after the object starts, then loads the sports mountians scene.
 */
using System;
using UnityEngine;

[Serializable]
public class sportsmountiansload : MonoBehaviour
{
	public virtual System.Collections.IEnumerator Start()
	{
		yield return (object) new WaitForSeconds(1f);
		Application.LoadLevel("sports mountians");
	}

	public virtual void Main()
	{
	}
}
