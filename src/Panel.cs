using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's panel: health, score and tanks destroyed, each shown in its own Text.
/// </summary>
[System.Serializable]
public class Panel : MonoBehaviour {
	public Text GULTXT;
	public Text SCORETXT;
	public Text TANKTXT;
	public float health=100;
	public int score=0;
	public int tanks=0;
	public void GUL(float amount)
	{
		health-=amount;
		GULTXT.text=""+health;
	}
	public void score1()
	{
		score+=1;
		SCORETXT.text=""+score;
	}
	public void Tanker(int count)
	{
		tanks+=count;
		TANKTXT.text=""+tanks;
	}
	/// <summary>
	/// A new wave starts with full health and nothing counted.
	/// </summary>
	public void REStart()
	{
		health=100;
		score=0;
		tanks=0;
		GULTXT.text=""+health;
		SCORETXT.text=""+score;
		TANKTXT.text=""+tanks;
	}
}
