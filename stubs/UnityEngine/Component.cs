// Stand-in for UnityEngine.Component, Behaviour: a part of a GameObject.
namespace UnityEngine
{
	public class Component : EngineObject
	{
		private GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }

		internal void Attach(GameObject owner)
		{
			mGameObject = owner;
			name = owner.name;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}
}
