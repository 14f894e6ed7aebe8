/// <summary>
/// Contract for keyed byte-array encryption and decryption, value conversion and set-bit counting.
/// </summary>
internal interface EncryptionAlgorithm<ExpressionType>
{
	byte[] Decryption(byte[] encryptedVal, byte[] key);

	byte[] Encryption(byte[] encryptedVal, byte[] key);

	ExpressionType GetExpressionValue(byte[] value);

	byte NumberOfSetBits(byte[] value);
}
