/*
 * Holds three flags set once by the constructor from enable, snapped and showPlace respectively.
 */
using UnityEngine;

internal sealed class InputFlags
{
	internal bool IsFirstFlag;
	internal bool IsSecondFlag;
	internal bool IsThirdFlag;

	internal InputFlags(bool enable,bool snapped,bool showPlace)
	{
		IsFirstFlag = enable;
		IsSecondFlag = snapped;
		IsThirdFlag = showPlace;
	}
}
