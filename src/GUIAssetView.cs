/*
 * Shows one asset as an icon and a left-aligned name label, built once in the constructor and
 * refilled from asset data by FillFromAssetData.
 */
using UnityEngine;



namespace AssemblyCSharp
{
    public class GUIAssetView : GUILayoutPanel
    {
        public GUIAssetView(PrivotiaApplicationBase app, string name)
            : base(app, name, AppLayoutNames.Unity_AssetView_Binary)
        {
            this.AddChild(mIcon = new GUIImage(app, AppLayoutNames.Unity_GraphView_Flag, null));
            this.AddChild(mName = new GUILabel(app, AppLayoutNames.Unity_GraphView_Label, string.Empty, app.Resources.PlatformCaptionFont));
            mName.Alignment = TextAnchor.MiddleLeft;
        }

        private GUIImage mIcon;
        private GUILabel mName;

        public void FillFromAssetData(AppPlatformAssetData data)
        {
            // A null asset blanks both the icon and the name, so a reused view never shows a
            // previous asset; otherwise data.id must have a value.
            if (data == null)
            {
                mIcon.DrawableName = null;
                mName.Text = string.Empty;
            }
            else
            {
                mIcon.DrawableName = Game.Model.GetAssetDrawable(data.id.Value, 1);
                mName.Text = data.name;
            }
        }
    }
}
