// Stand-in for UnityEngine.GameObject: a scene object holding components (the player adds the app to one).
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject : EngineObject
	{
		private static readonly List<GameObject> mAll = new List<GameObject>();
		private readonly List<Component> mComponents = new List<Component>();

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

		public GameObject()
			: this("GameObject")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			lock (mAll)
			{
				mAll.Add(this);
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.Attach(this);
			mComponents.Add(component);
			return component;
		}

		public Component AddComponent(System.Type type)
		{
			Component component = (Component)System.Activator.CreateInstance(type);
			component.Attach(this);
			mComponents.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in mComponents)
			{
				if (c is T)
				{
					return c as T;
				}
			}
			return null;
		}

		public IList<Component> Components
		{
			get { return mComponents.ToArray(); }
		}
	}
}
