/*
 * Scrolls this object upward each frame and returns it to the local origin once its local y passes
 * 18.
 */
using UnityEngine;

public class AnimateTextContainer : MonoBehaviour
{
	public float velocity;
	
	void Update ()
	{
		transform.Translate(Vector3.up * Time.deltaTime * velocity);
		if(transform.localPosition.y > 18) {
			transform.localPosition = Vector3.zero;
		}
	}
	
}
