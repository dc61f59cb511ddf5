/*
 * Loads CSV tables from Resources on first request and caches them per CsvType. Each non-empty
 * line after the header becomes a row dictionary keyed by the header names. The row is wrapped as
 * LevelMoudleData or PayMoudleData and stored under the integer in its first column.
 */
using UnityEngine;
using System.Collections.Generic;
using AppUtility;

namespace common
{
    /// <summary>
    /// The game's tables under Resources/Csv, read on first use. The header row names the fields;
    /// GetData returns the row with that id, or null when there is none.
    /// </summary>
    public class fileMgr : Singleton<fileMgr>
    {
        private Dictionary<CsvType, Dictionary<int, BassStruct>> m_Tables = new Dictionary<CsvType, Dictionary<int, BassStruct>>();

        public BassStruct GetData(int id, CsvType type)
        {
            Dictionary<int, BassStruct> table;
            if (!m_Tables.TryGetValue(type, out table))
            {
                table = Load(type);
                // Even an empty table from a missing file is cached, so the error is logged only
                // once per type.
                m_Tables[type] = table;
            }
            BassStruct data;
            return table.TryGetValue(id, out data) ? data : null;
        }

        private Dictionary<int, BassStruct> Load(CsvType type)
        {
            Dictionary<int, BassStruct> table = new Dictionary<int, BassStruct>();
            string file = type == CsvType.CSV_TYPE_LEVEL ? "level" : type == CsvType.CSV_TYPE_PAY ? "pay" : null;
            TextAsset asset = file == null ? null : Resources.Load("Csv/" + file) as TextAsset;
            if (asset == null)
            {
                Debug.LogError("no csv for " + type);
                return table;
            }
            // Dropping \r lets files with Windows line endings split cleanly; blank lines, such as
            // one after a final newline, are skipped below.
            string[] lines = asset.text.Replace("\r", "").Split('\n');
            string[] header = lines[0].Split(',');
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Trim().Length == 0)
                    continue;
                string[] values = lines[i].Split(',');
                Dictionary<string, object> row = new Dictionary<string, object>();
                // A short line fills only the fields it has, and values beyond the header are
                // dropped. All values stay strings.
                for (int j = 0; j < header.Length && j < values.Length; j++)
                {
                    row[header[j]] = values[j];
                }
                BassStruct data = type == CsvType.CSV_TYPE_LEVEL ? (BassStruct)new GameLogical.LevelMoudleData(row) : new GameLogical.PayMoudleData(row);
                // A later row with the same id overwrites the earlier one.
                table[int.Parse(values[0])] = data;
            }
            return table;
        }
    }
}
