using C1.Win.C1Command;

namespace FlexUnitTool
{
    /// <summary>
    /// 作業ウィンドウ（全体図・カウンタ詳細図）のタブ
    /// </summary>
    public class CustomDockingTab : C1DockingTab
    {
    }
}
