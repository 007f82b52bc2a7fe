/*
 * Toggles background sound. Awake reads the stored setting, each click flips and saves it, and the
 * label shows On or Off.
 */
using UnityEngine;


public class ButtonBGSound : ButtonText
{
	private bool current;
	
	public override void OnClick()
	{
		current = !current;
		ManagerSetting.SetIsBGSound(current);
		
		SetText();
	}
	
	public override void Awake()
	{
		base.Awake();
		current = ManagerSetting.GetIsBGSound();
	}
	
	void Start()
	{
		SetText();
	}
	
	void SetText()
	{
		if(current) textMesh.text = Strings.StaticString.On;
		else textMesh.text = Strings.StaticString.Off;
	}
	
}
