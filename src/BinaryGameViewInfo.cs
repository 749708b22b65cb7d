/*
 * Supplies the column captions, caption layout names and list builders that a positions screen
 * uses for binary trading. The constructor builds both caption arrays once from the app's
 * localized terms, and the Captions and ExpiredCaptions properties return those same arrays on
 * every call. Open positions get thirteen captions and expired positions eleven. Both list
 * builders pass their work to ListItemCreator, and no method here reads the size parameter.
 */
using System.Collections.Generic;
using System.Linq;

namespace AssemblyCSharp
{
    public class BinaryGameViewInfo : IGameViewInfo
    {
        #region Private Members
        /// <summary>
        /// Thirteen open-position captions, resolved once in the constructor.
        /// </summary>
        private string[] mCaptions;
        private string[] mExpiredCaptions;

        public BinaryGameViewInfo(PrivotiaApplicationBase app)
        {
            // The open list ends with the sell, double-up, rollover and chart columns. The expired
            // list instead puts the call/put column third and ends with the trade result and the
            // chart.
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
                app.NativeTerms.mobileApps.rollover,
                app.NativeTerms.downloadApp.openPositionChart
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
        #endregion
        #region IGameViewInfo implementation
        public List<GUIComponent> CreateOpenPositionsList(int size, PrivotiaApplicationBase app, IEnumerable<AppPlatformPositionBase> positions, GUIScrollList parentList, System.Collections.Generic.Dictionary<string, float> positionTimeDic)
        {
            return ListItemCreator.FromBinaryPosition(app, positions, parentList, positionTimeDic);
        }
        public List<GUIComponent> CreateExpiredPositionsList(int size, PrivotiaApplicationBase app, IEnumerable<AppExpiredPositionBase> positions, GUIScrollList parentList)
        {
            // Cast is lazy, so ListItemCreator gets an InvalidCastException while it enumerates if
            // any position is not an AppExpiredBinaryPosition.
            return ListItemCreator.FromExpiredBinaryPositions(app, positions.Cast<AppExpiredBinaryPosition>(),parentList);
        }

        public string CaptionLayout(int size)
        {
            return AppLayoutNames.Unity_Layout_Captions_Binary;
        }
        public string ExpiredCaptionLayout(int size)
        {
            return AppLayoutNames.Unity_Layout_Captions_Expired_Position;
        }
        /// <summary>
        /// Returns the stored array itself, so a caller that writes into it changes the captions
        /// for every later reader.
        /// </summary>
        public string[] ExpiredCaptions
        {
            get { return mExpiredCaptions; }
        }

        public string[] Captions
        {
            get { return mCaptions; }
        }
        #endregion
    }
}
