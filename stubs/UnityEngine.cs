// Stand-in for UnityEngine (Unity 3): only the members the game's scripts call, done plainly.
// The frame loop and the messages are in Engine.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		/// <summary>
		/// Wakes and returns the very object it is given, unlike Unity, whose Instantiate returns a
		/// new copy.
		/// </summary>
		public static Object Instantiate(Object original){
			Engine.Wake((GameObject)original);
			return original;
		}

		public static void Destroy(Object obj){
			// Marks the object destroyed at once and accepts only GameObjects; Unity destroys at
			// the end of the frame and also removes a component passed to it.
			if(obj != null){ Engine.Destroy((GameObject)obj); }
		}
	}

	public class GameObject : Object {
		/// <summary>この物だけのフラグ（Unity 3）</summary>
		public bool active = true;
		public bool destroyed;
		public List<Component> components = new List<Component>();

		public GameObject(string name){
			this.name = name;
			AddComponent<Transform>();
			Engine.All.Add(this);
		}

		public GameObject gameObject => this;
		public Transform transform => (Transform)components[0];

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public void SetActiveRecursively(bool state){
			active = state;
			foreach(Transform child in transform.children){ child.gameObject.SetActiveRecursively(state); }
		}

		public void SendMessage(string methodName, object value){ Engine.Send(this, methodName, value); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public Animation animation => GetComponent<Animation>();

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		/// <summary>
		/// Includes inactive children, unlike Unity, whose GetComponentsInChildren skips inactive
		/// objects by default.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> found = new List<T>(gameObject.components.OfType<T>());
			foreach(Transform child in transform.children){ found.AddRange(child.GetComponentsInChildren<T>()); }
			return found.ToArray();
		}

		public void SendMessageUpwards(string methodName, object value){
			for(Transform t = transform; t != null; t = t.parent){ Engine.Send(t.gameObject, methodName, value); }
		}
	}

	public class MonoBehaviour : Component {
		public bool awoken, started;

		public void Invoke(string methodName, float time){ Engine.Invokes.Add(Tuple.Create(this, methodName, Time.time + time)); }
	}

	public class Transform : Component {
		Transform mParent;
		public List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return mParent; }
			set {
				if(mParent != null){ mParent.children.Remove(this); }
				mParent = value;
				if(value != null){ value.children.Add(this); }
			}
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			// Only adds or subtracts parent positions, unlike Unity, which also applies the
			// parents' rotation and scale.
			set { localPosition = parent == null ? value : value + parent.position * -1f; }
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public Transform Find(string path){
			Transform found = this;
			foreach(string part in path.Split('/')){
				found = found.children.Find(c => c.name == part);
				if(found == null){ return null; }
			}
			return found;
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y){ this.x = x; this.y = y; }
		public static Vector2 one => new Vector2(1, 1);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a){ this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1, 1);
		public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1);
	}

	public static class Mathf {
		public static int FloorToInt(float f) => (int)Math.Floor(f);
	}

	/// <summary>設定 PLAYERPREFS_FILE のテキストファイル（既定: PlayerPrefs.txt）に key=value で保存</summary>
	public static class PlayerPrefs {
		static Dictionary<string, string> sValues;

		static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";

		static Dictionary<string, string> Values {
			get {
				if(sValues == null){
					sValues = new Dictionary<string, string>();
					if(File.Exists(Path)){
						foreach(string line in File.ReadAllLines(Path).Where(l => l.Contains("="))){
							sValues[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
						}
					}
				}
				return sValues;
			}
		}

		internal static void Reload(){ sValues = null; }

		public static int GetInt(string key, int defaultValue) => Values.ContainsKey(key) ? int.Parse(Values[key]) : defaultValue;
		public static void SetInt(string key, int value){ Values[key] = value.ToString(); }
		public static string GetString(string key, string defaultValue) => Values.ContainsKey(key) ? Values[key] : defaultValue;
		public static void SetString(string key, string value){ Values[key] = value; }
		public static void Save(){ File.WriteAllLines(Path, Values.Select(v => v.Key + "=" + v.Value)); }
	}

	public static class Resources {
		public static Object Load(string path) => Engine.Prefabs.ContainsKey(path) ? Engine.Prefabs[path]() : null;
	}

	public static class SystemInfo {
		/// <summary>設定 DEVICE_MODEL（iPad、Nexus 7 など; 既定: PC）</summary>
		public static string deviceModel => Environment.GetEnvironmentVariable("DEVICE_MODEL") ?? "PC";
	}

	public static class Time {
		public static float time { get; internal set; }
	}

	public static class Debug {
		public static void Log(object message){ Engine.Log.Add(message.ToString()); }
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static bool GetKeyDown(KeyCode key) => Engine.BackKey && key == KeyCode.Escape;
	}

	/// <summary>アニメーションはすぐに終わる</summary>
	public class Animation : Component {
		public bool isPlaying => false;
		public void Play(string animationName){ Debug.Log(name + " Animation.Play " + animationName); }
	}

	public class AudioClip : Object {}

	/// <summary>音は鳴らさずに記録する</summary>
	public class AudioSource : Component {
		public void PlayOneShot(AudioClip clip){ Debug.Log(name + " PlayOneShot " + clip.name); }
	}
}
