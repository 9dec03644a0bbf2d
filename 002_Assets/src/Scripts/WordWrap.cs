/*
 * Puts newlines into a string so lines stay within a width, using a word-based wrapper or a
 * width-per-character wrapper chosen by the device language.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class WordWrap : MonoBehaviour
{
	/// <summary>
	/// Asks java.util.Locale through AndroidJavaClass, so this runs only on the Android player.
	/// Japanese or Chinese, found by ISO 639-2 code or by Application.systemLanguage, selects the
	/// per-character wrapper.
	/// </summary>
	public static string Wrapping(string text, int oneLineLength)
	{
		AndroidJavaClass localeClass = new AndroidJavaClass("java/util/Locale");
		AndroidJavaObject locale = localeClass.CallStatic<AndroidJavaObject>("getDefault");
		string language = locale.Call<string>("getISO3Language");
		if (language == "jpn" || language == "chi" || language == "zho")
		{
			return WordWrapJapanese(text, oneLineLength);
		}
		if (Application.systemLanguage == SystemLanguage.Japanese || Application.systemLanguage == SystemLanguage.Chinese)
		{
			return WordWrapJapanese(text, oneLineLength);
		}
		return WordWrapEnglish(text, oneLineLength);
	}

	/// <summary>
	/// Splits on single spaces and counts each placed word plus one for its trailing space. A new
	/// line starts when the next piece would pass the limit.
	/// </summary>
	private static string WordWrapEnglish(string text, int oneLineLength)
	{
		string[] words = text.Split(' ');
		string wrapped = string.Empty;
		int lineLength = 0;
		for (int i = 0; i < words.Length; i++)
		{
			string piece = string.Empty;
			int pieceLength = 0;
			// A word longer than the limit is cut into limit-sized chunks joined by newlines, and
			// pieceLength ends as the length of the last chunk. Example: a word of 25 with a limit
			// of 10 gives chunks of 10, 10 and 5, so pieceLength is 5.
			if (words[i].Length > oneLineLength)
			{
				string rest = words[i];
				while (rest.Length > 0)
				{
					piece += "\n";
					if (rest.Length > oneLineLength)
					{
						piece += rest.Substring(0, oneLineLength);
						rest = rest.Substring(oneLineLength);
						pieceLength = rest.Length;
					}
					else
					{
						piece += rest;
						rest = string.Empty;
					}
				}
				// Drops the newline added before the first chunk.
				piece = piece.Substring(1);
			}
			else
			{
				piece = words[i];
				pieceLength = words[i].Length;
			}
			if (lineLength + pieceLength > oneLineLength)
			{
				wrapped += "\n";
				lineLength = 0;
			}
			if (lineLength > 0)
			{
				piece = " " + piece;
			}
			wrapped += piece;
			lineLength += pieceLength + 1;
		}
		return wrapped;
	}

	/// <summary>
	/// Counts printable ASCII as width 1 and every other character as width 2, and resets the count
	/// at existing newlines. When a character brings the width to the limit, a newline is put
	/// before it.
	/// </summary>
	private static string WordWrapJapanese(string text, int oneLineLength)
	{
		string wrapped = string.Empty;
		int lineWidth = 0;
		for (int i = 0; i < text.Length; i++)
		{
			if (text[i].CompareTo('\n') == 0)
			{
				lineWidth = 0;
				wrapped += text[i];
				continue;
			}
			lineWidth += ((!IsHankaku(text[i].ToString())) ? 2 : 1);
			if (lineWidth >= oneLineLength)
			{
				wrapped += "\n";
				lineWidth = 0;
			}
			wrapped += text[i];
		}
		return wrapped;
	}

	/// <summary>
	/// True when every character is printable ASCII, from space through tilde; an empty string also
	/// matches.
	/// </summary>
	private static bool IsHankaku(string word)
	{
		return Regex.IsMatch(word, "^[ -~]*$");
	}
}
