/*
 * Base for GUI widgets arranged in a transform tree. On initialisation each widget finds its
 * GUIEggButton parent and its widget children. GUIRecalculate scales the native size and position
 * by the screen scale, and only a widget with no parent calls the abstract Draw from OnGUI. A
 * child sits at its local origin while hidden and at its scaled offset while shown; Move walks the
 * tree and tweens children between those two points, with delays set by depth. DoAction vibrates
 * or plays a sound, then sends the action name as a message to the event listener.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using GUIEggDependency;

[ExecuteInEditMode]
[Serializable]
public abstract class GUIEggWidget : MonoBehaviour
{
	public GUIEggProperties	properties;
	public Vector2 	size = new Vector2(100, 100);
	public Vector2	position = new Vector2(150, 150);
	public string	action;
	
	protected GUIEggButton		m_parent = null;
	/// <summary>
	/// Starts at float.MaxValue. A child whose hierarchy is selected is placed at this value by
	/// GUIInitialise, so the first GUIRecalculate finds a match and moves it to its real scaled
	/// position; other children stay at the origin.
	/// </summary>
	protected Vector3			m_sizeScaled = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
	protected Vector3			m_positionScaled = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
	protected bool				m_bIsAnimatingMove = false;
	protected bool				m_bIsInPieMenu = false;
	protected bool				m_bIsInEditor = false;
	protected List<GUIEggWidget>m_vChildren = new List<GUIEggWidget>();
	/// <summary>
	/// GUIRecalculate scales from this stored base size rather than from the current fontSize, so
	/// repeated recalculations do not compound.
	/// </summary>
	protected int				m_iOriginalFontSize = -1;

	private void Start()
	{
		m_bIsInEditor = (Application.isEditor && !Application.isPlaying);
		GUIInitialise();
		m_iOriginalFontSize = properties.style.fontSize;
	}
	
	public virtual void GUIInitialise()
	{
		if(properties == null)
		{
			properties = new GUIEggProperties();
		}

		m_bIsInPieMenu = IsBelow<GUIEggPieMenu>();
		m_parent = FindParent();
		GetChildWidgets(m_vChildren);
		
		if(IsSelectedHierarchy())
		{
			transform.localPosition = GetPositionScaled();
		}
		else
		{
			transform.localPosition = new Vector3(0, 0, 0);
		}

		// Every widget takes the root's anchor, so all rects in one tree are measured from the
		// same screen anchor.
		properties.screen.anchor = GetRootScreenAnchorHierarchy();
	}
	
	public virtual void GUIRecalculate()
	{
		// Skipping the recalculation while a tween runs keeps it from overwriting the tweened
		// position.
		if(gameObject == null || m_bIsAnimatingMove || properties == null)
		{
			return; //not part of the scene
		}
	
		properties.screen.scale = properties.screen.GetScaleOfScreenComparedToNative(!m_bIsInEditor);
		
		if(!m_bIsInEditor)
		{
			properties.style.fontSize = (int)Mathf.Round(m_iOriginalFontSize * properties.screen.scale);
		}
		
		Vector3 vSizeScaled = new Vector3(size.x * properties.screen.scale, size.y * properties.screen.scale, 0);
		
		Vector3 vPositionScaled;
		
		if(m_bIsInPieMenu)
		{
			vPositionScaled = new Vector3(position.x, position.y, 0);
		}
		else
		{
			vPositionScaled = new Vector3(position.x * properties.screen.scale, position.y * properties.screen.scale, 0);
		}

		// A child counts as shown only if it still sits at its last scaled position. For example,
		// a child shown at scale 1 at (150,150) moves to (300,300) when the scale becomes 2; any
		// other child goes back to the origin.
		if(m_parent == null)
		{
			gameObject.transform.localPosition = vPositionScaled; //dont scale for widgets as they are controlled by the parent
		}
		else if(gameObject.transform.localPosition.x == m_positionScaled.x && gameObject.transform.localPosition.y == m_positionScaled.y)
		{
			gameObject.transform.localPosition = vPositionScaled;
		}
		else
		{
			gameObject.transform.localPosition = new Vector3(0, 0, 0);
		}
		
		//remember our scale
		m_positionScaled = vPositionScaled;
		m_sizeScaled = vSizeScaled;
	}
	
	public Vector3 GetPositionScaled()
	{
		return m_positionScaled;
	}
	
	public bool IsAnimatingMove()
	{
		return m_bIsAnimatingMove;
	}
	
	/// <summary>
	/// Moving out targets the scaled position and moving in targets the origin, which matches
	/// IsHidden's rule that a child at the origin is hidden.
	/// </summary>
	protected void AnimateMove(bool bMoveOut, bool bNotify, float fDelay)
	{
		if(m_parent == null)
		{
			return;
		}

		m_bIsAnimatingMove = true;

		Vector3 vPosition;
		iTween_.EaseType easeType;
		
		if(bMoveOut)
		{
			vPosition = m_positionScaled;
			easeType = properties.animation.animationMoveOut;
		}
		else
		{
			vPosition = new Vector3(0, 0, 0);
			easeType = properties.animation.animationMoveIn;
		}

		if(m_bIsInEditor)
		{
			transform.localPosition = vPosition;
			AnimateMoveComplete(); //editor cannot run coroutine, so move this directly
			return;
		}

		iTween_.Stop(gameObject);

	  	Hashtable oParams = new Hashtable();

		oParams.Add("islocal", true);
	   	oParams.Add("space", UnityEngine.Space.Self);
	   	oParams.Add("time", properties.animation.animationMoveInterval);
	   	oParams.Add("easetype", easeType);
	   	oParams.Add("position", vPosition);
		oParams.Add("delay", fDelay);
		// This name must match AnimateMoveComplete, which clears m_bIsAnimatingMove; until then
		// GUIRecalculate keeps returning early.
		oParams.Add("onComplete", "AnimateMoveComplete");

		iTween_.MoveTo(gameObject, oParams);
	}
	
	public void AnimateMoveComplete()
	{
		m_bIsAnimatingMove = false;
	}

	public virtual Rect GetCurrentRect()
	{
		return GUIEggSystem.GetScreenPositionRect(properties.screen.anchor, gameObject.transform.position, m_sizeScaled);
	}
		
	public bool IsHidden()
	{
		if(!gameObject.activeInHierarchy || !enabled)
		{
			return true;
		}
		
		if(m_parent == null)
		{
			return false;
		}
		
		if(gameObject.transform.localPosition.x == 0 && gameObject.transform.localPosition.y == 0)
		{
			return true;
		}
		
		return false;
	}
	
	public virtual bool DoAction()
	{
		DoActionFeel();
		
		if(m_bIsInEditor)
		{
			return false;
		};
		
		// Returns true only after a message is sent. DontRequireReceiver means a listener without
		// that method raises no error.
		if(properties.events.eventListener == null || String.IsNullOrEmpty(action))
		{
			return false; //allow no action
		};

		properties.events.eventListener.SendMessage(action, SendMessageOptions.DontRequireReceiver);
		
		return true;
	}
	
	public virtual bool DoAction( object objParameter)
	{
		DoActionFeel();
		
		if(m_bIsInEditor)
		{
			return false;
		};
		
		if(properties.events.eventListener == null || String.IsNullOrEmpty(action))
		{
			return false; //allow no action
		};

		properties.events.eventListener.SendMessage(action, objParameter, SendMessageOptions.DontRequireReceiver);
		
		return true;
	}
	
	protected void DoActionFeel()
	{
		if(properties.vibrate.vibrateOnClick)
   		{
       		Handheld.Vibrate();
   		}
	
		if((properties.sound.soundClick != null) && !m_bIsInEditor)
		{
			GUIEggSystem.PlaySound(properties.sound.soundClick, properties.sound.soundVolume);
		}
	}

	private void OnGUI()
	{
		if(properties == null)
		{
			return;
		}

		if(m_bIsInEditor)
		{
			GUIInitialise();
			GUIRecalculate();
		}
		else
		{
			if(properties.screen.IsDirty())
			{
				GUIRecalculate();
			}
		}

		if(m_parent == null)
		{
			Draw();
		}
	}
	
	private void GetChildWidgets(List<GUIEggWidget> vChildren)
	{
		vChildren.Clear();
		
		GUIEggWidget widget;

		int iChildren = gameObject.transform.childCount;
				
		for (int i=0;i<iChildren;i++)
		{
			widget = gameObject.transform.GetChild(i).GetComponent<GUIEggWidget>();
				
			if(widget != null)
			{
				vChildren.Add(widget);
			}
		}
	}
	
	private GUIEggButton FindParent()
	{
		if(transform.parent == null)
		{
			return null;
		}
		
		return transform.parent.gameObject.GetComponent<GUIEggButton>();
	}
	
	public GUIEggButton GetParent()
	{
		return m_parent;
	}

	/// <summary>
	/// Returns the deepest depth reached through visible descendants; a hidden child's subtree is
	/// skipped. A root called with 0 that has a visible child and a visible grandchild returns 2.
	/// </summary>
	public int GetMoveDepth(int iDepth)
	{
		int iNextDepth = iDepth + 1;
		int iResultDepth;
		int iDepthMax = iDepth;

		foreach(GUIEggWidget widget in m_vChildren)
		{
			if(widget.IsHidden())
			{
				continue;
			}
			
			iResultDepth = widget.GetMoveDepth(iNextDepth);
			
			if(iResultDepth > iDepthMax)
			{
				iDepthMax = iResultDepth;
			}
		}
		
		return iDepthMax;
	}

	/// <summary>
	/// Depth 0, the root, is not animated. With iDepthTotal 2 and an interval of 0.3, moving out
	/// delays depth 1 by 0.3 and depth 2 by 0.6; moving in delays depth 1 by 0.3 and depth 2 by 0.
	/// </summary>
	public virtual void Move(bool bIsMoveOut, int iDepth, int iDepthTotal)
	{
		if(iDepth > 0)
		{
			float fDelay;
	
			if(bIsMoveOut)
			{
				fDelay = (iDepth) * properties.animation.animationMoveInterval;
			}
			else
			{
				fDelay = (iDepthTotal - iDepth) * properties.animation.animationMoveInterval; //child delays to move on, then parents move on, so reverse order
			}

			AnimateMove(bIsMoveOut, false, fDelay);
		}
		
		int iNextDepth = iDepth + 1;
		
		foreach(GUIEggWidget widget in m_vChildren)
		{
			widget.Move(bIsMoveOut, iNextDepth, iDepthTotal);
		}
	}

	protected bool DrawButtonAlpha(Rect rect, Texture2D texture, GUIStyle style, float fAlpha, float fAlphaMin, float fAlphaMax)
	{
		Color colorOriginal = GUI.color;
		// Maps fAlpha into the min-to-max range: with fAlpha 0.5, min 0.2 and max 1 the result is
		// 0.6. The colour is white, and the old GUI.color is restored afterwards.
		float fAlphaFinal = fAlphaMin + ((fAlphaMax - fAlphaMin) * fAlpha);
		GUI.color = new Color(1.0F, 1.0F, 1.0F, fAlphaFinal);
		style.normal.background = texture;
		bool bClicked = GUI.Button(rect, "", style);
		GUI.color = colorOriginal;
		return bClicked;
	}

	protected void DrawTextureAlpha(Rect rect, Texture2D texture, float fAlpha, float fAlphaMin, float fAlphaMax)
	{
		Color colorOriginal = GUI.color;
		float fAlphaFinal = fAlphaMin + ((fAlphaMax - fAlphaMin) * fAlpha);
		GUI.color = new Color(1.0F, 1.0F, 1.0F, fAlphaFinal);
		GUI.DrawTexture(rect, texture);
		GUI.color = colorOriginal;
	}

	/// <summary>
	/// Returns true only if the parent and every ancestor above it carry a T component; this widget
	/// itself is checked only when it is the root.
	/// </summary>
	public bool IsBelow<T>() where T: GUIEggWidget
	{
		T pie;
	
		if(transform.parent == null)
		{
			pie = GetComponent<T>();
			
			if(pie == null)
			{
				return false;
			}
			
			return true;
		}
		
		pie = transform.parent.GetComponent<T>();
		
		if(pie == null)
		{
			return false;
		}
		
		return pie.IsBelow<T>();
	}

	public int GetChildrenCount()
	{
		if(m_vChildren == null)
		{
			return 0;
		}
		
		return m_vChildren.Count;
	}
	
	/// <summary>
	/// True for a root; a child qualifies only if every ancestor button is selected.
	/// </summary>
	public virtual bool IsSelectedHierarchy()
	{
		if(m_parent == null)
		{
			return true;
		}
		
		if(m_parent.isSelected)
		{
			return m_parent.IsSelectedHierarchy();
		}
		
		return false;
	}
	
	protected GUIEggScreenAnchorPosition GetRootScreenAnchorHierarchy()
	{
		if(m_parent == null)
		{
			return properties.screen.anchor;
		}
		
		return m_parent.GetRootScreenAnchorHierarchy();
	}

	public List<GUIEggWidget> GetChildren()
	{
		return m_vChildren;
	}

	public abstract bool Draw();
}
