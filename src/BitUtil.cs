using System;

/// <summary>
/// Bit counting for the SafeValue checksums.
/// </summary>
internal static class BitUtil
{
    public static Byte NumberOfSetBits(UInt32 value)
    {
        value = value - ((value >> 1) & 0x55555555);
        value = (value & 0x33333333) + ((value >> 2) & 0x33333333);
        return (Byte)((((value + (value >> 4)) & 0x0F0F0F0F) * 0x01010101) >> 24);
    }
}
