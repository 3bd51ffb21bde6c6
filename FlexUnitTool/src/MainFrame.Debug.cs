/*
 * Holds the Debug-menu actions of the main frame and the counter-detail part of printing.
 * Simulation setting, sequence logging and the logic analyzer each open modally for the frame's
 * current I/O number; the logic analyzer opens through a LogicAnalyzerMng started without a unit.
 * GetCounterDetailPrintImage captures a counter unit's detail diagram at scale 1, with drawing
 * paused and selections cleared. It appends that image to the print list, then lets the
 * input-signal and latch event helpers append theirs after it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using C1.Win.C1Command;

namespace FlexUnitTool
{
    /// <summary>
    /// Flexユニット作成ツールメインフレーム(デバッグ：シミュレーション設定、ロジックアナライザ、シーケンスロギング／印刷イメージ)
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
            // With CONTEXTMENU_NO, the SYNC kind and 0 are not written to the trigger view, which
            // keeps its earlier block and signal.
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
            // Names follow the page order of the work-window tab control.
            List<string> names = new List<string>();
            foreach (C1DockingTabPage page in this.c1DockingTab3.TabPages)
            {
                names.Add(page.Text);
            }
            return names;
        }

        /// <summary>
        /// 印刷する詳細図タブ分のイメージを取得(詳細図、入力信号イベント、ラッチイベント)
        /// </summary>
        /// <param name="tabName">詳細図のタブ名</param>
        /// <param name="prtInfo">イメージの追加先</param>
        public void GetCounterDetailPrintImage(string tabName, ref List<PrintImageInfo> prtInfo)
        {
            UnitsBaseUC unit = this.mDataMng.GetUnitData4TitleName(tabName);
            // A tab that is not a counter unit adds nothing to prtInfo.
            if (!(unit is CounterUnit))
            {
                return;
            }
            CounterDetailUC detailUC = ((CounterUnit)unit).DetailDiagram;
            // The previous flag is kept so that a caller that had already paused drawing still has
            // it paused afterwards.
            bool beforeValue = detailUC.DrawStopFg;
            try
            {
                // Pausing drawing, closing both selection boxes and clearing the selection keep
                // transient UI out of the capture.
                detailUC.DrawStopFg = true;
                detailUC.InputSignalEvent_DetectorSelectBox_Close();
                detailUC.LatchEvent_DetectorSelectBox_Close();
                detailUC.UnselectedAll();

                // 詳細図の強制等倍
                ScaleInfo sc = mDataMng.NowDispScaleInfo(detailUC);
                // The capture is taken at scale 1 so the printed size does not depend on the
                // user's zoom. Example: at 0.7 the diagram is switched to 1, captured, then set
                // back to 0.7.
                if (1 != sc.nowScale)
                {
                    ScaleChange(detailUC, 1, false);
                }
                Image detailImage = detailUC.GetCapture(CircuitBaseUC.ImageType.ImagePrint, PixelFormat.Format24bppRgb);
                PrintImageInfo prtImg = new PrintImageInfo();
                prtImg.imgStream = new ImageStream(detailImage);
                // Disposed right after the ImageStream is built from it.
                detailImage.Dispose();
                prtImg.PrintKind = PrintKind.PrtCounterBlock;
                prtImg.strHeaderInfo = tabName;
                prtInfo.Add(prtImg);

                // Appended in the order detail, input-signal events, latch events, which fixes the
                // print order for this tab.
                GetInputSignalEventPrintImage(tabName, detailUC, ref prtInfo);
                GetLatchEventPrintImage(tabName, detailUC, ref prtInfo);

                // スケールを元に戻す
                if (1 != sc.nowScale)
                {
                    ScaleChange(detailUC, sc.nowScale, false);
                }
            }
            finally
            {
                detailUC.DrawStopFg = beforeValue;
            }
        }
        #endregion
    }
}
