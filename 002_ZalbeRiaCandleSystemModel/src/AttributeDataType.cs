/*
 * Lists the data types an attribute can have, with fixed values from 0 for Binary to 12 for Time.
 */
using System;

namespace ZalbeRia.Candle.SystemModel
{
    [Serializable]
    public enum AttributeDataType
    {
        Binary = 0,
        Boolean = 1,
        Byte = 2,
        Currency = 3,
        DateTime = 4,
        Decimal = 5,
        Float = 6,
        Guid = 7,
        Int16 = 8,
        Int32 = 9,
        Int64 = 10,
        String = 11,
        Time = 12,
    }
}
