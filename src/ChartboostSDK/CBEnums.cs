/*
 * Three Chartboost enums: status-bar handling, click error kinds and level categories.
 */
namespace ChartboostSDK
{

	public enum CBStatusBarBehavior
	{
		Ignore = 0,
		RespectButtons = 1 << 0,
		Respect = 1 << 1,
	};

	public enum CBClickError
	{
		UriInvalid,
		UriUnrecognized,
		AgeGateFailure,
		Internal,
	}

	public enum CBLevelType
	{
		/// <summary>
		/// Numbering starts at 1, so the following members take 2 to 5.
		/// </summary>
		HIGHEST_LEVEL_REACHED = 1,
		CURRENT_AREA, 
		CHARACTER_LEVEL, 
		OTHER_SEQUENTIAL, 
		OTHER_NONSEQUENTIAL
	}

}
