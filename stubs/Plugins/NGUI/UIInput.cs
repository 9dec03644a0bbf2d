// Stand-in for NGUI's UIInput, written from the game's callers (no keyboard, no drawing).
// Setting value applies the validation and character limit, shows it on the label if any, and runs onChange when it changed.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public enum KeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }
    public enum Validation { None, Integer, Float, Alphanumeric, Username, Name }

    public UILabel label;
    public KeyboardType keyboardType = KeyboardType.Default;
    public Validation validation = Validation.None;
    public int characterLimit = 0;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    [SerializeField] string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            string v = Validate(value ?? "");
            if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
            if (v == mValue) return;
            mValue = v;
            if (label != null) label.text = v;
            EventDelegate.Execute(onChange);
        }
    }

    public void Submit() { EventDelegate.Execute(onSubmit); }

    string Validate(string text)
    {
        if (validation == Validation.None) return text;
        StringBuilder sb = new StringBuilder(text.Length);
        foreach (char ch in text)
        {
            bool ok;
            switch (validation)
            {
                case Validation.Integer: ok = char.IsAsciiDigit(ch) || (ch == '-' && sb.Length == 0); break;
                case Validation.Float: ok = char.IsAsciiDigit(ch) || (ch == '-' && sb.Length == 0) || (ch == '.' && sb.ToString().IndexOf('.') < 0); break;
                case Validation.Alphanumeric: ok = char.IsAsciiLetterOrDigit(ch); break;
                // Capital letters are dropped here; NGUI's Username validation turns them into
                // lower case instead.
                case Validation.Username: ok = char.IsAsciiLetterLower(ch) || char.IsAsciiDigit(ch) || ch == '_' || ch == '-'; break;
                // Letters are kept as typed here; NGUI's Name validation also capitalizes the
                // first letter of each word.
                case Validation.Name: ok = char.IsLetter(ch) || ch == ' ' || ch == '\''; break;
                default: ok = true; break;
            }
            if (ok) sb.Append(ch);
        }
        return sb.ToString();
    }
}
