// Stand-in for the outside lorreza.CryptEx library: a small working replacement with only the
// members the game calls. Text is encrypted with DES; the cipher bytes travel as a string of one
// character per byte.
using System;
using System.Security.Cryptography;
using System.Text;

namespace lorreza
{
	public class CryptEx
	{
		/// <summary>
		/// One byte per character. ByteArrayToString is its exact inverse.
		/// </summary>
		public static byte[] StringToByteArray(string str)
		{
			byte[] arr = new byte[str.Length];
			for(int i = 0; i < str.Length; i++)
				arr[i] = (byte)str[i];
			return arr;
		}

		public static string ByteArrayToString(byte[] arr)
		{
			char[] chars = new char[arr.Length];
			for(int i = 0; i < arr.Length; i++)
				chars[i] = (char)arr[i];
			return new string(chars);
		}

		/// <summary>
		/// Encrypts the text with DES. The cipher uses the first 8 bytes of the iv.
		/// </summary>
		public static string EncryptString(string text, byte[] key, byte[] iv)
		{
			byte[] plain = Encoding.UTF8.GetBytes(text);
			using(DES des = DES.Create())
			using(ICryptoTransform enc = des.CreateEncryptor(key, iv))
			{
				return ByteArrayToString(enc.TransformFinalBlock(plain, 0, plain.Length));
			}
		}

		public static string DecryptString(string cipher, byte[] key, byte[] iv)
		{
			byte[] arr = StringToByteArray(cipher);
			using(DES des = DES.Create())
			using(ICryptoTransform dec = des.CreateDecryptor(key, iv))
			{
				return Encoding.UTF8.GetString(dec.TransformFinalBlock(arr, 0, arr.Length));
			}
		}
	}
}
