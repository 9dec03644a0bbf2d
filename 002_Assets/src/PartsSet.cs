using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// パーツスプライト: 一枚のテクスチャ(ページ)上のパーツ表 (x, y, w, h) から切り出して表示する.
/// </summary>
public class PartsSet : SimpleSprite
{
	// パーツ表の 1 パーツ分の要素数 (x, y, w, h)
	public const int PARTS_STRIDE = 4;
	public const int MAX_PARTS = 256;

	private static Dictionary<int, int[]> sPartsTables = new Dictionary<int, int[]>();

	protected int mPage;
	protected int mParts;

	/// <summary>
	/// パーツ表 (ページ page, 種類 kind). Resources の PartsTable/PartsTable{page}_{kind} (カンマ/改行区切りの int) を読む.
	/// 無ければ全パーツが大きさ 0 の表.
	/// </summary>
	public static int[] getPartsTable(int page, int kind)
	{
		int key = page * 1000 + kind;
		int[] table;
		if (sPartsTables.TryGetValue(key, out table)) {
			return table;
		}
		table = new int[MAX_PARTS * PARTS_STRIDE];
		TextAsset text = Resources.Load("PartsTable/PartsTable" + page + "_" + kind) as TextAsset;
		if (text != null) {
			string[] items = text.text.Split(new char[] { ',', '\n', '\r', '\t', ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
			if (items.Length > table.Length) {
				table = new int[items.Length];
			}
			for (int i = 0; i < items.Length; i++) {
				table[i] = int.Parse(items[i]);
			}
		}
		sPartsTables[key] = table;
		return table;
	}

	private static int[] GetPartsRect(int page, int parts)
	{
		int[] table = getPartsTable(page, 0);
		int[] rect = new int[PARTS_STRIDE];
		int top = parts * PARTS_STRIDE;
		if (parts >= 0 && top + PARTS_STRIDE <= table.Length) {
			for (int i = 0; i < PARTS_STRIDE; i++) {
				rect[i] = table[top + i];
			}
		}
		return rect;
	}

	public int GetWidth(int page, int parts)
	{
		return GetPartsRect(page, parts)[2];
	}

	// パーツ全体
	public void SetParts(int page, int parts)
	{
		int[] r = GetPartsRect(page, parts);
		SetArea(page, parts, r[0], r[1], r[2], r[3], r[2], r[3]);
	}

	// 横方向を srcX から srcW 切り出して dstW に伸ばす
	public void SetParts(int page, int parts, int srcX, int srcW, int dstW)
	{
		int[] r = GetPartsRect(page, parts);
		SetArea(page, parts, r[0] + srcX, r[1], srcW, r[3], dstW, r[3]);
	}

	// 横 srcX, srcW → dstW, 縦 上から srcH → dstH
	public void SetParts(int page, int parts, int srcX, int srcW, int dstW, int srcH, int dstH)
	{
		int[] r = GetPartsRect(page, parts);
		SetArea(page, parts, r[0] + srcX, r[1], srcW, srcH, dstW, dstH);
	}

	// 横 srcX, srcW → dstW, 縦 srcY, srcH → dstH
	public void SetParts(int page, int parts, int srcX, int srcW, int dstW, int srcY, int srcH, int dstH)
	{
		int[] r = GetPartsRect(page, parts);
		SetArea(page, parts, r[0] + srcX, r[1] + srcY, srcW, srcH, dstW, dstH);
	}

	// パーツを左へ left ずらして (スクロール) 表示する
	public void SetPartsLeft(int page, int parts, int left)
	{
		int[] r = GetPartsRect(page, parts);
		SetArea(page, parts, r[0] + left, r[1], r[2], r[3], r[2], r[3]);
	}

	private void SetArea(int page, int parts, int x, int y, int w, int h, int dstW, int dstH)
	{
		mPage = page;
		mParts = parts;
		SetLowerLeftPixel(x, y + h);
		SetPixelDimensions(w, h);
		SetSize(dstW, dstH);
		Hide(false);
	}
}
