// Stand-in for Unity's immediate-mode GUI: nothing is drawn. Each control is recorded for the frame
// (Engine.Drawn), and the click that Engine queued goes to the first button or slider whose rect holds it.
namespace UnityEngine
{
	public class RectOffset
	{
		public int left, right, top, bottom;
	}

	public class GUIStyle
	{
		public int fontSize;
		public RectOffset padding = new RectOffset();
	}

	public class GUISkin : Object { }

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		static Vector2 origin;
		public static Color color = Color.white;
		public static int depth;
		public static GUISkin skin;

		static DrawnControl Draw(string kind, Rect position, string text, float value = 0)
		{
			position.x += origin.x;
			position.y += origin.y;
			DrawnControl control = new DrawnControl { Kind = kind, Text = text, Rect = position, Value = value };
			Engine.drawn.Add(control);
			return control;
		}

		static bool TakeClick(Rect position)
		{
			if (Engine.click is Vector2 point && position.Contains(point))
			{
				Engine.click = null;
				return true;
			}
			return false;
		}

		/// <summary>
		/// The style argument is ignored, so font sizes set by scripts change nothing here; Unity
		/// lays text out with the style.
		/// </summary>
		public static void Box(Rect position, string text, GUIStyle style = null) => Draw("Box", position, text);
		public static void Label(Rect position, string text, GUIStyle style = null) => Draw("Label", position, text);
		public static bool Button(Rect position, string text, GUIStyle style = null) => TakeClick(Draw("Button", position, text).Rect);

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			Draw("Texture", position, image?.name);
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			DrawnControl slider = Draw("Slider", position, string.Empty, value);
			float x = Engine.click?.x ?? 0;
			// One click sets the value from its x, while Unity's slider also follows a drag.
			if (TakeClick(slider.Rect))
				slider.Value = Mathf.Clamp(leftValue + (x - slider.Rect.x) / slider.Rect.width * (rightValue - leftValue), leftValue, rightValue);
			return slider.Value;
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Draw("Window", clientRect, text);
			origin = new Vector2(clientRect.x, clientRect.y);
			func(id);
			origin = new Vector2(0, 0);
			return clientRect;
		}
	}
}
