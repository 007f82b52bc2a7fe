/*
 * Integer identifiers for GUI actions, where zero stands for no action.
 */
using UnityEngine;

public static class GUIID
{
	public const int NONE	= 0;
	public const int EXIT	= 10;
	public const int RESET	= 20;
}
