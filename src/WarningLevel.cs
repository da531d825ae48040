/// <summary>
/// 警報レベル
/// </summary>
public enum WarningLevel
{
	Caution,
	Warning,
	Danger,
	/// <summary>
	/// Non comes after Danger, so as an integer it compares highest.
	/// </summary>
	Non,
};
