// Stand-in for Unity's UI components: plain fields that a renderer would draw.
namespace UnityEngine.UI {

	public class Text : MonoBehaviour {
		public string text;
		public Color color;
	}

	public class Image : MonoBehaviour { }

	public class Toggle : MonoBehaviour {
		public bool isOn;
	}
}
