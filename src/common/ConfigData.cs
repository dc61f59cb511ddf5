/*
 * Holds server endpoints, CSV data file names and version fields for the app, filled from a
 * key-value dictionary through the base class parseData.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


namespace common
{
    public class ConfigData : AppUtility.BassStruct
    {
        /// <summary>
        /// Server addresses and ports start as empty strings and zero.
        /// </summary>
        public string userServerIP = string.Empty;
        public int userServerPort = 0;
        public string connectServerIP = string.Empty;
        public int connectServerPort = 0;
        /// <summary>
        /// No initializer, so this stays null until parseData assigns it.
        /// </summary>
        public string connectChatServerIP;
        public int connectChatServerPort = 0;
        public string dataPath;
        public string monsterCsv;
        public string resouce;
        public string dictionaryCsv;
        public string buffCsv;
        public string playerCsv;
        public string itemCsv;
        public string skillCsv;
        public string version = String.Empty;
        public string CodeId;
        public string resourceVersion;
        public int isLocalData = 0;

        public ConfigData(Dictionary<string, object> dic)
            : base()
        {
            // version is set to empty before parseData runs on the dictionary.
            version = String.Empty;
            parseData(dic);
        }
    }
}
