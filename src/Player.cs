/*
 * The player piece, built from the Character prefab under the game view. Its animator's IsSnoring
 * flag is kept in step with the snoring sound.
 */
using UnityEngine;

public class Player : MyGameObject
{
	private bool isSnoring;
	private Animator animator;
	public bool IsSnoring
	{
		get { return isSnoring; }
		// Each set pushes the value to the animator and starts or stops the snoring sound, even
		// when the value is unchanged.
		set { 
			isSnoring = value;
			animator.SetBool("IsSnoring", isSnoring);
			if(isSnoring) { ManagerSound.GetInstance().playSnoring(); } 
			else { ManagerSound.GetInstance().stopSnoring(); } 
		}
	}

	public Player(int _positionX, int _positionY)
	{
		xIndex = _positionX;
		yIndex = _positionY;
		
		GameObject prefabFile = Resources.Load("Prefabs/Character") as GameObject;
		gameObject = ManagerGame.InstantiatePrefab(prefabFile, ManagerGame.GetInstance().gameView.transform, xIndex, yIndex, ZPosition.Player);
		gameObject.name = "Player";
		
		animator = gameObject.GetComponent<Animator>();
	}
	
}
