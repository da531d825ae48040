public enum LockOnState
{
	SLEEP = 0, // ロック不可状態 
	ACTIVE = 1, // ロックオン中 
	LOCK = 2, // ミサイルロック中 
}
