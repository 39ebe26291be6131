using System;

namespace GameScene.GameControlling
{
    /// <summary>
    /// What SavingDataManager writes to the save file.
    /// </summary>
    [Serializable]
    public class PlayerData
    {
        public int Level;
        public bool IsNoAds;
    }
}
