/*
 * Names which CSV table is meant; CSV_TYPE_NULL is zero and the rest follow in order.
 */
using UnityEngine;

namespace common
{
    public enum CsvType
    {
        CSV_TYPE_NULL = 0,
        CSV_TYPE_PLAYER,
        CSV_TYPE_RESOUCE,
        CSV_TYPE_DICTIONARY,
        CSV_TYPE_SKILL,
        CSV_TYPE_BUFF,
        CSV_TYPE_ITEM,
        CSV_TYPE_GUN,
        CSV_TYPE_PAY,
        CSV_TYPE_LEVEL,
    }
}
