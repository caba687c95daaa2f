// Stand-in for Unity's UI components: they keep what they show, nothing is drawn.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
	}

	public class Slider : Behaviour
	{
	}
}
