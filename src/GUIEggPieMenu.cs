using UnityEngine;

/// <summary>
/// A button whose widgets below keep unscaled positions (see GUIEggWidget.GUIRecalculate).
/// </summary>
public class GUIEggPieMenu : GUIEggButton
{
}
