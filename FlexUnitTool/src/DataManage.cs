/*
 * Keeps the editor's unit model in dictionaries: placed units keyed by name, output-only units in
 * a separate list, Y-operation entries keyed by slot number, and one zoom record per tab title.
 * AddUnit checks the argument shape and the per-kind limit, computes the unit's first register
 * address, registers the unit and scales its position; DelUnit, ClearUnits and GetUndoRedo remove
 * or rebuild those entries. Scale records must exist for a tab (AddAllScaleInfo or
 * ChangeActiveTabScale) before ChgScale will change them, and unit placement reads the same
 * records through NowDispScaleInfo. UpdateLatchCounterEventSelectInfo turns a counter's event
 * connector register data into latch event selection values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using IDZClientLibProxy;
using log4net;

namespace FlexUnitTool
{
    /// <summary>
    /// 再描画する情報
    /// </summary>
    public partial class DataManage : IDisposable
    {
        /// <summary>
        /// Maps a medium-class name to its small-class entries; GetUnitKindByTreeNode searches this
        /// one for every tree kind except the user library.
        /// </summary>
        private Dictionary<String, List<UnitTreeKindData>> mTreeNodeName;  //パーツリストツリー
        private Dictionary<String, List<UnitTreeKindData>> mTreeNodeUserLib;//パーツリストツリー
        /// <summary>
        /// Placed units keyed by the unit name given to AddUnit; the lookup helpers search the
        /// values by DefaultName, TitleName or first address rather than by key.
        /// </summary>
        private UnitListDictionary<string, UnitsBaseUC> mUnitsList;             //パーツリスト
        /// <summary>
        /// Y-operation entries keyed by slot number; GetUndoRedo restores keys 16 through 31 from
        /// the undo/redo snapshot.
        /// </summary>
        private Dictionary<ushort, PrjYInfo> mYInfoList;                   //Yオペ用_リストツリー
        /// <summary>
        /// Holds only OUTPUT and OUTPUT_DIF units, which are created with first address 0 and are
        /// counted apart from the units in mUnitsList.
        /// </summary>
        private Dictionary<string, UnitsBaseUC> mInvalidUnitsList;       //無効パーツリスト
        public const int prjUserAddressAllCircuitSetVal = -1;
        private bool mCommentDispState;
        /// <summary>
        /// Fallback scale returned by NowDispScaleInfo when the object's tab title is empty or has
        /// no entry in the per-tab table.
        /// </summary>
        private ScaleInfo m_NowDispScaleInfo;
        /// <summary>
        /// Zoom record per tab title; entries are added by AddAllScaleInfo or ChangeActiveTabScale
        /// and removed by DelAllScaleInfo, and initAllScaleValue empties the table.
        /// </summary>
        private Dictionary<string, ScaleInfo> m_AllScaleInfo;
        public float afterScaleValue;
        private const int UNITBLOCK_TOP_MARGIN = 70;
        private int mSimulatorStepIndex = 0;
        private Dictionary<ushort, ushort> mInitRegisterData = null;
        private string[] mStartupArgs;
        private bool _disposed = false;                         //解放済みかどうか

        public ST_LOGIANA_DATA_VIEW m_stLogiAnaDataView;

        /// <summary>現在の接続対象</summary>
        private UInt16 m_iCurrentCpuType;

        // ST-R1BD相当。リード・ライト要求状態を取得返却するためのコールバック関数を保持 START

        /// <summary>
        /// WatchState情報を返却する処理を保持。
        /// ※送信処理中は読み込まない方がよい為、使用者によりどのタイミングで更新するか制御させる。
        /// 
        /// Idzdllの呼び出しと同時に読み込むと、送信と受信が干渉して correct frame not found等のエラーになるので注意
        /// </summary>
        private Func<WatchState> requestWatchStateFunc = null;


        // ST-R1BD相当。リード・ライト要求状態を取得返却するためのコールバック関数を保持 END

        public FormKind GetFormKind(UserControl control)
        {
            // A null control, a control that is neither the all-circuit view nor counter related,
            // and a counter block address outside 0 to 7 all end up as FormKind.None.
            FormKind ret = FormKind.None;
            // Starts as the control itself, so a CounterDetailUC passed in directly is classified
            // by its own parent address without going through a CounterUnit.
            Control detailControl = control as Control;

            if (control == null)
            {
                ret = FormKind.None;
            }
            else if (control is AllCircuitUC)
            {
                ret = FormKind.AllCircuit;
            }
            else
            {
                // A counter unit is classified through its detail diagram, so the unit and its
                // detail view give the same form kind.
                if (control is CounterUnit)
                {
                    detailControl = (control as CounterUnit).DetailDiagram;
                }

                if (detailControl is CounterDetailUC)
                {
                    CounterDetailUC counterDetailUC = (detailControl as CounterDetailUC);

                    // Each block address picks the form kind with the same number; for example
                    // ParentCounterAD 3 gives CounterBlock3 and 8 falls to the default.
                    switch (counterDetailUC.ParentCounterAD)    // 親カウンタブロックアドレスで判定
                    {
                        case 0:
                            ret = FormKind.CounterBlock0;
                            break;

                        case 1:
                            ret = FormKind.CounterBlock1;
                            break;

                        case 2:
                            ret = FormKind.CounterBlock2;
                            break;

                        case 3:
                            ret = FormKind.CounterBlock3;
                            break;

                        case 4:
                            ret = FormKind.CounterBlock4;
                            break;

                        case 5:
                            ret = FormKind.CounterBlock5;
                            break;

                        case 6:
                            ret = FormKind.CounterBlock6;
                            break;

                        case 7:
                            ret = FormKind.CounterBlock7;
                            break;
                        default:
                            ret = FormKind.None;
                            break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// UserControlパーツからCustomPanelパーツを取得
        /// </summary>
        /// <param name="baseControl">CustomPanelを取得したいxUserControlパーツ</param>
        /// <returns></returns>
        public CustomPanel GetCustomPanel(UserControl baseControl)
        {
            // Only the all-circuit view and the counter detail view carry a unit panel; null or
            // any other control gives null, so callers must check the result.
            if (baseControl != null)
            {
                if(baseControl is AllCircuitUC)
                {
                    return ((AllCircuitUC)baseControl).mUnitPanel;
                }
                else if (baseControl is CounterDetailUC)
                {
                    return (( CounterDetailUC )baseControl).mUnitPanel;
                }
            }
            return null;
        }

        /// <summary>
        /// UserControlパーツからCustomPictureBoxパーツを取得
        /// </summary>
        /// <param name="baseControl">CustomPictureBoxを取得したいxUserControlパーツ</param>
        /// <returns></returns>
        public CustomPictureBox GetPictureBox(UserControl baseControl)
        {
            // Same type test as GetCustomPanel, returning the view's picture box instead, and null
            // for null or any other control.
            if (baseControl != null)
            {
                if (baseControl is AllCircuitUC)
                {
                    return ((AllCircuitUC)baseControl).GetPictBox;
                }
                else if (baseControl is CounterDetailUC)
                {
                    return ((CounterDetailUC)baseControl).GetPictBox;
                }
            }
            return null;
        }

        /// <summary>
        /// 指定したUndo/Redoに対して操作
        /// </summary>
        /// <param name="undoRedo">操作したいUndo/Redoのデータ</param>
        public void GetUndoRedo(UndoRedoInfo undoRedo, MainFrame mainFrame)
        {
            // Works in three steps: drop and dispose current units the snapshot does not contain,
            // let the snapshot recreate its units and register them at the all-circuit scale, then
            // restore Y slots and the remaining snapshot state.
            AllCircuitUC mAllCircuit = mainFrame.AllCircuit;

            foreach( KeyValuePair<string, UnitsBaseUC> item in UnitsList )
            {
                // A unit absent from the snapshot leaves the panel and the unit list; for a
                // counter its navigation node, tab and zoom record go too, all keyed by its
                // TitleName.
                if (!undoRedo.IsExist(item.Value))
                {
                    mAllCircuit.mUnitPanel.Controls.Remove(item.Value as Control);
                    DelUnit(item.Value.DefaultName);

                    // カウンターの場合はタブを削除
                    if (item.Value is CounterUnit)
                    {
                        CounterUnit counter = item.Value as CounterUnit;
                        mainFrame.NaviTVRemoveCounterNode(counter.TitleName);
                        mainFrame.RemoveCounterTabView(counter);
                        DelAllScaleInfo(counter.TitleName);
                    }
                }
            }

            List<UnitsBaseUC> mUndoRedoList = new List<UnitsBaseUC>();
            // This overload fills mUndoRedoList with the units the snapshot recreates; they are
            // not yet in mUnitsList and are added one by one in the loop below.
            undoRedo.GetUndoRedo(this, mAllCircuit, mUndoRedoList, mainFrame);

            for (int i = 0; i < mUndoRedoList.Count; i++)
            {
                // Every restored unit takes the all-circuit tab's current scale, since these units
                // are placed on the all-circuit panel.
                ScaleInfo scale = AllScaleInfo[Properties.Resources.AllCircuitTitleName];
                // GetUndoRedoで倍率を掛けた位置に置かれているので、倍率100%の位置に戻してから記憶する
                mUndoRedoList[i].Location = mUndoRedoList[i].InitLocation;
                // The 100% location is recorded before ChangeScale moves the unit again, so a
                // later zoom change starts from the unscaled position.
                mUndoRedoList[i].SetInitLocation();
                mUndoRedoList[i].ChangeScale(scale.nowScale);
                this.mUnitsList.Add(mUndoRedoList[i].DefaultName, mUndoRedoList[i]);
            }

            // Y-OperationのUndo./Redoを実施 (16～31)
            if (undoRedo.mYInfoArray != null)
            {
                // Snapshot index iCnt maps to Y slot 16 + iCnt; for example index 3 updates key
                // 19, and keys below 16 are not touched by this loop.
                for (ushort iCnt = 0; iCnt < 16; iCnt++)
                {
                    ushort iAddCnt = (ushort)(16 + iCnt);

                    // A nonzero y_Address counts as a used slot and replaces or adds the entry; a
                    // zero address means the slot is empty, so any existing entry for it is
                    // removed.
                    if (undoRedo.mYInfoArray[iCnt].y_Address != 0)  // 復帰時は常にAddressを保有していると想定する
                    {
                        if (this.mYInfoList.ContainsKey(iAddCnt) == true)
                        {
                            // 存在する場合は置き換え
                            this.mYInfoList[iAddCnt] = undoRedo.mYInfoArray[iCnt];
                        }
                        else
                        {
                            // 存在しないため追加
                            this.mYInfoList.Add(iAddCnt, undoRedo.mYInfoArray[iCnt]);
                        }
                    }
                    else
                    {
                        if (this.mYInfoList.ContainsKey(iAddCnt) == true)
                        {
                            // 存在する場合は削除の必要が発生
                            this.mYInfoList.Remove(iAddCnt);
                        }
                    }
                }
            }
            else
            {
                // setting.YInfoが null の場合は、既存のYInfoListをClearして削除する必要がある（Undo/Redo）
                this.mYInfoList.Clear();
            }

            // The second overload runs only after units and Y slots are back in place.
            undoRedo.GetUndoRedo(this, mAllCircuit, mainFrame);
        }

        #region 全体図表示の倍率比の処理
        /// <summary>
        /// 全体図倍率情報を初期化する
        /// </summary>
        public void initAllScaleValue()
        {
            // Resets the fallback scale to 1.0 and drops every per-tab record; until tabs are
            // registered again, ChgScale leaves them unchanged because it ignores unknown titles.
            m_NowDispScaleInfo = new ScaleInfo(1.0f);    // 現在表示している部品の拡大率を初期化
            m_AllScaleInfo.Clear();         // 全部品の拡大率を初期化
        }

        /// <summary>
        /// 指定したタブの倍率情報が存在しない場合、倍率1で追加する
        /// </summary>
        public void AddAllScaleInfo(string tabName)
        {
            ScaleInfo scale = new ScaleInfo();
            // An existing record is left as it is, so calling this again for a tab already
            // registered does not reset its zoom.
            if (!m_AllScaleInfo.TryGetValue(tabName, out scale))
            {
                // 指定したTabNameが存在しなかったため、倍率1をセットする
                scale = new ScaleInfo(1.0f);
                m_AllScaleInfo.Add(tabName, scale);
            }
        }

        /// <summary>
        /// *** タブを閉じた時に所持している倍率情報を削除する
        /// </summary>
        public void DelAllScaleInfo(string tabName)
        {
            ScaleInfo scale = new ScaleInfo();
            // An unknown tab name is a no-op.
            if (m_AllScaleInfo.TryGetValue(tabName, out scale))
            {
                m_AllScaleInfo.Remove(tabName);
            }
        }

        /// <summary>
        /// 指定部品の倍率値を変更した時に使用
        /// </summary>
        /// <param name="tabName">倍率を変更する部品のタイトルタブ名</param>
        /// <param name="afterScale"></param>
        public ScaleInfo ChgScale(string tabName, float afterScale)
        {
            ScaleInfo scale = new ScaleInfo();
            // For an unregistered tab the method returns what TryGetValue left in scale and stores
            // nothing.
            if (!m_AllScaleInfo.TryGetValue(tabName, out scale))
            {
                return scale;
            }
            // The previous scale is kept in preScale so ChkChgScale can tell whether the new value
            // differs.
            scale.preScale = scale.nowScale;
            // The request is rounded to two decimals before CommonClass.RoundValue is applied with
            // 1.5 and 0.3; for example 1.234 becomes 1.23 first.
            scale.nowScale = CommonClass.RoundValue(1.5f, 0.3f, (float)Math.Round(afterScale, 2));
            
            // Stores the updated record back under the tab title so later lookups by title see the
            // new nowScale.
            m_AllScaleInfo[tabName] = scale;

            return scale;
        }

        /// <summary>
        /// 現在のScaleを小数点２桁に変換 (ViewIndexUC処理用として使用する、現状の変換公式で問題ないことは確認済)
        /// </summary>
        /// <returns></returns>
        public double GetNowScale(UserControl parentControl)
        {
            // Any control that is neither the all-circuit view nor a counter detail view gets
            // scale 1.
            double scale = 1;

            // The all-circuit view reads the record under the all-circuit title resource and
            // returns its two-decimal RoundNowScale.
            if(parentControl is AllCircuitUC)
            {
                ScaleInfo nowAllScale = AllScaleInfo[Properties.Resources.AllCircuitTitleName];
                scale = nowAllScale.RoundNowScale;
            }
            else if (parentControl is CounterDetailUC)
            {
                // 初回読み込み時にこの処理を実施するとNGのため
                if (!AllScaleInfo.ContainsKey(((CounterDetailUC)parentControl).ParentCounterUnit.TitleName ))
                {
                    // A counter detail view whose parent counter title has no record yet, as on
                    // first load, falls back to scale 1 instead of failing on the missing key.
                    scale = 1;
                }
                else
                {
                    scale = AllScaleInfo[((CounterDetailUC)parentControl).ParentCounterUnit.TitleName].RoundNowScale;
                }
            }
            return scale;
        }

        /// <summary>
        /// 現在選択されているタブの倍率を変更する
        /// </summary>
        /// <param name="scaleInfo"></param>
        public void SetNowDispScaleInfo(ScaleInfo scaleInfo)
        {
            m_NowDispScaleInfo = scaleInfo;
        }

        /// <summary>
        /// TABを切り替えた時のみ呼ばれる処理であり、切り替え時は倍率の値が変わっていないため、preScaleにnowScaleの値を代入しておく
        /// </summary>
        public void ChangeActiveTabScale(string tabName)
        {
            ScaleInfo scale = new ScaleInfo(1.0f);
            // On success the tab's stored record becomes the current one; nothing is recalculated.
            if(!m_AllScaleInfo.TryGetValue(tabName, out scale))
            {
                // タイトルの倍率情報を取得できなかった場合、倍率1.0を設定する
                Logger.Error("指定した部品の倍率情報取得に失敗した");
                // On a missing record the current scale becomes 1.0 and the tab is registered at
                // 1.0, so the next switch to this tab finds its record.
                m_NowDispScaleInfo = new ScaleInfo(1.0f);
                AddAllScaleInfo(tabName);
                return;
            }
            m_NowDispScaleInfo = scale;
        }

        /// <summary>
        /// 倍率変更要求と現在の値を比較し、値が変わっている場合はtrue、変わっていない場合はfalse
        /// </summary>
        public bool ChkChgScale(ScaleInfo scaleInfo)
        {
            // The values are compared exactly as floats; since ChgScale stores rounded values, the
            // same request twice in a row gives equal values and false.
            if (scaleInfo.preScale == scaleInfo.nowScale)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 参照をDataManageに持たせない為の処置
        /// </summary>
        /// <returns></returns>
        public ScaleInfo NowDispScaleInfo(object obj)
        {
            // GetTabTitle picks the tab the object belongs to; an empty title or an unregistered
            // one makes the caller use the current display scale.
            string tabName = GetTabTitle(obj);

            ScaleInfo scale;
            if (String.Empty != tabName && AllScaleInfo.TryGetValue(tabName, out scale))
            {
                return scale;
            }
            else
            {
                return m_NowDispScaleInfo;
            }
        }
        #endregion

        /// <summary>
        /// Returns the placement limit for a unit kind index; index 0, negative indexes and indexes
        /// past the table all give 0.
        /// </summary>
        public int UnitSetMax(int idx)
        {
            int iRet = 0;
            // Because index 0 gives limit 0, AddUnit refuses any kind whose numeric value is 0 or
            // outside the table, since a count of 0 already reaches a limit of 0.
            if( ( idx > 0 ) && ( idx < mUnitSetMax.Length ) )
            {
                iRet = mUnitSetMax[idx];
            }
            return iRet;
        }

        public Size UnitSetSize(int idx)
        {
            // Entry 0 is the default size, returned for index 0 and for any index outside the
            // table.
            Size kRet = mUnitSetSize[0];
            if( ( idx > 0 ) && ( idx < mUnitSetSize.Length ) )
            {
                kRet = mUnitSetSize[idx];
            }
            return kRet;
        }

        public Point UnitOffsetPosition(int idx)
        {
            // Entry 0 is the default offset, returned for index 0 and for any index outside the
            // table.
            Point kRet = mUnitOffsetPosition[0];
            if( ( idx > 0 ) && ( idx < mUnitOffsetPosition.Length ) )
            {
                kRet = mUnitOffsetPosition[idx];
            }
            return kRet;
        }

        /// <summary>
        /// パーツリストをクリアにします
        /// </summary>
        public void ClearUnits()
        {
            // Each list is emptied by repeatedly removing its last entry; Y entries are only
            // removed, while units in the other two lists are disposed before removal.
            if (mYInfoList != null)
            {
                while (mYInfoList.Count > 0)
                {
                    KeyValuePair<ushort, PrjYInfo> unitPair = mYInfoList.Last<KeyValuePair<ushort, PrjYInfo>>();
                    mYInfoList.Remove(unitPair.Key);
                }
            }

            if (mInvalidUnitsList != null)
            {
                while (mInvalidUnitsList.Count > 0)
                {
                    KeyValuePair<string, UnitsBaseUC> unitPair = mInvalidUnitsList.Last<KeyValuePair<string, UnitsBaseUC>>();
                    // Disposing before removal frees the unit's control while the dictionary still
                    // holds it; after the loops all three lists are empty but remain usable.
                    unitPair.Value.Dispose();
                    mInvalidUnitsList.Remove(unitPair.Key);
                }
            }

            if (mUnitsList != null)
            {
                while (mUnitsList.Count > 0)
                {
                    KeyValuePair<string, UnitsBaseUC> unitPair = mUnitsList.Last<KeyValuePair<string, UnitsBaseUC>>();
                    unitPair.Value.Dispose();
                    mUnitsList.Remove(unitPair.Key);
                }
            }
        }

        /// <summary>パーツの選択状態を解除</summary>
        public void AllUnSelect()
        {
            // Only units that are selected are written to, so unselected units see no property
            // assignment.
            foreach (KeyValuePair<string, UnitsBaseUC> item in mUnitsList)
            {
                if (item.Value.Selected == true)
                {
                    item.Value.Selected = false;
                }
            }
        }

        /// <summary>
        /// パーツデータ取得
        /// </summary>
        /// <param name="name"></param>
        public UnitsBaseUC GetUnitData(string name, bool invalid = false)
        {
            // The invalid flag picks the output-only list; the search compares DefaultName, not
            // the dictionary key, and returns the first match or null when nothing matches.
            UnitsBaseUC unit = null;
            Dictionary<string, UnitsBaseUC> unitsList;
            if (invalid == false)
            {
                unitsList = mUnitsList;
            }
            else
            {
                unitsList = mInvalidUnitsList;
            }
            foreach (KeyValuePair<string, UnitsBaseUC> item in unitsList)
            {
                if (item.Value.DefaultName == name )
                {
                    unit = item.Value;
                    break;
                }
            }
            return unit;
        }

        /// <summary>
        /// TitleNameからUnit取得 
        /// </summary>
        /// <param name="titleName"></param>
        /// <returns></returns>
        public UnitsBaseUC GetUnitData4TitleName(string titleName)
        {
            // Linear search by TitleName; the first unit in enumeration order wins, and null means
            // no unit has that title.
            UnitsBaseUC unit = null;
            foreach (KeyValuePair<string, UnitsBaseUC> item in mUnitsList)
            {
                if (item.Value.TitleName == titleName)
                {
                    unit = item.Value;
                    break;
                }
            }
            return unit;
        }

        // カウンター対象のタイトル名リスト取得
        public List<string> GetUsingCounterName()
        {
            // Collects the titles of every CounterUnit in mUnitsList in enumeration order; an
            // empty list means no counter is placed.
            List<string> tabList = new List<string>();

            //unitKindがCounterのものを探す
            var query = from unitItem in mUnitsList.Cast<KeyValuePair<string, UnitsBaseUC>>()
                        where unitItem.Value is CounterUnit
                        select unitItem.Value.TitleName;

            foreach (string titleName in query)
            {
                tabList.Add(titleName);
            }

            return tabList;
        }

        /// <summary>
        /// パーツデータ取得
        /// </summary>
        /// <param name="address"></param>
        public UnitsBaseUC GetUnitData(int address)
        {
            // Matches on MyFirstAddress; SI units are stored with address 0, so a lookup with 0
            // returns the first SI unit found, while OUTPUT units are not searched because they
            // live in mInvalidUnitsList.
            UnitsBaseUC unit = null;
            foreach (KeyValuePair<string, UnitsBaseUC> item in mUnitsList)
            {
                if (item.Value.MyFirstAddress == address)
                {
                    unit = item.Value;
                    break;
                }
            }
            return unit;
        }

        /// <summary>
        /// //プロジェクトファイルから読み込んだ値を画面にセットする
        /// </summary>
        /// <param name="unit"></param>
        /// <param name="unitValues"></param>
        public void SetUnitValues(UnitsBaseUC unit, UnitValues unitValues)
        {
            // Value i is paired with unit.Controls[i], so the saved list must follow the unit's
            // control order and must not have more entries than the unit has controls.
            for (int i = 0; i < unitValues.valueList.Count; i++ )
            {
                // Buttons, connectors and labels receive nothing but still use up their index,
                // which keeps later values aligned with their controls.
                if ((typeof(CustomButton) != unit.Controls[i].GetType()) && (typeof(Button) != unit.Controls[i].GetType()))
                {
                    Control control = unit.Controls[i];
                    if ((control is ConnectorUC ) != true && (control is Label) != true)
                    {
                        if (control is CustumTextBox)
                        {//テキストボックスの場合
                            CustumTextBox textBox = (CustumTextBox)control;
                            switch (textBox.TBType)
                            {
                                case TextBoxType.Normal:
                                case TextBoxType.ReadOnly:
                                    textBox.Text = unitValues.valueList[i];
                                    break;
                                // User address boxes are skipped here, so any saved value at that
                                // index is ignored by this method.
                                case TextBoxType.UserAddress:
                                    //ユーザーアドレスの時はここでは更新しない
                                    break;
                            }
                        }

                        if (control is CustumComboBox)
                        {//コンボボックスの場合
                            CustumComboBox comboBox = (CustumComboBox)control;
                            // For Parallel and SSI units the saved value goes through
                            // UserLibTextConverter before being shown; all other units take the
                            // saved text as is.
                            if ((unit is ParallelUnit) || (unit is SSIUnit))
                            {
                                String txt = UserLibTextConverter.ConvertComboBoxToText(comboBox, unitValues.valueList[i]);
                                comboBox.Text = txt;
                            }
                            else
                            {
                                comboBox.Text = unitValues.valueList[i];
                            }

                        }
                    }
                }
            }

            //SSIの場合は個別に各種SSIデータに値を入れて、データフレーム画面を再表示する
            if (UnitsKind.SSI == unit.MyKind)
            {
                // The unit's own SSI number, connected counter and data frame FPGA address
                // overwrite those fields of the loaded struct, so the live unit keeps its identity
                // while the other settings come from the file.
                SSIUnit ssiUnit = (SSIUnit)unit;
                unitValues.ssiStruct.ssiNo = ssiUnit.SSIData.ssiNo;
                unitValues.ssiStruct.connectedCounter = ssiUnit.SSIData.connectedCounter;
                unitValues.ssiStruct.dataFrameFpgaAddress = ssiUnit.SSIData.dataFrameFpgaAddress;
                ssiUnit.SSIData = unitValues.ssiStruct;
                if (ssiUnit.DataFrameSettingDispFlg == true)
                {
                    //データフレーム設定用の画面が表示した状態で、プロジェクトファイルを開いた時の対応。
                    //テキストボックスの表示処理をするため、データフレーム設定ボタンの処理を二回呼ぶ
                    ssiUnit.CreateSelectBox(ssiUnit.DataFrameSettingBtn, null);
                    ssiUnit.CreateSelectBox(ssiUnit.DataFrameSettingBtn, null);
                }
            }
        }


        /// <summary>
        /// パーツデータ追加
        /// </summary>
        /// <param name="args">追加時の引数（[0]パーツ種類、[1]パーツ種類参照、[2]unitName、[3]pictName、[4]パーツの場所、[5]パーツの大きさ、[6]FPGAのアドレス）</param>
        public UnitsBaseUC AddUnit(params object[] args)
        {
            // Returns the new unit, or null when the argument count is wrong, the kind's limit is
            // reached, the kind is LED, or creation or registration throws.
            int count = 0;
            int fpgaAddress;
            ushort MyFirstAddress;
            UnitsBaseUC unit = null;
            CounterKind ckind = CounterKind.CounterTimer16bit_signed;
            string unitName, pictName;
            Point location;
            Size size;

            //引数チェック---------------------------------------
            UnitsKind kind = (UnitsKind)args[0];
            // Seven arguments carry a counter kind at index 1 and shift the rest by one; with six,
            // ckind stays CounterTimer16bit_signed, which only CounterUnit uses.
            if (args.Length == 7)
            {
                ckind = (CounterKind)args[1];
                unitName = args[2].ToString();
                pictName = args[3].ToString();
                location = (Point)args[4];
                size = (Size)args[5];
                fpgaAddress = Convert.ToInt16(args[6]);
            }
            else if (args.Length == 6)
            {
                unitName = args[1].ToString();
                pictName = args[2].ToString();
                location = (Point)args[3];
                size = (Size)args[4];
                fpgaAddress = Convert.ToInt16(args[5]);
            }
            else
            {
                //引数が一致しない場合はなにもしない
                Logger.Warn(Properties.Resources.ArgErrorMsg);
                return unit;
            }
            //---------------------------------------------------

            //OUTPUT OnlyUセレクトと、OUTPUT OnlyU差動セレクトの場合
            if ((kind == UnitsKind.OUTPUT) || (kind == UnitsKind.OUTPUT_DIF))
            {
                // Output-only kinds are counted in mInvalidUnitsList, where they are stored, and
                // all other kinds in mUnitsList, so each limit is checked against the list its
                // kind lives in.
                count = GetOutputOrOutputDifUnitKindCount(kind);
            }
            else
            {
                count = GetUnitKindCount(kind);
            }

            // A kind already at its limit is refused; for example with a limit of 4 and 4 units
            // placed, the method returns null without creating anything.
            if (UnitSetMax((int)kind) <= count)
            {
                return unit;
            }

            try
            {
                switch (kind)
                {
                    case UnitsKind.IN:
                        // IN addresses step by 16 per FPGA index; index 2 gives 4096 + 32 = 4128.
                        MyFirstAddress = (ushort)(4096 + (fpgaAddress) * 16);       // +0x1000 + (Index * 16)
                        unit = new InUnit(kind, MyFirstAddress, fpgaAddress, unitName, pictName, location, size);
                        mUnitsList.Add(unitName, unit);
                        break;

                    case UnitsKind.SYNC:
                        // Every SYNC unit gets the same fixed first address regardless of its FPGA
                        // index.
                        MyFirstAddress = 4288;
                        unit = new SyncUnit(kind, MyFirstAddress, fpgaAddress, unitName, pictName, location, size);
                        mUnitsList.Add(unitName, unit);
                        break;

                    case UnitsKind.Y:
                        MyFirstAddress = (ushort)(1024 + (fpgaAddress) * 16);       // 0x400 + (Index * 16)
                        unit = new YUnit(kind, MyFirstAddress, fpgaAddress, unitName, pictName, location, size);
                        mUnitsList.Add(unitName, unit);
                        break;

                    case UnitsKind.OUTPUT:
                        // Output-only units have no register address and go to the invalid list,
                        // so GetUnitData by name or address does not find them unless invalid is
                        // set.
                        MyFirstAddress = (ushort)(0);                               // Address指定無し
                        unit = new OutputOnlyInUnit(kind, MyFirstAddress, fpgaAddress, unitName, pictName, location, size);
                        mInvalidUnitsList.Add(unitName, unit);
                        break;

                    case UnitsKind.OUTPUT_DIF:
                        MyFirstAddress = (ushort)(0);                               // Address指定無し
                        unit = new OutputOnlyInUnit(kind, MyFirstAddress, fpgaAddress, unitName, pictName, location, size);
                        mInvalidUnitsList.Add(unitName, unit);
                        break;

                    case UnitsKind.OUT:
                        MyFirstAddress = (ushort)(7168 + (fpgaAddress) * 16);       // 0x1C00 + (Index * 16)
                        unit = new OutUnit(kind, MyFirstAddress, fpgaAddress, unitName, pictName, location, size);
                        mUnitsList.Add(unitName, unit);
                        break;

                    case UnitsKind.OUT_DIF:
                        //0x1C00(Unitの先頭になるAdress) + OUT Uの最大数 * 16 + Index * 16
                        MyFirstAddress = (ushort)( 7168 + ( 16 * UnitSetMax((int)UnitsKind.OUT)) + ( count * 16) );
                        unit = new OutUnit(kind, MyFirstAddress, fpgaAddress, unitName, pictName, location, size);
                        mUnitsList.Add(unitName, unit);
                        break;

                    case UnitsKind.SSI:
                        // SSI blocks step by 256 per index, so index 1 gives 32768 + 256 = 33024,
                        // while Parallel below steps by only 16 from the same base.
                        MyFirstAddress = (ushort)(32768 + (fpgaAddress) * 256);     // 0x8000 + (Index * 0x100)
                        unit = new SSIUnit(kind, MyFirstAddress, fpgaAddress, unitName, pictName, location, size);
                        mUnitsList.Add(unitName, unit);
                        break;

                    case UnitsKind.Parallel:
                        MyFirstAddress = (ushort)(32768 + (fpgaAddress) * 16);      // 0x8000 + (Index * 0x10)
                        unit = new ParallelUnit(kind, MyFirstAddress, fpgaAddress, unitName, pictName, location, size);
                        mUnitsList.Add(unitName, unit);
                        break;

                    case UnitsKind.Counter:
                        // Counter blocks step by 32 per index; index 3 gives 0x1400 + 96 = 0x1460.
                        MyFirstAddress = (ushort)(0x1400 + (fpgaAddress) * 32);      // 0x1400 + (Index * 0x20)
                        unit = new CounterUnit(kind, ckind, MyFirstAddress, fpgaAddress, unitName, pictName, location, size);
                        mUnitsList.Add(unitName, unit);
                        break;

                    case UnitsKind.Logic_Operation:
                        MyFirstAddress = (ushort)(0x9000 + (fpgaAddress) * 16);      // 0x9000 + (Index * 0x10)
                        unit = new LogicOperationUnit(kind, MyFirstAddress, fpgaAddress, unitName, pictName, location, size);
                        mUnitsList.Add(unitName, unit);
                        break;

                    case UnitsKind.SI:
                        MyFirstAddress = (ushort)(0);                               // Address指定無し
                        unit = new SIUnit(kind, MyFirstAddress, fpgaAddress, unitName, pictName, location, size);
                        mUnitsList.Add(unitName, unit);
                        break;

                    case UnitsKind.LED:
                        // LED連携Uはこの時点では、配置しない
                        break;
                }

                // LED leaves unit null, so no scaling happens and null is returned.
                if (unit != null)
                {
                    ScaleInfo scale = NowDispScaleInfo(unit);
                    // The unscaled location is recorded first, then the scale of the tab the unit
                    // belongs to is applied to its position.
                    unit.SetInitLocation();
                    unit.ChangeScale(scale.nowScale);
                }
            }
            catch (Exception exp)
            {
                Logger.Error(Properties.Resources.ExceptionMsg);
                Logger.Error(exp.Message);
                // If Add threw on a duplicate name, unit is already constructed but the dictionary
                // holds the older unit under that name; the reference check keeps that older unit
                // registered and only the new one is disposed.
                if (unit != null)
                {
                    UnitsBaseUC registered;
                    if (mUnitsList.TryGetValue(unitName, out registered) && registered == unit)
                    {
                        mUnitsList.Remove(unitName);
                    }
                    if (mInvalidUnitsList.TryGetValue(unitName, out registered) && registered == unit)
                    {
                        mInvalidUnitsList.Remove(unitName);
                    }
                    unit.Dispose();
                }
                // Any failure results in null, so callers cannot tell a refused kind from an
                // exception except through the log.
                unit = null;
            }

            return unit;
        }

        /// <summary>
        /// パーツリストの削除
        /// </summary>
        /// <param name="keyName">パーツのキー名</param>
        public void DelUnit(string keyName)
        {
            // Only mUnitsList is searched, so output-only units are not removed here; an unknown
            // key is a no-op.
            if (mUnitsList.ContainsKey(keyName))
            {
                UnitsBaseUC unit = mUnitsList[keyName];
                unit.Dispose();
                // The entry is cleared to null before removal so the slot no longer points at the
                // disposed unit.
                mUnitsList[keyName] = null;
                mUnitsList.Remove(keyName);
            }
        }

        /// <summary>
        /// パーツデータの個数を返す
        /// </summary>
        public int GetUnitKindCount(UnitsKind unitKind)
        {
            // Counts units of one kind in mUnitsList only; output-only kinds always give 0 here
            // and must use GetOutputOrOutputDifUnitKindCount.
            int count = 0;
            foreach (KeyValuePair<string, UnitsBaseUC> item in mUnitsList)
            {
                if (unitKind.Equals(item.Value.MyKind))
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// 無効パーツリストのパーツデータの個数を返す
        /// </summary>
        public int GetOutputOrOutputDifUnitKindCount(UnitsKind unitKind)
        {
            // Same count over mInvalidUnitsList, which AddUnit uses for the OUTPUT and OUTPUT_DIF
            // limits.
            int count = 0;
            foreach (KeyValuePair<string, UnitsBaseUC> item in mInvalidUnitsList)
            {
                if (unitKind.Equals(item.Value.MyKind))
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// パーツ名から、パーツ名のｴﾝﾄﾞﾚｽ取得
        /// </summary>
        /// <param name="treeKind">ツリーの種類</param>
        /// <param name="largeClass">大分類</param>
        /// <param name="mediumClass">中分類</param>
        /// <param name="smallClass">小分類</param>
        /// <returns>ユニット種類</returns>
        public UnitsKind GetUnitKindByTreeNode(int treeKind, string largeClass, string mediumClass, string smallClass)
        {
            // Returns UnitsKind.None when no medium-class key matches or the key has no entry with
            // that small class name.
            UnitsKind ret = UnitsKind.None;
            bool isFind = false;
            Dictionary<String, List<UnitTreeKindData>> argDictionary;
            // Only the user library tree kind reads the user library table; every other tree kind
            // value reads mTreeNodeName.
            if (treeKind == (int)TreeKind.UsrLib)
            {
                argDictionary = this.mTreeNodeUserLib;
            }
            else
            {
                argDictionary = this.mTreeNodeName;
            }
            foreach (KeyValuePair<string, List<UnitTreeKindData>> item in argDictionary)
            {
                //パーツ名を含むキーを見つける
                if (item.Key == mediumClass)
                {
                    // The first entry whose small class name matches wins, and isFind stops the
                    // outer loop as well.
                    foreach (UnitTreeKindData unitKind in item.Value)
                    {
                        if (unitKind.smallClassName == smallClass)
                        {
                            ret = unitKind.unitKind;
                            isFind = true;
                            break;
                        }
                    }
                }
                if (isFind == true) break;
            }
            return ret;
        }

        /// <summary>
        /// 指定されたコネクタUCの取得
        /// </summary>
        /// <param name="diagramType">図の種類</param>
        /// <param name="unitName">ユニット名</param>
        /// <param name="connectType">コネクタ種類</param>
        /// <param name="connectName">コネクタ名</param>
        /// <returns></returns>
        public ConnectorUC GetConnector(DiagramType diagramType, string unitName, ConnectorUC.ConnectorType connectType, string connectName)
        {
            // Only the all-circuit diagram is searched; any other diagram type returns null.
            ConnectorUC connector = null;
            foreach (KeyValuePair<string, UnitsBaseUC> item in mUnitsList)
            {
                // The loop has no break, so if several units share the DefaultName the connector
                // of the last one enumerated is returned, even when that is null.
                if (diagramType == DiagramType.All)
                {
                    if (item.Value.DefaultName == unitName)
                    {
                        connector = item.Value.GetConnector(connectType, connectName);
                    }
                }
            }
            return connector;
        }

        /// <summary>
        /// ラッチカウンタイベント否定選択を更新
        /// </summary>
        /// <param name="counter">カウンタ</param>
        public void UpdateLatchCounterEventSelectInfo(CounterUnit counter)
        {
            // A null counter leaves everything unchanged.
            if(counter == null)
            {
                return;
            }

            // ラッチカウンタイベント否定選択
            int[,] counterType = { { 2, 3 }, { 4, 5 } };
            // type picks the row of counterType: row 0 updates select entries 2 and 3, row 1
            // updates entries 4 and 5.
            int type = 0;
            // The number of event connectors examined is taken from this table at the counter
            // kind's numeric value: 4 for values 0 and 1, 2 for values 2 and 3.
            int[] downCnt = { 4, 4, 2, 2 };
            string[] eventNameArray = { ConnectorLabel.Event0.ToString(), ConnectorLabel.Event1.ToString(), ConnectorLabel.Event2.ToString(), ConnectorLabel.Event3.ToString() };
            ushort[] maskData = { 1, 2, 4, 8 }; // イベント0～3
            // connectMask[0] and connectMask[1] hold one bit per event, tested below against
            // maskData; the first word is used for every counter and the second only for 16-bit
            // counters.
            ushort[] connectMask = CheckLatchEvent2CounterTimerConnected(counter.DetailDiagram);
            int evntIdx = 0;

            // Events are visited in order Event0, Event1 and so on, up to the count for this
            // counter kind; a missing connector is skipped.
            for (int i = 0; i < downCnt[(short)counter.MyCounterKind]; i++)
            {
                ConnectorUC connector = counter.GetConnector(ConnectorUC.ConnectorType.Event, eventNameArray[i]);
                if (connector != null)
                {
                    for (int j = 0; j < connector.RegAddr.Length; j++)
                    {
                        // Zero data words are ignored, so only register writes that set bits
                        // affect the latch selection.
                        if (connector.RegData[j] != 0)
                        {
                            // The register address relative to the counter's base decides both the
                            // row and the event index; for example 0x70 gives type 0 and event 1.
                            int relAddress = connector.RegAddr[j] - counter.MyADAddress;
                            // 相対アドレスから対象のイベントを判定する
                            switch (relAddress)
                            {
                                case 0x68:
                                    type = 0;
                                    evntIdx = 0;
                                    break;

                                case 0x6A:
                                    type = 1;
                                    evntIdx = 0;
                                    break;

                                case 0x70:
                                    type = 0;
                                    evntIdx = 1;
                                    break;

                                case 0x72:
                                    type = 1;
                                    evntIdx = 1;
                                    break;

                                // The same offsets 0xE8 to 0xF2 mean events 0 and 1 on a 32-bit
                                // counter but events 2 and 3 on a 16-bit one.
                                case 0xE8:
                                    type = 0;
                                    if (counter.MyCounterKind == CounterKind.CounterTimer32bit_signed || counter.MyCounterKind == CounterKind.CounterTimer32bit_unsigned)
                                    {
                                        evntIdx = 0;
                                    }
                                    else
                                    {
                                        evntIdx = 2;
                                    }
                                    break;

                                case 0xEA:
                                    type = 1;
                                    if (counter.MyCounterKind == CounterKind.CounterTimer32bit_signed || counter.MyCounterKind == CounterKind.CounterTimer32bit_unsigned)
                                    {
                                        evntIdx = 0;
                                    }
                                    else
                                    {
                                        evntIdx = 2;
                                    }
                                    break;

                                case 0xF0:
                                    type = 0;
                                    if (counter.MyCounterKind == CounterKind.CounterTimer32bit_signed || counter.MyCounterKind == CounterKind.CounterTimer32bit_unsigned)
                                    {
                                        evntIdx = 1;
                                    }
                                    else
                                    {
                                        evntIdx = 3;
                                    }
                                    break;

                                case 0xF2:
                                    type = 1;
                                    if (counter.MyCounterKind == CounterKind.CounterTimer32bit_signed || counter.MyCounterKind == CounterKind.CounterTimer32bit_unsigned)
                                    {
                                        evntIdx = 1;
                                    }
                                    else
                                    {
                                        evntIdx = 3;
                                    }
                                    break;

                                default:
                                    // An unknown offset gives -1 so the range check below skips
                                    // this data word.
                                    evntIdx = -1;
                                    break;
                            }

                            if ((evntIdx >= 0) && (evntIdx <= 3))
                            {
                                // When the event's bit is set in the first mask word, the data is
                                // ORed into the row's first entry; bits are only added, never
                                // cleared, so repeated calls accumulate.
                                if ((connectMask[0] & maskData[evntIdx]) == maskData[evntIdx])
                                {
                                    counter.LatchCounterEventSelect[counterType[type, 0]].value = (ushort)(counter.LatchCounterEventSelect[counterType[type, 0]].value | connector.RegData[j]);
                                    counter.LatchCounterEventSelect[counterType[type, 0]].changed = true;

                                    // Entry 0 is set to 14 whenever any event is applied through
                                    // the first mask word.
                                    counter.LatchCounterEventSelect[0].value = 14;
                                    counter.LatchCounterEventSelect[0].changed = true;
                                    //32ビットカウンタの場合
                                    if (counter.MyCounterKind == CounterKind.CounterTimer32bit_signed || counter.MyCounterKind == CounterKind.CounterTimer32bit_unsigned)
                                    {
                                        // A 32-bit counter copies the first entry of the row and
                                        // entry 0 into the second entry and entry 1, so both
                                        // halves carry the same selection.
                                        counter.LatchCounterEventSelect[counterType[type, 1]].value = counter.LatchCounterEventSelect[counterType[type, 0]].value;
                                        counter.LatchCounterEventSelect[counterType[type, 1]].changed = counter.LatchCounterEventSelect[counterType[type, 0]].changed;

                                        counter.LatchCounterEventSelect[1].value = counter.LatchCounterEventSelect[0].value;
                                        counter.LatchCounterEventSelect[1].changed = counter.LatchCounterEventSelect[0].changed;
                                    }
                                }
                                // A 16-bit counter fills the second entry from the second mask
                                // word independently; for example offset 0x70 with bit 2 set in
                                // both words ORs the data into entries 2 and 3.
                                if (counter.MyCounterKind == CounterKind.CounterTimer16bit_signed || counter.MyCounterKind == CounterKind.CounterTimer16bit_unsigned)
                                {
                                    if ((connectMask[1] & maskData[evntIdx]) == maskData[evntIdx])
                                    {
                                        counter.LatchCounterEventSelect[counterType[type, 1]].value = (ushort)(counter.LatchCounterEventSelect[counterType[type, 1]].value | connector.RegData[j]);
                                        counter.LatchCounterEventSelect[counterType[type, 1]].changed = true;

                                        counter.LatchCounterEventSelect[1].value = 14;
                                        counter.LatchCounterEventSelect[1].changed = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
