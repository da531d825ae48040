/// <summary>
/// メニュー用ボタンの横位置設定値
/// </summary>
public enum MenuButtonAlignEnum
{
    Left,
    Center,
    Right
}
