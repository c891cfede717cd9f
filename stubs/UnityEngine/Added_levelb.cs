// Stand-in for the Unity engine (no Unity here): members the level pieces need that the stand-in
// lacked. CheckPointTrigger scales its heart glow colour (Color * float, Unity's per-channel
// product, alpha included).
namespace UnityEngine
{
	public partial struct Color
	{
		public static Color operator *(Color c, float f) { return new Color(c.r * f, c.g * f, c.b * f, c.a * f); }
	}
}
