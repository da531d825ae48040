public enum MissionMode
{
	Mission = 0, // 通常のゲームループ 
	Standby = 1, // ゲーム開始待機中 
	Pause = 2, // ポーズ中 
}
