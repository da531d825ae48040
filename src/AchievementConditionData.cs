/// <summary>
/// 実績解除条件
/// </summary>
public enum ACHIEVEMENT_HEADER
{
	ID,
	NUMBER,
	NAME,
	CONDITION,
	IS_STEAM,

	/// <summary>
	/// Must stay last, because its value counts the columns above it.
	/// </summary>
	HEADER_SUM,
};

/// <summary>
/// 実績システムモード
/// </summary>
public enum ACHIEVEMENT_SYSTEM_MODE
{
	SteamOnline = 0,		// Steam オンライン
	SteamOffline,			// Steam オフライン
	SteamMissing,			// Steam サーバーパラメータ取得失敗
	Local,					// ローカル独自
	Non,					// 同期なし
}
