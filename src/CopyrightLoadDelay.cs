using System;
using UnityEngine;

[Serializable]
public class CopyrightLoadDelay : MonoBehaviour
{
	public virtual System.Collections.IEnumerator Start()
	{
		yield return (object) new WaitForSeconds(5f);
		Application.LoadLevel("copyright screen");
	}

	public virtual void Main()
	{
	}
}
