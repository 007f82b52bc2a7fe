/*
 * Four-way direction and touch-phase enums, plus a touch callback delegate.
 */
using UnityEngine;

public enum Direction
{
	Up,
	Down,
	Right,
	Left
}

public enum TouchEvent
{
	Down,
	Up,
	Drag
}

public delegate void DelegateTouch(TouchEvent touchEvent, Vector3 touchPositionW);
