// A small working stand-in for the iTween library, written from the game's callers: only the
// members and Hash keys the scripts use. Each tween is one iTween component on the tweened object,
// stepped by Time.deltaTime in its own Update, so a timeScale of 0 holds it; it removes itself
// when done and then sends its oncomplete message.
using UnityEngine;
using System.Collections;

public class iTween : MonoBehaviour {

	public enum EaseType { linear, easeInOutQuad, easeInOutCubic, easeOutQuint, easeInExpo, easeOutExpo, easeOutElastic }

	string kind, form, key, tweenName, onComplete;
	Hashtable args;
	GameObject onCompleteTarget;
	float time, delay, percent, eased;
	EaseType ease = EaseType.easeOutExpo;
	bool pingPong, isLocal, begun, stopped;
	Vector3 from, to;
	AudioSource source;
	Renderer[] renderers;
	GUITexture[] textures;
	float[] alphas;

	/// <summary>
	/// Keys are lowercased here, so "onComplete" and "oncomplete" are the same key.
	/// </summary>
	public static Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[((string)args[i]).ToLower()] = args[i + 1];
		return hash;
	}

	public static void FadeTo (GameObject target, float alpha, float time)
	{	FadeTo(target, Hash("alpha", alpha, "time", time));	}

	public static void FadeTo (GameObject target, Hashtable args)
	{	Launch(target, "fade", "to", null, args);	}

	public static void MoveTo (GameObject target, Vector3 position, float time)
	{	MoveTo(target, Hash("position", position, "time", time));	}

	public static void MoveTo (GameObject target, Hashtable args)
	{	Launch(target, "move", "to", "position", args);	}

	public static void MoveFrom (GameObject target, Vector3 position, float time)
	{	Launch(target, "move", "from", "position", Hash("position", position, "time", time));	}

	public static void MoveBy (GameObject target, Vector3 amount, float time)
	{	MoveBy(target, Hash("amount", amount, "time", time));	}

	public static void MoveBy (GameObject target, Hashtable args)
	{	Launch(target, "move", "by", "amount", args);	}

	public static void ScaleTo (GameObject target, Vector3 scale, float time)
	{	ScaleTo(target, Hash("scale", scale, "time", time));	}

	public static void ScaleTo (GameObject target, Hashtable args)
	{	Launch(target, "scale", "to", "scale", args);	}

	public static void ScaleFrom (GameObject target, Vector3 scale, float time)
	{	Launch(target, "scale", "from", "scale", Hash("scale", scale, "time", time));	}

	public static void RotateTo (GameObject target, Hashtable args)
	{	Launch(target, "rotate", "to", "rotation", args);	}

	public static void RotateFrom (GameObject target, Hashtable args)
	{	Launch(target, "rotate", "from", "rotation", args);	}

	/// <summary>
	/// The amount counts whole turns: each unit is 360 degrees.
	/// </summary>
	public static void RotateBy (GameObject target, Vector3 amount, float time)
	{	Launch(target, "rotate", "by", "amount", Hash("amount", amount, "time", time));	}

	public static void PunchRotation (GameObject target, Vector3 amount, float time)
	{	Launch(target, "punch", "to", "amount", Hash("amount", amount, "time", time));	}

	public static void ShakePosition (GameObject target, Hashtable args)
	{	Launch(target, "shake", "to", "amount", args);	}

	public static void AudioTo (GameObject target, float volume, float pitch, float time)
	{	AudioTo(target, Hash("volume", volume, "pitch", pitch, "time", time));	}

	public static void AudioTo (GameObject target, Hashtable args)
	{	Launch(target, "audio", "to", null, args);	}

	public static void StopByName (GameObject target, string name)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
			if (tween.tweenName == name) tween.Stop();
	}

	static void Launch (GameObject target, string kind, string form, string key, Hashtable args)
	{
		// A tween the same as one running on the object is dropped, and that one goes on.
		foreach (iTween running in target.GetComponents<iTween>())
			if (!running.stopped && running.kind == kind && running.form == form && Same(running.args, args)) return;
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.form = form;
		tween.key = key;
		tween.args = args;
		tween.time = tween.F("time", 1f);
		tween.delay = tween.F("delay", 0f);
		tween.tweenName = args["name"] as string;
		tween.onComplete = args["oncomplete"] as string;
		tween.onCompleteTarget = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
		tween.isLocal = args.Contains("islocal") && (bool)args["islocal"];
		tween.pingPong = args.Contains("looptype") && args["looptype"].ToString().ToLower() == "pingpong";
		if (args.Contains("easetype"))
		{
			object ease = args["easetype"];
			tween.ease = ease is EaseType ? (EaseType)ease : (EaseType)System.Enum.Parse(typeof(EaseType), (string)ease, true);
		}
		// The first step is taken on the frame of the call, so a fade that a script restarts every
		// frame still moves; with no delay it begins at once, and a time of 0 ends and completes here.
		tween.Step(Time.deltaTime);
	}

	static bool Same (Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count) return false;
		foreach (DictionaryEntry entry in a)
			if (!b.Contains(entry.Key) || !Equals(entry.Value, b[entry.Key])) return false;
		return true;
	}

	void Update ()
	{
		Step(Time.deltaTime);
	}

	void Step (float deltaTime)
	{
		if (stopped) return;
		delay -= deltaTime;
		if (delay > 0) return;
		if (!begun) Begin();
		percent = time > 0 ? percent + deltaTime / time : 1f;
		if (percent >= 1 && pingPong)
		{
			percent %= 1f;
			Vector3 swap = from;
			from = to;
			to = swap;
		}
		if (percent < 1)
		{
			Apply(percent);
			return;
		}
		Apply(1f);
		Stop();
		if (onComplete != null) onCompleteTarget.SendMessage(onComplete);
	}

	/// <summary>
	/// Runs when the delay is over: the running tween of the same kind on this object is replaced,
	/// and the start and end values are taken from the object as it is now.
	/// </summary>
	void Begin ()
	{
		begun = true;
		if (kind == "audio")
			source = args.Contains("audiosource") ? (AudioSource)args["audiosource"] : GetComponent<AudioSource>();
		// Fades of different audio sources on one object run side by side.
		foreach (iTween tween in GetComponents<iTween>())
			if (tween != this && tween.begun && !tween.stopped && tween.kind == kind && tween.source == source) tween.Stop();
		Vector3 current = Vector3.zero;
		switch (kind)
		{
		case "fade":
			renderers = GetComponentsInChildren<Renderer>();
			textures = GetComponentsInChildren<GUITexture>();
			alphas = new float[renderers.Length + textures.Length];
			for (int i = 0; i < renderers.Length; i++) alphas[i] = renderers[i].material.color.a;
			for (int i = 0; i < textures.Length; i++) alphas[renderers.Length + i] = textures[i].color.a;
			break;
		case "move": case "shake":
			current = isLocal ? transform.localPosition : transform.position;
			break;
		case "scale":
			current = transform.localScale;
			break;
		case "rotate": case "punch":
			current = transform.eulerAngles;
			break;
		case "audio":
			current = new Vector3(source.volume, source.pitch, 0f);
			break;
		}
		Vector3 given = kind == "fade" ? new Vector3(F("alpha", 0f), 0f, 0f)
			: kind == "audio" ? new Vector3(F("volume", current.x), F("pitch", current.y), 0f)
			: args.Contains(key) ? (Vector3)args[key] : current;
		if (kind == "rotate" && form == "by") given *= 360f;
		from = form == "from" ? given : current;
		to = form == "from" ? current : form == "by" ? current + given : given;
		// Turns the short way round, so 350 to 10 degrees passes through 0.
		if (kind == "rotate" && form != "by")
			to = from + new Vector3(Turn(to.x - from.x), Turn(to.y - from.y), Turn(to.z - from.z));
	}

	void Apply (float p)
	{
		float e = Ease(p);
		Vector3 value = from + (to - from) * e;
		// A "by" tween adds each frame's step to where the object is then.
		if (form == "by")
		{
			value = (kind == "rotate" ? transform.eulerAngles : isLocal ? transform.localPosition : transform.position) + (to - from) * (e - eased);
			eased = e;
		}
		switch (kind)
		{
		case "fade":
			for (int i = 0; i < renderers.Length; i++) renderers[i].material.color = Fade(renderers[i].material.color, i, e);
			for (int i = 0; i < textures.Length; i++) textures[i].color = Fade(textures[i].color, renderers.Length + i, e);
			break;
		case "move":
			if (isLocal) transform.localPosition = value;
			else transform.position = value;
			break;
		case "scale":
			transform.localScale = value;
			break;
		case "rotate":
			transform.eulerAngles = value;
			break;
		case "audio":
			source.volume = value.x;
			source.pitch = value.y;
			break;
		// Punch and shake swing about where they began and die out, ending there.
		case "punch":
			transform.eulerAngles = from + to * (Mathf.Sin(p * Mathf.PI * 3f) * (1f - p));
			break;
		case "shake":
			value = from + new Vector3(to.x * Random.Range(-1f, 1f), to.y * Random.Range(-1f, 1f), to.z * Random.Range(-1f, 1f)) * (1f - p);
			if (isLocal) transform.localPosition = value;
			else transform.position = value;
			break;
		}
	}

	Color Fade (Color color, int i, float e)
	{
		color.a = alphas[i] + (to.x - alphas[i]) * e;
		return color;
	}

	float Ease (float p)
	{
		switch (ease)
		{
		case EaseType.linear: return p;
		case EaseType.easeInOutQuad: return p < 0.5f ? 2f * p * p : 1f - 2f * (1f - p) * (1f - p);
		case EaseType.easeInOutCubic: return p < 0.5f ? 4f * p * p * p : 1f - 4f * (1f - p) * (1f - p) * (1f - p);
		case EaseType.easeOutQuint: return 1f - Mathf.Pow(1f - p, 5f);
		case EaseType.easeInExpo: return p <= 0 ? 0f : Mathf.Pow(2f, 10f * (p - 1f));
		case EaseType.easeOutElastic: return p >= 1 ? 1f : 1f - Mathf.Pow(2f, -10f * p) * Mathf.Cos(p * Mathf.PI * 20f / 3f);
		default: return p >= 1 ? 1f : 1f - Mathf.Pow(2f, -10f * p);
		}
	}

	static float Turn (float angle)
	{
		return ((angle % 360f) + 540f) % 360f - 180f;
	}

	float F (string name, float otherwise)
	{
		return args.Contains(name) ? System.Convert.ToSingle(args[name]) : otherwise;
	}

	void Stop ()
	{
		stopped = true;
		Destroy(this);
	}
}
