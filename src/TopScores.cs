/*
 * Fills a ten-row leaderboard from PlayerPrefs and marks rows that belong to the stored nickname.
 * LoadScores runs at Start, shows LIST, writes each row as rank, name and score, colours matching
 * rows red and sets PlayerInList, then shows the player's own rank line only when they are outside
 * the ten rows. Escape or CloseScores hides LIST and shows main_LIST.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TopScores : MonoBehaviour {
	public Text ScoreEntryText1;
	public Text ScoreEntryText2;
	public Text ScoreEntryText3;
	public Text ScoreEntryText4;
	public Text ScoreEntryText5;
	public Text ScoreEntryText6;
	public Text ScoreEntryText7;
	public Text ScoreEntryText8;
	public Text ScoreEntryText9;
	public Text ScoreEntryText10;
	
	public Text PlayerRankText;
	/// <summary>
	/// Set to 1 by LoadScores when any top name matches the nickname; nothing here sets it back to
	/// 0.
	/// </summary>
	public int PlayerInList=0;
	public GameObject LIST;
	public GameObject main_LIST;
	public void Start () {
	
		LoadScores();
	}
	
	public void Update () {
		// Escape does the same as CloseScores.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			LIST.active=false;
			main_LIST.active=true;
		}
	}
	
	public void LoadScores()
	{
		LIST.active=true;
		// Names come from keys top_N1 to top_N10 and scores from top1 to top10; a missing key
		// reads as an empty string.
		ScoreEntryText1.text="1: "+ PlayerPrefs.GetString("top_N1")+" "+PlayerPrefs.GetString("top1");
		if(ScoreEntryText1.text==PlayerPrefs.GetString("nickname"))	ScoreEntryText1.color = Color.red;
		
		ScoreEntryText2.text="2: "+ PlayerPrefs.GetString("top_N2")+" "+PlayerPrefs.GetString("top2");
		
		ScoreEntryText3.text="3: "+ PlayerPrefs.GetString("top_N3")+" "+PlayerPrefs.GetString("top3");
		
		ScoreEntryText4.text="4: "+ PlayerPrefs.GetString("top_N4")+" "+PlayerPrefs.GetString("top4");
		
		ScoreEntryText5.text="5: "+ PlayerPrefs.GetString("top_N5")+" "+PlayerPrefs.GetString("top5");
		
		ScoreEntryText6.text="6: "+ PlayerPrefs.GetString("top_N6")+" "+PlayerPrefs.GetString("top6");
		
		ScoreEntryText7.text="7: "+ PlayerPrefs.GetString("top_N7")+" "+PlayerPrefs.GetString("top7");
		
		ScoreEntryText8.text="8: "+ PlayerPrefs.GetString("top_N8")+" "+PlayerPrefs.GetString("top8");
		
		ScoreEntryText9.text="9: "+ PlayerPrefs.GetString("top_N9")+" "+PlayerPrefs.GetString("top9");
		
		ScoreEntryText10.text="10: "+ PlayerPrefs.GetString("top_N10")+" "+PlayerPrefs.GetString("top10");
		
			// Each row is checked on its own, so several rows can turn red if the nickname appears
			// more than once.
			if(PlayerPrefs.GetString("top_N1")==PlayerPrefs.GetString("nickname"))
				{
					
					ScoreEntryText1.color=Color.red;
					PlayerInList=1;
				}
				if(PlayerPrefs.GetString("top_N2")==PlayerPrefs.GetString("nickname"))
				{
					
					ScoreEntryText2.color=Color.red;
					PlayerInList=1;
				}
				if(PlayerPrefs.GetString("top_N3")==PlayerPrefs.GetString("nickname"))
				{
					
					ScoreEntryText3.color=Color.red;
					PlayerInList=1;
				}
				if(PlayerPrefs.GetString("top_N4")==PlayerPrefs.GetString("nickname"))
				{
					
					ScoreEntryText4.color=Color.red;
					PlayerInList=1;
				}
				if(PlayerPrefs.GetString("top_N5")==PlayerPrefs.GetString("nickname"))
				{
					
					ScoreEntryText5.color=Color.red;
					PlayerInList=1;
				}
				if(PlayerPrefs.GetString("top_N6")==PlayerPrefs.GetString("nickname"))
				{
					
					ScoreEntryText6.color=Color.red;
					PlayerInList=1;
				}
				if(PlayerPrefs.GetString("top_N7")==PlayerPrefs.GetString("nickname"))
				{
					
					ScoreEntryText7.color=Color.red;
					PlayerInList=1;
				}
				if(PlayerPrefs.GetString("top_N8")==PlayerPrefs.GetString("nickname"))
				{
					
					ScoreEntryText8.color=Color.red;
					PlayerInList=1;
				}
				if(PlayerPrefs.GetString("top_N9")==PlayerPrefs.GetString("nickname"))
				{
					
					ScoreEntryText9.color=Color.red;
					PlayerInList=1;
				}
				if(PlayerPrefs.GetString("top_N10")==PlayerPrefs.GetString("nickname"))
				{
					
					ScoreEntryText10.color=Color.red;
					PlayerInList=1;
				}
				
				
		// The extra line appears only when no row matched and the stored rank INLIST is above 10,
		// e.g. INLIST 14 shows "14: name score"; otherwise the line is cleared.
		if(PlayerInList==0 && PlayerPrefs.GetInt("INLIST")>10){
			PlayerRankText.color=Color.red;
			PlayerRankText.text=PlayerPrefs.GetInt("INLIST")+": "+PlayerPrefs.GetString("nickname")+" "+PlayerPrefs.GetInt("TOPSCORE");
			}
			else PlayerRankText.text=string.Empty;
			
		
			
			print(PlayerPrefs.GetInt("INLIST"));
	}
	
	public void CloseScores()
	{
		LIST.active=false;
		main_LIST.active=true;
	}
}
