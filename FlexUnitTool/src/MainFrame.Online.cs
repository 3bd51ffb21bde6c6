/*
 * Handles the main frame's online operations: changing the start I/O number, writing, reading and
 * verifying the unit, and starting or stopping the unit. Write and read both go through
 * ExecuteDataTrans. It pauses the monitor thread and shows the transfer dialog on a separate task.
 * Once the dialog is ready it runs the transfer job, then closes the dialog and restarts
 * monitoring if the monitor or the watch was running. A read either rebuilds the whole diagram
 * from the unit's data or, in verify mode, builds a hidden diagram and lists its differences from
 * the displayed one. Every failed call hands its three-element result array to
 * ProcessDataTransError.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// Flexユニット作成ツールメインフレーム(オンライン：先頭I/O番号設定、ユニット書込み/読出し/照合、ユニット動作開始/停止)
    /// </summary>
    public partial class MainFrame
    {
        #region 先頭I/O番号設定
        /// <summary>
        /// 先頭I/O番号設定画面を表示し、設定された番号に切り替える
        /// </summary>
        private void ProcessStartIOSetting()
        {
            // The dialog opens with the current number text as its starting value.
            using (StartIOSettingDlg dlg = new StartIOSettingDlg(mStrIONumber))
            {
                // Cancel, or confirming the same text, changes nothing, so the project is not
                // marked edited for a no-op.
                if ((dlg.ShowDialog(this) != DialogResult.OK) || dlg.StartIONumber.Equals(mStrIONumber))
                {
                    return;
                }

                mStrIONumber = dlg.StartIONumber;
                // The text is parsed as hexadecimal, e.g. "0010" becomes 16, and the log prints it
                // back as four hex digits.
                mIONumber = Convert.ToInt32(mStrIONumber, 16);
                Logger.Info(string.Format(" IO Number : {0,0:X4}", mIONumber));

                // プロジェクトに保存する先頭I/O番号
                mDataMng.StartupArgs[0] = mStrIONumber;
                // Without a diagram only the stored number and the status bar change; with one,
                // the new number is pushed into it and the project counts as edited.
                if (mAllCircuit != null)
                {
                    mAllCircuit.SetIoNumber(mIONumber);
                    ProjectManage.GetInstance().IsProjectEdited = true;
                }
                toolStripStatusLabel2.Text = Properties.Resources.StartIONumber_StatusBar + ":" + mStrIONumber;
            }
        }
        #endregion

        #region ユニット書込み/読出し/照合
        /// <summary>
        /// ユニット書込み(NowTransMode：UnitWriteFPGA または UnitWriteFlash_FPGA)
        /// </summary>
        private void WriteUnit()
        {
            // The mode is copied before the transfer because NowTransMode is reset to ModeNone
            // afterwards, while the lambda needs the original value.
            TransMode transMode = NowTransMode;
            // The job fills the three result codes; the monitor error log in the watch code labels
            // them function, communication and unit.
            uint[] res = new uint[3];

            // Errors are reported only after ExecuteDataTrans returns, so the transfer dialog is
            // already closed and the monitor already resumed.
            if (!ExecuteDataTrans(result => mDataTrans.WriteUnit(mIONumber, transMode, mAllCircuit, ref result), res))
            {
                ProcessDataTransError(res);
            }
            // The reset comes after the transfer because ExecuteDataTrans reads NowTransMode to
            // build its dialog.
            NowTransMode = TransMode.ModeNone;
        }

        /// <summary>
        /// ユニット読出し(NowTransMode：UnitRead は全体図を読み出したデータで作り直し、UnitVerify は照合する)
        /// </summary>
        private void ReadUnit()
        {
            TransMode transMode = NowTransMode;
            uint[] res = new uint[3];
            // These locals are filled through out parameters inside the lambda; they get initial
            // values so they are definitely assigned for use after the call.
            PrjFileStruct_OverAll prjData = new PrjFileStruct_OverAll();
            SsiEncoderInfo ssiData = new SsiEncoderInfo();
            CompareInfo compareData = new CompareInfo();
            PatternDataInfo patternData = new PatternDataInfo();
            CommentInfo commentData = new CommentInfo();

            bool ok = ExecuteDataTrans(result =>
            {
                bool readOk = mDataTrans.ReadUnit(mIONumber, transMode, out prjData, out ssiData, out compareData, out patternData, out commentData, ref result);
                // Verification runs inside the job, so it happens while the transfer dialog is
                // still open and the monitor is still paused.
                if (readOk && (TransMode.UnitVerify == transMode))
                {
                    // The verify list title is the unit name followed by the I/O number text in
                    // parentheses.
                    string unitName = string.Format("{0} ({1})", DZClientManager.GetInstance(ApplicationMode.APP_MODE_NONE).GetUnitName(), mStrIONumber);
                    Verify(prjData.prjData, ssiData, compareData, patternData, VERIFY_KIND.UNIT_VERIFY, unitName);
                }
                return readOk;
            }, res);

            // On failure nothing is rebuilt and the current diagram stays as it was.
            if (!ok)
            {
                ProcessDataTransError(res);
                return;
            }

            if (TransMode.UnitVerify == transMode)
            {
                // mVerifyListForm is null when everything matched, because Verify then disposes
                // it; setting TopMost on and off brings the list to the front without pinning it
                // there.
                if (null != mVerifyListForm)
                {
                    mVerifyListForm.TopMost = true;
                    mVerifyListForm.TopMost = false;
                }
                return;
            }

            // 読み出したデータで全体図を作り直す
            Cursor.Current = Cursors.WaitCursor;
            // The current project is cleared first so the read units replace the diagram rather
            // than add to it; undo history is dropped because it refers to the cleared diagram.
            this.ClearProject();
            ProjectManage.GetInstance().Clear();
            DeploymentUnitsData(DiagramArrangeMode.UNIT, prjData, ssiData, compareData, patternData);
            this.DeploymentComment(commentData);
            // The rebuilt diagram is not saved anywhere yet, so it is flagged as edited.
            ProjectManage.GetInstance().IsProjectEdited = true;
            this.CreateImageMap(false);
            this.mUndoRedoManager.Clear();
            editMenuItem_undo.Enabled = false;
            editMenuItem_redo.Enabled = false;
            this.SetFileNameToTitleBar();
            this.ToolBarIconCntrl();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// データ転送画面を表示してユニットとの転送を行う。転送中はモニタを一時停止する。
        /// </summary>
        /// <param name="job">転送処理(結果を res に設定し、正常なら true)</param>
        /// <param name="res">結果</param>
        private bool ExecuteDataTrans(Func<uint[], bool> job, uint[] res)
        {
            // Returns the job's result, or false if the job throws, because the exception leaves
            // before ret is set.
            bool ret = false;

            // モニタスレッドを一時停止します。
            mDataTrans.MonitorProcPause();
            // The monitor thread is paused just before this so monitoring does not run during the
            // transfer.
            Cursor.Current = Cursors.WaitCursor;

            // The form is kept in mDataTransFm only for the duration of the transfer and is set
            // back to null afterwards.
            using (mDataTransFm = new DataTransForm(this, NowTransMode))
            {
                // ShowDialog runs on a pool task so this thread is free to do the transfer;
                // WaitOne holds the job back until the form's ManualResetEvent is set.
                var dialogTask = Task.Factory.StartNew(() => mDataTransFm.ShowDialog());
                mDataTransFm.GetManualResetEvent.WaitOne();
                try
                {
                    // The job writes its result codes into res, and these reach FinalProc below.
                    ret = job(res);
                }
                finally
                {
                    // データ転送画面の終了
                    DataTransForm.DataTransFinal_Delegate transFinalDg = mDataTransFm.FinalProc;
                    object[] args = { res };
                    // FinalProc is called on the form's own thread with res. Waiting on the task
                    // means ShowDialog has returned before the using block disposes the form, and
                    // the finally makes this happen even if the job throws.
                    mDataTransFm.BeginInvoke(transFinalDg, args);
                    dialogTask.Wait();
                    dialogTask.Dispose();
                }
            }
            mDataTransFm = null;
            Cursor.Current = Cursors.Default;

            // The monitor thread restarts only if circuit monitoring was in Start or the watch was
            // running, the same rule UpdateMonitorProc applies; otherwise it stays paused.
            if ((mMonitorMode == MonitorMode.Start) ||
                ((mWatchManager != null) && (WatchState.WatchStart == mWatchManager.CurrentWatchState)))
            {
                mDataTrans.MonitorProcStart(IONumber);
            }
            return ret;
        }

        /// <summary>
        /// 照合：表示中の全体図・カウンタ詳細図と、読み出したデータから作った図を比べ、一致しない項目を一覧表示する
        /// </summary>
        private void Verify(PrjFileStruct prjData, SsiEncoderInfo ssiData, CompareInfo compData, PatternDataInfo patternData, VERIFY_KIND kind, string path)
        {
            // Open verify lists of every kind are closed before a new comparison starts.
            this.VerifyFormClose(VERIFY_KIND.ALL);

            VerifyInfoClass verifyInfo = new VerifyInfoClass();
            // The displayed diagram's list is taken before the read diagram is built.
            List<VerifyInfoClass.stControlInfo> dispList = GetVerifyControlsInfo(verifyInfo, mAllCircuit, mDataMng);
            List<VerifyInfoClass.stControlInfo> readList;

            // 照合用のデータ管理で読み出したデータの図を作る(画面には出さない)
            AllCircuitUC verifyCircuit = null;
            // VerifyFlag stays set only while the read data is turned into a diagram; the finally
            // clears it and disposes that diagram even if arranging throws.
            DataManage.VerifyFlag = true;
            try
            {
                DataManage verifyMng = DataManage.GetInstance();
                verifyCircuit = new AllCircuitUC(mAppMode, mIONumber);
                verifyCircuit.ExecType = AllCircuitUC.ENUM_EXEC_TYPE.VERIFY;
                // Pattern generator data is set before the units are arranged from the read
                // project data.
                PatternGenerator.SetPatternGeneratorData(patternData.pattern);
                verifyCircuit.UnitsArrange(DiagramArrangeMode.PROJECT, prjData, ssiData, compData);
                readList = GetVerifyControlsInfo(verifyInfo, verifyCircuit, verifyMng);

                // The counter detail diagrams created for the read data serve only this
                // comparison, so they are removed from the form and disposed, and the user address
                // setting instance is deleted.
                foreach (CounterUnit counter in verifyMng.GetAllCounterUnit())
                {
                    this.Controls.Remove(counter.DetailDiagram);
                    counter.DetailDiagram.Dispose();
                }
                UserAddressSetting.DeleteInstance();
            }
            finally
            {
                if (verifyCircuit != null)
                {
                    verifyCircuit.Dispose();
                }
                DataManage.VerifyFlag = false;
            }

            // A match count of zero shows a message and keeps no form; otherwise the list stays
            // open modelessly in mVerifyListForm.
            List<VerifyInfoClass.stVerifyControlInfo> verifyList = verifyInfo.CreateMergeList(dispList, readList);
            mVerifyListForm = new VerifyListForm(kind, path, verifyList);
            if (0 == mVerifyListForm.UnmatchCount)
            {
                mVerifyListForm.Dispose();
                mVerifyListForm = null;
                MessageBox.Show(this, Properties.Resources.VerifyMatch_Msg, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            mVerifyListForm.Show(this);
        }

        /// <summary>
        /// 全体図とカウンタ詳細図(タイトル順)のコントロール情報
        /// </summary>
        private static List<VerifyInfoClass.stControlInfo> GetVerifyControlsInfo(VerifyInfoClass verifyInfo, AllCircuitUC allCircuit, DataManage dataMng)
        {
            List<VerifyInfoClass.stControlInfo> list = new List<VerifyInfoClass.stControlInfo>();
            // The whole diagram comes first, then each counter detail sorted by title, so both
            // lists are built in the same order regardless of creation order.
            list.AddRange(verifyInfo.GetControlsInfoList(Properties.Resources.AllCircuitTitleName, VerifyInfoClass.VERIFY_KBN.ALL, allCircuit, allCircuit, allCircuit.GetConnectLine));

            foreach (CounterUnit counter in dataMng.GetAllCounterUnit().OrderBy(unit => unit.TitleName))
            {
                CounterDetailUC detail = counter.DetailDiagram;
                list.AddRange(verifyInfo.GetControlsInfoList(counter.TitleName, VerifyInfoClass.VERIFY_KBN.DETAIL, detail, detail, detail.GetConnectLine));
            }
            return list;
        }
        #endregion

        #region ユニット動作開始/停止
        /// <summary>
        /// ユニット動作開始
        /// </summary>
        private void StartUnitMotion()
        {
            // Start and stop use no transfer dialog and do not pause the monitor; only the wait
            // cursor marks the call.
            uint[] res = new uint[3];
            Cursor.Current = Cursors.WaitCursor;
            bool ok = mDataTrans.StartUnit(mIONumber, ref res);
            Cursor.Current = Cursors.Default;
            if (!ok)
            {
                ProcessDataTransError(res);
            }
        }

        /// <summary>
        /// ユニット動作停止
        /// </summary>
        private void StopUnitMotion()
        {
            uint[] res = new uint[3];
            Cursor.Current = Cursors.WaitCursor;
            bool ok = mDataTrans.StopUnit(mIONumber, ref res);
            Cursor.Current = Cursors.Default;
            if (!ok)
            {
                ProcessDataTransError(res);
            }
        }
        #endregion

        #region モニタ終了 / エラー表示
        /// <summary>
        /// モニタのデータ転送を終える(終了時、モニタ画面の後始末の前に呼ぶ)
        /// </summary>
        private void MonitorDataTransFinish()
        {
            // If mDataTrans was never created there is nothing to pause.
            if (mDataTrans != null)
            {
                mDataTrans.MonitorProcPause();
            }
        }

        /// <summary>
        /// 結果(uint[3])のエラーを表示する。I/O番号に応答するユニットがなければその旨を表示する。
        /// </summary>
        private void ProcessDataTransError(uint[] res)
        {
            // When no unit answers on the I/O number, a message naming the number and unit is
            // shown; every other result goes to ProcessingResultProc.
            if ((uint)EN_SD_FUNCRET.en_FUNCRET_NO_IOLINK == res[0])
            {
                string message = Properties.Resources.NoSupportUnit_Online + "\r\n"
                    + string.Format(Properties.Resources.NoSupportUnitNumber, mIONumber, DZClientManager.GetInstance(ApplicationMode.APP_MODE_NONE).GetUnitName());
                MessageBox.Show(this, message, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            DataTransClass.ProcessingResultProc(this, res);
        }
        #endregion
    }
}
