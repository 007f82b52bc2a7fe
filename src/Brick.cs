/*
 * A pushable brick on the level grid. It keeps its own grid indexes and checks the target cell in
 * ManagerGame's map for a wall or another brick before it moves. After each placement it rebuilds
 * its visible object from the on or off prefab, depending on whether its cell holds a '.' mark in
 * the map.
 */
using UnityEngine;


public class Brick : MyGameObject 
{
	public enum BrickType
	{
		Normal,
		Goal
	}
	
	public bool isGoal;
	
	public Brick(int _positionX, int _positionY)
	{
		this.xIndex = _positionX;
		this.yIndex = _positionY;
		
		if(CheckIsGoal())
			MakeBrick(BrickType.Goal);
		else
			MakeBrick(BrickType.Normal);
	}
	
	/**
	 * if crashed ,return false
	 */ 
	public bool UpdatePosition (Direction toDirection) 
	{
		int toX = xIndex; 
		int toY = yIndex;
		
		// Up lowers the row index and Down raises it, so rows grow downward; for example, Up from
		// (3,4) tests the cell (3,3).
		switch(toDirection) {
		case Direction.Up:
			toY -= 1;
			break;
		case Direction.Down:
			toY += 1;
			break;
		case Direction.Right:
			toX += 1;
			break;
		case Direction.Left:
			toX -= 1;
			break;
		}
		
		// Wall check
		if(ManagerGame.GetInstance().mapMatrix[toY, toX] == '#') 
			return false;
		
		// Brick check
		Brick crashedBrick = null;
		// Every brick in the list is scanned, so any brick already on the target cell blocks the
		// move and false is returned.
		for(var i = 0; i < ManagerGame.GetInstance().brickList.Count; i++) {
			Brick tempBrick = ManagerGame.GetInstance().brickList[i];
			if(tempBrick.GetIndexX() == toX && tempBrick.GetIndexY() == toY)
				crashedBrick = tempBrick;
		}
		if(crashedBrick == null) {
			MovePosition(toX, toY);
			if(CheckIsGoal())
				MakeBrick(BrickType.Goal);
			else
				MakeBrick(BrickType.Normal);
			return true;
		}else {
			return false;
		}
	}
	
	
	/// <summary>
	/// isGoal follows the map cell: it becomes true on '.' and false on anything else, and it is
	/// left as is when it already matches.
	/// </summary>
	private bool CheckIsGoal()
	{
		if(ManagerGame.GetInstance().mapMatrix[yIndex, xIndex] == '.' && isGoal == false) {
			isGoal  = true;
		} else if(ManagerGame.GetInstance().mapMatrix[yIndex, xIndex] != '.' && isGoal == true) {
			isGoal  = false;
		}
		return isGoal;
	}
	
	private void MakeBrick (BrickType brickType)
	{
		// The old object is destroyed before a new one is made, so every successful move replaces
		// the visible brick.
		if(gameObject) {
			GameObject.Destroy(gameObject);
			gameObject = null;
		}
		
		GameObject prefabFile = null;
		switch(brickType) {
		case BrickType.Normal:
			prefabFile = Resources.Load("Prefabs/Brick_Off") as GameObject;
			break;
		case BrickType.Goal:
			prefabFile = Resources.Load("Prefabs/Brick_On") as GameObject;
			break;
		}
		
		gameObject = ManagerGame.InstantiatePrefab(prefabFile, ManagerGame.GetInstance().brickView.transform, xIndex, yIndex, 8f);
		// The name uses the brick list's current count, not this brick's position in that list.
		gameObject.name = "Brick" + ManagerGame.GetInstance().brickList.Count;
	}
	
}
