using System.Collections.Generic;
using C1.Win.C1Command;

namespace FlexUnitTool
{
    /// <summary>
    /// Flexユニット作成ツールメインフレーム(デバッグ：シミュレーション設定、ロジックアナライザ、シーケンスロギング／印刷するタブ)
    /// </summary>
    public partial class MainFrame
    {
        #region デバッグ
        /// <summary>
        /// シミュレーション設定画面を表示する
        /// </summary>
        private void DisplaySimulationSetting()
        {
            using (SimulationSettingForm form = new SimulationSettingForm(mIONumber))
            {
                form.ShowDialog(this);
            }
        }

        /// <summary>
        /// ロジックアナライザを起動する(ユニットの指定なし)
        /// </summary>
        private void DisplayLogicAnalyzer()
        {
            LogicAnalyzerMng logicAnalyzer = new LogicAnalyzerMng(mAppMode, mIONumber, mAllCircuit);
            logicAnalyzer.Initialize(LOGIC_ANALYZER_START_ID.START_ID_CONTEXTMENU_NO, (uint)UnitsKind.SYNC, 0);
            logicAnalyzer.StartLogicAnalyzer();
        }

        /// <summary>
        /// シーケンスロギング画面を表示する
        /// </summary>
        private void DisplaySeqLoggingForm()
        {
            using (SeqLoggingForm form = new SeqLoggingForm(mIONumber))
            {
                form.ShowDialog(this);
            }
        }
        #endregion

        #region 印刷
        /// <summary>
        /// 作業ウィンドウのタブ名(タブの並び順)
        /// </summary>
        public List<string> GetWorkWindowTabNames()
        {
            List<string> names = new List<string>();
            foreach (C1DockingTabPage page in this.c1DockingTab3.TabPages)
            {
                names.Add(page.Text);
            }
            return names;
        }
        #endregion
    }
}
