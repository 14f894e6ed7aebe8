/*
 * Sets an int, a float, a 64-bit value beyond the int range and a boolean through the Safe types,
 * and reads them back unchanged with IsHacked false. It then flips one bit of a SafeInt64's stored
 * bytes by reflection and checks that the change is reported.
 */
using System.Reflection;
using Xunit;

public class SafeValueTests
{
    [Fact]
    public void ValuesRoundTripThroughTheirEncryptedStore()
    {
        var i = new SafeInt(); i.Set(-123456);
        var f = new SafeFloat(); f.Set(2.5f);
        var l = new SafeInt64(); l.Set(9000000000L);
        var b = new SafeBoolean(); b.Set(true);
        Assert.Equal(-123456, i.GetSafty());
        Assert.Equal(2.5f, f.GetSafty());
        Assert.Equal(9000000000L, l.GetSafty());
        Assert.Equal(1, b.Get());
        Assert.False(i.IsHacked || f.IsHacked || l.IsHacked || b.IsHacked);
    }

    [Fact]
    public void AChangedStoreIsReportedAsHackedAndReadsAsZero()
    {
        var score = new SafeInt64(); score.Set(5000);
        // _heap is a non-public field declared on SafeInt64's base type, so the lookup goes
        // through BaseType.
        FieldInfo heapField = typeof(SafeInt64).BaseType.GetField("_heap", BindingFlags.Instance | BindingFlags.NonPublic);
        var heap = (HeapValueInt64)heapField.GetValue(score);
        byte[] bytes = heap.Bytes;
        // One flipped bit is enough: IsHacked becomes true, GetSafty gives 0 and Get no longer
        // returns 5000.
        bytes[0] ^= 0x01;
        heap.Bytes = bytes;
        Assert.True(score.IsHacked);
        Assert.Equal(0L, score.GetSafty());
        Assert.NotEqual(5000L, score.Get());
    }
}
