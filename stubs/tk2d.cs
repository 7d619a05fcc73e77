// Stand-in for 2D Toolkit (tk2d): sprites keep their sprite name and colour, text meshes show
// their text once committed, and buttons are pressed by touches seen through their camera.
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
	public Color color = Color.white;
	public string spriteName;
	public void SetSprite(string name) { spriteName = name; }
}

public class tk2dTextMesh : MonoBehaviour {
	public string text = "";
	public Color color = Color.white;
	/// <summary>The text on show, set by Commit.</summary>
	public string shownText = "";
	public void Commit() { shownText = text; }
}

/// <summary>
/// Needs a BoxCollider on its object. A touch that begins inside the box presses it; when that
/// finger lifts, the button is released, and pressed if the finger is still inside.
/// </summary>
public class tk2dButton : MonoBehaviour {
	public delegate void ButtonHandler(tk2dButton source);
	public event ButtonHandler ButtonDownEvent, ButtonUpEvent, ButtonPressedEvent;
	public Camera viewCamera;
	/// <summary>The finger holding the button, -1 for none.</summary>
	public int finID = -1;

	void Update() {
		for (int i = 0; i < Input.touchCount; i++) {
			Touch t = Input.GetTouch(i);
			bool inside = GetComponent<BoxCollider>().Holds(viewCamera.ScreenToWorldPoint(t.position));
			if (t.phase == TouchPhase.Began && inside && finID == -1) {
				finID = t.fingerId;
				ButtonDownEvent?.Invoke(this);
			} else if (t.fingerId == finID && t.phase == TouchPhase.Ended) {
				finID = -1;
				ButtonUpEvent?.Invoke(this);
				if (inside) ButtonPressedEvent?.Invoke(this);
			}
		}
	}
}
