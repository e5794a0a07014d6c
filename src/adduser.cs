/*
 * Handles nickname sign-in. Start shows the sign-in panel manu3 only when no nickname is stored
 * and the connection check passes, otherwise the main menu manu1. SignIn sends the entered name
 * and password as escaped query values and polls the reply once a second through dataget, which
 * stores the nickname and returns to the main menu when the name is accepted.
 */
using UnityEngine;
using UnityEngine.UI; 
using System;
using System.IO;
 
[System.Serializable]
public class adduser : MonoBehaviour {

	public Text user;
	public Text nikname;
	public Text pass;
	public Text NikeName;
	
	public WWW WebRequest;
	public GameObject manu1;
	public GameObject manu3;

	public void Start () {
		
		if(PlayerPrefs.GetString("nickname") == string.Empty && CheckForInternetConnection()){
			
			manu1.active=false;
			manu3.active = true;
			print(PlayerPrefs.GetString("nickname"));
		}
		else{
			
			manu3.active=false;
			manu1.active = true;
			
		}
	}
	
	public void SignIn(){
		if(user.text != string.Empty && CheckForInternetConnection()){
			string url = "http://scores.example/TOP.php?myt=TOP_PLAYER_desert_war&NIKNAME="+WWW.EscapeURL(user.text)+"&PASS="+WWW.EscapeURL(pass.text);
			print(url);

			WebRequest = new WWW (url);
			// First poll after 1 s, then every second until dataget cancels it.
			InvokeRepeating("dataget",1,1);
		}
		else
			print("not ok");
	}
	public void ShowMainMenu(){
		manu3.active=false;
			manu1.active = true;
	}
	
	public void dataget() 
	{ 
		if (WebRequest.isDone) { // wait for loading to finish
			
			print (WebRequest.text); 
			// Any reply containing "NOT" counts as a rejected name: the input is cleared and
			// nikname is shown. Any other reply stores the nickname, unless the request failed.
			if(WebRequest.text.IndexOf("NOT")>-1){
				print(WebRequest.text);
				user.text=string.Empty;
				nikname.enabled=true;
				print(nikname.text);
				user.text=string.Empty;
				
			}
			else if(WebRequest.error == null){
				PlayerPrefs.SetString("nickname", user.text);
				NikeName.text = PlayerPrefs.GetString("nickname");
				
				ShowMainMenu();
			}

			// Stops polling once the request is done, whatever the reply was.
			CancelInvoke ();
		} 
	}
	 
	/// <summary>
	/// Blocks while opening a fixed web address; any exception counts as offline, and both objects
	/// are disposed either way.
	/// </summary>
	public bool CheckForInternetConnection() {
	System.Net.WebClient webClient = null;
	Stream stream = null;
	try 
	{
	    webClient=new System.Net.WebClient();
	    stream=webClient.OpenRead("http://www.google.com");
	    return true;  
	} 
	catch (Exception) 
	{
	    return false;
	} 
	finally 
	{
	    if(webClient!=null) webClient.Dispose();
	    if(stream!=null) stream.Dispose();
	}
	}

		 
}
