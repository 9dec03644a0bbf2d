/*
 * Holds one theme's master data: ID, version, series, name, BGM file name, flags, per-orientation
 * background offsets and foreground sizes. The constructor gathers the offsets and sizes into
 * lists. Clone rebuilds a copy through that same constructor, so the copy gets lists of its own.
 */
using System;
using System.Collections.Generic;

public class ThemeInfo : ICloneable
{
	// ID
	public int	Id { get; set; }
	
	// バージョン
	public int	Version	{ get; set; }
	
	// シリーズ番号
	public int	Series { get; set; }
	
	// 名称
	public string Name { get; set; }

	// BGMファイル名
	public string BgmName { get; set; }

	// グランプリで使用可能かどうか
	public bool	IsUnusableGrandprix { get; set; }

	// 背景画像の座標を固定化するか
	public bool	IsFixBackground { get; set; }
	
	// ポートレイト モードの背景 全体の Y オフセット
	public List<int> PortraitBgOffset { get; set; }
	
	// ランドスケープ モードの背景 全体の Y オフセット
	public List<int> LandscapeBgOffset { get; set; }

	// 前景画像のサイズを固定化するか
	public bool IsFixForeground { get; set; }

	// ItemUIクラスで使用する前景画像の表示サイズ
	public List<int> ForegroundItemSize { get; set; }

    public ThemeInfo(
		int id,
		int version,
		int series,
		string name,
		string bgmName,
		bool isUnusableGrandprix,
		bool isFixBg,
		int portraitBg1Offset,
		int portraitBg2Offset,
		int portraitBg3Offset,
		int landscapeBg1Offset,
		int landscapeBg2Offset,
		int landscapeBg3Offset,
		bool isFixFg,
		int fgSrcW,
		int fgSrcH,
		int fgDstW,
		int fgDstH
	) {
		Id					= id;
		Version				= version;
		Series				= series;
		Name				= name;
		BgmName				= bgmName;
		IsUnusableGrandprix	= isUnusableGrandprix;

		IsFixBackground = isFixBg;
		// Each Insert targets the current end of the list, which keeps argument order. Index 0, 1
		// and 2 hold the first, second and third offsets, in both orientation lists.
		PortraitBgOffset = new List<int>(3);
		PortraitBgOffset.Insert(0, portraitBg1Offset);
		PortraitBgOffset.Insert(1, portraitBg2Offset);
		PortraitBgOffset.Insert(2, portraitBg3Offset);
		LandscapeBgOffset = new List<int>(3);
		LandscapeBgOffset.Insert(0, landscapeBg1Offset);
		LandscapeBgOffset.Insert(1, landscapeBg2Offset);
		LandscapeBgOffset.Insert(2, landscapeBg3Offset);

		IsFixForeground = isFixFg;
		// Index order is source width, source height, display width, display height; for example,
		// ForegroundItemSize[2] is fgDstW.
		ForegroundItemSize = new List<int>(4);
		ForegroundItemSize.Insert(0, fgSrcW);
		ForegroundItemSize.Insert(1, fgSrcH);
		ForegroundItemSize.Insert(2, fgDstW);
		ForegroundItemSize.Insert(3, fgDstH);
	}
    
    /// <summary>
    /// Reads fixed indices 0–2 and 0–3, so Clone throws ArgumentOutOfRangeException if a setter has
    /// replaced a list with a shorter one. Name and BgmName are shared with the original, which is
    /// harmless because strings are immutable.
    /// </summary>
    public object Clone()
    {
        ThemeInfo cloneInfo = new ThemeInfo(
			Id,
			Version,
			Series,
			Name,
			BgmName,
			IsUnusableGrandprix,
			IsFixBackground,
			PortraitBgOffset[0],
			PortraitBgOffset[1],
			PortraitBgOffset[2],
			LandscapeBgOffset[0],
			LandscapeBgOffset[1],
			LandscapeBgOffset[2],
			IsFixForeground,
			ForegroundItemSize[0],
			ForegroundItemSize[1],
			ForegroundItemSize[2],
			ForegroundItemSize[3]
		);

        return cloneInfo;
    }

}
