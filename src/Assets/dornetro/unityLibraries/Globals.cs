/*
 * Holds the game's shared state in static fields: named flags, integer settings, the item bag, the
 * selected item and the current room. ResetAllData sets every name in flagNames to false, both
 * settings to 0, the bag to a new empty array and the room to 3; init only forwards to it.
 */
using System.Collections.Generic;

namespace com.dornetro.unityLibraries
{
	public static partial class LS
	{
		//
		// ゲームデータ
		//
		public static class Globals
		{
			public static Dictionary<string, bool> flags = new Dictionary<string, bool>();
			public static Dictionary<string, int> setting = new Dictionary<string, int>();

			public static int[] itemBag = new int[7];		//アイテムバッグ。1～6番を使い、0は空き
			public static int selectedItem = 0;				//選んでいるアイテム。0は無し
			public static int nowRoom = 3;

			public static string dornetroAppId;
			public static string dornetroAppCategory;
			public static string androidPackage;
			public static string appAppleId;

			private static readonly string[] flagNames =
			{
				"GameStarted",
				"R1_firstEvent", "R1_item2Get", "R1_item3Get", "R1_item4Get", "R1_item8Get",
				"R1_OpenBox", "R1_BallIn", "R1_tanaRightOpen", "R1_tanaLeftOpen", "Clear_Match",
				"R2_item5Get", "R2_item6Get", "R2_item7Get", "R2_CylinderWater", "R2_Sprinkler", "R2_item9InWater",
				"R3_item1Get", "R3_item9Get", "R3_waiting1", "R3_waiting2",
				"R3_StandMirror", "R3_StandMirror2", "R3_MirrorBreak", "Clear_Mark",
				"R4_item10Get", "R4_item10Use",
			};


			//
			// 初期化
			//
			public static void init()
			{
				ResetAllData();
			}


			//
			// すべてのデータを最初の状態に戻す
			//
			public static void ResetAllData()
			{
				// The indexer adds or overwrites, so resetting twice is harmless; keys not in
				// flagNames keep their old values.
				foreach(string flagName in flagNames)
				{
					flags[flagName] = false;
				}

				setting["costume"] = 0;
				setting["Clear_MatchNumber"] = 0;

				// A new array replaces the old one, so any reference taken earlier still sees the
				// old contents.
				itemBag = new int[7];
				selectedItem = 0;
				nowRoom = 3;
			}


			public static void SetDornetroAppIDs(string appId, string appSubId)
			{
				dornetroAppId = appId;
			}
		}
	}
}
