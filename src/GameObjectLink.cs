using System;
using System.Reflection;

namespace AssemblyCSharp
{
	/// <summary>
	/// Holds a replaceable object behind a stable proxy: whoever keeps Proxy always reaches the
	/// current LinkedObject, so the object can be swapped without telling its users. T must be an
	/// interface.
	/// </summary>
	public class GameObjectLink<T> where T : class
	{
		private T mProxy;

		public GameObjectLink()
		{
		}

		public T LinkedObject { get; set; }

		/// <summary>
		/// Built on first use. Calls through it go to the LinkedObject of that moment; with no
		/// linked object they return the member type's default value.
		/// </summary>
		public T Proxy
		{
			get
			{
				if (mProxy == null)
				{
					mProxy = DispatchProxy.Create<T, LinkProxy>();
					((LinkProxy)(object)mProxy).Target = () => LinkedObject;
				}
				return mProxy;
			}
		}

		/// <summary>
		/// Forwards every call to the object its Target returns.
		/// </summary>
		public class LinkProxy : DispatchProxy
		{
			public Func<object> Target { get; set; }

			protected override object Invoke(MethodInfo targetMethod, object[] args)
			{
				object target = Target != null ? Target() : null;
				if (target == null)
				{
					if (targetMethod.ReturnType == typeof(void) || !targetMethod.ReturnType.IsValueType)
					{
						return null;
					}
					return Activator.CreateInstance(targetMethod.ReturnType);
				}
				try
				{
					return targetMethod.Invoke(target, args);
				}
				catch (TargetInvocationException ex)
				{
					throw ex.InnerException;
				}
			}
		}
	}
}
