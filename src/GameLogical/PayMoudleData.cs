using System.Collections.Generic;

namespace GameLogical
{
    /// <summary>
    /// A row of pay.csv: a gift's id (the GiftNum ids), its price in whole yuan, name and
    /// description.
    /// </summary>
    public class PayMoudleData : AppUtility.BassStruct
    {
        public int id;
        public int free;
        public string name;
        public string des;

        public PayMoudleData(Dictionary<string, object> dic)
            : base()
        {
            parseData(dic);
        }
    }
}
