/*
 * Detects flick gestures from the first touch. While the touch lasts, its position is written into
 * a ring buffer each frame. When it ends, the average step across the buffer picks one of four
 * directions, and that direction's event list fires only if the step passes the axis threshold.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlickCollider : MonoBehaviour
{
	#region Constant

	/// <summary>
	/// A direction is chosen when the normalized move lies within 45 degrees of that axis.
	/// </summary>
	private const float SIN_45 = 0.707f; // sin(45) = 0.707

	#endregion


	#region Member Variables

	/* Editor */
	[SerializeField]
	private int LogLength = 4;

	[SerializeField]
	private Vector2 Threshold;

	[SerializeField]
	private Rect HitRect;

	/* Field */
	private Vector2[] _inputLog = null;
	/// <summary>
	/// Next slot to overwrite, so the newest sample sits just before it.
	/// </summary>
	private int _logPointer = 0;

	/* Events */
	[SerializeField]
	public List<EventDelegate> onFlickLeft = new List<EventDelegate>();

	[SerializeField]
	public List<EventDelegate> onFlickRight = new List<EventDelegate>();

	[SerializeField]
	public List<EventDelegate> onFlickUp = new List<EventDelegate>();

	[SerializeField]
	public List<EventDelegate> onFlickDown = new List<EventDelegate>();

	#endregion



	#region Method

	private void Awake()
	{
		_inputLog = new Vector2[LogLength];
		for(int i = 0; i < _inputLog.Length; i++)
		{
			_inputLog[i] = new Vector2();
		}
		_logPointer = 0;
	}

	private void Start()
	{
		
	}

	private void Update()
	{
		if(0 < Input.touchCount)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				CheckFlick();
			}
			else
			{
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					// Filling every slot with the start point keeps samples from an earlier touch
					// out of the average.
					for(int i = 0; i < _inputLog.Length; i++)
					{
						_inputLog[i] = Input.GetTouch(0).position;
					}
				}
				_inputLog[_logPointer] = Input.GetTouch(0).position;
				_logPointer = _logPointer == _inputLog.Length - 1 ? 0 : _logPointer + 1;
			}
		}
	}

	/// <summary>
	/// Check flick direction
	/// </summary>
	void CheckFlick()
	{
		Vector2 sum = new Vector2();
		Vector2 move = new Vector2();
		// Walking back from the newest sample, the differences telescope to newest minus oldest.
		int index = _logPointer - 1 < 0 ? (_inputLog.Length - 1) : _logPointer - 1;
		for(int i = 0; i < _inputLog.Length - 1; i++)
		{
			Vector2 point_a = _inputLog[index - 1 < 0 ? _inputLog.Length - 1 : index - 1];
			Vector2 point_b = _inputLog[index];
			sum.x += point_b.x - point_a.x;
			sum.y += point_b.y - point_a.y;
			index = index - 1 < 0 ? _inputLog.Length - 1 : index - 1;
		}

		// Example: with LogLength 4, oldest x 0 and newest x 60, move.x = 60 / 3 = 20.
		move.x = sum.x / (_inputLog.Length - 1);
		move.y = sum.y / (_inputLog.Length - 1);

		Vector2 normalized = move.normalized;
		// left
		if(normalized.x <= -SIN_45)
		{
			// The threshold is checked against the raw average step, not the normalized one.
			if(move.x < -Threshold.x)
			{
				EventDelegate.Execute(onFlickLeft);
			}
		}
		else if(normalized.x >= SIN_45)
		{
			if(move.x > Threshold.x)
			{
				EventDelegate.Execute(onFlickRight);
			}
		}
		else if(normalized.y >= SIN_45)
		{
			if(move.y > Threshold.y)
			{
				EventDelegate.Execute(onFlickUp);
			}
		}
		else if(normalized.y <= -SIN_45)
		{
			if(move.y < -Threshold.y)
			{
				EventDelegate.Execute(onFlickDown);
			}
		}
	}

	#endregion
}
