/*
 * An id and text pair filled from a dictionary through parseData.
 */
using UnityEngine;
using System.Collections.Generic;


namespace common
{
    public class DictionaryData : AppUtility.BassStruct
    {
        public int id;
        public string str;

        public DictionaryData(Dictionary<string, object> dic)
            : base()
        {
            // A null dictionary skips parsing, leaving id at zero and str null.
            if (dic != null)
                parseData(dic);
        }   
    }
}
