using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class WordWrap : MonoBehaviour
{
	public static string Wrapping(string text, int oneLineLength)
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("java/util/Locale");
		AndroidJavaObject androidJavaObject = androidJavaClass.CallStatic<AndroidJavaObject>("getDefault");
		string text2 = androidJavaObject.Call<string>("getISO3Language");
		if (text2 == "jpn" || text2 == "chi" || text2 == "zho")
		{
			return WordWrapJapanese(text, oneLineLength);
		}
		if (Application.systemLanguage == SystemLanguage.Japanese || Application.systemLanguage == SystemLanguage.Chinese)
		{
			return WordWrapJapanese(text, oneLineLength);
		}
		return WordWrapEnglish(text, oneLineLength);
	}

	private static string WordWrapEnglish(string text, int oneLineLength)
	{
		string[] array = text.Split(' ');
		string text2 = string.Empty;
		int num = 0;
		for (int i = 0; i < array.Length; i++)
		{
			string text3 = string.Empty;
			int num2 = 0;
			if (array[i].Length > oneLineLength)
			{
				string text4 = array[i];
				while (text4.Length > 0)
				{
					text3 += "\n";
					if (text4.Length > oneLineLength)
					{
						text3 += text4.Substring(0, oneLineLength);
						text4 = text4.Substring(oneLineLength);
						num2 = text4.Length;
					}
					else
					{
						text3 += text4;
						text4 = string.Empty;
					}
				}
				text3 = text3.Substring(1);
			}
			else
			{
				text3 = array[i];
				num2 = array[i].Length;
			}
			if (num + num2 > oneLineLength)
			{
				text2 += "\n";
				num = 0;
			}
			if (num > 0)
			{
				text3 = " " + text3;
			}
			text2 += text3;
			num += num2 + 1;
		}
		return text2;
	}

	private static string WordWrapJapanese(string text, int oneLineLength)
	{
		string text2 = string.Empty;
		int num = 0;
		for (int i = 0; i < text.Length; i++)
		{
			if (text[i].CompareTo('\n') == 0)
			{
				num = 0;
				text2 += text[i];
				continue;
			}
			num += ((!IsHankaku(text[i].ToString())) ? 2 : 1);
			if (num >= oneLineLength)
			{
				text2 += "\n";
				num = 0;
			}
			text2 += text[i];
		}
		return text2;
	}

	private static bool IsHankaku(string word)
	{
		return Regex.IsMatch(word, "^[ -~]*$");
	}
}
