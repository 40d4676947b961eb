// Stand-in for NGUI (global namespace, as NGUI's own): the widgets that the game and LS use,
// and the camera's tap. No art: a sprite is its sprite name, a label its text.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UISprite : MonoBehaviour
{
	public UIAtlas atlas;
	public string spriteName = "";
	public float alpha = 1f;
}

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UIAtlas : MonoBehaviour
{
}

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
	}
}

// The camera's tap, as NGUI's camera gives it: only to an object that is active, on the stage and has its collider on.
public static class UICamera
{
	public const float stageWidth = 720f, stageHeight = 1120f;

	// Taps the first object of that name that can be tapped; otherwise says why it was not tapped.
	public static string Tap(string name)
	{
		string reason = "no such object";
		foreach (var gameObject in SceneManager.objects.Where(o => o.name == name).ToList())
		{
			reason = WhyNotTappable(gameObject);
			if (reason == null)
			{
				gameObject.SendMessage("OnClick");
				return null;
			}
		}
		return name + ": not tapped, " + reason;
	}

	public static string WhyNotTappable(GameObject gameObject)
	{
		if (!gameObject.activeInHierarchy) return "inactive";
		if (!IsOnStage(gameObject)) return "off the stage";
		var collider = gameObject.GetComponent<BoxCollider>();
		if (collider == null || !collider.enabled) return "collider off";
		return null;
	}

	// Its position summed over its parents lies on the stage.
	public static bool IsOnStage(GameObject gameObject)
	{
		float x = 0f, y = 0f;
		for (var transform = gameObject.transform; transform != null; transform = transform.parent)
		{
			x += transform.localPosition.x;
			y += transform.localPosition.y;
		}
		return System.Math.Abs(x) <= stageWidth / 2 && System.Math.Abs(y) <= stageHeight / 2;
	}
}
