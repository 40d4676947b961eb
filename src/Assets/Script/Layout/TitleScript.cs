/*
 * Title scenery. Start begins the game directly when GameStarted is false; otherwise it opens a
 * confirmation dialog whose OK resets all data before starting. Continue goes straight to Game.
 * Each entry shows the title ads, makes Back quit, syncs the sound switch and sets the room to 3.
 */
using UnityEngine;
using static com.dornetro.unityLibraries.LS;

//
// タイトル
//
public class TitleScript : SceneryBase, com.dornetro.unityLibraries.LS.ISceneryBase
{
	public TitleScript(string layoutName) : base(layoutName){}


	//
	// 初期化
	//
	public void Initialize()
	{
		//ゲーム開始
		ClickEvent.SetOnClickEvent(Find("title_button_start"), () =>
		{
			//ゲーム開始前かゲームクリア後なら
			if(! Globals.flags["GameStarted"])
			{
				//はじめからゲームスタート
				Control.changeScenery("Game");
			}
			else
			{
				// The dialog's OK calls Globals.ResetAllData before switching; cancel only hides
				// the dialog.
				Control.subLayouts["Title_Dialog"].SetActive(true);
			}
		});


		//続きからゲーム開始
		ClickEvent.SetOnClickEvent(selfLayout.transform.Find("title_button_continue"), () => Control.changeScenery("Game"));


		//他のゲーム
		ClickEvent.SetOnClickEvent(Find("title_button_other_game"), () =>
		{
			Application.OpenURL("http://games.example/category.html?category=escape");
		});


		//プロフィール
		ClickEvent.SetOnClickEvent(Find("title_button_profile"), () =>
		{
			Application.OpenURL("http://games.example/character_detail.html?chara=shizuku");
		});


		//最初からゲームをスタートする
		ClickEvent.SetOnClickEvent(Control.subLayouts["Title_Dialog"].transform.Find("dialog_ok"), () =>
		{
			Globals.ResetAllData();
			Control.changeScenery("Game");
		});


		//ダイアログを閉じる
		ClickEvent.SetOnClickEvent(Control.subLayouts["Title_Dialog"].transform.Find("dialog_cancel"), () =>
		{
			Control.subLayouts["Title_Dialog"].SetActive(false);
		});


		//サウンドの切り替え
		ClickEvent.SetOnClickEvent(Find("SoundSwitch"), () =>
		{
			Sound.SoundEnableToggle(Find("SoundSwitch"), "sound_on", "sound_off", false);
		});
	}


	//
	// 画面切り替え時の処理
	//
	public void OnChangeScenery()
	{
		var adManager = AdManager.GetInstance();
		adManager.ShowSelect("DornetroAd", "IMobile_Banner");
		adManager.Get("DornetroAd").Move(0, -372);
		adManager.Get("IMobile_Banner").Move(0, -510);


		Control.SetBackKeyEvent(() => MainScript.GameQuit());
		Sound.SoundEnableToggle(Find("SoundSwitch"), "sound_on", "sound_off", true);


		// GameScript.OnChangeScenery shows Globals.nowRoom, so every game entry from the title,
		// continue included, opens in room 3.
		Globals.nowRoom = 3;
	}


	//
	// 毎フレーム
	//
	public void Loop()
	{
	}
}
