// Replacement for iTween (Bob Berkebile's tween library), written from the game's one call, MoveTo:
// the object moves to "position" over "time" seconds (scaled) with the ease given, sending "onupdate"
// every frame and "oncomplete" at the end to their targets.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad }

	Vector3 m_From, m_To;
	float m_Time, m_Elapsed;
	EaseType m_Ease;
	GameObject m_UpdateTarget, m_CompleteTarget;
	string m_OnUpdate, m_OnComplete;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		foreach (iTween old in target.GetComponents<iTween>()) { old.enabled = false; Destroy(old); }
		iTween t = target.AddComponent<iTween>();
		t.m_From = target.transform.position;
		t.m_To = (Vector3)args["position"];
		t.m_Time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
		t.m_Ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutQuad;
		t.m_OnUpdate = args["onupdate"] as string;
		t.m_OnComplete = args["oncomplete"] as string;
		t.m_UpdateTarget = args["onupdatetarget"] as GameObject ?? target;
		t.m_CompleteTarget = args["oncompletetarget"] as GameObject ?? target;
	}

	static float Ease(EaseType e, float t)
	{
		switch (e)
		{
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeOutQuad: return t * (2 - t);
			case EaseType.easeInOutQuad: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
			default: return t;
		}
	}

	void Update()
	{
		m_Elapsed += Time.deltaTime;
		float t = m_Time > 0 ? Mathf.Clamp01(m_Elapsed / m_Time) : 1;
		transform.position = m_From + (m_To - m_From) * Ease(m_Ease, t);
		if (m_OnUpdate != null && m_UpdateTarget) m_UpdateTarget.SendMessage(m_OnUpdate);
		if (t < 1) return;
		enabled = false;
		Destroy(this);
		if (m_OnComplete != null && m_CompleteTarget) m_CompleteTarget.SendMessage(m_OnComplete);
	}
}
