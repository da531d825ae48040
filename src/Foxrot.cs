/// <summary>
/// 照準コリメーションを変更する
/// </summary>
public enum Foxrot // A,B,C,ターゲット変更
{
	Empty, 
	Fox1,
	Fox2,
	Fox3,

	Rifle,
	BombsAway,
	Bruiser,
	GunsGunsGuns,
}
