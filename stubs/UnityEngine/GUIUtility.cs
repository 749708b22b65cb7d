// Stand-in for UnityEngine.GUIUtility: conversions between GUI space and the screen.
namespace UnityEngine
{
	public static class GUIUtility
	{
		public static Vector2 GUIToScreenPoint(Vector2 guiPoint)
		{
			return GUI.matrix.MultiplyPoint(guiPoint + GUI.GroupOffset);
		}

		public static Vector2 ScreenToGUIPoint(Vector2 screenPoint)
		{
			return (Vector2)GUI.matrix.inverse.MultiplyPoint(screenPoint) - GUI.GroupOffset;
		}

		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Vector2 pivot = GUIToScreenPoint(pivotPoint);
			Vector3 one = new Vector3(1f, 1f, 1f);
			GUI.matrix = Matrix4x4.TRS(pivot, Quaternion.Euler(0f, 0f, angle), one) * Matrix4x4.TRS(-pivot, Quaternion.identity, one) * GUI.matrix;
		}
	}
}
