/*
 * Logs a char map indexed [y, x], writing each char on its own and then the whole map as one
 * multi-line string.
 */
using UnityEngine;


public class DebugUtil
{
	public static void PrintMap (string title, int width, int height, char[,] matrix)
	{
		Debug.Log("[ " + title + " ]");
		
		string log = string.Empty;
		for(int y = 0; y < height; y++) {
			for(int x = 0; x < width; x++) {
				char c = matrix[y, x];
				log += c;			
				Debug.Log(c);
			}
			log += "\n";
		}
		Debug.Log(log);
	}
}
