/*
 * Groups enums for playback triggers, run direction and enable or disable conditions around
 * playback.
 */
namespace AnimationOrTween
{
	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}

	public enum Direction
	{
		/// <summary>
		/// Values are -1, 0 and 1, so a direction can serve as a sign, with Toggle at zero.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}

	public enum DisableCondition
	{
		/// <summary>
		/// Values mirror Direction, so -1 pairs with Reverse and 1 with Forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
