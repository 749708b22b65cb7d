/*
 * Supplies captions, caption layouts and list builders for long-term positions, alongside the
 * binary variant. Open positions are built by ListItemCreator.FromLongTermPosition, and their last
 * two captions are blank. Expired positions, their captions and both layout names are handled the
 * same way as for binary. The caption arrays are built once in the constructor and returned as
 * they are, and no method reads the size parameter.
 */
using System.Collections.Generic;
using System.Linq;

namespace AssemblyCSharp
{
    public class LongTermGameViewInfo : IGameViewInfo
    {
        #region Members
        private string[] mCaptions;
        private string[] mExpiredCaptions;
        #endregion

        public LongTermGameViewInfo(PrivotiaApplicationBase app)
        {
            // Keeps thirteen entries like the binary open list, but with blank captions in the
            // rollover and chart positions.
            mCaptions = new string[]
            {
                app.NativeTerms.mobileApps.positionId,
                app.NativeTerms.mobileApps.asset,
                app.NativeTerms.mobileApps.strikeRate,
                app.NativeTerms.mobileApps.rate,
                app.NativeTerms.downloadApp.openPositionsCallPut,
                app.NativeTerms.mobileApps.time,
                app.NativeTerms.mobileApps.expiryDate,
                app.NativeTerms.mobileApps.investment,
                app.NativeTerms.mobileApps.payout,
                app.NativeTerms.mobileApps.sell,
                app.NativeTerms.mobileApps.doubleup,
                string.Empty,
                string.Empty
            };
            mExpiredCaptions = new string[]
            {
                app.NativeTerms.mobileApps.positionId,
                app.NativeTerms.mobileApps.asset,
                app.NativeTerms.downloadApp.expiredPositionCallPut,
                app.NativeTerms.mobileApps.strikeRate,
                app.NativeTerms.mobileApps.rate,
                app.NativeTerms.mobileApps.time,
                app.NativeTerms.mobileApps.expiryTime,
                app.NativeTerms.mobileApps.investment,
                app.NativeTerms.mobileApps.payout,
                app.NativeTerms.downloadApp.expiredPositionTradeResult,
                app.NativeTerms.downloadApp.MainScreenExpiryChart
            };
        }

        #region IGameViewInfo implementation

        public List<GUIComponent> CreateOpenPositionsList(int size, PrivotiaApplicationBase app, IEnumerable<AppPlatformPositionBase> positions, GUIScrollList parentList, System.Collections.Generic.Dictionary<string, float> positionTimeDic)
        {
            return ListItemCreator.FromLongTermPosition(app, positions, parentList, positionTimeDic);
        }

        public List<GUIComponent> CreateExpiredPositionsList(int size, PrivotiaApplicationBase app, IEnumerable<AppExpiredPositionBase> positions, GUIScrollList parentList)
        {
            // Expired long-term positions use the binary expired builder, so every item must be an
            // AppExpiredBinaryPosition when the lazy Cast is enumerated.
            return ListItemCreator.FromExpiredBinaryPositions(app, positions.Cast<AppExpiredBinaryPosition>(),parentList);
        }

        public string CaptionLayout(int size)
        {
            // Shares the binary caption layout, which the thirteen-entry caption array above lines
            // up with.
            return AppLayoutNames.Unity_Layout_Captions_Binary;
        }

        public string ExpiredCaptionLayout(int size)
        {
            return AppLayoutNames.Unity_Layout_Captions_Expired_Position;
        }

        public string[] ExpiredCaptions
        {
            get {return mExpiredCaptions;}
        }

        public string[] Captions
        {
            get {return mCaptions;}
        }
        #endregion
    }
}
