/*
 * Saves and loads UTF-8 text as files with a .bin extension in the application's persistent data
 * folder, and appends trailing slashes to paths.
 */
using UnityEngine;
using System.IO;

public class TextIOUtil {

	public TextIOUtil() {
	}


	/// <summary>
	/// 永続領域のパスを取得
	/// </summary>
	public static string PresistentPath {
		get {
			return Application.persistentDataPath;
		}
	}

	/// <summary>
	/// スラッシュを加えます
	/// </summary>
	public static string AddSlash( string path ) {

		// A slash is added only when "/" is not already the last character. An empty string gives
		// -1 on both sides and comes back unchanged.
		if( path.LastIndexOf( "/" ) != path.Length - 1 ) {
			path += "/";
		}

		return path;
	}

	/// <summary>
	/// テキスト書き込み
	/// </summary>
	public static void Write( string source, string filename ) {

		byte[] b = System.Text.Encoding.UTF8.GetBytes( source );
		File.WriteAllBytes( PresistentPath + "/" + filename + ".bin", b );
	}


	/// <summary>
	/// テキスト読み込み
	/// </summary>
	public static bool Read( out string data, string filename ) {

		string sWrite;
		byte[] b;

		try {
			b = System.IO.File.ReadAllBytes( PresistentPath + "/" + filename + ".bin" );
			sWrite = System.Text.Encoding.UTF8.GetString( b );
			data = sWrite;
		}
		catch {
			data = null;
			return false;
		}

		return true;
	}
}
