/*
 * Bottom clock that shows the model's current time as HH:mm:ss and the date prefixed by the
 * model's time-zone text, redrawing only when the seconds value changes.
 */
using System;

using UnityEngine;

namespace AssemblyCSharp
{
    public class GUITimeContainer : GUILayoutPanel
    {
        private DateTime? mCurrent;

        public GUITimeContainer(PrivotiaApplicationBase app)
            : base(app, AppLayoutNames.Unity_Container_Time)
        {

            AddChild(Time = new GUILabel(app, AppLayoutNames.Unity_Btm_Clock, string.Empty, app.Resources.TimeContainerTimeFont));
            AddChild(Date = new GUILabel(app, AppLayoutNames.Unity_Btm_Date, string.Empty, app.Resources.TimeContainerDateFont));
            Time.Alignment = TextAnchor.MiddleRight;
            Date.Alignment = TextAnchor.MiddleLeft;
            mCurrent = null;
        }

        public GUILabel Time { get; private set; }
        public GUILabel Date { get; private set; }

        protected override void Update()
        {
            base.Update();
            DateTime time = Game.Model.Time.Now;
            // Only the seconds field is compared, so the label text changes at most once per
            // displayed second instead of every frame.
            if (mCurrent == null || time.Second != mCurrent.Value.Second)
            {
                mCurrent = time;
                Time.Text = time.ToString("HH:mm:ss");
                // The leading space in the format separates the time-zone text from the month, for
                // example a zone, then " Mar 05 2021".
                Date.Text = Game.Model.Time.TimeZone + time.ToString(" MMM dd yyyy");
            }

        }
    }
}
