/*
 * Base class for pieces placed on the grid. It holds column and row indexes and the scene object
 * that shows them.
 */
using UnityEngine;


public class MyGameObject 
{
	protected int xIndex;
	protected int yIndex;
	
	protected GameObject gameObject = null;
	
	public MyGameObject () {}

	public GameObject GetGameObject()
	{
		return gameObject;
	}

	public int GetIndexX() { return xIndex; }

	public int GetIndexY() { return yIndex; }
	
	public void PrintPosition() 
	{
		Debug.Log("[ Position ] : " + xIndex + " : " + yIndex);
	}

	/// <summary>
	/// Sets the indexes first, then moves the object to ManagerGame's position for them while
	/// keeping its z. It needs gameObject to be set.
	/// </summary>
	public void MovePosition(int toX, int toY)
	{
		xIndex = toX;
		yIndex = toY;
		
		Vector2 position = ManagerGame.GetPosition(xIndex, yIndex);
		
		Vector3 prevPosition = gameObject.transform.localPosition;
		gameObject.transform.localPosition = new Vector3 (position.x, position.y, prevPosition.z);
	}
	
}
