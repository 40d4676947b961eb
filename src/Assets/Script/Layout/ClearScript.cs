/*
 * Clear-screen scenery. Initialize wires three buttons: one back to Title, one to the store review
 * page and one to a profile page. OnChangeScenery runs on each entry and sets the back key, places
 * the icon ad and shows the clear-page web-view ad.
 */
using UnityEngine;

using static com.dornetro.unityLibraries.LS;

//
// クリア画面
//
public class ClearScript : SceneryBase, com.dornetro.unityLibraries.LS.ISceneryBase
{
	public ClearScript(string layoutName) : base(layoutName){}

	/// <summary>
	/// Static, so it survives repeated entries: the web-view ad is added only on the first entry,
	/// and later entries re-show it by the key GameClear.
	/// </summary>
	private static bool webviewInited = false;

	//
	// 初期化
	//
	public void Initialize()
	{
		ClickEvent.SetOnClickEvent(Find("clear_button_top"), () =>
		{
			Control.changeScenery("Title");
		});

		ClickEvent.SetOnClickEvent(Find("clear_button_review"), () =>
		{
			Application.OpenURL("market://details?id=" + com.dornetro.unityLibraries.LS.Globals.androidPackage);
		});

		ClickEvent.SetOnClickEvent(Find("clear_button_profile"), () =>
		{
			Application.OpenURL("http://games.example/character_detail.html?chara=shizuku");
		});
	}


	//
	// 切り替え時の処理
	//
	public void OnChangeScenery()
	{
		Control.SetBackKeyEvent(() =>
		{
			Control.changeScenery("Title");
		});

		var adManager = AdManager.GetInstance();
		adManager.ShowSelect("IMobile_Icon");
		adManager.Get("IMobile_Icon").Move(0, -336);


		if(!webviewInited)
		{
			webviewInited = true;
			adManager.Add(new DornetroWebViewAd.ParamSet
			{
				key = "GameClear",
				url = "http://games.example/applicationWebView/escapeFromTheClosedRoomWithShizuku/clear.html",
				y = 159,
				width = 720,
				height = 802
			});
		}
		else
		{
			adManager.Get("GameClear").Show();
		}
	}


	public void Loop()
	{
	}
}
