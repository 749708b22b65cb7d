
/*
 * The side container for the pairs platform uses pairs-specific call and put buttons. Each time an
 * asset is set, it fills each button with the asset that the selected asset names as its pairs put
 * or pairs call partner.
 */
namespace AssemblyCSharp
{
    public class GUIPairsPlatformSideContainer : GUIBinarySideContainerBase
    {
        public GUIPairsPlatformSideContainer(PrivotiaApplicationBase app, GUIContainerPlatformBinary parent) : base(app, AppLayoutNames.Unity_PAIRS_Container_Take_Position, parent) { }

        protected override GUIPositionButton CreateCallButton(PrivotiaApplicationBase app)
        {
            return GUIPositionButton.CreatePairsCallButton(app, AppLayoutNames.Unity_PAIRS_Label_Call);
        }

        protected override GUIPositionButton CreatePutButton(PrivotiaApplicationBase app)
        {
            return GUIPositionButton.CreatePairsPutButton(app, AppLayoutNames.Unity_PAIRS_Btn_Put);
        }

        private void ButtonFromAssetId(GUIPositionButton btn, int? id)
        {
            // A missing partner id clears the button by passing null; otherwise the partner asset
            // is looked up in the model by id.
            if (id == null)
            {
                btn.FillAsset(null);
            }
            else
            {
                AppPlatformAssetData asset = Game.Model.GetAssetById(id.Value);
                btn.FillAsset(asset);
            }
        }

        public override void SetAsset(AppPlatformAssetData data, GameStreamingAsset asset, int tailDigits,int pipTailDigits)
        {
            // The base setup runs first, and then the put and call buttons are filled from the
            // asset's pairs ids.
            base.SetAsset(data, asset, tailDigits,pipTailDigits);
            ButtonFromAssetId(mPut, data.pairsPut);
            ButtonFromAssetId(mCall, data.pairsCall);
        }
    }
}
