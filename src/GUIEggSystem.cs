using UnityEngine;

public static class GUIEggSystem
{
	/// <summary>
	/// The rect's corner on the anchor's side sits vPosition in from that screen corner. Example: bottom
	/// right, position (10, 10) and size (100, 50) on 800x480 give (690, 420, 100, 50).
	/// </summary>
	public static Rect GetScreenPositionRect(GUIEggScreenAnchorPosition anchor, Vector3 vPosition, Vector3 vSize)
	{
		float fX = vPosition.x;
		float fY = vPosition.y;
		
		if(anchor == GUIEggScreenAnchorPosition.TopRight || anchor == GUIEggScreenAnchorPosition.BottomRight)
		{
			fX = Screen.width - vPosition.x - vSize.x;
		}
		
		if(anchor == GUIEggScreenAnchorPosition.BottomLeft || anchor == GUIEggScreenAnchorPosition.BottomRight)
		{
			fY = Screen.height - vPosition.y - vSize.y;
		}
		
		return new Rect(fX, fY, vSize.x, vSize.y);
	}
	
	public static void PlaySound(AudioClip clip, float fVolume)
	{
		AudioSource.PlayClipAtPoint(clip, new Vector3(0, 0, 0), fVolume);
	}
}
