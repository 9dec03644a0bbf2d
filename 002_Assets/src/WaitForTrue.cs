/*
 * Holds no state or behaviour; only an empty constructor exists.
 */
using UnityEngine;

public class WaitForTrue
{
		public WaitForTrue()
		{
		}
}
