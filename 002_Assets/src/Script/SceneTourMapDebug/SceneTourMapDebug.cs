/*
 * Exposes the inspector values of the scene's singleton instance through static getters. Other
 * code can then read the debug switch, the route-open switch, and the series, stage and course
 * without holding a reference.
 */
using UnityEngine;

public class SceneTourMapDebug : SingletonMonoBehaviour<SceneTourMapDebug>
{
	public bool enabledDebug;
	public bool routeOpenDebug;
	public int series = 1;
	public int stage = 1;
	public int course = 1;

	public static bool EnabledDebug
	{
		get
		{
			return SceneTourMapDebug.Instance.enabledDebug;
		}
	}

	public static bool RouteOpenDebug
	{
		get
		{
			return SceneTourMapDebug.Instance.routeOpenDebug;
		}
	}

	public static int Series
	{
		get
		{
			return SceneTourMapDebug.Instance.series;
		}
	}

	public static int Stage
	{
		get
		{
			return SceneTourMapDebug.Instance.stage;
		}
	}

	public static int Course
	{
		get
		{
			return SceneTourMapDebug.Instance.course;
		}
	}
}
