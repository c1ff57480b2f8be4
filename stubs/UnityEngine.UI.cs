// Stand-in for Unity's UI (UnityEngine.UI): only the members that the game scripts call, plus the
// click handler that a scene wires to a Button.
using UnityEngine.Events;

namespace UnityEngine.UI {

	public class Graphic : MonoBehaviour {
		public Color color = Color.white;
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	public class Button : MonoBehaviour {
		public bool interactable = true;
		public UnityEvent onClick = new UnityEvent();
	}

	public class Scrollbar : MonoBehaviour {
		float barSize;
		// Kept within 0..1, as Unity does.
		public float size { get { return barSize; } set { barSize = System.Math.Clamp(value, 0f, 1f); } }
	}
}
