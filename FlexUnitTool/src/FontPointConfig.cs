namespace FlexUnitTool
{
    /// <summary>
    /// フォント設定の対象
    /// </summary>
    public enum FontPointConfig : int
    {
        unitFont = 0,   // ユニット内の表示
        mainMenu,       // メインメニュー
    }
}
