/*
 * Pairs severId with representId, filled from a dictionary through parseData.
 */
using UnityEngine;
using System.Collections.Generic;

namespace common
{
    public class ServerArea : AppUtility.BassStruct
    {
        public int severId;
        public int representId;

        public ServerArea(Dictionary<string, object> dic)
            : base()
        {
            // A null dictionary skips parsing, leaving both ids at zero.
            if (dic != null)
                parseData(dic);
        }
    }
}
