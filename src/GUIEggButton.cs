using UnityEngine;

public class GUIEggButton : GUIEggWidget
{
	public bool			isSelected = false;
	public Texture2D	texture;

	/// <summary>
	/// A click toggles the selection: selected moves the children out, unselected moves every open
	/// widget below back in. Then the children that are not hidden are drawn.
	/// </summary>
	public override bool Draw()
	{
		bool bClicked = DrawButtonAlpha(GetCurrentRect(), texture, properties.style, 1, 0, 1);
		
		if(bClicked)
		{
			isSelected = !isSelected;
			Move(isSelected, 0, GetMoveDepth(0));
			DoAction();
		}
		
		foreach(GUIEggWidget widget in m_vChildren)
		{
			if(!widget.IsHidden())
			{
				widget.Draw();
			}
		}
		
		return bClicked;
	}

	/// <summary>
	/// Moving out stops at a button that is not selected: its own children stay folded, as in
	/// GUIInitialise.
	/// </summary>
	public override void Move(bool bIsMoveOut, int iDepth, int iDepthTotal)
	{
		if(bIsMoveOut && iDepth > 0 && !isSelected)
		{
			AnimateMove(true, false, iDepth * properties.animation.animationMoveInterval);
			return;
		}
		
		base.Move(bIsMoveOut, iDepth, iDepthTotal);
	}
}
