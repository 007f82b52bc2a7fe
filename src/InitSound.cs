/*
 * Calls ManagerSound.GetInstance on Start and discards the result.
 */
using UnityEngine;


public class InitSound : MonoBehaviour
{

	void Start ()
	{
		ManagerSound.GetInstance();
	}

}
