/*
 * Builds timed interpolators from a serializable pair of type and duration. Zero-duration
 * prototypes are registered under their enum names, and Create clones the matching prototype with
 * the requested time.
 */
using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	[Serializable]
	public class GUIInterpolatorInfo
	{
		public GUIInterpolator Type;
		public float Time;
	}
	
	public class GUITimedInterpolatorFactory
	{
		Dictionary<string, GUIInterpolatorBase> mDictionary = new Dictionary<string, GUIInterpolatorBase>();
		
		public GUITimedInterpolatorFactory ()
		{
			AddEntry( GUIInterpolator.BounceIn, new GUIBounceInInterpolator(0) );
			AddEntry( GUIInterpolator.BounceOut, new GUIBounceOutInterpolator(0) );
			AddEntry( GUIInterpolator.Climax, new GUIClimaxInterpolator(0) );
			AddEntry( GUIInterpolator.Linear, new GUILinearInterpolator(0) );
			AddEntry( GUIInterpolator.ElasticOut, new GUIElasticOutInterpolator(0) );
			AddEntry( GUIInterpolator.ElasticInOut, new GUIElasticInOutInterpolator(0) );
		}
		
		public void AddEntry( GUIInterpolator  interpolator, GUIInterpolatorBase item )
		{
			// Dictionary.Add throws if the same enum value is registered a second time.
			mDictionary.Add(Enum.GetName(typeof(GUIInterpolator), interpolator), item);
		}

		public GUIInterpolatorBase Create( GUIInterpolatorInfo info)
		{
			string key = Enum.GetName(typeof(GUIInterpolator), info.Type);
			// An unregistered enum value throws KeyNotFoundException. A value outside the enum
			// gives a null name, which the dictionary rejects.
			return mDictionary[key].Clone(info.Time);
		}
	}
}
