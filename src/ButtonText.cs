/*
 * Base class for text buttons. It handles press, drag-off and release the same way as the sprite
 * buttons, but makes no visual change; subclasses use textMesh and implement OnClick.
 */
using UnityEngine;


[RequireComponent (typeof(BoxCollider2D))]
public abstract class ButtonText : MonoBehaviour
{

	public Camera baseCamera;
	protected TextMesh textMesh;
	
	private Bounds touchableBounds;
	private bool isDown;
	
	public virtual void Awake()
	{
		textMesh = GetComponent<TextMesh>();
		
		BoxCollider2D boxCollider2D = GetComponent<BoxCollider2D>();
		// The touch bounds are captured in Awake from the object's position at that time and the
		// collider's local size, with no scale applied.
		touchableBounds = new Bounds(transform.position, boxCollider2D.size);
		
		if(baseCamera == null) {
			baseCamera = Camera.main;
		}
	}
	void Update()
	{
		// when GUI show, Disable control
		if(ManagerGUI.GetInstance().isGUIShow) { return; }
		
		if(Input.GetMouseButtonDown(0)) {
			
			// Check Popup
			if(GameObject.FindGameObjectWithTag(Strings.Tags.Popup)) { return; }
			
			if(CheckTouchBound(baseCamera.ScreenToWorldPoint(Input.mousePosition))) {
				isDown = true;
			}
		} else if(Input.GetMouseButtonUp(0) && isDown) {
			ButtonClicked();
		}
		
		// Moving off the box while held cancels the press, so a later release does nothing.
		if(isDown && !CheckTouchBound(baseCamera.ScreenToWorldPoint(Input.mousePosition))) {
			isDown = false;
		}
		
	}
		
	private void ButtonClicked()
	{
		ManagerSound.playEffect(ManagerSound.Button);
		
		isDown = false;
		Invoke("OnClick", 0.05f);
	}
	
	private bool CheckTouchBound(Vector3 touchPositionW) {
		touchPositionW.z = touchableBounds.center.z;
		return touchableBounds.Contains(touchPositionW);
	}
		
	public abstract void OnClick();
}
