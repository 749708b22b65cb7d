// Stand-in for UnityEngine.Object, the base of engine objects (only the name is kept). It is named EngineObject
// here because src imports both System and UnityEngine and writes Object meaning System.Object.
namespace UnityEngine
{
	public class EngineObject
	{
		public string name { get; set; }

		// The first component of the type on any scene object.
		public static T FindObjectOfType<T>() where T : EngineObject
		{
			foreach (GameObject go in GameObject.All)
			{
				foreach (Component c in go.Components.ToArray())
				{
					if (c is T)
					{
						return (T)(EngineObject)c;
					}
				}
			}
			return null;
		}
	}
}
