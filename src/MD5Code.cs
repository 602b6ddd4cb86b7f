/*
 * Converts strings to and from the text form used for PlayerPrefs values. Encode splits the bytes
 * into 6-bit groups, adds 60 to each and turns them back into text. Decode subtracts 60 and
 * rebuilds three bytes from every four symbols, then handles the leftover bytes. Both directions
 * use Encoding.Default.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class MD5Code
{
	public static string Encode(string source)
	{
		byte[] bytes = Encoding.Default.GetBytes(source);
		byte[] array;
		// Output has four symbols per three bytes plus one for any remainder, so two bytes give 8
		// / 3 = 2 plus 1, or 3 symbols.
		if (bytes.Length % 3 == 0)
		{
			array = new byte[bytes.Length * 4 / 3];
		}
		else
		{
			array = new byte[bytes.Length * 4 / 3 + 1];
		}
		byte[] array2 = new byte[1];
		BitArray bitArray = new BitArray(bytes);
		BitArray bitArray2 = new BitArray(6);
		BitArray bitArray3 = new BitArray(bitArray.Length);
		int byteCount = bitArray.Length / 8;
		for (int num = 0; num < byteCount; num++)
		{
			// BitArray stores each byte least significant bit first; this loop reverses each byte
			// so the groups below read most significant bit first.
			for (int num5 = 7; num5 >= 0; num5--)
			{
				bitArray3[num * 8 + num5] = bitArray[num * 8 + 7 - num5];
			}
		}
		int groupCount = bitArray.Length / 6;
		for (int num6 = 0; num6 < groupCount; num6++)
		{
			for (int num10 = 0; num10 < 6; num10++)
			{
				bitArray2[5 - num10] = bitArray3[num6 * 6 + num10];
			}
			bitArray2.CopyTo(array2, 0);
			array[num6] = array2[0];
		}
		if (bytes.Length % 3 == 1)
		{
			array[array.Length - 1] = (byte)((byte)(bytes[bytes.Length - 1] << 6) >> 2);
		}
		else if (bytes.Length % 3 == 2)
		{
			array[array.Length - 1] = (byte)((byte)(bytes[bytes.Length - 1] << 4) >> 2);
		}
		for (int num11 = 0; num11 < array.Length; num11++)
		{
			// Adding 60 moves the values 0–63 into 60–123.
			array[num11] = (byte)(array[num11] + 60);
		}
		return Encoding.Default.GetString(array);
	}

	public static string Decode(string source)
	{
		byte[] bytes = Encoding.Default.GetBytes(source);
		byte[] array = new byte[bytes.Length * 3 / 4];
		for (int i = 0; i < bytes.Length; i++)
		{
			bytes[i] = (byte)(bytes[i] - 60);
		}
		int groupCount = bytes.Length / 4;
		for (int num = 0; num < groupCount; num++)
		{
			array[num * 3] = (byte)((byte)(bytes[num * 4] << 2) + (byte)(bytes[num * 4 + 1] >> 4));
			array[num * 3 + 1] = (byte)((byte)(bytes[num * 4 + 1] << 4) + (byte)(bytes[num * 4 + 2] >> 2));
			array[num * 3 + 2] = (byte)((byte)(bytes[num * 4 + 2] << 6) + bytes[num * 4 + 3]);
		}
		if (array.Length % 3 == 2)
		{
			array[array.Length - 2] = (byte)((byte)(bytes[bytes.Length - 3] << 2) + (byte)(bytes[bytes.Length - 2] >> 4));
			array[array.Length - 1] = (byte)((byte)(bytes[bytes.Length - 2] << 4) + (byte)(bytes[bytes.Length - 1] >> 2));
		}
		else if (array.Length % 3 == 1)
		{
			array[array.Length - 1] = (byte)((byte)(bytes[bytes.Length - 2] << 2) + (byte)(bytes[bytes.Length - 1] >> 4));
		}
		return Encoding.Default.GetString(array);
	}
}
