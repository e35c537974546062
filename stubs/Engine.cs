// The engine's part of the Unity stand-in: what only the host calls (prefabs, frames, back key, reset),
// and the messages Unity sends by name (Awake, OnEnable, Start, Update, SendMessage, Invoke).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		/// <summary>Every live object, oldest first.</summary>
		public static List<GameObject> All = new List<GameObject>();
		public static Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();
		public static List<Tuple<MonoBehaviour, string, float>> Invokes = new List<Tuple<MonoBehaviour, string, float>>();
		public static List<string> Log = new List<string>();
		public static bool BackKey;
		static List<Transform> sDetach = new List<Transform>();

		public static void Reset(){
			All.Clear(); Prefabs.Clear(); Invokes.Clear(); Log.Clear(); sDetach.Clear();
			BackKey = false;
			Time.time = 0;
			PlayerPrefs.Reload();
		}

		/// <summary>Awake then OnEnable on every component under root (a loaded scene or a new instance).</summary>
		public static void Wake(GameObject root){
			MonoBehaviour[] behaviours = root.transform.GetComponentsInChildren<MonoBehaviour>();
			foreach(MonoBehaviour behaviour in behaviours){
				behaviour.awoken = true;
				Call(behaviour, "Awake", null);
			}
			foreach(MonoBehaviour behaviour in behaviours){ Call(behaviour, "OnEnable", null); }
		}

		/// <summary>One frame: Start and Update on active objects, the Invoke calls due, then destroyed objects leave their parents.</summary>
		public static void Frame(float seconds){
			Time.time += seconds;
			foreach(GameObject obj in All.ToArray()){
				foreach(MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>().ToArray()){
					if(obj.destroyed || !obj.active || !behaviour.awoken){ continue; }
					if(!behaviour.started){
						behaviour.started = true;
						Call(behaviour, "Start", null);
					}
					Call(behaviour, "Update", null);
				}
			}
			foreach(Tuple<MonoBehaviour, string, float> due in Invokes.Where(i => i.Item3 <= Time.time).ToArray()){
				Invokes.Remove(due);
				if(!due.Item1.gameObject.destroyed){ Call(due.Item1, due.Item2, null); }
			}
			foreach(Transform t in sDetach){ t.parent = null; }
			sDetach.Clear();
			BackKey = false;
		}

		public static void Destroy(GameObject obj){
			if(obj.destroyed){ return; }
			obj.destroyed = true;
			All.Remove(obj);
			sDetach.Add(obj.transform);
			foreach(Transform child in obj.transform.children){ Destroy(child.gameObject); }
		}

		public static void Send(GameObject obj, string methodName, object value){
			if(obj.destroyed || !obj.active){ return; }
			foreach(MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>().ToArray()){ Call(behaviour, methodName, value); }
		}

		/// <summary>Calls a method by name, private ones too, with the value when it takes one.</summary>
		static void Call(MonoBehaviour behaviour, string methodName, object value){
			for(Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType){
				MethodInfo method = type.GetMethod(methodName, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if(method == null){ continue; }
				method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new object[]{ value });
				return;
			}
		}
	}
}
