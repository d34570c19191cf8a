/*
 * Sets up global constants, plugins and a device UUID when the intro starts, then waits one frame
 * and loads the main menu scene with multitouch turned off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RRIntroController : UIBase 
{
	
	public RRIntroController () : base () {}
	
	
	
	/*************************************************************/
	public override void Awake(){
		this.prefabName = "RR_INTRO";
		base.Awake();
	}
	
	public override void Start(){
		CONST.InitGlobal();		
		PluginsController.INSTANCE.Initialize();
		GameUtil.GetUUID();
		StartCoroutine(PlayVideos());
	}
	
	private IEnumerator PlayVideos(){
		// Waits one frame before loading the main menu.
		yield return 0;
		ShowDmc2Intro();
	}

	
		
	
	private void ShowDmc2Intro(){
		UIManager.instance.isMultitouchEnabled = false;
		Application.LoadLevel(CONST.MAIN_MENU);
	}
	
	
	
	
	
	
}
