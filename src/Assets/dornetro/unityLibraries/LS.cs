/*
 * Coordinates the screens, called sceneries, each keyed by one name in Control's layouts and
 * scripts. GameStart runs Initialize on every registered script, then shows gameFirstSencery;
 * Loop, run each frame, handles the back key and calls the current script's Loop. changeScenery
 * hides every layout and sub layout, shows one, lifts any blackout, then notifies the script.
 * InstantBlackOut needs Set_LS_Layout and Set_LS_AtlasFromHierarchy called first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.dornetro.unityLibraries
{
	// <summary>
	// LS（レイアウト・シーナリー）フレームワーク
	//
	// <description>
	// レイアウトごとのスクリプト（シーナリー）の登録と切り替え、戻るキー、ゲームデータ、
	// クリック、画像、サウンド、暗転をまとめて扱う。
	// </summary>
	public static partial class LS
	{
		public static bool debugMode = false;

		private static GameObject LS_Layout;		//LS自身の画像を置くレイアウト
		private static UIAtlas LS_Atlas;			//LS自身の画像のアトラス


		//
		// LS用レイアウトの設定
		//
		public static void Set_LS_Layout(GameObject layout)
		{
			LS_Layout = layout;
		}


		//
		// LS用アトラスの設定
		//
		public static void Set_LS_AtlasFromHierarchy(UIAtlas atlas)
		{
			LS_Atlas = atlas;
		}


		//
		// ゲーム開始
		// 登録されたすべてのスクリプトを初期化し、最初のシーナリーを表示する
		//
		public static void GameStart()
		{
			// All scripts finish Initialize before the first OnChangeScenery, so every scenery is
			// prepared before any is shown.
			foreach(ISceneryBase script in Control.scripts.Values)
			{
				script.Initialize();
			}

			Control.changeScenery(Control.gameFirstSencery);
		}


		//
		// 毎フレーム
		//
		public static void Loop()
		{
			// GetKeyDown is true only on the frame the key goes down, so one press runs the action
			// once.
			if(Input.GetKeyDown(KeyCode.Escape) && Control.backKeyEvent != null)
			{
				Control.backKeyEvent();
			}

			if(Control.nowScenery != null)
			{
				// nowScenery is set only by changeScenery, so before GameStart no scenery Loop
				// runs.
				Control.scripts[Control.nowScenery].Loop();
			}
		}


		//
		// シーナリー（レイアウトごとのスクリプト）
		//
		public interface ISceneryBase
		{
			void Initialize();
			void OnChangeScenery();
			void Loop();
		}


		public class SceneryBase
		{
			public GameObject selfLayout;

			public SceneryBase(string layoutName)
			{
				// GameObject.Find finds only active objects, so the layout must be active when a
				// scenery is constructed.
				selfLayout = GameObject.Find(layoutName);
			}

			// レイアウト下のオブジェクトを名前で取得
			public GameObject Find(string name)
			{
				// Rebuilds the whole name map on every call; a name not under the layout throws
				// KeyNotFoundException.
				return GameObjectUtils.FindAllChildrenGameObject(selfLayout)[name];
			}
		}


		//
		// シーナリーの切り替え
		//
		public static class Control
		{
			public static Dictionary<string, GameObject> layouts = new Dictionary<string, GameObject>();
			public static Dictionary<string, GameObject> subLayouts = new Dictionary<string, GameObject>();
			public static Dictionary<string, ISceneryBase> scripts = new Dictionary<string, ISceneryBase>();

			public static string gameFirstSencery;		//最初に表示するシーナリー

			internal static string nowScenery;
			internal static Action backKeyEvent;


			public static void changeScenery(string name)
			{
				// Hiding everything first leaves exactly the named layout active; the name must be
				// a key of both layouts and scripts.
				foreach(GameObject layout in layouts.Values) layout.SetActive(false);
				foreach(GameObject layout in subLayouts.Values) layout.SetActive(false);

				layouts[name].SetActive(true);
				Effect.LiftBlackOut();

				// Set before OnChangeScenery, so if that handler changes scenery again, the inner
				// call's name is the one kept.
				nowScenery = name;
				scripts[name].OnChangeScenery();
			}


			//
			// 戻るキーを押したときの処理
			//
			public static void SetBackKeyEvent(Action action)
			{
				backKeyEvent = action;
			}


			//
			// 子オブジェクトのActiveをまとめて切り替え
			//
			public static void SetChildrenActive(GameObject parent, bool active)
			{
				foreach(Transform child in parent.transform)
				{
					child.gameObject.SetActive(active);
				}
			}
		}


		//
		// 画面効果
		//
		public static class Effect
		{
			private static GameObject blackOut;


			//
			// 即座に画面を黒で覆う（LSレイアウトにLSアトラスの黒い画像を置く）
			//
			public static void InstantBlackOut()
			{
				// Finds only a direct child, and reuses an existing cover so repeated calls never
				// stack a second one.
				Transform cover = LS_Layout.transform.Find("LS_BlackOut");
				if(cover == null)
				{
					blackOut = new GameObject("LS_BlackOut");
					blackOut.transform.parent = LS_Layout.transform;
					UISprite sprite = blackOut.AddComponent<UISprite>();
					sprite.atlas = LS_Atlas;
					sprite.spriteName = "black";
				}
				else
				{
					blackOut = cover.gameObject;
				}

				blackOut.transform.localPosition = new Vector3(0f, 0f, 0f);
				blackOut.SetActive(true);
			}


			//
			// 暗転を解除
			//
			internal static void LiftBlackOut()
			{
				// blackOut stays null until the first InstantBlackOut, so lifting before then does
				// nothing.
				if(blackOut != null) blackOut.SetActive(false);
			}
		}
	}
}
