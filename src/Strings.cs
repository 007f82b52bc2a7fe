/*
 * Shared string values for tags, layer names, scene names, PlayerPrefs keys and on-screen labels.
 */
using UnityEngine;


public abstract class Strings
{
	public static class Tags
	{
		/// <summary>
		/// These fields are public static, not const or readonly, so they can be reassigned at
		/// runtime.
		/// </summary>
		public static string Popup = "Popup";
	}
	
	public static class LayerName
	{
		public static string Game = "Game";
		public static string GameMenu = "GameMenu";
	}
	
	public static class LevelName
	{
		public static string Start = "0Start";
		public static string Game = "1Game";
		public static string Record = "2Record";
		public static string Setting = "3Setting";
		public static string About = "4About";
	}

	/// <summary>
	/// These are the keys under which settings and progress are read and written. Renaming one
	/// leaves existing saved values under the old key.
	/// </summary>
	public static class PlayerPrefsKey
	{
		public static string CurrentLevel = "CurrentLevel";
		public static string TopNotchLevel = "TopNotchLevel";
		public static string KeypadPosition = "KeypadPosition";
		public static string IsBGSound = "IsBGSound";
		public static string IsEffectSound = "IsEffectSound";
	}
	
	public static class StaticString
	{
		public static string Right = "Right";
		public static string Left = "Left";
		
		public static string On = "On";
		public static string Off = "Off";
	}
}
