/*
 * Flattens a Windows Forms control tree into ordered records, pairs a screen-side list with a
 * file-side list, and classifies each pair as match, mismatch, source-only or destination-only.
 * GetControlsInfoList resets the shared result list and walks the tree through GetControlsInfo and
 * GetClassInfo. GetClassInfo picks a handler by class-name prefix, and each handler appends
 * records built by CreateControlInfo. CreateControlInfo builds each SearchName from a per-depth
 * key stack kept across calls, so records must be created in tree order. The fields TabName,
 * PartsName, VerifyType, SearchKey and m_ControlsInfoList are shared state that each
 * GetControlsInfoList call overwrites. CreateMergeList then aligns two such lists by SearchName
 * and CreateVerifyList turns the pairs into result rows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// ベリファイ情報を提供するクラス
    /// </summary>
    class VerifyInfoClass
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public VerifyInfoClass()
        {
        }

        /// <summary>
        /// ベリファイの結果
        /// </summary>
        public enum VERIFY_RESULT
        {
            /// <summary>
            /// ベリファイなし
            /// </summary>
            NOTHING = 0,
            /// <summary>
            /// 一致
            /// </summary>
            MATCH = 1,
            /// <summary>
            /// 不一致
            /// </summary>
            UNMATCH = 2,
            /// <summary>
            /// 比較元のみ
            /// </summary>
            SOURCE_ONRY = 3,
            /// <summary>
            /// 比較先のみ
            /// </summary>
            DEST_ONRY = 4
        }

        /// <summary>
        /// ベリファイ区分
        /// </summary>
        public enum VERIFY_KBN
        {
            /// <summary>
            /// 通常
            /// </summary>
            ALL = 0,
            /// <summary>
            /// 詳細
            /// </summary>
            DETAIL = 1
        }

        /// <summary>
        /// ベリファイ区分
        /// </summary>
        public VERIFY_KBN VerifyType;

        /// <summary>
        /// コントロール情報(ベリファイ用)
        /// </summary>
        public class stVerifyControlInfo
        {
            /// <summary>
            /// ベリファイ区分
            /// </summary>
            public VERIFY_KBN Verify;
            /// <summary>
            /// タブ名
            /// </summary>
            public string TabName;
            /// <summary>
            /// クラス名
            /// </summary>
            public string ClassName;
            /// <summary>
            /// 比較元部品名(画面名)
            /// </summary>
            public string DispPartsName;
            /// <summary>
            /// 比較先部品名(ファイル名)
            /// </summary>
            public string ReadPartsName;
            /// <summary>
            /// オブジェクト名
            /// </summary>
            public string ObjName;
            /// <summary>
            /// コントロールの親クラス
            /// </summary>
            public UserControl ParentObj;
            /// <summary>
            /// コントロールクラス
            /// </summary>
            public Control Obj;
            /// <summary>
            /// 接続線情報
            /// </summary>
            public ConnectLineInfo LineInfo;
            /// <summary>
            /// 比較元の値
            /// </summary>
            public string DispValue;
            /// <summary>
            /// 比較先の値
            /// </summary>
            public string ReadValue;
            /// <summary>
            /// 比較結果
            /// </summary>
            public VERIFY_RESULT Result;
            /// <summary>
            /// 種別
            /// </summary>
            public ConstClass.VerifyKind Kind;
        }

        /// <summary>
        /// コントロール情報(ベリファイ用　比較元先)
        /// </summary>
        public class stControlInfo
        {
            /// <summary>
            /// ベリファイ区分
            /// </summary>
            public VERIFY_KBN Verify;
            /// <summary>
            /// 検索キー名
            /// </summary>
            public string SearchName;
            /// <summary>
            /// タブ名
            /// </summary>
            public string TabName;
            /// <summary>
            /// クラス名
            /// </summary>
            public string ClassName;
            /// <summary>
            /// 部品名
            /// </summary>
            public string PartsName;
            /// <summary>
            /// オブジェクト名
            /// </summary>
            public string ObjName;
            /// <summary>
            /// コントロールの親クラス
            /// </summary>
            public UserControl ParentObj;
            /// <summary>
            /// コントロールクラス
            /// </summary>
            public Control Obj;
            /// <summary>
            /// 接続線情報
            /// </summary>
            public ConnectLineInfo LineInfo;
            /// <summary>
            /// 値
            /// </summary>
            public string Value;
            /// <summary>
            /// 種別
            /// </summary>
            public ConstClass.VerifyKind Kind;
        }

        /// <summary>
        /// 画面情報をListに入れて返す
        /// </summary>
        /// <param name="name">タブ名</param>
        /// <param name="verify">ベリファイ区分</param>
        /// <param name="parentObj">画面クラス</param>
        /// <param name="obj">コントロールクラス</param>
        /// <param name="conLine">接続線</param>
        /// <param name="k">種別</param>
        /// <param name="nest">階層の深さ</param>
        /// <returns>ベリファイ用リスト</returns>
        public List<stControlInfo> GetControlsInfoList(string name, VERIFY_KBN verify, UserControl parentObj, Control obj, ConnectLine conLine, ConstClass.VerifyKind k = ConstClass.VerifyKind.NORMAL, int nest = 0)
        {
            // The tab name and verify type are kept in fields because CreateControlInfo and the
            // SetClassInfo handlers read them from there instead of taking them as parameters.
            this.TabName = name;
            this.VerifyType = verify;

            // データ生成
            m_ControlsInfoList = new List<stControlInfo>();
            // The field gets a new list just before the walk, so records from an earlier call are
            // not mixed in; every handler reached from here appends to this field.
            GetControlsInfo(parentObj, obj, conLine, k, nest);

            //詳細の場合はEND情報を格納する
            if (VERIFY_KBN.DETAIL == verify)
            {
                // In DETAIL mode a closing record is added at nest 0, which also resets SearchKey;
                // its key becomes "@" + name + " END" + "@" because the class name is empty. For
                // example, a tab "Main" gives "@Main END@".
                stControlInfo details = CreateControlInfo(0, "", "", "", name + " END", "", null, null, null, ConstClass.VerifyKind.HIDDEN);
                m_ControlsInfoList.Add(details);
            }

            // The returned list is the field object itself, so a later ControlsInfoListClear
            // empties the list the caller holds.
            return m_ControlsInfoList;
        }

        /// <summary>
        /// 画面と読み込んだファイルのControlを突合結果情報に取り込む
        /// </summary>
        /// <param name="disp">画面情報</param>
        /// <param name="read">読み込んだファイルの情報</param>
        /// <returns>比較結果</returns>
        public List<stVerifyControlInfo> CreateMergeList(List<stControlInfo> disp, List<stControlInfo> read)
        {
            // リストを結合
            List<stVerifyControlInfo> ret = new List<stVerifyControlInfo>();
            // Each entry is a two-element pair: [0] is the screen record and [1] is the file
            // record, and either side may be null.
            List<stControlInfo[]> margeList = new List<stControlInfo[]> { };
            stControlInfo[] add = null;
            // Index in read just past the last match. Scans start here so matches stay in order
            // and each read element is paired at most once.
            int old_hit_pos = 0;

            for (int i = 0; i < disp.Count; i++)
            {
                string hit_name = "";
                // The first read element at or after old_hit_pos with an equal SearchName wins.
                // For example, disp keys A,B,C and read keys A,X,C give (A,A), then (B,null)
                // because B finds nothing in X,C, then (null,X) and (C,C).
                for (int j = old_hit_pos; j < read.Count; j++)
                {
                    // 検索キーが一致
                    if (disp[i].SearchName == read[j].SearchName)
                    {
                        // 一致部分までを追加
                        if (old_hit_pos != j)
                        {
                            // Read elements passed over between the previous hit and this one
                            // become destination-only pairs placed before the matched pair.
                            for (int k = old_hit_pos; k < j; k++)
                            {
                                add = new stControlInfo[2];
                                add[0] = null;
                                add[1] = read[k];
                                margeList.Add(add);
                            }
                        }

                        // Recording the key here lets the check below tell a hit from a miss by
                        // whether hit_name is still empty.
                        hit_name = read[j].SearchName;
                        add = new stControlInfo[2];
                        add[0] = disp[i];
                        add[1] = read[j];
                        // The next disp element resumes its search just after this match.
                        old_hit_pos = j + 1;
                        break;
                    }
                }

                // 一致しなかった場合
                if (hit_name == "")
                {
                    // A miss leaves old_hit_pos unchanged, so the read elements it scanned stay
                    // available for later disp elements.
                    add = new stControlInfo[2];
                    add[0] = disp[i];
                    add[1] = null;
                }

                // リストに追加
                margeList.Add(add);
            }

            // 残りをリストに追加
            for (int i = old_hit_pos; i < read.Count; i++)
            {
                // Read elements after the last hit that no disp element claimed go to the end as
                // destination-only pairs. An empty disp makes every read element destination-only,
                // and an empty read makes every disp element source-only.
                add = new stControlInfo[2];
                add[0] = null;
                add[1] = read[i];
                margeList.Add(add);
            }

            // 比較する
            ret = CreateVerifyList(margeList);

            return ret;
        }

        /// <summary>
        /// 結合したリストを比較する　情報をまとめる
        /// </summary>
        /// <param name="mergeList">結合リスト</param>
        /// <returns>結合リスト(比較結果)</returns>
        public List<stVerifyControlInfo> CreateVerifyList(List<stControlInfo[]> mergeList)
        {
            // リストを結合
            List<stVerifyControlInfo> ret = new List<stVerifyControlInfo>();
            // One result row is produced for each pair, in the pair order, so row order follows
            // the merged alignment.
            stVerifyControlInfo add;
            VERIFY_RESULT result;

            foreach (stControlInfo[] data in mergeList)
            {
                add = new stVerifyControlInfo();
                // The result is decided before any field is copied, because it chooses which side
                // supplies the shared fields.
                result = GeVerifyResult(data);

                // 比較結果　比較先のみの場合はファイル読み込んだオブジェクト
                stControlInfo ctrl = null;
                // Shared fields come from the screen record unless only the file record exists.
                // Pairs built by CreateMergeList always have at least one side set.
                if (result != VERIFY_RESULT.DEST_ONRY)
                {
                    ctrl = data[0];
                }
                else
                {
                    ctrl = data[1];
                }

                // 結果設定
                add.Verify = ctrl.Verify;
                add.TabName = ctrl.TabName;
                add.ClassName = ctrl.ClassName;
                // Parts names are taken from each side separately and left as "" where that side
                // is missing.
                add.DispPartsName = "";
                if (data[0] != null)
                {
                    add.DispPartsName = data[0].PartsName;
                }
                add.ReadPartsName = "";
                if (data[1] != null)
                {
                    add.ReadPartsName = data[1].PartsName;
                }
                add.ObjName = ctrl.ObjName;

                // 画面情報を設定 なければnull(非表示)
                if (data[0] != null)
                {
                    // Control references exist only on the screen side, so destination-only rows
                    // keep ParentObj, Obj and LineInfo null.
                    add.ParentObj = data[0].ParentObj;
                    add.Obj = data[0].Obj;
                    add.LineInfo = data[0].LineInfo;
                }

                // 画面の値を設定
                add.DispValue = "-";
                // A missing side shows "-", which keeps it apart from a side that is present with
                // an empty value.
                if (data[0] != null)
                {
                    add.DispValue = data[0].Value;
                }

                // 読み込んだファイルの値を設定
                add.ReadValue = "-";
                if (data[1] != null)
                {
                    add.ReadValue = data[1].Value;
                }

                // パターン設定の場合は値を空にする
                if (ctrl.ObjName == Properties.Resources.PatternSetting)
                {
                    // Both values are blanked only for display; the Result computed earlier still
                    // reflects the original values.
                    add.DispValue = "";
                    add.ReadValue = "";
                }

                add.Result = result;
                add.Kind = ctrl.Kind;
                ret.Add(add);
            }

            return ret;
        }

        /// <summary>
        /// 比較元と比較先から比較結果を取得する
        /// </summary>
        /// <param name="infos">比較元と比較先</param>
        /// <returns>比較結果</returns>
        private VERIFY_RESULT GeVerifyResult(stControlInfo[] infos)
        {
            // 比較元なし
            if (infos[0] == null)
            {
                // The screen side is checked first, so a pair with both sides null would count as
                // DEST_ONRY.
                return VERIFY_RESULT.DEST_ONRY;
            }

            // 比較先なし
            if (infos[1] == null)
            {
                return VERIFY_RESULT.SOURCE_ONRY;
            }

            // 値を比較
            if (infos[0].Value == infos[1].Value)
            {
                // String == compares contents, so two null values also count as MATCH.
                return VERIFY_RESULT.MATCH;
            }

            return VERIFY_RESULT.UNMATCH;
        }

        /// <summary>
        /// コントロール情報を取得する
        /// </summary>
        /// <param name="nest">階層の深さ</param>
        /// <param name="c">クラス名</param>
        /// <param name="t">タブ名</param>
        /// <param name="parts">部品名</param>
        /// <param name="n">コントロール名</param>
        /// <param name="v">値</param>
        /// <param name="p">画面クラス</param>
        /// <param name="o">コントロールクラス</param>
        /// <param name="k">種別</param>
        /// <param name="ci">接続線情報</param>
        /// <param name="keyName">検索キー</param>
        /// <returns>コントロール情報</returns>
        private stControlInfo CreateControlInfo(int nest, string c, string t, string parts, string n, string v,  UserControl p, Control o, ConnectLineInfo ci, ConstClass.VerifyKind k = ConstClass.VerifyKind.NORMAL, string keyName = null)
        {
            // Builds one record and derives its SearchName from the shared SearchKey stack, so the
            // nest values across calls must follow tree order.
            stControlInfo info = new stControlInfo();

            info.Verify = VerifyType;
            info.ClassName = c;
            info.TabName = t;
            info.PartsName = parts;
            info.ObjName = n;
            info.Value = v;
            info.ParentObj = p;
            info.Obj = o;
            info.LineInfo = ci;
            info.Kind = k;
            string keyWord = "";

            // By default the key is the object name; connection lines pass an explicit key because
            // they all share the same object name.
            if (keyName == null)
            {
                keyWord = info.ObjName;
            }
            else
            {
                keyWord = keyName;
            }

            // 検索キーを設定
            if (nest == 0)
            {
                // Depth 0 starts a new key path, dropping the keys of the previous top-level
                // branch.
                SearchKey = null;
                SearchKey = new List<string>();
            }
            
            // SearchKey works as a path stack indexed by depth: a new depth appends and an
            // existing depth overwrites. Deeper leftover entries stay but are ignored. nest may
            // exceed the current count by at most zero, or the loop below indexes past the end.
            if ((nest + 1) > SearchKey.Count)
            {
                SearchKey.Add(keyWord);
            }
            else
            {
                SearchKey[nest] = keyWord;
            }
            info.SearchName = "";
            // The key is the path from depth 0 to nest plus the class name. For example, stack
            // ["U1","In1"] with nest 1 and class "ConnectorUC" gives "@U1@In1@ConnectorUC".
            for (int i = 0; i <= nest; i++)
            {
                info.SearchName += "@" + SearchKey[i];
            }
            info.SearchName += "@" + c;

            return info;
        }

        /// <summary>
        /// コントロール情報を画面から取得して、Listに入れて返す
        /// </summary>
        /// <param name="parentObj">画面クラス</param>
        /// <param name="obj">コントロールクラス</param>
        /// <param name="conLine">接続線情報</param>
        /// <param name="k">種別</param>
        /// <param name="nest">階層の深さ</param>
        private void GetControlsInfo(UserControl parentObj, Control obj, ConnectLine conLine, ConstClass.VerifyKind k = ConstClass.VerifyKind.NORMAL, int nest = 0)
        {
            // A null control ends the branch without adding records.
            if (obj == null)
            {
                return;
            }

            // オブジェクト名からクラス情報を取得
            ClassResult result = GetClassInfo(parentObj, obj, conLine, nest);
            // Only NORMAL controls push their children one level deeper. HIDDEN controls are
            // transparent, so their children are recorded at the same nest, and CONTEXT drops the
            // whole subtree.
            int childNeted = 0;
            switch (result)
            {
                case ClassResult.NORMAL:
                    childNeted++;
                    break;
                case ClassResult.CONTEXT:
                    // 何もしない
                    return;
                case ClassResult.HIDDEN:
                default:
                    break;
            }

            // Children are visited in Controls index order, which fixes the record order and
            // therefore the merge alignment.
            for (int i = 0; i < obj.Controls.Count; i++)
            {
                GetControlsInfo(parentObj, obj.Controls[i], conLine, k, nest + childNeted);
            }
        }

        /// <summary>
        /// クラス情報を取得結果
        /// </summary>
        public enum ClassResult
        {
            /// <summary>
            /// 出力対象
            /// </summary>
            NORMAL = 0,
            /// <summary>
            /// 出力対象外
            /// </summary>
            HIDDEN = 1,
            /// <summary>
            /// 子要素を出力しない
            /// </summary>
            CONTEXT = 2,
        }

        /// <summary>
        /// クラス情報を取得する
        /// </summary>
        /// <param name="parentObj">画面クラス</param>
        /// <param name="obj">コントロールクラス</param>
        /// <param name="conLine">接続線情報</param>
        /// <param name="nest">階層の深さ</param>
        /// <returns>結果区分</returns>
        private ClassResult GetClassInfo(UserControl parentObj, Control obj, ConnectLine conLine, int nest)
        {
            // オブジェクト名からクラス情報を取得
            string name = CommonClass.GetClassName(obj.GetType().ToString());
            // The first table entry whose ClassName is a prefix of the control's class name wins,
            // so table order matters when prefixes overlap.
            ConstClass.CheckClassInfo classInfo = null;
            foreach (ConstClass.CheckClassInfo data in ConstClass.CheckClassInfoTable)
            {
                // Entries longer than the name are skipped so the Substring below stays in range.
                if (name.Length < data.ClassName.Length)
                {
                    continue;
                }

                if (data.ClassName.Equals(name.Substring(0, data.ClassName.Length)))
                {
                    classInfo = data;
                    break;
                }
            }

            if (classInfo == null)
            {
                // Unknown classes add no record, but GetControlsInfo still visits their children.
                return ClassResult.HIDDEN;
            }

            // 項目表示 & 独自の出力を行う
            if (ConstClass.VerifyKind.HIDDEN == classInfo.UnitType)
            {
                return ClassResult.HIDDEN;
            }

            // A handler may append no records, as with a connector that is not an input, yet
            // NORMAL is still returned, so the children are nested one level deeper.
            switch (classInfo.UnitType)
            {
                case ConstClass.VerifyKind.UNIT:
                    SetClassInfoUnit(classInfo, parentObj, obj, conLine, nest);
                    break;
                case ConstClass.VerifyKind.UNITDETAIL:
                    SetClassInfoUnitDetail(classInfo, parentObj, obj, conLine, nest);
                    break;
                case ConstClass.VerifyKind.CONNECTOR:
                    SetClassInfoConnector(classInfo, parentObj, obj, conLine, nest);
                    break;
                case ConstClass.VerifyKind.DETECTORSELECT:
                    SetClassInfoDetectorSelect(classInfo, parentObj, obj, conLine, nest);
                    break;
                case ConstClass.VerifyKind.CONTEXT:
                    return ClassResult.CONTEXT;
                default:
                    SetClassInfoOther(classInfo, parentObj, obj, conLine, nest);
                    break;
            }
            return ClassResult.NORMAL;
        }

        /// <summary>
        /// ユニット関連のクラス情報を取得
        /// </summary>
        /// <param name="classInfo">クラスデータ</param>
        /// <param name="parentObj">画面クラス</param>
        /// <param name="obj">コントロールクラス</param>
        /// <param name="conLine">接続線情報リスト</param>
        /// <param name="nest">階層の深さ</param>
        private void SetClassInfoUnit(ConstClass.CheckClassInfo classInfo, UserControl parentObj, Control obj, ConnectLine conLine, int nest)
        {
            // コントロール単体で出力
            UnitsBaseUC unit = obj as UnitsBaseUC;
            // PartsName is updated here so later records, such as connectors and detector buttons,
            // carry this unit's title as their parts name.
            PartsName = unit.TitleName;
            stControlInfo c = CreateControlInfo(nest, classInfo.ClassName, TabName, PartsName, unit.TitleName, "", parentObj, obj, null, ConstClass.VerifyKind.UNIT);
            m_ControlsInfoList.Add(c);
        }

        /// <summary>
        /// ユニット内部のクラス情報を取得
        /// </summary>
        /// <param name="classInfo">クラスデータ</param>
        /// <param name="parentObj">画面クラス</param>
        /// <param name="obj">コントロールクラス</param>
        /// <param name="conLine">接続線情報リスト</param>
        /// <param name="nest">階層の深さ</param>
        private void SetClassInfoUnitDetail(ConstClass.CheckClassInfo classInfo, UserControl parentObj, Control obj, ConnectLine conLine, int nest)
        {
            CounterDetailUC details = obj as CounterDetailUC;
            // PartsName is cleared, and the record uses the tab name as its parts name; its object
            // name is the formatted counter name followed by the counter-detail string.
            PartsName = "";
            string parentName = string.Format(Properties.Resources.Counter_Format , details.ParentCounterAD);
            // The value compared for this record is the control's Text.
            stControlInfo c = CreateControlInfo(nest, classInfo.ClassName, TabName, TabName, parentName + " " + COUNTER_DETAIL_STRING, details.Text, parentObj, details, null, ConstClass.VerifyKind.UNITDETAIL);
            m_ControlsInfoList.Add(c);
        }

        /// <summary>
        /// コネクタ関連の情報を取得
        /// </summary>
        /// <param name="classInfo">クラスデータ</param>
        /// <param name="parentObj">画面クラス</param>
        /// <param name="obj">コントロールクラス</param>
        /// <param name="conLine">接続線情報リスト</param>
        /// <param name="nest">階層の深さ</param>
        private void SetClassInfoConnector(ConstClass.CheckClassInfo classInfo, UserControl parentObj, Control obj, ConnectLine conLine, int nest)
        {
            // コネクターと接続線があるかを調べる
            ConnectorUC conUC = obj as ConnectorUC;
            // Connected lines are looked up first, but only input connectors go on to produce
            // records; lines are listed one level below their input connector.
            List<ConnectLineInfo> lineInfos = conLine.IsConnectedLine(conUC);

            // 入力以外の場合は終了
            if (FlexUnitTool.ConnectLine.ConnectState.IN != conUC.ConnectKind)
            {
                return;
            }

            //コネクタから取得
            stControlInfo c = CreateControlInfo(nest, classInfo.ClassName, TabName, PartsName, conUC.Text, "", parentObj, conUC, null, ConstClass.VerifyKind.CONNECTOR);
            m_ControlsInfoList.Add(c);

            //この状態でソートする
            SortedList<string, stControlInfo> sorted = new SortedList<string, stControlInfo>();
            foreach (ConnectLineInfo lineData in lineInfos)
            {
                // Lines that start at this connector, and fixed wires, are skipped.
                if ((conUC.Equals(lineData.startPosConnect)) || (lineData.fixedWire))
                {
                    // 出力済み or 検品線の場合はなにもしない
                    continue;
                }
                c = null;
                // The value is the start unit's title + "@" + the start connector text. The
                // explicit key puts CONNECT_LINE_STRING in front of that, so lines stay apart by
                // source in SearchName. Obj is the line's end connector.
                c = CreateControlInfo(nest + 1, lineData.GetType().ToString(), TabName, PartsName, CONNECT_LINE_STRING, ((UnitsBaseUC)lineData.startPosConnect.Parent).TitleName + "@" + lineData.startPosConnect.Text, parentObj, lineData.endPosConnect, lineData, ConstClass.VerifyKind.CONNECTLINE, (CONNECT_LINE_STRING + "@" + ((UnitsBaseUC)lineData.startPosConnect.Parent).TitleName + "@" + lineData.startPosConnect.Text));
                // Lines are ordered by their source key, so output order does not depend on the
                // line collection. SortedList.Add throws if two lines share the same source key.
                sorted.Add(((UnitsBaseUC)lineData.startPosConnect.Parent).TitleName + "@" + lineData.startPosConnect.Text, c);
            }

            // Sorted lines are appended after the connector record, all at nest + 1.
            foreach (KeyValuePair<string, stControlInfo> select in sorted)
            {
                m_ControlsInfoList.Add(select.Value);
            }
            sorted.Clear();
            sorted = null;
        }

        /// <summary>
        /// 検出器選択ボタン関連の情報を取得
        /// </summary>
        /// <param name="classInfo">クラスデータ</param>
        /// <param name="parentObj">画面クラス</param>
        /// <param name="obj">コントロールクラス</param>
        /// <param name="conLine">接続線情報リスト</param>
        /// <param name="nest">階層の深さ</param>
        private void SetClassInfoDetectorSelect(ConstClass.CheckClassInfo classInfo, UserControl parentObj, Control obj, ConnectLine conLine, int nest)
        {
            // 出力信号/増締警告の検出器選択ボタンは出力しない
            UnitsBaseUC unit = obj.Parent as UnitsBaseUC;
            // Detector buttons on OUT or OUT_DIF units produce no records.
            if (unit != null)
            {
                if ((UnitsKind.OUT == unit.MyKind) || (UnitsKind.OUT_DIF == unit.MyKind))
                {
                    return;
                }
            }
            //検出器選択から取得
            string buttonText = obj.Text;
            // For a CustomButton the compared text comes from GetText rather than Text.
            CustomButton buttonObj = obj as CustomButton;
            if (buttonObj != null)
            {
                buttonText = buttonObj.GetText();
            }
            stControlInfo c = CreateControlInfo(nest, obj.GetType().ToString(), TabName, PartsName, obj.Name, buttonText, parentObj, obj, null, ConstClass.VerifyKind.NORMAL);
            m_ControlsInfoList.Add(c);

            // The select-box entries are recorded one level below this button.
            SetSelectBox( nest + 1, parentObj, (UnitsBaseUC)obj.Parent, obj);
        }

        /// <summary>
        /// セレクトボックスの情報を取得して格納する
        /// </summary>
        /// <param name="nest">階層の深さ</param>
        /// <param name="parentObj">親クラス</param>
        /// <param name="unit">部品情報</param>
        /// <param name="obj">対象のコントロール</param>
        private void SetSelectBox(int nest, UserControl parentObj, UnitsBaseUC unit, Control obj)
        {
            // クリア
            unit.DetectorSelectClose();

            // 再作成
            unit.CreateSelectBox(obj, null);
            // Any open box is closed and a new one is built for this button so its controls can be
            // read. It is closed again afterwards, so this call changes the UI as a side effect.
            Control.ControlCollection selects = unit.GetSelectBoxControls();
            if (selects != null)
            {
                stControlInfo c;
                foreach (Control select in selects)
                {
                    // Every select-box entry sits at the same nest and overwrites SearchKey[nest]
                    // in turn. ClassName is fixed to "ComboBox", and the parts name is the
                    // button's name.
                    c = CreateControlInfo(nest, "ComboBox", TabName, obj.Name, select.Name, select.Text, parentObj, obj, null, ConstClass.VerifyKind.DETECTORSELECT);
                    m_ControlsInfoList.Add(c);
                }
            }

            // クローズ
            unit.DetectorSelectClose();
        }

        /// <summary>
        /// その他のクラス情報を取得
        /// </summary>
        /// <param name="classInfo">クラスデータ</param>
        /// <param name="parentObj">画面クラス</param>
        /// <param name="obj">コントロールクラス</param>
        /// <param name="conLine">接続線情報リスト</param>
        /// <param name="nest">階層の深さ</param>
        private void SetClassInfoOther(ConstClass.CheckClassInfo classInfo, UserControl parentObj, Control obj, ConnectLine conLine, int nest)
        {
            // 上記以外
            UnitsBaseUC unit = obj as UnitsBaseUC;
            stControlInfo c;
            // Units update PartsName just as SetClassInfoUnit does, but keep the kind given by the
            // table entry.
            if (unit != null)
            {
                // 部品の場合
                PartsName = unit.TitleName;
                c = CreateControlInfo(nest, unit.GetType().ToString(), TabName, PartsName, unit.TitleName, "", parentObj, unit, null,classInfo.UnitType);
                m_ControlsInfoList.Add(c);
            }
            else
            {
                string str = obj.Text;
                // The default placeholder text is recorded as empty, so it compares equal to an
                // empty value on the other side.
                if (Properties.Resources.UserAddressDefaultText.Equals(obj.Text))
                {
                    str = "";
                }
                c = CreateControlInfo(nest, obj.GetType().ToString(), TabName, PartsName, obj.Name, str, parentObj, obj, null, classInfo.UnitType);
                m_ControlsInfoList.Add(c);
            }
        }

        /// <summary>
        /// ベリファイ情報一覧
        /// </summary>
        private List<stControlInfo> m_ControlsInfoList = new List<stControlInfo>();

        /// <summary>
        /// ベリファイ情報一覧をクリアする(メモリ削除含める)
        /// </summary>
        public void ControlsInfoListClear()
        {
            // The field is set to null afterwards; GetControlsInfoList works again later because
            // it creates a new list before the walk.
            if (m_ControlsInfoList != null)
            {
                // 個別領域も削除
                for (int i = 0; i < m_ControlsInfoList.Count; i++)
                {
                    m_ControlsInfoList[i] = null;
                }
                m_ControlsInfoList.Clear();
                m_ControlsInfoList = null;
            }
        }

        /// <summary>
        /// SearchNameを作成する際に使用する検索キー
        /// </summary>
        private List<string>  SearchKey = new List<string>();

        /// <summary>
        /// 現在のタブ名
        /// </summary>
        private string TabName = "";

        /// <summary>
        /// 親要素名を保存しておく(接続線やボタン名を親と設定して出力する)
        /// </summary>
        private string PartsName = "";

        /// <summary>
        /// カウンタ詳細の文字列
        /// </summary>
        private string COUNTER_DETAIL_STRING = Properties.Resources.COUNTER_DETAIL_STRING;

        /// <summary>
        /// 接続線の文字列
        /// </summary>
        private string CONNECT_LINE_STRING = Properties.Resources.CONNECT_LINE_STRING;
    }
}
