/*
 * Keeps the player's score and draws it as a label each GUI pass. A trigger tagged jump point adds
 * 1000 and one tagged drift point adds 100, and the touched object is destroyed so it cannot score
 * twice.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class pointsys : MonoBehaviour
{
	public pointsys()
	{
		this.ScoreText = "Score: 0";
		this.ScoreTextPosition = new Rect(0, 0, 256, 128);
	}

	public virtual void Start()
	{
		this.style.normal.textColor = Color.white;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "jump point")
		{
			this.PlayerScore += 1000;
			// The text is rebuilt only when the score changes, so OnGUI draws a stored string; two
			// jumps and one drift give Score: 2100.
			this.ScoreText = RuntimeServices.op_Addition("Score: ", this.PlayerScore);
			UnityEngine.Object.Destroy(other.gameObject);
		}
		else if (other.tag == "drift point")
		{
			this.PlayerScore += 100;
			this.ScoreText = RuntimeServices.op_Addition("Score: ", this.PlayerScore);
			UnityEngine.Object.Destroy(other.gameObject);
		}
	}

	public virtual void OnGUI()
	{
		GUI.Label(this.ScoreTextPosition, this.ScoreText, this.style);
	}

	public int PlayerScore;

	public string ScoreText;

	public Rect ScoreTextPosition;

	public GUIStyle style;

	public virtual void Main()
	{
	}
}
