/*
 * Encodes float, int and Int64 values as XOR-masked byte arrays and reads them back. Each class
 * reads the first bytes of the value and the key as unsigned integers, XORs them and returns the
 * resulting bytes. Because XOR undoes itself, Decryption just calls Encryption. GetExpressionValue
 * reads decrypted bytes as the typed number, and NumberOfSetBits counts the one bits of the stored
 * bytes through BitUtil.
 */
using System;
using System.Text;

class FloatEncryptionAlgorithm : EncryptionAlgorithm<float>
{
  public byte[] Decryption(byte[] encryptedVal, byte[] key)
  {
    return Encryption(encryptedVal, key);
  }

  public byte[] Encryption(byte[] encryptedVal, byte[] key)
  {
    // Both arrays need at least 4 bytes, or BitConverter throws, and only the first 4 are used.
    // Example: 0x0000000F XOR key 0x000000FF gives 0x000000F0, and a second XOR with the same key
    // restores 0x0000000F.
    uint result = BitConverter.ToUInt32(encryptedVal, 0) ^ BitConverter.ToUInt32(key, 0);
    return BitConverter.GetBytes(result);
  }

  public float GetExpressionValue(byte[] value)
  {
    return BitConverter.ToSingle(value, 0);
  }

  public uint ToEncryptionValue(float value)
  {
    // Returns the raw IEEE 754 bit pattern; for example, 1.0f gives 0x3F800000.
    return BitConverter.ToUInt32(BitConverter.GetBytes(value), 0);
  }

  public byte NumberOfSetBits(byte[] value)
  {
    return BitUtil.NumberOfSetBits(BitConverter.ToUInt32(value, 0));
  }
}

class IntEncryptionAlgorithm : EncryptionAlgorithm<int>
{
  public byte[] Decryption(byte[] encryptedVal, byte[] key)
  {
    return Encryption(encryptedVal, key);
  }

  public byte[] Encryption(byte[] encryptedVal, byte[] key)
  {
    uint result = BitConverter.ToUInt32(encryptedVal, 0) ^ BitConverter.ToUInt32(key, 0);
    return BitConverter.GetBytes(result);
  }

  public int GetExpressionValue(byte[] value)
  {
    return BitConverter.ToInt32(value, 0);
  }

  public byte NumberOfSetBits(byte[] value)
  {
    return BitUtil.NumberOfSetBits(BitConverter.ToUInt32(value, 0));
  }
}

class Int64EncryptionAlgorithm : EncryptionAlgorithm<Int64>
{
  public byte[] Decryption(byte[] encryptedVal, byte[] key)
  {
    return Encryption(encryptedVal, key);
  }

  public byte[] Encryption(byte[] encryptedVal, byte[] key)
  {
    // The 64-bit mask comes from the key's first 4 bytes read as a float, widened to double, then
    // taken as that double's 8-byte bit pattern; encryptedVal needs at least 8 bytes.
    var tmpKeyByte = BitConverter.GetBytes((double)BitConverter.ToSingle(key, 0));
    var transformKey = BitConverter.ToUInt64(tmpKeyByte, 0);
    var result = BitConverter.ToUInt64(encryptedVal, 0) ^ transformKey;
    return BitConverter.GetBytes(result);
  }

  public Int64 GetExpressionValue(byte[] value)
  {
    return BitConverter.ToInt64(value, 0);
  }

  public byte NumberOfSetBits(byte[] value)
  {
    // Adds the counts of the two 32-bit halves at offsets 0 and 4, so all 8 bytes are counted.
    return (byte)(BitUtil.NumberOfSetBits(BitConverter.ToUInt32(value, 0)) + BitUtil.NumberOfSetBits(BitConverter.ToUInt32(value, 4)));
  }
}
