/*
 * Wires click handling onto UI objects and adds small helpers for object lookup and sprite swaps.
 * SetOnClickEvent ensures the object has a BoxCollider, through GetBoxCollider, which adds one
 * when missing. It also keeps a single Listener whose action is overwritten on each call, so the
 * OnClick message reaching the object runs the latest action. The collider helpers share that
 * lookup to scale or toggle the collider.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.dornetro.unityLibraries
{
	public static partial class LS
	{
		//
		// クリックイベント
		//
		public static class ClickEvent
		{
			// クリックされたときに登録された処理を呼ぶコンポーネント
			public class Listener : MonoBehaviour
			{
				public Action action;

				/// <summary>
				/// Nothing here calls this private method; it is reached by name as the OnClick
				/// message sent to the object.
				/// </summary>
				void OnClick()
				{
					action();
				}
			}


			//
			// クリックイベントの設定（同じオブジェクトに再設定したときは置き換える）
			//
			public static void SetOnClickEvent(Transform target, Action action, UIButtonMessage.Trigger trigger = UIButtonMessage.Trigger.OnClick)
			{
				SetOnClickEvent(target.gameObject, action, trigger);
			}

			public static void SetOnClickEvent(GameObject target, Action action, UIButtonMessage.Trigger trigger = UIButtonMessage.Trigger.OnClick)
			{
				// Only the collider's existence matters here, so the result is dropped; without a
				// collider the object cannot receive the click.
				GetBoxCollider(target);

				Listener listener = target.GetComponent<Listener>();
				// Reusing an existing Listener means a second call replaces the action instead of
				// adding a second handler.
				if(listener == null) listener = target.AddComponent<Listener>();
				listener.action = action;
			}


			//
			// コライダーの大きさを倍率で変更
			//
			public static void ModificationColliderSize(GameObject target, float width, float height)
			{
				BoxCollider collider = GetBoxCollider(target);
				// Multiplies the current size, so calls compound: width 2 on x = 1 gives 2, and a
				// second call gives 4; z is unchanged.
				collider.size = new Vector3(collider.size.x * width, collider.size.y * height, collider.size.z);
			}


			//
			// コライダーの有効・無効
			//
			public static void SetBoxColliderActive(GameObject target, bool active)
			{
				GetBoxCollider(target).enabled = active;
			}


			// コライダーが無ければ付ける
			private static BoxCollider GetBoxCollider(GameObject target)
			{
				BoxCollider collider = target.GetComponent<BoxCollider>();
				if(collider == null) collider = target.AddComponent<BoxCollider>();
				return collider;
			}
		}


		//
		// GameObject関連
		//
		public static class GameObjectUtils
		{
			// 下にあるすべてのオブジェクトを名前で引けるようにする（同じ名前は後のもので上書き）
			public static Dictionary<string, GameObject> FindAllChildrenGameObject(GameObject parent)
			{
				Dictionary<string, GameObject> children = new Dictionary<string, GameObject>();
				AddChildren(parent.transform, children);
				return children;
			}

			/// <summary>
			/// Depth-first, each child before its own descendants; the parent itself is never
			/// added, and a later duplicate name overwrites an earlier one.
			/// </summary>
			private static void AddChildren(Transform parent, Dictionary<string, GameObject> children)
			{
				foreach(Transform child in parent)
				{
					children[child.gameObject.name] = child.gameObject;
					AddChildren(child, children);
				}
			}
		}


		//
		// 画像関連
		//
		public static class ImageUtils
		{
			public static void ChangeSprite(Transform target, string spriteName)
			{
				ChangeSprite(target.gameObject, spriteName);
			}

			public static void ChangeSprite(GameObject target, string spriteName)
			{
				// The target must carry a UISprite, or GetComponent returns null and the
				// assignment throws.
				target.GetComponent<UISprite>().spriteName = spriteName;
			}
		}
	}
}
