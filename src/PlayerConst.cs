/*
 * Holds static tuning values: an integer per CarFxType and a start length of 10.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerConst
{
	public static Dictionary<CarFxType, int> CarFxTypeDict = new Dictionary<CarFxType, int>{
		{CarFxType.Straight, 1022},
		{CarFxType.Drift, 1005}
	};

	public static float StartLen = 10f;
}
