/*
 * Loads the level text asset once, splits it on ";;", and caches the resulting array for later
 * calls.
 */
using UnityEngine;
using System.Text.RegularExpressions;


public class ManagerData
{
	private static string[] levelDataAll;

	public static string[] GetLevelDataAll ()
	{
		if(levelDataAll == null) {
			TextAsset asset = Resources.Load("Data/LevelData") as TextAsset;
			levelDataAll = Regex.Split(asset.text, ";;");
		}
		return levelDataAll;
	}
	
}
