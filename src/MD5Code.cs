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
		byte[] encoded;
		if (bytes.Length % 3 == 0)
		{
			encoded = new byte[bytes.Length * 4 / 3];
		}
		else
		{
			encoded = new byte[bytes.Length * 4 / 3 + 1];
		}
		byte[] groupByte = new byte[1];
		BitArray bitArray = new BitArray(bytes);
		BitArray groupBits = new BitArray(6);
		BitArray reversedBits = new BitArray(bitArray.Length);
		int byteCount = bitArray.Length / 8;
		for (int byteIndex = 0; byteIndex < byteCount; byteIndex++)
		{
			for (int bit = 7; bit >= 0; bit--)
			{
				reversedBits[byteIndex * 8 + bit] = bitArray[byteIndex * 8 + 7 - bit];
			}
		}
		int groupCount = bitArray.Length / 6;
		for (int group = 0; group < groupCount; group++)
		{
			for (int bit = 0; bit < 6; bit++)
			{
				groupBits[5 - bit] = reversedBits[group * 6 + bit];
			}
			groupBits.CopyTo(groupByte, 0);
			encoded[group] = groupByte[0];
		}
		if (bytes.Length % 3 == 1)
		{
			encoded[encoded.Length - 1] = (byte)((byte)(bytes[bytes.Length - 1] << 6) >> 2);
		}
		else if (bytes.Length % 3 == 2)
		{
			encoded[encoded.Length - 1] = (byte)((byte)(bytes[bytes.Length - 1] << 4) >> 2);
		}
		for (int i = 0; i < encoded.Length; i++)
		{
			encoded[i] = (byte)(encoded[i] + 60);
		}
		return Encoding.Default.GetString(encoded);
	}

	public static string Decode(string source)
	{
		byte[] bytes = Encoding.Default.GetBytes(source);
		byte[] decoded = new byte[bytes.Length * 3 / 4];
		for (int i = 0; i < bytes.Length; i++)
		{
			bytes[i] = (byte)(bytes[i] - 60);
		}
		int groupCount = bytes.Length / 4;
		for (int group = 0; group < groupCount; group++)
		{
			decoded[group * 3] = (byte)((byte)(bytes[group * 4] << 2) + (byte)(bytes[group * 4 + 1] >> 4));
			decoded[group * 3 + 1] = (byte)((byte)(bytes[group * 4 + 1] << 4) + (byte)(bytes[group * 4 + 2] >> 2));
			decoded[group * 3 + 2] = (byte)((byte)(bytes[group * 4 + 2] << 6) + bytes[group * 4 + 3]);
		}
		if (decoded.Length % 3 == 2)
		{
			decoded[decoded.Length - 2] = (byte)((byte)(bytes[bytes.Length - 3] << 2) + (byte)(bytes[bytes.Length - 2] >> 4));
			decoded[decoded.Length - 1] = (byte)((byte)(bytes[bytes.Length - 2] << 4) + (byte)(bytes[bytes.Length - 1] >> 2));
		}
		else if (decoded.Length % 3 == 1)
		{
			decoded[decoded.Length - 1] = (byte)((byte)(bytes[bytes.Length - 2] << 2) + (byte)(bytes[bytes.Length - 1] >> 4));
		}
		return Encoding.Default.GetString(decoded);
	}
}
