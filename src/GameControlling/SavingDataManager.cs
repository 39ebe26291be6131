/*
 * Keeps the count of passed levels and a no-ads flag in a binary file under the persistent data
 * path. The lazily created singleton reads the file on first access, and a missing file yields a
 * fresh PlayerData. Writes happen when the passed count rises or the no-ads flag is set to true,
 * and each write stores both values together. Reading goes through a binder that accepts
 * PlayerData alone.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace GameScene.GameControlling
{
    public class SavingDataManager
    {
        private const string _levelKey = "level";
        private static SavingDataManager _instance;

        public static SavingDataManager Singelton
        {
            // Created on first access, which is also when the file is read.
            get { return _instance ?? (_instance = new SavingDataManager()); }
        }

        /// <summary>
        /// Only turning the flag on writes the file; setting it to false changes the value in
        /// memory alone until the next save.
        /// </summary>
        public bool IsNoAds
        {
            get { return _isNoAds; }
            set
            {
                _isNoAds = value;
                if (_isNoAds)
                {
                    SaveData();
                }
            }
        }

        private string Path
        {
            get { return Application.persistentDataPath + "/Data.sav"; }
        }

        public int PassedLevels
        {
            get { return _passedLevels; }
            private set { _passedLevels = value; }
        }

        private bool _isNoAds;
        private int _passedLevels;

        private SavingDataManager()
        {
            var data = LoadData();
            Debug.Log("SAVED INFO" + data.Level + " " +data.IsNoAds);
            PassedLevels = data.Level;
            // Assigning through the property writes the file again when the loaded flag is true.
            IsNoAds = data.IsNoAds;
        }

        /// <summary>
        /// Keeps the highest value seen: with 5 stored, passing 3 changes nothing, and passing 6
        /// stores 6 and writes.
        /// </summary>
        public void SavePassedLevel(int passed)
        {
            if (passed > _passedLevels)
            {
                _passedLevels = passed;
                SaveData();
            }
        }

        private void SaveData()
        {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream fs = File.Open(Path, FileMode.OpenOrCreate, FileAccess.Write);

            var data = new PlayerData() { IsNoAds = IsNoAds, Level = PassedLevels };

            bf.Serialize(fs, data);
            fs.Close();
        }

        private PlayerData LoadData()
        {
            if (File.Exists(Path))
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new PlayerDataBinder();
                FileStream fs = File.Open(Path, FileMode.Open, FileAccess.Read);
                try
                {
                    return bf.Deserialize(fs) as PlayerData;
                }
                finally
                {
                    fs.Close();
                }
            }

            return new PlayerData();
        }

        /// <summary>
        /// Restricts deserialization to PlayerData; any other type name in the stream throws
        /// SerializationException instead of being created.
        /// </summary>
        private sealed class PlayerDataBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(PlayerData).FullName)
                {
                    return typeof(PlayerData);
                }

                throw new SerializationException("Unexpected type in save data: " + typeName);
            }
        }
    }
} 
