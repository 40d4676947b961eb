// Stand-in for the Unity engine (UnityEngine): only the members that the game and LS call.
// Objects live in the scene that SceneManager loads; nothing is drawn, every sound is a blank clip,
// and what the player would see or hear is printed as a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class GameObject : Object
	{
		readonly List<Component> components = new List<Component>();

		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			SceneManager.objects.Add(this);
		}

		public void SetActive(bool value) { activeSelf = value; }

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		// Calls the method, private ones too, on every MonoBehaviour of this object.
		public void SendMessage(string methodName)
		{
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
				behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
		}

		// As in Unity, only an active object is found.
		public static GameObject Find(string name) => SceneManager.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform : Component, IEnumerable
	{
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				parentTransform?.children.Add(this);
			}
		}

		// A direct child, as in Unity.
		public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public class BoxCollider : Behaviour
	{
		public Vector3 size = new Vector3(1f, 1f, 1f);
	}

	public static class Application
	{
		// Recorded instead of ending the process, so that the player and the tests see it.
		public static bool hasQuit;

		public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }

		public static void Quit()
		{
			hasQuit = true;
			Console.WriteLine("[app] quit");
		}
	}

	public static class Time
	{
		// Set by the player for each frame.
		public static float deltaTime;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Debug
	{
		public static void LogError(object message) { Console.WriteLine("[error] " + message); }
	}

	public enum KeyCode
	{
		None,
		Escape,
	}

	public static class Input
	{
		// The key that the player holds down for this frame.
		public static KeyCode keyDown = KeyCode.None;

		public static bool GetKeyDown(KeyCode key) => key == keyDown;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		// A source plays until it is stopped.
		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("[sound] play " + clip.name);
		}

		public void Stop()
		{
			if (isPlaying) Console.WriteLine("[sound] stop " + clip.name);
			isPlaying = false;
		}
	}

	public static class Resources
	{
		// No assets are shipped: every path loads as a blank asset of that name.
		public static T Load<T>(string path) where T : Object, new() => new T { name = path };
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Every object of the loaded scene, in the order of the listing, and those made since.
		public static readonly List<GameObject> objects = new List<GameObject>();

		// Stands in for the Unity scene file: a listing, one object a line, as its path below the root
		// and the NGUI components it carries ("Camera/Layout_Game/Textarea UILabel").
		public static void LoadScene(string listingPath)
		{
			objects.Clear();
			var byPath = new Dictionary<string, GameObject>();
			foreach (var line in System.IO.File.ReadLines(listingPath))
			{
				var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0) continue;
				int slash = words[0].LastIndexOf('/');
				var gameObject = new GameObject(words[0].Substring(slash + 1));
				if (slash >= 0) gameObject.transform.parent = byPath[words[0].Substring(0, slash)].transform;
				foreach (var component in words.Skip(1))
					gameObject.AddComponent(typeof(GameObject).Assembly.GetType(component, true));
				byPath[words[0]] = gameObject;
			}
		}
	}
}
