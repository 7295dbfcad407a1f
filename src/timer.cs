/*
 * Adds scaled frame time each frame and shows it truncated to whole seconds; 2.9 reads Time: 2.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class timer : MonoBehaviour
{
	public virtual void Update()
	{
		this.Counter += 1 * Time.deltaTime;
		int seconds = (int)this.Counter;
		this.guiText.text = RuntimeServices.op_Addition("Time: ", seconds);
	}

	public float Counter;

	public virtual void Main()
	{
	}
}
