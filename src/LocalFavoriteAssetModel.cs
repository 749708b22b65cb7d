/*
 * Keeps favorite assets in Unity PlayerPrefs, one integer per asset stored as 1 or 0. Example:
 * asset 42 uses the key "favorite42".
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class LocalFavoriteAssetModel : AppFavoriteAssetModel
    {
        public LocalFavoriteAssetModel(AppMainModel mainModel, string name) : base(mainModel, name) {
        }

        public override void InnerInitialize()
        {
        }

        public override void SetFavorite(int assetId, bool favorite)
        {
            PlayerPrefs.SetInt("favorite" + assetId.ToString(), favorite ? 1: 0);
        }

        public override bool GetFavorite(int assetId)
        {
            // An asset that was never set reads the default 0, so it is not a favorite.
            return PlayerPrefs.GetInt("favorite" + assetId.ToString(), 0) == 1;
        }
    }
}
