/*
 * Shared game constants and small types: keypad side, z depths, map characters, popup buttons and
 * kinds, and the popup callback interface.
 */
using UnityEngine;

public enum KeypadPosition
{
	Right,
	Left
}

public static class ZPosition
{
	/// <summary>
	/// Player's z of 8 is smaller than Ground's 10, so along z it sits nearer the camera at -100.
	/// </summary>
	public const float Camera = -100.0f;
	public const float Ground = 10.0f;
	public const float Player = 8.0f;
}

public static class MapDataString
{
	public const char WALL		= '#';
	public const char BRICK		= '$';
	public const char PLAYER	= '@';
	public const char GOAL		= '.';
	public const char GROUND	= '_';
	public const char GROUND2	= '*';
}

public enum ButtonType
{
	Next,
	Prev,
	YES,
	NO
}

public enum PopupType
{
	None,
	YesNoTitle,
	OKTitle
}

public interface InterfacePopup
{
	void OnPopup(ButtonType buttonType);
}
