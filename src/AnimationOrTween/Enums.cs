using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Values are signed so a direction can serve as a multiplier; Toggle sits at zero between
	/// Reverse and Forward.
	/// </summary>
	[DoNotObfuscateNGUI] public enum Direction { Reverse = -1, Toggle, Forward, }

	[DoNotObfuscateNGUI]// The condition to use to determine whether a NGUI component should be disabled or not
    public enum DisableCondition
    {
        DisableAfterReverse = -1,	// Disable after tween with Direction.Reverse is finished
		DoNotDisable,				// Do NOT disable after tween. Be sure to always explicitly enable the components you are animating before running this TweenSacle.
        DisableAfterForward,		// Disable after tween with Direction.Forward is finished
    }

	/// <summary>
	/// Numbers are set explicitly, so reordering members keeps any stored values unchanged.
	/// </summary>
	[DoNotObfuscateNGUI]
    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
        IgnoreDisabledState = 2,
    }
}
