/*
 * Encrypt encodes text as UTF-8, XORs each byte with the repeating key and with (index × 31) cut
 * to a byte, then Base64-encodes the result. XOR undoes itself, so Decrypt applies the same Xor
 * after Base64 decoding.
 */
using System;
using System.Text;

/// <summary>
/// スコア等の文字列の暗号化・復号（鍵との XOR を Base64 にしたもの）。
/// 保存するハイスコアと、サーバーへ送るスコア（crypt_score）に使う。サーバーも同じ方法で照合する
/// </summary>
public class Crypt {
	private const string KEY = "CharisoDX-score";
	
	private static byte[] Xor(byte[] data) {
		byte[] key = Encoding.ASCII.GetBytes(KEY);
		byte[] result = new byte[data.Length];
		for (int i = 0; i < data.Length; i++) {
			result[i] = (byte)(data[i] ^ key[i % key.Length] ^ (byte)(i * 31));
		}
		return result;
	}
	
	public static string Encrypt(string text) {
		return Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(text)));
	}
	
	public static string Decrypt(string text) {
		try {
			return Encoding.UTF8.GetString(Xor(Convert.FromBase64String(text)));
		} catch (FormatException) {
			return string.Empty;
		}
	}
}
