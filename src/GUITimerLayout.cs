/*
 * Shows a trade countdown row: a caption, a countdown label and a progress bar that fills as time
 * passes. StartCountdown gives the remaining time to the countdown and sets the bar's reference
 * times. While counting, Update recomputes the bar's fill from the clock every frame.
 * StopCountdown stops the countdown label and freezes the bar.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
    public class GUITimerLayout : GUILayoutPanel
    {
        #region Members
        private GUILabel mCaption;
        private GUICountdown mCountDown;
        private GUIProgressBar mProgressBar;
        private DateTime mStart;
        private bool isCounting = false;
        private TimeSpan mOf;
        #endregion

        public GUITimerLayout(PrivotiaApplicationBase app, string name) : base(app, name, AppLayoutNames.Unity_Binary_Label_Time_Remaining)
        {
            AddChild(mCaption = new GUILabel(app, AppLayoutNames.Unity_Label_Time_Counter_Caption,string.Empty,app.Resources.TimeRemainingCaption));
            AddChild(mCountDown = new GUICountdown(AppLayoutNames.Unity_Label_Time_Counter_Timer,app,app.Resources.TimeRemainingCountDown));
            AddChild(mProgressBar = new GUIProgressBar(app, AppLayoutNames.Unity_Label_Time_Counter_progress, 
                                                       app.Resources.SpriteSheetCommon.Unity_Timer_Grey.Name, 
                                                       app.Resources.SpriteSheetCommon.Unity_Timer_Red.Name));
            mCaption.SetResourceText(Game.NativeTerms.downloadApp.tradeTimeRemaining);
        }
        #region Public methods
        
        public void StartCountdown(TimeSpan span,TimeSpan of)
        {
            mOf = of;
            // mStart is when the full period 'of' began, given that 'span' of it is still left.
            // For example, with of 60 s and span 20 s, mStart = now - 40 s, so the bar starts at
            // 40/60 ≈ 0.67 and reaches 1 when the span runs out.
            mStart = DateTime.UtcNow - of + span;
            mCountDown.StartCountDown(span);
            isCounting = true;
        }
        protected override void Update()
        {
            base.Update();
            if (!isCounting)
                return;
            // Uses UtcNow, as StartCountdown does, so elapsed time is measured against the same
            // clock.
            TimeSpan timeSpan = DateTime.UtcNow - mStart;
            // Clamped to 0..1. A zero total gives NaN or infinity before the clamp; the bar stops
            // with StopCountdown.
            mProgressBar.Amount = Mathf.Clamp((float)(timeSpan.TotalMilliseconds / mOf.TotalMilliseconds),0f,1f);
        }
        public void StopCountdown()
        {
            mCountDown.StopCountDown();
            isCounting = false;
        }
        #endregion
    }
}
