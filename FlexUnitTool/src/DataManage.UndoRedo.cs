/*
 * Holds layout constants and static state for the DataManage singleton, plus a nested snapshot
 * class that records and replays the editor state for undo and redo. A snapshot is filled from
 * DataManage.GetInstance() by SetUnitData and SetCommentData, each of which builds one per-part
 * info object and lets the live part write its state into it through SetUndoRedo. Restoring runs
 * the other way: the unit overload of GetUndoRedo finds or recreates each unit and pushes the
 * saved state back, and only after that may the comment overload run, because restored comments
 * can hang off recreated counter units. IsExist lets a caller test whether a live unit belongs to
 * the snapshot.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Reflection;

namespace FlexUnitTool
{
    public partial class DataManage : IDisposable
    {
        #region 定数定義
        private static readonly String USER_LIB_XML_FILE_NAME = "userLib.xml";

        #endregion

        #region staticメンバー定義
        /// <summary>
        /// Size per unit kind, indexed by casting a ConstClass.UnitsType value to int; the Y
        /// origins below read Height from it. Static initializers in one file run in textual order,
        /// so this array must stay above those offsets or they will read a null array when the type
        /// initializes.
        /// </summary>
        private static readonly Size[] mUnitSetSize = { new Size(0, 0), new Size(340, 170), new Size(340, 30), new Size(340, 30), new Size(340, 30), new Size(340, 30), new Size(340, 280), new Size(280, 480), new Size(300, 300), new Size(240, 110), new Size(400, 180), new Size(400, 180), new Size(400, 30), new Size(0, 0), new Size(0, 0) };
        /// <summary>
        /// Five horizontal origins, one per panel block of the layout; each Y origin below is
        /// measured from the top of its block.
        /// </summary>
        private static readonly int[] PanelBlockOffset_X = { -20, 650, 1320, 1920,2500}; 
        
        // Inユニット Y軸原点取得
        private static readonly int IN_Offset_Y = 70;
        // シンクロユニット Y軸原点取得
        private static readonly int SYNC_Offset_Y = IN_Offset_Y + (mUnitSetSize[(int)ConstClass.UnitsType.INPUT].Height + 10) * 12 + 5;
        // Yユニット Y軸原点取得
        private static readonly int Y_Offset_Y = SYNC_Offset_Y + (mUnitSetSize[(int)ConstClass.UnitsType.SYNC].Height + 10);
        // Outユニット Y軸原点取得
        private static readonly int OUTPUT_Offset_Y = Y_Offset_Y + (mUnitSetSize[(int)ConstClass.UnitsType.ZUNIT].Height + 10) * 16;
        // OutユニットDIF Y軸原点取得
        private static readonly int OUTPUT_DIF_Offset_Y = OUTPUT_Offset_Y + (mUnitSetSize[(int)ConstClass.UnitsType.OUTPUT].Height + 10) * 8;

        // Outユニット Y軸原点取得
        private static readonly int OUT_Offset_Y = 70;
        // Outユニット DIF Y軸原点取得
        private static readonly int OUT_DIF_Offset_Y = OUT_Offset_Y + (mUnitSetSize[(int)ConstClass.UnitsType.OUT_OUTPUT].Height + 10) * 8;
        // SIユニット Y軸原点取得
        private static readonly int SI_Offset_Y = OUT_DIF_Offset_Y + (mUnitSetSize[(int)ConstClass.UnitsType.OUT_DIF_OUTPUT].Height + 10) * 6+5;

        // Parallelユニット Y軸原点取得
        private static readonly int Parallel_Offset_Y = 70;

        //SSIユニット Y軸原点取得
        private static readonly int SSI_Offset_Y = OUT_DIF_Offset_Y;

        // Counterユニット Y軸原点取得
        private static readonly int Counter_Offset_Y = 70;

        //Logic_Operationユニット Y軸原点取得
        private static readonly int Logic_Operation_Offset_Y = 70;
        #endregion

        #region ログ管理
        /// <summary>
        /// A log4net logger named after the declaring type, resolved through reflection once when
        /// the type initializes.
        /// </summary>
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType
            );
        #endregion

        #region staticフィールド
        /// <summary>
        /// Created eagerly in a static initializer, so the instance exists before the first call
        /// that goes through GetInstance.
        /// </summary>
        private static DataManage _Instance = new DataManage();
        private static DataManage _InstanceVerify = null;
        private static bool _VerifyFlag = false;
        #endregion

        /// <summary>
        /// One undo/redo step: per-kind lists of unit snapshots, comment snapshots, the comment
        /// copy buffer and a few flags. It is marked Serializable, so every type it holds has to be
        /// serializable as well.
        /// </summary>
        [Serializable]
        public class UndoRedoInfo
        {
            private List<ParallelUnit.UndoRedoInfo> mParallelList;
            private List<SSIUnit.UndoRedoInfo> mSSIList;
            private List<CounterUnit.UndoRedoInfo> mCounterList;
            private List<LogicOperationUnit.UndoRedoInfo> mLogicList;
            private List<OutUnit.UndoRedoInfo> mOutList;
            private List<YUnit.UndoRedoInfo> mYList;
            private List<InUnit.UndoRedoInfo> mInList;
            private List<SIUnit.UndoRedoInfo> mSiList;
            public PrjYInfo[] mYInfoArray;
            /// <summary>
            /// Copied back into ProjectManage.IsProjectEdited first thing when units are restored.
            /// </summary>
            public bool mIsProjectEdit;
            private List<CommentPartsUC.UndoRedoInfo> mCommentList;
            /// <summary>
            /// Stays NONE unless SetCommentData finds an active copy buffer; mCopyComment is only
            /// filled in that case.
            /// </summary>
            private COPY_MODE mCopyMode;
            private CommentPartsUC.UndoRedoInfo mCopyComment;
            public bool mCommentDispState;
            public List<String> mAllScaleTabs;
            public List<ScaleInfo> mAllScaleInfos;

            /// <summary>
            /// Every list starts empty, so a snapshot that is never filled restores nothing. The
            /// comment display state, however, is read from the singleton at construction time, so
            /// it reflects the moment the snapshot is made.
            /// </summary>
            public UndoRedoInfo()
            {
                mParallelList = new List<ParallelUnit.UndoRedoInfo>();
                mSSIList = new List<SSIUnit.UndoRedoInfo>();
                mLogicList = new List<LogicOperationUnit.UndoRedoInfo>();
                mCounterList = new List<CounterUnit.UndoRedoInfo>();
                mOutList = new List<OutUnit.UndoRedoInfo>();
                mYList = new List<YUnit.UndoRedoInfo>();
                mInList = new List<InUnit.UndoRedoInfo>();
                mSiList = new List<SIUnit.UndoRedoInfo>();
                mYInfoArray = null;
                mCommentList = new List<CommentPartsUC.UndoRedoInfo>();
                mCopyMode = COPY_MODE.NONE;
                mCopyComment = null;
                mCommentDispState = DataManage.GetInstance().CommentDispState;
                mAllScaleTabs = new List<string>();
                mAllScaleInfos = new List<ScaleInfo>();
            }

            /// <summary>
            /// Records every unit in DataManage.UnitsList, sorting the keys with SortSelector first
            /// so that each per-kind list is built in a stable order. A null unit list leaves every
            /// list empty.
            /// </summary>
            public void SetUnitData()
            {
                Dictionary<String, UnitsBaseUC> _unitList = DataManage.GetInstance().UnitsList;

                if (_unitList != null)
                {
                    //DefaultNameを自然順ソートしてから、やり直し情報取得
                    var sortedUnitList = _unitList.OrderBy(x => DataManage.SortSelector(x));

                    // Each key is routed by its default-name prefix, and the first branch that
                    // matches wins, so the order of these tests decides where a key goes when one
                    // prefix starts another. A key that matches no prefix is not recorded.
                    foreach (KeyValuePair<string, UnitsBaseUC> item in sortedUnitList)
                    {
                        // Unlike the other kinds, this test uses >=, so a key equal to the bare
                        // PARALLEL prefix is still recorded. Every other kind needs at least one
                        // character after its prefix.
                        if (item.Key.Length >= ConstClass.UnitsDefaultName[(int)ConstClass.UnitsType.PARALLEL].Length &&
                            item.Key.StartsWith(ConstClass.UnitsDefaultName[(int)ConstClass.UnitsType.PARALLEL]))
                        {
                            // The info is built from the unit, and then the unit fills it through
                            // SetUndoRedo before it is stored in the list.
                            ParallelUnit.UndoRedoInfo pInfo =
                                new ParallelUnit.UndoRedoInfo((ParallelUnit)item.Value);
                            ((ParallelUnit)item.Value).SetUndoRedo(pInfo);
                            mParallelList.Add(pInfo);
                        }
                        else if (item.Key.Length > ConstClass.UnitsDefaultName[(int)ConstClass.UnitsType.SSI].Length &&
                            item.Key.StartsWith(ConstClass.UnitsDefaultName[(int)ConstClass.UnitsType.SSI]))
                        {
                            SSIUnit.UndoRedoInfo ssiInfo =
                                new SSIUnit.UndoRedoInfo((SSIUnit)item.Value);
                            ((SSIUnit)item.Value).SetUndoRedo(ssiInfo);
                            mSSIList.Add(ssiInfo);
                        }
                        else if (item.Key.Length > ConstClass.UnitsDefaultName[(int)ConstClass.UnitsType.COUNTER].Length &&
                            item.Key.StartsWith(ConstClass.UnitsDefaultName[(int)ConstClass.UnitsType.COUNTER]))
                        {
                            CounterUnit.UndoRedoInfo cInfo =
                                new CounterUnit.UndoRedoInfo((CounterUnit)item.Value);
                            ((CounterUnit)item.Value).SetUndoRedo(cInfo);
                            mCounterList.Add(cInfo);
                        }
                        else if (item.Key.Length > ConstClass.UnitsDefaultName[(int)ConstClass.UnitsType.LOGICAL_OPERATION].Length &&
                            item.Key.StartsWith(ConstClass.UnitsDefaultName[(int)ConstClass.UnitsType.LOGICAL_OPERATION]))
                        {
                            LogicOperationUnit.UndoRedoInfo lInfo =
                                new LogicOperationUnit.UndoRedoInfo((LogicOperationUnit)item.Value);
                            ((LogicOperationUnit)item.Value).SetUndoRedo(lInfo);
                            mLogicList.Add(lInfo);
                        }
                        else if (item.Key.Length > ConstClass.UnitsDefaultName[(int)ConstClass.UnitsType.OUT_OUTPUT].Length &&
                            item.Key.StartsWith(ConstClass.UnitsDefaultName[(int)ConstClass.UnitsType.OUT_OUTPUT]))
                        {
                            OutUnit.UndoRedoInfo oInfo =
                                new OutUnit.UndoRedoInfo((OutUnit)item.Value);
                            ((OutUnit)item.Value).SetUndoRedo(oInfo);
                            mOutList.Add(oInfo);
                        }
                        else if (item.Key.Length > ConstClass.UnitsDefaultName[(int)ConstClass.UnitsType.ZUNIT].Length &&
                            item.Key.StartsWith(ConstClass.UnitsDefaultName[(int)ConstClass.UnitsType.ZUNIT]))
                        {
                            YUnit.UndoRedoInfo yInfo =
                                new YUnit.UndoRedoInfo((YUnit)item.Value);
                            ((YUnit)item.Value).SetUndoRedo(yInfo);
                            mYList.Add(yInfo);
                        }
                        else if (item.Key.Length > ConstClass.UnitsDefaultName[(int)ConstClass.UnitsType.INPUT].Length &&
                            item.Key.StartsWith(ConstClass.UnitsDefaultName[(int)ConstClass.UnitsType.INPUT]))
                        {
                            InUnit.UndoRedoInfo iInfo =
                                new InUnit.UndoRedoInfo((InUnit)item.Value);
                            ((InUnit)item.Value).SetUndoRedo(iInfo);
                            mInList.Add(iInfo);
                        }
                        else if (item.Key.Length > ConstClass.UnitsDefaultName[(int)ConstClass.UnitsType.SI].Length &&
                            item.Key.StartsWith(ConstClass.UnitsDefaultName[(int)ConstClass.UnitsType.SI]))
                        {
                            SIUnit.UndoRedoInfo siInfo =
                                new SIUnit.UndoRedoInfo((SIUnit)item.Value);
                            ((SIUnit)item.Value).SetUndoRedo(siInfo);
                            mSiList.Add(siInfo);
                        }
                    }
                }
            }

            /// <summary>
            /// Snapshots every comment part in DataManage.CommentPartsList, in list order, then the
            /// comment copy buffer. The list order is kept because the restore step rebuilds the
            /// list and the front-to-back stacking in that same order.
            /// </summary>
            public void SetCommentData()
            {
                List<CommentPartsUC> _commentPartsList = DataManage.GetInstance().CommentPartsList;
                int i;

                if (_commentPartsList.Count > 0)
                {
                    for (i = 0; i < _commentPartsList.Count; i++)
                    {
                        CommentPartsUC.UndoRedoInfo urInfo = new CommentPartsUC.UndoRedoInfo(_commentPartsList[i]);
                        _commentPartsList[i].SetUndoRedo(urInfo);
                        mCommentList.Add(urInfo);
                    }
                }
                // The part waiting in the copy buffer is saved as its own info together with the
                // copy mode, so a pending copy or cut survives undo.
                CommentCopyData cpData = DataManage.GetInstance().CommentCopyData;
                if (cpData.copyMode != COPY_MODE.NONE)
                {
                    mCopyMode = cpData.copyMode;
                    mCopyComment = new CommentPartsUC.UndoRedoInfo(cpData.copyPart);
                }
            }

            //元に戻す対象ユニットを生成して元に戻す
            public void GetUndoRedo(DataManage dataManage, AllCircuitUC allCircuit, List<UnitsBaseUC> addUnitList, MainFrame mainFrame)
            {
                // Restores the project's edited flag before any unit changes.
                ProjectManage.GetInstance().IsProjectEdited = mIsProjectEdit;

                // Units are matched by default name. Parallel, SSI, Counter and Logic units that
                // are missing from the unit list are recreated, wired to block events, added to
                // the unit panel and reported to the caller through addUnitList. The other kinds
                // are only looked up, so they must still exist.
                UnitsBaseUC baseUnit = null;

                //Parallelユニット
                for (int i = 0; i < mParallelList.Count; i++)
                {
                    baseUnit = dataManage.GetUnitData(mParallelList[i].baseUndoRedo.mDefaultName, false);

                    ParallelUnit pUnit = baseUnit as ParallelUnit;

                    //Unitsリストにないユニットはユニットを生成する
                    if (baseUnit == null)
                    {
                        pUnit = mParallelList[i].CreateUnit();
                        allCircuit.AddBlockEvent(pUnit);
                        allCircuit.mUnitPanel.Controls.Add(pUnit);
                        addUnitList.Add(pUnit);
                    }
                    // Runs for both found and recreated units; this is where the saved state
                    // overwrites the current one.
                    pUnit.GetUndoRedo(mParallelList[i]);
                }

                //SSIユニット
                for (int i = 0; i < mSSIList.Count; i++)
                {
                    baseUnit = dataManage.GetUnitData(mSSIList[i].baseUndoRedo.mDefaultName, false);

                    SSIUnit sUnit = baseUnit as SSIUnit;

                    //Unitsリストにないユニットはユニットを生成する
                    if (baseUnit == null)
                    {
                        sUnit = mSSIList[i].CreateUnit();
                        allCircuit.AddBlockEvent(sUnit);
                        allCircuit.mUnitPanel.Controls.Add(sUnit);
                        addUnitList.Add(sUnit);
                    }

                    //復元後もデータフレームがあるか判定
                    bool dispNotCheck = sUnit.DataFrameSettingDispFlg;
                    //元に戻すデータフレームがあって、ユニットに無い場合
                    if (dispNotCheck)
                    {
                        sUnit.CreateSelectBox(sUnit.DataFrameSettingBtn, null);
                    }

                    // The same flag is reused as an out value. When GetUndoRedo sets it, the main
                    // frame is told to show this unit's settings.
                    sUnit.GetUndoRedo(mSSIList[i], out dispNotCheck);
                    //新規のユニットに元に戻すデータフレームが無い場合
                    if (dispNotCheck)
                    {
                        mainFrame.DispSettingUnit = sUnit;
                    }
                }

                //Counterユニット
                for (int i = 0; i < mCounterList.Count; i++)
                {
                    baseUnit = dataManage.GetUnitData(mCounterList[i].baseUndoRedo.mDefaultName, false);

                    CounterUnit cUnit = baseUnit as CounterUnit;

                    //Unitsリストにないユニットはユニットを生成する
                    if (baseUnit == null)
                    {
                        // 詳細図は開いた時と同じ倍率100%で作り直す(全体図の倍率を使わない)
                        dataManage.AddAllScaleInfo(mCounterList[i].baseUndoRedo.mTitleName);
                        cUnit = mCounterList[i].CreateUnit();
                        allCircuit.AddBlockEvent(cUnit);
                        allCircuit.mUnitPanel.Controls.Add(cUnit);
                        addUnitList.Add(cUnit);

                        // A recreated counter also needs its node back in the navigation tree;
                        // units that were found keep their existing node.
                        mainFrame.NaviTVAddCounterNode(cUnit);
                    }
                    cUnit.GetUndoRedo(mCounterList[i]);
                }

                //Logicユニット
                for (int i = 0; i < mLogicList.Count; i++)
                {
                    baseUnit = dataManage.GetUnitData(mLogicList[i].baseUndoRedo.mDefaultName, false);

                    LogicOperationUnit lUnit = baseUnit as LogicOperationUnit;

                    if (baseUnit == null)
                    {
                        lUnit = mLogicList[i].CreateUnit();
                        allCircuit.AddBlockEvent(lUnit);
                        allCircuit.mUnitPanel.Controls.Add(lUnit);
                        addUnitList.Add(lUnit);
                    }
                    lUnit.GetUndoRedo(mLogicList[i]);                    
                }

                //Outユニット
                for (int i = 0; i < mOutList.Count; i++)
                {
                    // Out, Y, In and SI units are never recreated here. A name that is not in the
                    // unit list gives null, and the call below then throws.
                    baseUnit = dataManage.GetUnitData(mOutList[i].baseUndoRedo.mDefaultName, false);

                    OutUnit oUnit = baseUnit as OutUnit;
                    oUnit.GetUndoRedo(mOutList[i]);
                }

                //Yユニット
                for (int i = 0; i < mYList.Count; i++)
                {
                    baseUnit = dataManage.GetUnitData(mYList[i].baseUndoRedo.mDefaultName, false);

                    YUnit yUnit = baseUnit as YUnit;
                    yUnit.GetUndoRedo(mYList[i]);
                }

                //Inユニット
                for (int i = 0; i < mInList.Count; i++)
                {
                    baseUnit = dataManage.GetUnitData(mInList[i].baseUndoRedo.mDefaultName, false);

                    InUnit inUnit = baseUnit as InUnit;
                    inUnit.GetUndoRedo(mInList[i]);
                }

                //SIユニット
                for (int i = 0; i < mSiList.Count; i++)
                {
                    baseUnit = dataManage.GetUnitData(mSiList[i].baseUndoRedo.mDefaultName, false);

                    SIUnit siUnit = baseUnit as SIUnit;
                    siUnit.GetUndoRedo(mSiList[i]);
                }
            }

            //元に戻す対象Commentを生成して元に戻す
            public void GetUndoRedo(DataManage dataManage, AllCircuitUC allCircuit, MainFrame mainFrame)
            {
                //Units作成の後に実行すること

                List<CommentPartsUC> _commentList = dataManage.CommentPartsList;
                int i;
                int j;
                bool isFound;

                //保存時に存在しないコメントパーツを削除する
                for (i = _commentList.Count - 1; i >= 0; i--)
                {
                    isFound = false;
                    for (j = 0; j < mCommentList.Count; j++)
                    {
                        if (mCommentList[j].mCommentID == _commentList[i].CommentID)
                        {
                            isFound = true;
                            break;
                        }
                    }
                    if (!isFound)
                    {
                        dataManage.DeleteCommentParts(_commentList[i]);
                    }
                }

                //_commentListを削除済チェック用リストにする
                List<CommentPartsUC> _commentListDelChk = new List<CommentPartsUC>();
                for (i = 0; i < _commentList.Count; i++)
                {
                    _commentListDelChk.Add(_commentList[i]);
                }
                _commentList.Clear();

                //保存時のコメントパーツを復元する
                for (i = 0; i < mCommentList.Count; i++)
                {
                    CommentPartsUC commentParts = null;

                    for (j = 0; j < _commentListDelChk.Count; j++)
                    {
                        if (mCommentList[i].mCommentID == _commentListDelChk[j].CommentID)
                        {
                            commentParts = _commentListDelChk[j];
                            break;
                        }
                    }

                    // Parts that have no survivor are recreated under a parent picked by the saved
                    // parent name: either the overview control, or the detail diagram of the
                    // counter unit with that name. If neither matches, the parent stays null.
                    if (commentParts == null)
                    {
                        System.Windows.Forms.UserControl parent = null;

                        if (mCommentList[i].mParentName.Equals("AllCircuitUC"))
                        {
                            parent = allCircuit;
                        }
                        else
                        {
                            UnitsBaseUC unit = dataManage.GetUnitData(mCommentList[i].mParentName, false);
                            CounterUnit counter = unit as CounterUnit;
                            if (counter != null)
                            {
                                parent = counter.DetailDiagram;
                            }
                        }

                        CommentPartsUC _commentParts = mCommentList[i].CreateComment(parent);

                        mainFrame.AddComment(parent, _commentParts, false);
                    }
                    else
                    {
                        // Reusing the existing control keeps its handlers and identity. Calling
                        // BringToFront in snapshot order rebuilds the saved stacking, with the
                        // last part ending on top.
                        commentParts.GetUndoRedo(mCommentList[i]); //保存されたコメントパーツの属性を再設定する
                        _commentList.Add(commentParts); //dataManageに再登録する
                        commentParts.BringToFront();
                    }
                }
                // The survivor list is only scratch space and is not needed after this point.
                _commentListDelChk.Clear();
                _commentListDelChk = null;

                // The copy buffer gets a fresh part with no parent rather than a part that is
                // already placed in the diagram.
                if (mCopyMode != COPY_MODE.NONE)
                {
                    CommentPartsUC _copyComment = mCopyComment.CreateComment(null);
                    dataManage.CopyCommentParts(_copyComment, mCopyMode);
                }

                // The display flag is written to the field directly and is not set through the
                // CommentDispState member that the constructor read.
                dataManage.mCommentDispState = mCommentDispState;
            }

            //元に戻す対象Unitsかどうか
            public bool IsExist(UnitsBaseUC unit)
            {
                bool retVal = false;

                // The as casts pick the one list to search for this unit's kind; at most one of
                // the four results is non-null.
                ParallelUnit pUnit = unit as ParallelUnit;
                SSIUnit sUnit = unit as SSIUnit;
                CounterUnit cUnit = unit as CounterUnit;
                LogicOperationUnit lUnit = unit as LogicOperationUnit;

                if (pUnit != null)
                {
                    for (int i = 0; i < mParallelList.Count; i++)
                    {
                        if (unit.DefaultName == mParallelList[i].baseUndoRedo.mDefaultName)
                        {
                            retVal = true;
                            break;
                        }
                    }
                }
                else if (sUnit != null)
                {
                    for (int i = 0; i < mSSIList.Count; i++)
                    {
                        if (unit.DefaultName == mSSIList[i].baseUndoRedo.mDefaultName)
                        {
                            retVal = true;
                            break;
                        }
                    }
                }
                else if (cUnit != null)
                {
                    for (int i = 0; i < mCounterList.Count; i++)
                    {
                        if (unit.DefaultName == mCounterList[i].baseUndoRedo.mDefaultName)
                        {
                            retVal = true;
                            break;
                        }
                    }
                }
                else if (lUnit != null)
                {
                    for (int i = 0; i < mLogicList.Count; i++)
                    {
                        if (unit.DefaultName == mLogicList[i].baseUndoRedo.mDefaultName)
                        {
                            retVal = true;
                            break;
                        }
                    }
                }
                else
                {
                    // Kinds the restore never recreates are always treated as present in the
                    // snapshot.
                    retVal = true;
                }
                return retVal;
            }
        }
    }
}
