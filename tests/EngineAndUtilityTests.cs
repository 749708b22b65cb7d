/*
 * Unit checks on interpolators, Unix timestamp conversion and the stored language choice, each run
 * directly without the platform server.
 */
using System;
using System.Globalization;
using System.IO;
using AssemblyCSharp;
using Xunit;

// The engine, like Unity's, is single-threaded: GUI state, Event.current, Time, coroutines and
// PlayerPrefs are process-wide, so test classes must not run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AssemblyCSharp.Tests
{
	public class EngineAndUtilityTests
	{
		/// <summary>
		/// Every listed curve is checked only at its endpoints, to three decimals: it must start at
		/// 0, not have ended halfway, and reach 1 exactly at its time of 0.4 s.
		/// </summary>
		[Theory]
		[InlineData(GUIInterpolator.Linear)]
		[InlineData(GUIInterpolator.BounceIn)]
		[InlineData(GUIInterpolator.BounceOut)]
		[InlineData(GUIInterpolator.Climax)]
		[InlineData(GUIInterpolator.ElasticOut)]
		[InlineData(GUIInterpolator.ElasticInOut)]
		public void TimedInterpolatorStartsAtZeroAndReachesOneAtItsTime(GUIInterpolator type)
		{
			GUITimedInterpolatorFactory factory = new GUITimedInterpolatorFactory();
			GUIInterpolatorInfo info = new GUIInterpolatorInfo();
			info.Type = type;
			info.Time = 0.4f;

			IGameInterpolator interpolator = factory.Create(info);

			Assert.Equal(0.0, interpolator.Interpolate(0.0), 3);
			Assert.False(interpolator.HasEnded(0.2));
			// The end checks pass 0.4f, the same float as Time. The double 0.4 is slightly smaller
			// than 0.4f widened, so it could fall just short of the end.
			Assert.Equal(1.0, interpolator.Interpolate(0.4f), 3);
			Assert.True(interpolator.HasEnded(0.4f));
		}

		[Fact]
		public void LoopStepRepeatsItsBaseAndZeroEndsAtOnce()
		{
			GUILoopStepInterpolator loop = new GUILoopStepInterpolator(new GUILinearInterpolator(2f), 2f);

			// 5 s is 1 s past two whole 2 s periods, and the linear base gives 0.5 at 1 s of 2.
			Assert.Equal(0.5, loop.Interpolate(5.0), 6);
			// The loop never ends, even far past its period.
			Assert.False(loop.HasEnded(1000.0));
			// A zero interpolator has already ended at time 0.
			Assert.True(new ZeroInterpolator().HasEnded(0.0));
		}

		[Fact]
		public void UnixTimeStampsRoundTripInUtc()
		{
			Assert.Equal(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc), GameCommon.UnixTimeStampToDateTime(0));
			DateTime expiry = GameCommon.UnixTimeStampToDateTime(1700000000);
			Assert.Equal(DateTimeKind.Utc, expiry.Kind);
			Assert.Equal(new DateTime(2023, 11, 14, 22, 13, 20, DateTimeKind.Utc), expiry);
			Assert.Equal(1700000000L, GameCommon.DateTimeToUnixTimeStamp(expiry));
			// A local time stands for the same instant.
			Assert.Equal(1700000000L, GameCommon.DateTimeToUnixTimeStamp(expiry.ToLocalTime()));
			// Fractions of a second are dropped.
			Assert.Equal(1700000000L, GameCommon.DateTimeToUnixTimeStamp(expiry.AddMilliseconds(999)));
		}

		[Fact]
		public void ChosenLanguageIsRememberedForTheNextStart()
		{
			string original = UnityEngine.Application.persistentDataPath;
			// A fresh folder under the temp path holds no saved language, so the first read falls
			// back to the current culture's two-letter name.
			string folder = Path.Combine(Path.GetTempPath(), "engine-tests-" + Guid.NewGuid().ToString("N"));
			try
			{
				UnityEngine.Application.persistentDataPath = folder;
				Assert.Equal(CultureInfo.CurrentCulture.TwoLetterISOLanguageName, BuildInfo.GetLangInfo());

				BuildInfo.SetLangInfo("de");
				// Pointing the player at the folder again drops what was cached, like a new start.
				UnityEngine.Application.persistentDataPath = folder;

				Assert.Equal("de", BuildInfo.GetLangInfo());
			}
			finally
			{
				// The path is process-wide, so it is restored and the folder deleted even when an
				// assert fails.
				UnityEngine.Application.persistentDataPath = original;
				if (Directory.Exists(folder))
				{
					Directory.Delete(folder, true);
				}
			}
		}
	}
}
