/*
 * Builds a call or put trade button: a background panel with an upper-case label, an arrow icon,
 * the asset name and icon, and an inner button named "Fill" whose clicks drive the button. The
 * static factories choose the layout, background sprite, arrow and localized call or put text. The
 * pairs variants pass a fill layout name and the binary variants pass none. FillAsset shows the
 * chosen asset and shrinks the font of its name when it does not fit. Each click raises OnClick
 * and then the model's call/put pre-procedure.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
    public class GUIPositionButton : GUIBackgroundLayoutPanel
    {
        #region Constructors

        public GUIPositionButton(PrivotiaApplicationBase app,string name,string layoutName,string background,string fillName) : 
            base(app, name, layoutName, background, false, false, fillName) {
                // Children are added through tryAddChild, which swallows any exception from
                // AddChild. The button is still built when a child cannot be added, and the
                // property still refers to that component either way.
                tryAddChild(Text = new GUILabel(app,AppLayoutNames.Unity_Label_Text,string.Empty,app.Resources.PositionButtonFont));
            tryAddChild(AssetName = new GUILabel(app, AppLayoutNames.Unity_Caption, string.Empty, app.Resources.CallPutAssetFont));
            tryAddChild(AssetIcon = new GUIImage(app, AppLayoutNames.Unity_Image_Logo, null, true));
            Text.ToUpper = true;
            tryAddChild(All = new GUIButton(app,"Fill",null));
            tryAddChild(Icon = new GUIImage(app, AppLayoutNames.Unity_Icon, null));
            All.OnClick += onClick;
            AssetName.Alignment = TextAnchor.MiddleLeft;
            AssetName.WordWrap = true;
            AssetName.TextClip = true;
        }
        #endregion

        #region Events
        public event Action OnClick;
        #endregion

        #region Getters and Setters
        public GUILabel Text { get; private set; }
        public GUIButton All { get; private set; }
        public GUIImage Icon { get; private set; }
        public GUIImage AssetIcon { get; private set; }
        public GUILabel AssetName { get; private set; }
        #endregion

        #region Private methods

        /// <summary>
        /// When the name overflows, the font drops to three quarters of its normal size, truncated
        /// to an int. For example, 21 becomes 15 (15.75 truncated).
        /// </summary>
        private void RecalcAssetNameSize()
        {
            // Measured at the normal font, whatever an earlier name left set.
            AssetName.SetFontInfo(Game.Resources.CallPutAssetFont);
            Vector2 textSize = AssetName.MessureText(AssetName.Text);
            // Overflow in either width or height triggers the smaller font. The reduced size is
            // not measured again, so a very long name can still overflow and is then clipped
            // because TextClip is set.
            if (AssetName.Position.width < textSize.x || AssetName.Position.height < textSize.y) {
                GameFontInfo info = new GameFontInfo(Game.Resources.CallPutAssetFont);
                info.Size = (int)(info.Size * .75f);
                AssetName.SetFontInfo(info);
            } else {
                AssetName.SetFontInfo(Game.Resources.CallPutAssetFont);
            }
        }
        #endregion

        public override void OnLayout(Rect newPosition)
        {
            base.OnLayout(newPosition);
            
        }
        private void tryAddChild(GUIComponent comp)
        {
            try {
                AddChild(comp);
            } catch (Exception) {

            }
        }
        #region Public methods
        public void FillAsset(AppPlatformAssetData asset)
        {
            // A null asset clears the name and the icon and skips the resize, so the font size
            // stays whatever the last asset set.
            if (asset == null) {
                AssetName.Text = string.Empty;
                AssetIcon.DrawableName = null;
                return;
            }
            AssetName.SetResourceText(asset.name);
            AssetIcon.DrawableName = Game.Model.GetAssetDrawable(asset.id.Value, 1);
            // Resizing comes after the text is set, because the measurement uses the new name.
            RecalcAssetNameSize();
        }
        #endregion

        private void onClick()
        {
            // Subscribers to OnClick run before the model's call/put pre-procedure.
            if (OnClick != null) {
                OnClick();                
            }
            Game.Model.RaiseCallPutClickPreProcedure();
        }

        #region Static methods
        /// <summary>
        /// The pairs factories pass AppLayoutNames.Layout as the fill name, and the binary
        /// factories pass null.
        /// </summary>
        public static GUIPositionButton CreatePairsCallButton(PrivotiaApplicationBase app, string name)
        {
            return CreateCallButton(app, name, AppLayoutNames.Unity_PAIRS_Label_Call, AppLayoutNames.Layout);
        }

        public static GUIPositionButton CreatePairsPutButton(PrivotiaApplicationBase app, string name)
        {
            return CreatePutButton(app, name, AppLayoutNames.Unity_PAIRS_Btn_Put, AppLayoutNames.Layout);
        }

        public static GUIPositionButton CreateBinaryCallButton(PrivotiaApplicationBase app, string name)
        {
            return CreateCallButton(app, name, AppLayoutNames.Unity_Binary_Label_Call,null);
        }

        public static GUIPositionButton CreateBinaryPutButton(PrivotiaApplicationBase app, string name)
        {
            return CreatePutButton(app, name, AppLayoutNames.Unity_Binary_Btn_Put, null);
        }

        /// <summary>
        /// Shared by the pairs and binary call factories. The put variant below differs only in its
        /// background, arrow and term.
        /// </summary>
        public static GUIPositionButton CreateCallButton(PrivotiaApplicationBase app,
                                                         string name,
                                                         string layoutName,string fill)
        {
            GUIPositionButton btn = new GUIPositionButton(app,
                                                          name,
                                                          layoutName,
                                                          app.Resources.SpriteSheetCommon.Unity_Label_Call.Name,fill);
            btn.Icon.DrawableName = app.Resources.SpriteSheetCommon.Unity_Btn_Call_arrow_big.Name;
            btn.Text.SetResourceText(app.NativeTerms.mobileApps.call);
            return btn;
        }

        public static GUIPositionButton CreatePutButton(PrivotiaApplicationBase app,
                                                         string name,
                                                         string layoutName, string fill)
        {
            GUIPositionButton btn = new GUIPositionButton(app,
                                                          name,
                                                          layoutName,
                                                          app.Resources.SpriteSheetCommon.Unity_Btn_Put.Name, fill);
            btn.Icon.DrawableName = app.Resources.SpriteSheetCommon.Unity_Btn_Put_arrow_big.Name;
            btn.Text.SetResourceText(app.NativeTerms.mobileApps.put);
            return btn;
        }
        #endregion
    }
}
