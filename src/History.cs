/*
 * A snapshot of one board state. It copies the player's grid indexes and each brick's [x, y] pair
 * at construction, keeping the order of the brick list.
 */
using System.Collections.Generic;

public class History
{
	public int playerIndexX { get; set; }
	public int playerIndexY { get; set; }
	
	private List<int[]> brickIndexList;
	
	public History(Player _player, List<Brick> _brickList)
	{		
		playerIndexX = _player.GetIndexX();
		playerIndexY = _player.GetIndexY();
		
		brickIndexList = new List<int[]>(_brickList.Count);
		for(int i = 0; i < _brickList.Count; i++)
		{
			Brick brick = _brickList[i];
			int[] brickPosition = new int[2];
			brickPosition[0] = brick.GetIndexX();
			brickPosition[1] = brick.GetIndexY();
			
			brickIndexList.Add(brickPosition);
		}
	}
	
	/// <summary>
	/// Returns the stored list itself, not a copy.
	/// </summary>
	public List<int[]> GetBrickIndexList() { return brickIndexList; }
}
