/*
 * Holds one grand prix's settings: its identity, skin and course names, int flags for finished and
 * released, leaderboard ID, a preset dictionary, and tuning numbers for speed, time scale and
 * preset factors; the result screen reads isFinished and leaderBoardID.
 */
using System.Collections.Generic;

public class GrandPrixData
{
	public int grandPrixID;
	public string themeName;
	public string skinFolderName;
	public string skinName;
	public string courseName;
	public string grandPrixName;
	public string seasons;
	public int isFinished;
	public int released;
	public string leaderBoardID;
	public Dictionary<string, int> presetJson;
	
	public float scoreRatio;
	public float stageBaseVelocity;
	public float speedIncreases;
	public int levelUpInterval;
	public float maxSpeed;
	public float timeScaleIncrease;
	public float timeScaleUpInterval;
	public float maxTimeScale;
	public int factorPresetStandardTimeMin;
	public int factorPresetStandardTimeMax;
	public int factorPresetSmallScoreMin;
	public int factorPresetSmallScoreMax;
}
