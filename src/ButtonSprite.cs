/*
 * Base class for sprite buttons. A press inside the collider's box swaps in the hover sprite and
 * arms the button, and moving off the box disarms it. A release while armed plays the button sound
 * and calls the subclass's OnClick a moment later. Input is ignored while the GUI or a popup is
 * shown.
 */
using UnityEngine;

[RequireComponent (typeof(BoxCollider2D), typeof(SpriteRenderer))]
public abstract class ButtonSprite : MonoBehaviour
{
	
	public Camera baseCamera;
	[HideInInspector] public Sprite normalSprite;
	public Sprite hoverSprite;
	
	private SpriteRenderer spriteRenderer;
	private Bounds touchableBounds;
	private bool isDown;
	
	public virtual void Awake() {
		spriteRenderer = GetComponent<SpriteRenderer>();
		normalSprite = spriteRenderer.sprite;
		
		if(baseCamera == null) {
			baseCamera = Camera.main;
		}
	}
	
	void Start() {
		BoxCollider2D boxCollider2D = GetComponent<BoxCollider2D>();		
		// The bounds are fixed in Start from the world position and the collider size, so moving
		// the button later does not move its touch area.
		touchableBounds = new Bounds(transform.position, boxCollider2D.size);
	}
	
	void Update() {
		// when GUI show, Disable control
		if(ManagerGUI.GetInstance ().isGUIShow) { return; }
		
		if(Input.GetMouseButtonDown(0)) {
			// Check Popup
			if(GameObject.FindGameObjectWithTag(Strings.Tags.Popup)) { return; }
			
			if(CheckTouchBound(baseCamera.ScreenToWorldPoint(Input.mousePosition))) {
				isDown = true;
				spriteRenderer.sprite = hoverSprite;
			}
		} else if(Input.GetMouseButtonUp(0) && isDown) {
			spriteRenderer.sprite = normalSprite;
			ButtonClicked();
			
		}
		
		if(isDown && !CheckTouchBound(baseCamera.ScreenToWorldPoint(Input.mousePosition))) {
			isDown = false;
			spriteRenderer.sprite = normalSprite;
		}
		
	}

	private void ButtonClicked()
	{
		ManagerSound.playEffect(ManagerSound.Button);
		
		isDown = false;
		// OnClick runs 0.05 seconds later through Invoke, which looks the method up by name.
		Invoke("OnClick", 0.05f);
	}
	
	private bool CheckTouchBound(Vector3 touchPositionW) {
		// The depth is copied from the box, so only x and y decide a hit.
		touchPositionW.z = touchableBounds.center.z;
		return touchableBounds.Contains(touchPositionW);
	}
	
	public abstract void OnClick();
}
