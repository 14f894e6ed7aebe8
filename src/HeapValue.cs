/*
 * Contract pairing a struct value with its byte form, both readable and writable.
 */
using System;

internal interface HeapValue<ValueType> where ValueType : struct
{
	byte[] Bytes { get; set; }

	ValueType Value { get; set; }
}
