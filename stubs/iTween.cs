// Stand-in for the iTween plug-in: tweens finish at once (MoveTo, ScaleTo) and then send "oncomplete";
// punches end where they began, so they are only logged.
using System;
using System.Collections;
using UnityEngine;

public class iTween {
	public enum EaseType { linear, easeOutBack }
	public enum LoopType { pingPong }

	public static Hashtable Hash(params object[] args){
		Hashtable hash = new Hashtable();
		// An odd argument count throws here; iTween instead logs an error and returns null.
		for(int i = 0; i < args.Length; i += 2){ hash[args[i]] = args[i + 1]; }
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args){
		bool local = args.ContainsKey("islocal") && (bool)args["islocal"];
		Vector3 position = local ? target.transform.localPosition : target.transform.position;
		if(args.ContainsKey("x")){ position.x = Convert.ToSingle(args["x"]); }
		if(args.ContainsKey("y")){ position.y = Convert.ToSingle(args["y"]); }
		if(args.ContainsKey("z")){ position.z = Convert.ToSingle(args["z"]); }
		if(local){ target.transform.localPosition = position; } else { target.transform.position = position; }
		Complete(target, args);
	}

	public static void ScaleTo(GameObject target, Hashtable args){
		// Unlike iTween, only a Vector3 under "scale" is read.
		target.transform.localScale = (Vector3)args["scale"];
		Complete(target, args);
	}

	public static void PunchScale(GameObject target, Hashtable args){ Debug.Log("iTween.PunchScale " + target.name); }

	public static void PunchScale(GameObject target, Vector3 amount, float time){ Debug.Log("iTween.PunchScale " + target.name); }

	static void Complete(GameObject target, Hashtable args){
		if(!args.ContainsKey("oncomplete")){ return; }
		GameObject receiver = (GameObject)(args["oncompletetarget"] ?? target);
		receiver.SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
	}
}
