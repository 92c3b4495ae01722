/*
 * Lets a UI button be dragged around the screen until its parent layout group is enabled, which
 * marks it as placed. Pointer down stores the grab offset, raises the button's panel above its
 * siblings, freezes its physics body and brightens a paired label. Drag moves the button within
 * clamped screen margins and turns off raycast blocking so a drop target underneath can receive
 * the drop. Pointer up or end drag restores raycasts and physics and fades the label again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Drag : MonoBehaviour, IPointerDownHandler, IDragHandler, IEndDragHandler, IPointerUpHandler
{

	private Vector2 pointerOffset;
	private CanvasGroup panelCanvasGroup;
	private Rigidbody2D buttonRigidBody;
	public RectTransform buttonRectTransform;
	private HorizontalLayoutGroup parentLayoutGroup;

	private float clampWidth;
	private float clampHeight;
	private bool isDropped;
	private Text textOfAlphabet;

	private AudioSource buttonAudio;


	/// <summary>
	/// True once a drop target enables the parent layout group; the layout group then owns the
	/// position and dragging is ignored.
	/// </summary>
	public bool IsDropped {
		get {
			return parentLayoutGroup.isActiveAndEnabled;
		}
	}

	void Awake () 
	{
		var canvas = GetComponentInParent<Canvas> ();

		if (canvas != null) {
			buttonRectTransform = this.transform as RectTransform;
			panelCanvasGroup = buttonRectTransform.GetComponent<CanvasGroup> ();
			buttonRigidBody = buttonRectTransform.GetComponent<Rigidbody2D> ();
			parentLayoutGroup = buttonRectTransform.parent.GetComponent<HorizontalLayoutGroup>();
			int siblingIndex = buttonRectTransform.parent.parent.GetSiblingIndex ();
			// The label is found by index: the child of the great-great-grandparent's first child
			// at the same sibling index as the button's grandparent.
			textOfAlphabet = buttonRectTransform.parent.parent.parent.parent.GetChild (0).GetChild (siblingIndex).GetComponentInChildren<Text> ();
		}

		// Integer division truncates before multiplying, so a 1920-pixel width gives 19 * 8 = 152
		// pixels of margin.
		clampWidth = ((Screen.width / 100) * 8);
		clampHeight = ((Screen.height / 100) * 8);
	}

	void Start()
	{
		buttonAudio = GetComponent<AudioSource> ();
	}

	public void OnPointerDown(PointerEventData data)
	{
		if (!IsDropped) {
			buttonAudio.Play ();
			buttonRectTransform.parent.parent.SetAsLastSibling ();
			// Offset of the pointer inside the button, subtracted in OnDrag so the button does not
			// jump to put its pivot under the pointer.
			RectTransformUtility.ScreenPointToLocalPointInRectangle (buttonRectTransform, data.position, data.pressEventCamera, out pointerOffset);
			buttonRigidBody.isKinematic = true;
			HighlightParent (0.9f);
		} else {
			panelCanvasGroup.blocksRaycasts = true;
		}

	}
		

	public void OnDrag(PointerEventData data)
	{
		if (buttonRectTransform == null) {
			return;
		}

		if (!IsDropped) {
			var pointerPosition = ClampToWindow (data);
			Vector2 localPointerPosition;

			if (RectTransformUtility.ScreenPointToLocalPointInRectangle(buttonRectTransform.parent as RectTransform, pointerPosition, data.pressEventCamera, out localPointerPosition)) {
				buttonRectTransform.localPosition = localPointerPosition - pointerOffset;
			}

			panelCanvasGroup.blocksRaycasts = false;
		}
	}

	void HighlightParent(float alphaValue){
		var colorObj = Color.white;
		colorObj.a = alphaValue;
		textOfAlphabet.color = colorObj;
	}

	Vector2 ClampToWindow(PointerEventData data)
	{
		Vector2 rawPointerPosition = data.position;

		var newX = Mathf.Clamp (rawPointerPosition.x, clampWidth, Screen.width - clampWidth);
		var newY = Mathf.Clamp (rawPointerPosition.y, (clampHeight * 2), Screen.height - (clampHeight * 1.2f));

		return new Vector2 (newX, newY);
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		if (!IsDropped) {
			panelCanvasGroup.blocksRaycasts = true;
			buttonRigidBody.isKinematic = false;
		}
		HighlightParent (0.23529412f);
	}

	public void OnPointerUp(PointerEventData eventData){
		if (!IsDropped) {
			panelCanvasGroup.blocksRaycasts = true;
			buttonRigidBody.isKinematic = false;
		}
		HighlightParent (0.23529412f);
	}

	public void OnClick()
	{
		Debug.Log ("on click :: " + IsDropped);
	}
}
