/*
 * Draws a call-versus-put split as two complementary ring charts with percentage labels and
 * pointers. SetCallPercent only records a target. Each Update moves the displayed value toward it,
 * and SetCurrentCallPercent redraws both charts and both labels from that one value. Both values
 * start at 0, so nothing is drawn until a target other than 0 arrives.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
	public class GUITradersChoice : GUILayoutPanel
	{
		private GUILabel mCaption;
		private GUIImage mMarkPut;
		private GUIImage mMarkCall;
		private GUIImage mCaptionBack;
		private GUILabel mPercentPut;
		private GUILabel mPercentCall;

		private GUISpannableLabel mCallLegend;
		private GUISpannableLabel mPutLegend;
		private GUITimeBar mPutChart;
		private GUITimeBar mCallChart;
		/// <summary>
		/// Call share in percent that the animation heads for; the chart math expects 0 to 100 and
		/// nothing clamps it.
		/// </summary>
		private float mTargetPercent;
		private float mCurrentPercent;

		public GUITradersChoice (PrivotiaApplicationBase app, string name) : base(app, name, AppLayoutNames.Unity_Container_Traders_Choice)
		{
			this.DefaultMatcher = new GameProportionalStrechLayoutMatcher ();
			this.AddChild (this.mCaption = new GUILabel (app, AppLayoutNames.Unity_News_Caption_Label, string.Empty, app.Resources.TradersChoiceCaptionFont));
			this.AddChild (this.mCaptionBack = new GUIImage (app, AppLayoutNames.Unity_News_Caption_BG, app.Resources.SpriteSheetCommon.Unity_News_Caption.Name));
			this.mCaption.Alignment = TextAnchor.MiddleLeft;
			this.mCaption.SetResourceText (app.NativeTerms.downloadApp.TodaysTraderChoice);
			this.AddChild (this.mCallLegend = new GUISpannableLabel (app, AppLayoutNames.Unity_Traders_Choise_Label_CALL));
			this.AddChild (this.mPutLegend = new GUISpannableLabel (app, AppLayoutNames.Unity_Traders_Choise_Label_PUT));
			this.mCallLegend.AddImageSpan (app.Resources.SpriteSheetCommon.Unity_Traders_Choice_CALL.Name);
			this.mCallLegend.AddStringSpan (app.NativeTerms.mobileApps.call, app.Resources.TradersChoiceFont);
			this.mPutLegend.AddImageSpan (app.Resources.SpriteSheetCommon.Unity_Traders_Choice_PUT.Name);
			this.mPutLegend.AddStringSpan(app.NativeTerms.mobileApps.put, app.Resources.TradersChoiceFont);
			this.AddChild (this.mPutChart = new GUITimeBar (app, AppLayoutNames.Unity_Traders_Choise_Graph_Put, app.Resources.SpriteSheetCommon.Unity_Traders_Choise_Graph.Name, null, app.Resources.CountMaterial.Name));
			this.AddChild (this.mCallChart = new GUITimeBar (app, AppLayoutNames.Unity_Traders_Choise_Graph_Call, app.Resources.SpriteSheetCommon.Unity_Traders_Choise_Graph_Green.Name, null, app.Resources.CountMaterial.Name));
			this.AddChild (this.mMarkPut = new GUIImage (app, AppLayoutNames.Unity_Traders_Choise_Pointer_left, app.Resources.SpriteSheetCommon.Unity_Traders_Choise_Pointer.Name));
			this.AddChild (this.mMarkCall = new GUIImage (app, AppLayoutNames.Unity_Traders_Choise_Pointer, app.Resources.SpriteSheetCommon.Unity_Traders_Choise_Pointer.Name));
			this.AddChild (this.mPercentPut = new GUILabel (app, AppLayoutNames.Unity_Traders_Choise_Pointer_Label_left, string.Empty, app.Resources.TradersChoiceFont));
			this.AddChild (this.mPercentCall = new GUILabel (app, AppLayoutNames.Unity_Traders_Choise_Pointer_Label, string.Empty, app.Resources.TradersChoiceFont));
			this.mMarkPut.Mirror = true;
			this.mCaption.OverrideMatcher = new GameCustomAnchorMatcher (new Vector2 (0, 0));
			this.mCaptionBack.OverrideMatcher = new GameStretchMatcher ();
			this.mCallLegend.OverrideMatcher = new GameCustomAnchorMatcher (new Vector2 (0, 0));
			this.mPutLegend.OverrideMatcher = this.mCallLegend.OverrideMatcher;
		

		}


		protected override void Update ()
		{
			base.Update ();
			// While the gap exceeds 0.49, the value eases by Mathf.Lerp with t = 3 times
			// deltaTime, clamped to 1. For example, moving from 0 toward 60 at deltaTime 0.02
			// gives t = 0.06, so the first step lands at 3.6 and each later step covers 6% of what
			// remains.
			if (Math.Abs(this.mCurrentPercent - this.mTargetPercent) > 0.49f) {
				this.SetCurrentCallPercent (Mathf.Lerp (this.mCurrentPercent, this.mTargetPercent, 3f*Time.deltaTime));
			} else if (this.mCurrentPercent != this.mTargetPercent) {
				this.SetCurrentCallPercent (this.mTargetPercent);
			
			}

		}

		private void SetCurrentCallPercent (float call)
		{
			this.mCurrentPercent = call;

			float callFraction = call / 100;
			float angle = 360 * callFraction;
			// Both start angles sit symmetrically about -90 degrees, half the call angle away. For
			// 25 percent the angle is 90, the call start is -135 and the put start is -45, with
			// blend factors 0.25 and 0.75.
			this.mCallChart.StartAngle = -90 -angle / 2;
			this.mCallChart.BlendFactor = callFraction;
			this.mPutChart.StartAngle = -90 +angle / 2;
			this.mPutChart.BlendFactor = 1 - callFraction;
			// The call value is truncated once and the put label shows 100 minus it, so 62.7 gives
			// 62 and 38 and the two labels always total 100.
			this.mPercentPut.Text = string.Format (this.Game.Config.PercentFormat, 100 - (int)call);
			this.mPercentCall.Text = string.Format (this.Game.Config.PercentFormat, (int)call);

		}


		public void SetCallPercent (float call)
		{

			// Only the target changes here; Update animates the charts toward it on later frames.
			this.mTargetPercent = call;


		}
	
	}
}
