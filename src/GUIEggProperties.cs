using UnityEngine;
using System;
using GUIEggDependency;

public enum GUIEggScreenAnchorPosition
{
	TopLeft,
	TopRight,
	BottomLeft,
	BottomRight
}

/// <summary>
/// Everything a widget is set up with, one group each.
/// </summary>
[Serializable]
public class GUIEggProperties
{
	public GUIStyle							style = new GUIStyle();
	public GUIEggScreenProperties			screen = new GUIEggScreenProperties();
	public GUIEggAnimationProperties		animation = new GUIEggAnimationProperties();
	public GUIEggEventsProperties			events = new GUIEggEventsProperties();
	public GUIEggVibrateProperties			vibrate = new GUIEggVibrateProperties();
	public GUIEggSoundProperties			sound = new GUIEggSoundProperties();
}

[Serializable]
public class GUIEggScreenProperties
{
	public GUIEggScreenAnchorPosition	anchor = GUIEggScreenAnchorPosition.TopLeft;
	public float						scale = 1;
	/// <summary>
	/// The screen size that widgets are authored for.
	/// </summary>
	public Vector2						nativeSize = new Vector2(800, 480);
	
	private int							m_iLastWidth = -1;
	private int							m_iLastHeight = -1;

	/// <summary>
	/// One factor for both axes, the smaller one, so shapes keep. Example: 1600x960 against 800x480
	/// gives 2.
	/// </summary>
	public float GetScaleOfScreenComparedToNative(bool bUseScreen)
	{
		if(!bUseScreen)
		{
			return 1;
		}
		
		return Mathf.Min(Screen.width / nativeSize.x, Screen.height / nativeSize.y);
	}

	/// <summary>
	/// True on the first call and whenever the screen's size changed since the last call.
	/// </summary>
	public bool IsDirty()
	{
		if(m_iLastWidth == Screen.width && m_iLastHeight == Screen.height)
		{
			return false;
		}
		
		m_iLastWidth = Screen.width;
		m_iLastHeight = Screen.height;
		return true;
	}
}

[Serializable]
public class GUIEggAnimationProperties
{
	public iTween_.EaseType		animationMoveOut = iTween_.EaseType.easeOutQuad;
	public iTween_.EaseType		animationMoveIn = iTween_.EaseType.easeInQuad;
	public float				animationMoveInterval = 0.2f;
}

[Serializable]
public class GUIEggEventsProperties
{
	public GameObject	eventListener;
}

[Serializable]
public class GUIEggVibrateProperties
{
	public bool		vibrateOnClick = false;
}

[Serializable]
public class GUIEggSoundProperties
{
	public AudioClip	soundClick;
	public float		soundVolume = 1;
}
