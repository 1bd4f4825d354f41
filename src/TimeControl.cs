using UnityEngine;

/// <summary>
/// Tells whether the clock adds time or drains it.
/// </summary>
enum TimeControl
	{
		Add,
		Drain,
	}
