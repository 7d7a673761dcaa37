// A plain stand-in for the Unity engine's UI module (UnityEngine.UI), not the engine:
// the widgets src/ reads and writes; nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
		public int fontSize = 14;
		public Color color = Color.white;
	}

	public class Image : MonoBehaviour { }

	public class Slider : MonoBehaviour
	{
		public float value;
	}

	public class Toggle : MonoBehaviour
	{
		public bool isOn;
	}
}
