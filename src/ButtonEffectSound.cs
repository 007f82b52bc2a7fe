/*
 * Toggles effect sound. Awake loads the stored value, each click flips and stores it, and SetText
 * shows On or Off to match.
 */
using UnityEngine;


public class ButtonEffectSound : ButtonText
{
	private bool current;
	
	public override void OnClick()
	{
		current = !current;
		ManagerSetting.SetIsEffectSound(current);
		
		SetText();
	}
	
	public override void Awake()
	{
		base.Awake();
		current = ManagerSetting.GetIsEffectSound();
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
