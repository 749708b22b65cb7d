// Stand-in for UnityEngine.GameObject: a scene object holding components (the player adds the app to one).
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject : EngineObject
	{
		/// <summary>
		/// Each constructed GameObject is kept here for All; Unity's GameObject has no such list.
		/// </summary>
		private static readonly List<GameObject> mAll = new List<GameObject>();
		internal readonly List<Component> Components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			lock (mAll)
			{
				mAll.Add(this);
			}
		}

		internal static GameObject[] All
		{
			get
			{
				lock (mAll)
				{
					return mAll.ToArray();
				}
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(System.Type type)
		{
			Component component = (Component)System.Activator.CreateInstance(type);
			component.gameObject = this;
			component.name = name;
			Components.Add(component);
			return component;
		}
	}
}
