// Stand-in for UnityEngine.GUIUtility and FocusType: control ids, focus and GUI-to-screen conversions.
namespace UnityEngine
{
	public enum FocusType
	{
		Passive = 0,
		Keyboard = 1
	}

	public static class GUIUtility
	{
		private static int mNextControlId = 1;

		public static int hotControl { get; set; }
		public static int keyboardControl { get; set; }

		public static int GetControlID(FocusType focus)
		{
			return mNextControlId++;
		}

		public static int GetControlID(int hint, FocusType focus)
		{
			return mNextControlId++;
		}

		internal static void ResetControlIds()
		{
			mNextControlId = 1;
		}

		public static Vector2 GUIToScreenPoint(Vector2 guiPoint)
		{
			Vector2 offset = GUI.GroupOffset;
			Vector3 p = GUI.matrix.MultiplyPoint(new Vector3(guiPoint.x + offset.x, guiPoint.y + offset.y, 0f));
			return new Vector2(p.x, p.y);
		}

		public static Vector2 ScreenToGUIPoint(Vector2 screenPoint)
		{
			Vector3 p = GUI.matrix.inverse.MultiplyPoint(new Vector3(screenPoint.x, screenPoint.y, 0f));
			Vector2 offset = GUI.GroupOffset;
			return new Vector2(p.x - offset.x, p.y - offset.y);
		}

		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
		{
			Vector2 pivot = GUIToScreenPoint(pivotPoint);
			GUI.matrix = Matrix4x4.TRS(new Vector3(pivot.x, pivot.y, 0f), Quaternion.identity, new Vector3(scale.x, scale.y, 1f))
				* Matrix4x4.TRS(new Vector3(-pivot.x, -pivot.y, 0f), Quaternion.identity, Vector3.one) * GUI.matrix;
		}

		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Vector2 pivot = GUIToScreenPoint(pivotPoint);
			GUI.matrix = Matrix4x4.TRS(new Vector3(pivot.x, pivot.y, 0f), Quaternion.Euler(0f, 0f, angle), Vector3.one)
				* Matrix4x4.TRS(new Vector3(-pivot.x, -pivot.y, 0f), Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}
}
