// Stand-in for the engine's UI (namespace UnityEngine.UI): each element only holds what it shows.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Slider : MonoBehaviour
	{
		public float value;
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Outline : MonoBehaviour
	{
		public Color effectColor = new Color(0, 0, 0, 0.5f);
	}
}
