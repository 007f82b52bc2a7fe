/*
 * Switches the stored keypad side between Left and Right on each click.
 */
using UnityEngine;


public class ButtonKeypadPosition : ButtonText
{
	private KeypadPosition currentKeypadPosition;
	
	public override void OnClick()
	{
		if (currentKeypadPosition == KeypadPosition.Left) {
			currentKeypadPosition = KeypadPosition.Right;
		} else {
			currentKeypadPosition = KeypadPosition.Left;
		}
		
		ManagerSetting.SetKeypadPosition(currentKeypadPosition);
		
		SetText();
	}
	
	public override void Awake()
	{
		base.Awake();
		currentKeypadPosition = ManagerSetting.GetKeypadPosition();
	}
	
	void Start()
	{
		SetText();
	}
	
	void SetText()
	{
		// The label names the side a click would switch to, not the current one: a Left setting
		// shows "Right".
		if(currentKeypadPosition == KeypadPosition.Left) textMesh.text = Strings.StaticString.Right;
		else textMesh.text = Strings.StaticString.Left;
	}
	
}
