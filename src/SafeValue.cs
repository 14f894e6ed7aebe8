/*
 * Keeps numbers in memory only as encrypted bytes. Each HeapValue class converts its number to and
 * from bytes with BitConverter, and the SafeValue variants pick a store type, a byte holder and an
 * algorithm for int, float, long and bool.
 */
using System;

internal class HeapValueInt : HeapValue<Int32>
{
    /// <summary>
    /// The Bytes getter hands out this array itself; the setter copies into it, throws when given
    /// more than 4 bytes and keeps old trailing bytes when given fewer.
    /// </summary>
    private Byte[] _value = new Byte[4];
    public Int32 Value
    {
        get
        {
            return BitConverter.ToInt32(_value, 0);
        }
        set
        {
            BitConverter.GetBytes(value).CopyTo(_value, 0);
        }
    }

    public Byte[] Bytes
    {
        get
        {
            return _value;
        }
        set
        {
            value.CopyTo(_value, 0);
        }
    }
}

internal class HeapValueFloat : HeapValue<Single>
{
    private Byte[] _value = new Byte[4];
    public Single Value
    {
        get
        {
            return BitConverter.ToSingle(_value, 0);
        }
        set
        {
            BitConverter.GetBytes(value).CopyTo(_value, 0);
        }
    }

    public Byte[] Bytes
    {
        get
        {
            return _value;
        }
        set
        {
            value.CopyTo(_value, 0);
        }
    }
}

internal class HeapValueByte : HeapValue<Byte>
{
    private Byte _value;
    public Byte Value
    {
        get
        {
            return _value;
        }
        set
        {
            _value = value;
        }
    }

    public Byte[] Bytes
    {
        get
        {
            // Returns a new one-byte array each time, so writes to it are lost; the setter keeps
            // only the first byte.
            return new[] { _value };
        }
        set
        {
            _value = value[0];
        }
    }
}

internal class HeapValueInt64: HeapValue<Int64>
{
    private Byte[] _value = new Byte[8];
    public Int64 Value
    {
        get
        {
            return BitConverter.ToInt64(_value, 0);
        }
        set
        {
            BitConverter.GetBytes(value).CopyTo(_value, 0);
        }
    }

    public Byte[] Bytes
    {
        get
        {
            return _value;
        }
        set
        {
            value.CopyTo(_value, 0);
        }
    }
}

internal class SafeFloat : SafeValue<float, float, HeapValueFloat, FloatEncryptionAlgorithm>
{
    
}

internal class SafeInt : SafeValue<Int32, Int32, HeapValueInt, IntEncryptionAlgorithm>
{
}

internal class SafeInt64 : SafeValue<Int64, Int64, HeapValueInt64, Int64EncryptionAlgorithm>
{
}

/// <summary>
/// Stores true as 1 and false as 0 in an encrypted int; Get returns that int, not a bool.
/// </summary>
internal class SafeBoolean : SafeValue<bool, int, HeapValueInt, IntEncryptionAlgorithm>
{
    public void Set(bool oValue)
    {
        Set(oValue ? 1 : 0);
    }
}

/// <summary>
/// Keeps a value XOR-encrypted with a fresh random key on every Set, beside the count of set bits
/// of the plain value; a stored value changed from outside no longer matches that count, which
/// IsHacked reports and GetSafty answers with the default value.
/// </summary>
internal class SafeValue<ValueType, StoreType, HeapType, AlgorithmType>
    where StoreType : struct
    where HeapType : HeapValue<StoreType>, new()
    where AlgorithmType : EncryptionAlgorithm<StoreType>, new()
{
    /// <summary>
    /// Static fields belong to each closed generic type, so every SafeInt shares one algorithm and
    /// one random source.
    /// </summary>
    private static readonly AlgorithmType algorithm = new AlgorithmType();
    private static readonly Random random = new Random();
    private readonly HeapType _heap = new HeapType();
    private readonly Byte[] _key = new Byte[4];
    private Byte _setBits;

    /// <summary>
    /// Stores an encrypted default so Get and IsHacked work before the first Set.
    /// </summary>
    public SafeValue()
    {
        Set(default(StoreType));
    }

    public void Set(StoreType value)
    {
        HeapType plain = new HeapType();
        plain.Value = value;
        // A new key on every Set stores the same value as different bytes each time.
        random.NextBytes(_key);
        // Counted on the plain bytes before encryption, for IsHacked to compare later.
        _setBits = algorithm.NumberOfSetBits(plain.Bytes);
        _heap.Bytes = algorithm.Encryption(plain.Bytes, _key);
    }

    public StoreType Get()
    {
        return algorithm.GetExpressionValue(algorithm.Decryption(_heap.Bytes, _key));
    }

    public StoreType GetSafty()
    {
        // Falls back to the default, 0 for numbers, when the check fails.
        return IsHacked ? default(StoreType) : Get();
    }

    public bool IsHacked
    {
        get { return algorithm.NumberOfSetBits(algorithm.Decryption(_heap.Bytes, _key)) != _setBits; }
    }
}
