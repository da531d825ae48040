/// <summary>
/// The camera groups offered by the replay camera select menu, as ReplayManager.ReplayCameraModeEnum values.
/// </summary>
public class CameraStay
{
	public enum Enum
	{
		Crane = (int)ReplayManager.ReplayCameraModeEnum.AROUND,			// 周回
		Solo = (int)ReplayManager.ReplayCameraModeEnum.NEAR,				// 近接
		Free = (int)ReplayManager.ReplayCameraModeEnum.FLYPASS,			// 通過
		Guest = (int)ReplayManager.ReplayCameraModeEnum.TARGETFIRST,		// 標的機
		Squall = (int)ReplayManager.ReplayCameraModeEnum.CHASERFIRST,	// 追跡機
	}
}
