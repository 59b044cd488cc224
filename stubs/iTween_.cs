// A small replacement for the tweening library that GUIEgg calls as GUIEggDependency.iTween_: MoveTo with
// the keys GUIEggWidget.AnimateMove passes, Stop, and a few ease curves. Each tween is a component of the
// object it moves.
using System.Collections;
using UnityEngine;

namespace GUIEggDependency {

public class iTween_ : MonoBehaviour {

	public enum EaseType { linear, easeInQuad, easeOutQuad }

	bool m_bIsLocal, m_bIsMoving;
	Vector3 m_vFrom, m_vTo;
	float m_fBegin, m_fTime;
	EaseType m_easeType;
	string m_onComplete;

	public static void MoveTo(GameObject target, Hashtable args) {
		iTween_ tween = target.AddComponent<iTween_>();
		tween.m_bIsLocal = (bool)args["islocal"];
		tween.m_vTo = (Vector3)args["position"];
		tween.m_fTime = (float)args["time"];
		tween.m_fBegin = Time.time + (float)args["delay"];
		tween.m_easeType = (EaseType)args["easetype"];
		tween.m_onComplete = (string)args["onComplete"];
	}

	public static void Stop(GameObject target) {
		foreach(iTween_ tween in target.GetComponents<iTween_>())
			Destroy(tween);
	}

	Vector3 Position {
		get { return m_bIsLocal ? transform.localPosition : transform.position; }
		set { if(m_bIsLocal) transform.localPosition = value; else transform.position = value; }
	}

	void Update () {
		if(Time.time < m_fBegin)
			return;
		if(!m_bIsMoving)
		{
			m_vFrom = Position;
			m_bIsMoving = true;
		}
		float f = m_fTime > 0 ? Mathf.Min(1, (Time.time - m_fBegin) / m_fTime) : 1;
		Position = m_vFrom + (m_vTo - m_vFrom) * Ease(f);
		if(f >= 1)
		{
			Destroy(this);
			gameObject.SendMessage(m_onComplete, SendMessageOptions.DontRequireReceiver);
		}
	}

	float Ease(float f) {
		switch(m_easeType)
		{
		case EaseType.easeInQuad: return f * f;
		case EaseType.easeOutQuad: return f * (2 - f);
		default: return f;
		}
	}
}

}
