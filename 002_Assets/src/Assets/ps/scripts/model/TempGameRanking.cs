/*
 * Plain data for one ranking entry: talbetoId, display name, rank and score, all left at their
 * defaults by the empty constructor.
 */
using UnityEngine;

public class TempGameRanking
{
	public string talbetoId;
	public string displayName;
	public int rank;
	public int score;

	public TempGameRanking ()
	{
	}
}
