/*
 * Concrete streaming asset whose identity comes from a GameAssetInfo: AssetId and OptionId both
 * return its ID, AssetIntId its integer id, and the names come from its presentable and drawable
 * names. It copies the info's tag name at construction, reports itself active at any time, and
 * clones by making a new entry over the same info for another manager.
 */
using System;

namespace AssemblyCSharp
{
    public class GameStreamAssetEntry : GameStreamingAsset
    {
        GameAssetInfo mInfo;

        public GameStreamAssetEntry(GameAssetInfo info, GameStreamingAssetManager manager) : base(manager)
        {
            mInfo = info;
            this.TagName = mInfo.TagName;
        }

        public override GameStreamingAsset CreateClone(GameStreamingAssetManager manager)
        {
            return new GameStreamAssetEntry(mInfo, manager);
        }
         
        public override string OptionId
        {
             
			get
            {
                return mInfo.ID;
            }
        }
        public override int AssetIntId
        {
             
			get
            {
                return mInfo.IntID;
            }
        }

        public override bool IsActive(DateTime utcdate)
        {
            return true;
        }
        
        public override string AssetId
        { 
			get
            {
                return mInfo.ID;
            }
        }

        public override string AssetName
        { 
			get
            {
                return mInfo.PresentableName;
            }
        }

        public override string DrawableName
        {
            get
            {
                return mInfo.DrawableName;
            }
        }
    }
}
