/*
 * Builds one theme's set of art from an AssetBundle that is already loaded. The constructor puts
 * the theme name into each asset-name pattern, asks the bundle for that asset and stores the
 * result in a property. Every lookup runs inside the constructor, so the properties are filled as
 * soon as the object exists; after that they change only through their public setters. An asset
 * that is absent from the bundle, or is of another type, is left as null rather than throwing.
 */
using UnityEngine;

public class BundledTheme {
	// Static Field(s) //

	private const string NameFormatBg1 = "Texture{0}Background01";
	private const string NameFormatBg1_E = "Texture{0}Background01_effect";
	private const string NameFormatBg2 = "Texture{0}Background02";
	private const string NameFormatBg3 = "Texture{0}Background03";
	private const string NameFormatFg = "Texture{0}Foreground";
	private const string NameFormatGoal = "Texture{0}Goalx4";
	private const string NameFormatSide1 = "Texture{0}Road01SideSkin";
	private const string NameFormatSide2 = "Texture{0}Road02SideSkin";
	private const string NameFormatTop1 = "Texture{0}Road01TopSkin";
	private const string NameFormatTop2 = "Texture{0}Road02TopSkin";
	/// <summary>
	/// Unlike the texture patterns, the deco and table names have no Texture prefix, so the theme
	/// Snow yields _decoSnow and _tableSnow.
	/// </summary>
	private const string NameFormatDeco = "_deco{0}";
	private const string NameFormatTable = "_table{0}";

	// Constructor(s) //

	public BundledTheme(AssetBundle bundle, int themeNumber, string themeName) {
		this.ThemeNumber = themeNumber;
		this.ThemeName = themeName;

		this.Background1 = this.LoadAsTexture(bundle, themeName, BundledTheme.NameFormatBg1);
		this.Background2 = this.LoadAsTexture(bundle, themeName, BundledTheme.NameFormatBg2);
		this.Background3 = this.LoadAsTexture(bundle, themeName, BundledTheme.NameFormatBg3);
		this.Foreground = this.LoadAsTexture(bundle, themeName, BundledTheme.NameFormatFg);
		this.Goal = this.LoadAsTexture(bundle, themeName, BundledTheme.NameFormatGoal);
		this.RoadTop1 = this.LoadAsTexture(bundle, themeName, BundledTheme.NameFormatTop1);
		this.RoadTop2 = this.LoadAsTexture(bundle, themeName, BundledTheme.NameFormatTop2);
		this.RoadSide1 = this.LoadAsTexture(bundle, themeName, BundledTheme.NameFormatSide1);
		this.RoadSide2 = this.LoadAsTexture(bundle, themeName, BundledTheme.NameFormatSide2);
		this.Deco = this.LoadAsTexture(bundle, themeName, BundledTheme.NameFormatDeco);

		// The table is read as a TextAsset rather than a Texture2D, and nothing here parses its
		// contents.
		this.Table = this.LoadAsText(bundle, themeName, BundledTheme.NameFormatTable);
	}

	// Property(s) //

	public int ThemeNumber { get; set; }
	public string ThemeName { get; set; }

	public Texture2D Background1 { get; set; }
	public Texture2D Background2 { get; set; }
	public Texture2D Background3 { get; set; }
	public Texture2D Foreground { get; set; }
	public Texture2D Goal { get; set; }
	public Texture2D RoadTop1 { get; set; }
	public Texture2D RoadTop2 { get; set; }
	public Texture2D RoadSide1 { get; set; }
	public Texture2D RoadSide2 { get; set; }
	public Texture2D Deco { get; set; }
	public TextAsset Table { get; set; }

	// Method(s) //

	private Texture2D LoadAsTexture(AssetBundle bundle, string themeName, string format) {
		// The as cast turns both a missing asset and one of a different type into null, so check
		// each property before using it.
		return bundle.LoadAsset(string.Format(format, themeName)) as Texture2D;
	}

	private TextAsset LoadAsText(AssetBundle bundle, string themeName, string format) {
		return bundle.LoadAsset(string.Format(format, themeName)) as TextAsset;
	}

	private AudioClip LoadAsAudio(AssetBundle bundle, string themeName, string format) {
		return bundle.LoadAsset(string.Format(format, themeName)) as AudioClip;
	}
}
