using System.Collections.Generic;

namespace GameLogical
{
    /// <summary>
    /// A row of level.csv: play time in seconds, type (1 normal, 2 coin level), energy needed and
    /// the coin rewards for one, two and three stars.
    /// </summary>
    public class LevelMoudleData : AppUtility.BassStruct
    {
        public int id;
        public int time;
        public int type;
        public int need;
        public int reward1;
        public int reward2;
        public int reward3;

        public LevelMoudleData(Dictionary<string, object> dic)
            : base()
        {
            parseData(dic);
        }
    }
}
