/*
 * An on-screen direction key. A mouse press inside its polygon collider tints it with the hover
 * color and moves the player in its direction, and a release anywhere restores the original color.
 * Presses are ignored while the GUI or a tagged popup is showing.
 */
using UnityEngine;


[RequireComponent (typeof(Collider2D))] 
public class ButtonKeypad : MonoBehaviour
{
	
	public Direction direction;
	public Camera baseCamera;
	
	public Color hoverColor;
	private Color normalColor;
	
	private PolygonCollider2D col;
	private SpriteRenderer spriteRenderer;
		
	void Awake()
	{
		col = GetComponent<PolygonCollider2D>();
		spriteRenderer = GetComponent<SpriteRenderer>();
		normalColor = spriteRenderer.color;
	}	
	void Update()
	{
		if(ManagerGUI.GetInstance().isGUIShow) { return; }
		
		if(Input.GetMouseButtonDown(0)) {
			// Check Popup
			if(GameObject.FindGameObjectWithTag(Strings.Tags.Popup)) { return; }
			
			Vector3 mousePos = baseCamera.ScreenToWorldPoint(Input.mousePosition);
			// The move happens on press, not release, so holding does not repeat it.
			if(col.OverlapPoint(new Vector2(mousePos.x, mousePos.y))) {
				spriteRenderer.color = hoverColor;
				ManagerGame.GetInstance().MovePlayer(direction);
			}
		} else if(Input.GetMouseButtonUp(0)) {
			spriteRenderer.color = normalColor;
		}
	}
	
}
