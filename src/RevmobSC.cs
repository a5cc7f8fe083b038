/*
 * Starts a RevMob session on Awake with per-platform app IDs and shares it through a static
 * instance so other code can show fullscreen ads.
 */
using UnityEngine;
using System.Collections.Generic;

public class RevmobSC : MonoBehaviour {
	private static readonly Dictionary<string, string> REVMOB_APP_IDS = new Dictionary<string, string>{
		{"Android", "YOUR_REVMOB_ANDROID_APP_ID"},
		{"IOS", string.Empty}
	};
	RevMob revmob;
	public static RevmobSC instance;
	
	void Awake()
	{
			revmob = RevMob.Start(REVMOB_APP_IDS,"Revmob");
		instance = this;
	}
	
	public void ShowFullSC()
	{
		revmob.CreateFullscreen ();
		revmob.ShowFullscreen ();
		
	}
}
