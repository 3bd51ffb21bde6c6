using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Xml.Serialization;
using log4net;

namespace FlexUnitTool
{

    /// <summary>
    /// ユーザー番地設定ユニット
    /// </summary>
    public class UserAddressSetting : UnitsBaseUC
    {
        /// <summary>
        /// ロガー(log4net)
        /// </summary>
        private static readonly ILog Logger
            = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// ユニット名称
        /// </summary>
        public const string USER_ADDRESS_SETTING_FORMNAME = "OUT (User Address Setting)";

        /// <summary>
        /// 座標位置
        /// </summary>
        private const int ITEM_POS_X = 176;    // Xの座標位置
        /// <summary>
        /// Rows are laid out 35 pixels apart starting from this Y, so the three rows sit at Y 40,
        /// 75 and 110; text boxes go at X 176 + 7 = 183 and labels at X 7.
        /// </summary>
        private const int ITEM_POS_Y = 40;     // Yの座標位置

        /// <summary>
        /// サイズ
        /// </summary>
        private const int USER_ADDRESS_SETTING_SIZE_WIDTH = 280;    // 幅
        /// <summary>
        /// Passed with the width to the base constructor as the panel size, 280 by 150.
        /// </summary>
        private const int USER_ADDRESS_SETTING_SIZE_HEIGHT = 150;   // 高さ

        /// <summary>
        /// アイテムの表示名
        /// </summary>
        private const string ENABLE_FORCED_OUTPUT_LABEL = "Enable Forced Output";
        private const string FORCED_OUTPUT_LABEL = "Forced Output";
        private const string EXTERNAL_TERMINAL_MONITOR_LABEL = "External terminal monitor";

        /// <summary>
        /// 初期値
        /// </summary>
        private const short DEFAULT_AD = -1;

        // アイテムに対応するオブジェクトをpublic化しておく
        public CustumTextBox EnableForcedOutputUnitAddress;
        /// <summary>
        /// InitComponent assigns all three boxes during construction; each stays null only if
        /// CreateCustumTextBox returned null.
        /// </summary>
        public CustumTextBox ForcedOutputUnitAddress;
        public CustumTextBox ExternalTerminalMonitorUnitAddress;

        /// <summary>
        /// 今表示している設定ユニットの種類
        /// </summary>
        private UnitsKind mNowUnitKind;

        /// <summary>
        /// アクティブのボタン
        /// </summary>
        private Button activeBtn = null;

        /// <summary>
        /// 外部端子モニタ番地に入力されたかのフラグ
        /// </summary>
        private bool mextuadrflg = false;

        /// <summary>
        /// 強制出力可能化番地にフォーカスがあたってたら
        /// </summary>
        private bool Efoutflg = false;

        /// <summary>
        /// 外部端末モニタ番地にフォーカスがあたってたら
        /// </summary>
        private bool Etmonflg = false;

        /// <summary>
        /// Enterキーが押されたかのフラグ
        /// </summary>
        private bool EnterKeyFlg = false;

        /// <summary>
        /// 強制出力可能化番地エラーフラグのプロパティ
        /// </summary>
        public bool EnableForcedOutputUnitAddress_ErrFlg
        {
            // Each of these error-flag properties passes straight through to the matching text
            // box's ErrFlg and keeps no state of its own.
            set { EnableForcedOutputUnitAddress.ErrFlg = value; }
            get { return EnableForcedOutputUnitAddress.ErrFlg; }
        }

        /// <summary>
        /// 強制出力番地エラーフラグのプロパティ
        /// </summary>
        public bool ForcedOutputUnitAddress_ErrFlg
        {
            set { ForcedOutputUnitAddress.ErrFlg = value; }
            get { return ForcedOutputUnitAddress.ErrFlg; }
        }

        /// <summary>
        /// 外部端子モニタ番地エラーフラグのプロパティ
        /// </summary>
        public bool ExternalTerminalMonitorUnitAddress_ErrFlg
        {
            set { ExternalTerminalMonitorUnitAddress.ErrFlg = value; }
            get { return ExternalTerminalMonitorUnitAddress.ErrFlg; }
        }

        /// <summary>
        /// ユーザー番地設定画面のインスタンス用プロパティ
        /// </summary>
        private static UserAddressSetting _Instance = null;
        /// <summary>
        /// Holds the panel built most recently while DataManage.VerifyFlag is set; DeleteInstance
        /// disposes it.
        /// </summary>
        private static UserAddressSetting _VerifyInstance = null;
        /// <summary>
        /// In normal mode the getter reuses one shared panel; in verify mode every read constructs
        /// a new panel, so two reads return two different objects.
        /// </summary>
        public static UserAddressSetting GetInstance
        {
            get
            {
                if (!DataManage.VerifyFlag)
                {
                    // A panel that has been disposed is replaced with a fresh one instead of being
                    // returned.
                    if (_Instance == null || _Instance.IsDisposed)
                    {
                        _Instance = null;
                        _Instance = new UserAddressSetting();
                    }
                    return _Instance;
                }

                // Overwrites the previous verify-mode reference without touching the panel it
                // pointed to.
                _VerifyInstance = new UserAddressSetting();
                return _VerifyInstance;
            }
        }

        /// <summary>
        /// ユーザー番地設定用のプロパティ
        /// </summary>
        public string[] UserAddressSettingData
        {
            // Returns and replaces the array itself, so callers share the same slots that the
            // validation handlers write.
            get { return mUserAddressSettingData; }
            set { mUserAddressSettingData = value; }
        }

        /// <summary>
        /// アクティブなボタンのプロパティ
        /// </summary>
        public Button ActiveBtn
        {
            // Set by Show and GetUndoRedo and cleared when Show toggles the panel off;
            // UserAddressSetting_Leave keeps the panel open while this button has focus.
            get { return activeBtn; }
        }

        //<string> 値が初期値かどうかを判別用に文字列にしておく
        // 初期値ならば、MakeAllDatatではデフォルト値の書き込みを判定する変数
        private string[] mUserAddressSettingData =
		{
			FlexUnitTool.Properties.Resources.UserAddressDefaultText,
			FlexUnitTool.Properties.Resources.UserAddressDefaultText,
			FlexUnitTool.Properties.Resources.UserAddressDefaultText};

        /// <summary>
		/// fpgaからの強制出力可能化番地用アドレス
		/// </summary>
		public ushort[] UserAddressSettingfpgaAddress ={0x1E00, 0x1E02, 0x596};

        #region <<< 生成/解放系 処理 >>>

        //設定した番地のOUT番地を格納するための変数
        //ユーザー番地設定が開いているかどうかの判定に使用
        private int mDispOutUnitAD = DEFAULT_AD;        //現在表示しているOUT番地

        //直前に表示していたOUT番地
        private int mCloseOutUnitAD = DEFAULT_AD;       //クローズした時に表示していたOUT番地

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private UserAddressSetting()
            : base(UnitsKind.UserAddressSetting, 0, 0,
            USER_ADDRESS_SETTING_FORMNAME, FlexUnitTool.Properties.Resources.OUT_UserAddressSetting,
            new System.Drawing.Point(0, 0), new System.Drawing.Size(USER_ADDRESS_SETTING_SIZE_WIDTH, USER_ADDRESS_SETTING_SIZE_HEIGHT), true)
        {
            // Creates the labels, text boxes and their event wiring; every later member assumes
            // the three text box fields are set.
            InitComponent();
            // Turns off transparent-background support so the solid BackColor set on the next line
            // is used as is.
            SetStyle(ControlStyles.SupportsTransparentBackColor, false);
            BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            SetInitLocation();
        }

        /// <summary>
        /// OnHandleDestroyed()イベント
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Delete処理
            DeleteComponent();
            // DeleteComponent runs first so the handlers come off and the boxes are disposed
            // before the base class finishes handle destruction.
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// ショートカットキーを押された時のイベント
        /// </summary>
        private void UserAddressSetting_KeyDown(object sender, KeyEventArgs e)
        {
            // ESC を押すと、ウィンドウを閉じる
            if (Keys.Escape == e.KeyCode)
            {
                // Close rather than Hide is used, so the shown address moves into mCloseOutUnitAD
                // for SetUndoRedo.
                Close();
                UnitsBaseUC selectedUnit = mDataMng.GetSelectedUnit();
                // フォーカス位置を元に戻しておく
                if (selectedUnit != null)
                {
                    selectedUnit.UnitFocus();
                }
                else
                {
                    // AtomicFlie作成⇒編集を開始したらクリック判定が出来ないため
                    // フォーカスを戻せない事への対応
                    AllCircuitUC allCircuit = ParentUC as AllCircuitUC;
                    // Without a selected unit, focus falls back to the picture box of the parent,
                    // and only when the parent is an AllCircuitUC with a picture box; otherwise
                    // focus is left where it is.
                    if (allCircuit != null)
                    {
                        //開いてたタブのピクチャーボックスにフォーカスを当てる
                        System.Windows.Forms.PictureBox pictBox = allCircuit.GetPictBox;
                        if (pictBox != null)
                        {
                            pictBox.Focus();
                        }
                    }

                }
            }
        }

        #region 強制出力使用可能化番地 のイベント

        /// <summary>
        /// フォーカスが入ってきた時のイベント
        /// </summary>
        private void EnableForcedOutputUnitAddress_Enter(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// 項目の入力に合わせてUndo/Redo用の書き込みを行う
        /// ※入力値＞Call数を判定
        /// </summary> 
        private void EnableForcedOutputUnitAddress_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // バリデーションにNGが出ている項目がある際にTextBoxのバリデーションを行わないようにしておく
            if (e.Cancel == true)
            {
                // If Cancel is already true on entry, the handler leaves the box, its slot and the
                // undo history untouched.
                return;
            }

            // Only a non-empty value other than the default text is applied here; empty or default
            // text only gets the focus wrap, and EnableForcedOutputUnitAddress_Validated clears
            // the mapping afterwards.
            if ((EnableForcedOutputUnitAddress.Text.Equals
					(FlexUnitTool.Properties.Resources.UserAddressDefaultText) ==false) &&
					(string.IsNullOrEmpty(EnableForcedOutputUnitAddress.Text) == false))
            {
                // BackupVal holds the last accepted text, so an unchanged value skips both undo
                // recording and the device update.
                if (EnableForcedOutputUnitAddress.Text != EnableForcedOutputUnitAddress.BackupVal)
                {
                    // UNDO/REDO情報を一時保存するUnitsBase継承クラスの登録
                    MainFrame mainFrame = WindowManager.GetInstance().MainFrame;
                    Boolean stack = false;
                    if (mainFrame != null)
                    {
                        // The text reaches Convert.ToUInt16 next, so it must be a decimal number
                        // from 0 to 65535 for the handler to get past the parse.
                        stack = mainFrame.setUndo(EnableForcedOutputUnitAddress.Name);
                    }

                    //先に入力値を数値型に変換しておく
                    ushort[] convertValue = { Convert.ToUInt16(EnableForcedOutputUnitAddress.Text) };

                    //設定した番地に該当する編集画面に反映を行う
                    //入力値の番地がMax値を上回っていたら更新エラー
                    if (UpdateUserAddress(UserAddressSetKind.ReadState,
                        convertValue[0], UserAddressSettingfpgaAddress[0],
                        0, UserAddressItem.EnableForcedOutput) == false)
                    {
                        // On a false result the old text is restored and Cancel keeps focus in the
                        // box; if BackupVal is empty because nothing was accepted yet, the box
                        // becomes empty and slot 0 falls back to the default text below.
                        MainFrame.ErrorMsgboxShow(false);       //エラー発報

                        //住所値を更新前に戻しておく
                        EnableForcedOutputUnitAddress.Text = EnableForcedOutputUnitAddress.BackupVal;

                        // The box is made active before SelectAll so the restored text is selected
                        // in the focused box, ready to be typed over.
                        this.ActiveControl = EnableForcedOutputUnitAddress;
                        EnableForcedOutputUnitAddress.SelectAll();

                        //テキストのValidatingを抜けられないようにしておく
                        e.Cancel = true;
                    }
                    else
                    {
                        // Only an accepted value becomes the new BackupVal, so the next edit is
                        // compared against it.
                        EnableForcedOutputUnitAddress.BackupVal = EnableForcedOutputUnitAddress.Text;
                    }

                    //入力値がNullだったらデフォルト値のテキスト、そうでない場合は入力値をセットしておく
                    if (string.IsNullOrEmpty(EnableForcedOutputUnitAddress.Text))
                    {
						// Reached after a failed update that restored an empty BackupVal; the slot
						// then keeps the default text as its unset marker.
						mUserAddressSettingData[0] = FlexUnitTool.Properties.Resources.UserAddressDefaultText;
                    }
                    else
                    {
                        // Slot 0 mirrors this box: on success it holds the new number, on failure
                        // the restored one.
                        mUserAddressSettingData[0] = EnableForcedOutputUnitAddress.Text;
                    }

                    //REDOの書き込み
                    if (stack)
                    {
                        mainFrame.setRedo(e.Cancel);
                    }

                    // バリデーションに失敗したフラグセット
                    EnableForcedOutputUnitAddress.ValidationStatus = e.Cancel;
                    // The backward wrap happens only when the value was accepted, so a rejected
                    // value keeps focus in this box.
                    if (e.Cancel == false)
                    {
                        // Efoutflg is set by Shift+Tab in this box; making the third box active
                        // wraps backward focus from the first box round to the last.
                        if (Efoutflg)
                        {
                            // Cleared before redirecting, so the wrap is done once per key press.
                            Efoutflg = false;
                            //フォーカスを外部端末モニタ番地の入力になるようにしておく
                            this.ActiveControl = ExternalTerminalMonitorUnitAddress;
                        }
                    }
                }
                else
                {
                    // An unchanged value gets no update or undo entry, but the Shift+Tab wrap
                    // still applies.
                    if (Efoutflg)
                    {
                        Efoutflg = false;
                        //フォーカスを外部端末モニタ番地の入力になるようにしておく
                        this.ActiveControl = ExternalTerminalMonitorUnitAddress;
                    }
                }
            }
            else
            {
                // Empty or default text gets the same wrap; clearing the mapping is left to the
                // Validated handler.
                if (Efoutflg)
                {
                    Efoutflg = false;
                    //フォーカスを外部端末モニタ番地の入力になるようにしておく
                    this.ActiveControl = ExternalTerminalMonitorUnitAddress;
                }
            }

        }

        /// <summary>
        /// 入力欄からフォーカスが抜ける前のイベント
        /// </summary> 
        private void EnableForcedOutputUnitAddress_Validated(object sender, EventArgs e)
        {
            // Validated is raised only when Validating did not cancel; empty or default text here
            // means the address was removed, so the slot 0 mapping is deleted.
            if (EnableForcedOutputUnitAddress.Text == "" ||
				EnableForcedOutputUnitAddress.Text == FlexUnitTool.Properties.Resources.UserAddressDefaultText)
            {
                //UNDO/REDO情報を一時保存するUnitsBase継承クラスの登録
                MainFrame mainFrame = WindowManager.GetInstance().MainFrame;
                Boolean stack = false;
                if (mainFrame != null)
                {
					// setUndo receives the slot value before it is reset, the default text it is
					// about to become, and the box name.
					stack = mainFrame.setUndo(mUserAddressSettingData[0], FlexUnitTool.Properties.Resources.UserAddressDefaultText,
                        EnableForcedOutputUnitAddress.Name);
                }

                // マップ情報をからにしてFPGAに転送する
                RemoveUserAddress(UserAddressSetKind.ReadState, UserAddressSettingfpgaAddress[0],
                    0, UserAddressItem.EnableForcedOutput);
                // Slot and BackupVal are reset together, so typing the same number again later
                // counts as a change and is applied. This branch runs on every Validated while the
                // box is empty, not just the first time.
                mUserAddressSettingData[0] = FlexUnitTool.Properties.Resources.UserAddressDefaultText;
                EnableForcedOutputUnitAddress.BackupVal = "";
                //REDOの書き込み
                if (stack)
                {
                    mainFrame.setRedo();
                }
            }
        }
        #endregion

        #region 強制出力番地 のイベント
        /// <summary>
        /// フォーカスが入ってきた時のイベント
        /// </summary>
        private void ForcedOutputUnitAddress_Enter(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// 項目の入力に合わせてUndo/Redo用の書き込みを行う
        /// ※入力値＞Call数を判定
        /// </summary> 
        private void ForcedOutputUnitAddress_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // バリデーションにNGが出ている項目がある際にTextBoxのバリデーションを行わないようにしておく
            if (e.Cancel == true)
            {
                // Cancel already true on entry leaves this box untouched.
                return;
            }

            // Unlike the other two boxes, this handler folds the BackupVal comparison into one
            // condition and has no focus wrap, because only the first and third boxes redirect
            // Tab.
            if ((ForcedOutputUnitAddress.Text.Equals
					(FlexUnitTool.Properties.Resources.UserAddressDefaultText) == false) &&
					(string.IsNullOrEmpty(ForcedOutputUnitAddress.Text) == false) &&
					ForcedOutputUnitAddress.Text != ForcedOutputUnitAddress.BackupVal)
            {
                // UNDO/REDO情報を一時保存するUnitsBase継承クラスの登録
                MainFrame mainFrame = WindowManager.GetInstance().MainFrame;
                Boolean stack = false;
                if (mainFrame != null)
                {
                    // Same flow as the first box, writing slot 1 and using
                    // UserAddressSettingfpgaAddress[1]; the text must again parse as a number from
                    // 0 to 65535.
                    stack = mainFrame.setUndo(ForcedOutputUnitAddress.Name);
                }

                //先に入力値を数値型に変換しておく
                ushort[] convertValue = { Convert.ToUInt16(ForcedOutputUnitAddress.Text) };

                //設定した番地に該当する編集画面に反映を行う
                //入力値の番地がMax値を上回っていたら更新エラー
                if (UpdateUserAddress(UserAddressSetKind.ReadState,
                    convertValue[0], UserAddressSettingfpgaAddress[1],
                    0, UserAddressItem.ForcedOutput) == false)
                {
                    // On failure the text is restored and selected, but ActiveControl is not set
                    // here; cancelling Validating is what keeps focus in the box.
                    MainFrame.ErrorMsgboxShow(false);       //エラー発報

                    //住所値を更新前に戻しておく
                    ForcedOutputUnitAddress.Text = ForcedOutputUnitAddress.BackupVal;

                    ForcedOutputUnitAddress.SelectAll();

                    //テキストのValidatingを抜けられないようにしておく
                    e.Cancel = true;
                }
                else
                {
                    ForcedOutputUnitAddress.BackupVal = ForcedOutputUnitAddress.Text;
                }

                //入力値がNullだったらデフォルト値のテキスト、そうでない場合は入力値をセットしておく
                if (string.IsNullOrEmpty(ForcedOutputUnitAddress.Text))
                {
					mUserAddressSettingData[1] = FlexUnitTool.Properties.Resources.UserAddressDefaultText;
                }
                else
                {
                    // Slot 1 mirrors this box, with the default text standing for unset.
                    mUserAddressSettingData[1] = ForcedOutputUnitAddress.Text;
                }

                //REDOの書き込み
                if (stack)
                {
                    mainFrame.setRedo(e.Cancel);
                }

                // バリデーションに失敗したフラグセット
                ForcedOutputUnitAddress.ValidationStatus = e.Cancel;
            }
        }

        /// <summary>
        /// 入力欄からフォーカスが抜ける前のイベント
        /// </summary> 
        private void ForcedOutputUnitAddress_Validated(object sender, EventArgs e)
        {
            // Same clearing as the first box, applied to slot 1 and
            // UserAddressSettingfpgaAddress[1].
            if (ForcedOutputUnitAddress.Text == "" ||
				ForcedOutputUnitAddress.Text == FlexUnitTool.Properties.Resources.UserAddressDefaultText)
            {
                //UNDO/REDO情報を一時保存するUnitsBase継承クラスの登録
                MainFrame mainFrame = WindowManager.GetInstance().MainFrame;
                Boolean stack = false;
                if (mainFrame != null)
                {
					stack = mainFrame.setUndo(mUserAddressSettingData[1], FlexUnitTool.Properties.Resources.UserAddressDefaultText,
                        ForcedOutputUnitAddress.Name);
                }

                // マップ情報をからにしてFPGAに転送する
                RemoveUserAddress(UserAddressSetKind.ReadState, UserAddressSettingfpgaAddress[1],
                    0, UserAddressItem.ForcedOutput);
                mUserAddressSettingData[1] = FlexUnitTool.Properties.Resources.UserAddressDefaultText;
                ForcedOutputUnitAddress.BackupVal = "";
                //REDOの書き込み
                if (stack)
                {
                    mainFrame.setRedo();
                }
            }
        }
        #endregion

        #region 外部端子モニタ番地 のイベント
        /// <summary>
        /// フォーカスが入ってきた時のイベント
        /// </summary>
        private void ExternalTerminalMonitorUnitAddress_Enter(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// 項目の入力に合わせてUndo/Redo用の書き込みを行う
        /// ※入力値＞Call数を判定
        /// </summary> 
        private void ExternalTerminalMonitorUnitAddress_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {

            // バリデーションにNGが出ている項目がある際にTextBoxのバリデーションを行わないようにしておく
            if (e.Cancel == true)
            {
                // Cancel already true on entry leaves this box untouched.
                return;
            }

            // Mirrors the first box's handler for slot 2, except that the device call uses
            // UserAddressSetKind.Setting instead of ReadState and the focus wrap goes forward.
            if ((ExternalTerminalMonitorUnitAddress.Text.Equals
					(FlexUnitTool.Properties.Resources.UserAddressDefaultText) ==false) &&
					(string.IsNullOrEmpty(ExternalTerminalMonitorUnitAddress.Text) ==false))
            {
                if (ExternalTerminalMonitorUnitAddress.Text != ExternalTerminalMonitorUnitAddress.BackupVal)
                {
                    // UNDO/REDO情報を一時保存するUnitsBase継承クラスの登録
                    MainFrame mainFrame = WindowManager.GetInstance().MainFrame;
                    Boolean stack = false;
                    if (mainFrame != null)
                    {
                        stack = mainFrame.setUndo(ExternalTerminalMonitorUnitAddress.Name);
                    }

                    //先に入力値を数値型に変換しておく
                    ushort[] convertValue = { Convert.ToUInt16(ExternalTerminalMonitorUnitAddress.Text) };

                    //設定した番地に該当する編集画面に反映を行う
                    //入力値の番地がMax値を上回っていたら更新エラー
                    if (UpdateUserAddress(UserAddressSetKind.Setting,
                        convertValue[0], UserAddressSettingfpgaAddress[2],
                        0, UserAddressItem.ExternalTerminalMonitor) == false)
                    {
                        // On rejection the old text is restored and selected, Cancel holds focus
                        // here, and the forward wrap below is skipped.
                        MainFrame.ErrorMsgboxShow(false);       //エラー発報

                        //住所値を更新前に戻しておく
                        ExternalTerminalMonitorUnitAddress.Text = ExternalTerminalMonitorUnitAddress.BackupVal;

                        ExternalTerminalMonitorUnitAddress.SelectAll();

                        //テキストのValidatingを抜けられないようにしておく
                        e.Cancel = true;
                    }
                    else
                    {
                        // Becomes the reference for the next change check.
                        ExternalTerminalMonitorUnitAddress.BackupVal
                            = ExternalTerminalMonitorUnitAddress.Text;
                    }

                    //入力値がNullだったらデフォルト値のテキスト、そうでない場合は入力値をセットしておく
                    if (string.IsNullOrEmpty(ExternalTerminalMonitorUnitAddress.Text))
                    {
						mUserAddressSettingData[2] = FlexUnitTool.Properties.Resources.UserAddressDefaultText;
                    }
                    else
                    {
                        // Slot 2 mirrors this box.
                        mUserAddressSettingData[2] = ExternalTerminalMonitorUnitAddress.Text;
                    }

                    //REDOの書き込み
                    if (stack)
                    {
                        mainFrame.setRedo(e.Cancel);
                    }

                    // バリデーションに失敗したフラグセット
                    ExternalTerminalMonitorUnitAddress.ValidationStatus = e.Cancel;

                    // Etmonflg is set by a plain Tab in this box; making the first box active
                    // wraps forward focus from the third box round to the first.
                    if (e.Cancel == false)
                    {
                        if (Etmonflg)
                        {
                            // Cleared first, so the wrap happens once per Tab.
                            Etmonflg = false;
                            //フォーカスを強制出力可能化番地の入力になるようにしておく
                            this.ActiveControl = EnableForcedOutputUnitAddress;
                        }
                    }
                }
                else
                {
                    // An unchanged value still wraps.
                    if (Etmonflg)
                    {
                        Etmonflg = false;
                        //フォーカスを強制出力可能化番地の入力になるようにしておく
                        this.ActiveControl = EnableForcedOutputUnitAddress;
                    }
                }

            }
            else
            {
                // Empty or default text also wraps; the Validated handler removes its mapping.
                if (Etmonflg)
                {
                    Etmonflg = false;
                    //フォーカスを強制出力可能化番地の入力になるようにしておく
                    this.ActiveControl = EnableForcedOutputUnitAddress;
                }
            }

        }

        /// <summary>
        /// 入力欄からフォーカスが抜ける前のイベント
        /// </summary> 
        private void ExternalTerminalMonitorUnitAddress_Validated(object sender, EventArgs e)
        {
            // Clears slot 2 with UserAddressSetKind.Setting, the same kind used when it was set.
            if (ExternalTerminalMonitorUnitAddress.Text == "" ||
				ExternalTerminalMonitorUnitAddress.Text == FlexUnitTool.Properties.Resources.UserAddressDefaultText)
            {
                //UNDO/REDO情報を一時保存するUnitsBase継承クラスの登録
                MainFrame mainFrame = WindowManager.GetInstance().MainFrame;
                Boolean stack = false;
                if (mainFrame != null)
                {
					stack = mainFrame.setUndo(mUserAddressSettingData[2], FlexUnitTool.Properties.Resources.UserAddressDefaultText,
                        ExternalTerminalMonitorUnitAddress.Name);
                }

                // マップ情報をからにしてFPGAに転送する
                RemoveUserAddress(UserAddressSetKind.Setting, UserAddressSettingfpgaAddress[2],
                    0, UserAddressItem.ExternalTerminalMonitor);
                mUserAddressSettingData[2] = FlexUnitTool.Properties.Resources.UserAddressDefaultText;
                ExternalTerminalMonitorUnitAddress.BackupVal = "";
                //REDOの書き込み
                if (stack)
                {
                    mainFrame.setRedo();
                }

            }
        }

        #endregion

        /// <summary>
        /// Decides whether losing focus closes the panel. Focus moving to the button that opened it
        /// keeps the panel open, and a raised mextuadrflg keeps it open once and is consumed; any
        /// other departure calls Close.
        /// </summary>
        private void UserAddressSetting_Leave(object sender, EventArgs e)
        {
            if (activeBtn != null && activeBtn.Focused)
                return;

            // Key presses in the first and third boxes raise mextuadrflg, and their TextChanged
            // handlers reset it from EnterKeyFlg; whatever it holds when focus leaves decides,
            // once, whether Close is skipped.
            if (mextuadrflg)
            {
                mextuadrflg = false;
                return;
            }

            // Any other loss of focus hides the panel through Close, so the address is remembered
            // for undo.
            Close();



        }

        /// <summary>
        /// インスタンス削除
        /// </summary>
        public static void DeleteInstance()
        {
            // Only verify-mode panels are torn down here; the shared normal-mode panel is left
            // alone.
            if (DataManage.VerifyFlag) // 検証では始めて
            {
                if (_VerifyInstance != null && !_VerifyInstance.IsDisposed)
                {
                    // The boxes are unhooked and disposed before the panel itself; if disposing
                    // destroys the handle, OnHandleDestroyed runs DeleteComponent again, and
                    // removing handlers that are already gone has no effect.
                    _VerifyInstance.DeleteComponent();
                    _VerifyInstance.Dispose();
                }
                // Cleared in every case, whether or not there was a live panel to dispose.
                _VerifyInstance = null;
            }
        }
        #endregion

        /// <summary>
        /// ユーザー番地設定のUNDO/REDO処理
        /// </summary>
        /// <param name="undoRedo">UNDO処理：設定する情報、 REDO処理：取得する情報(参照渡しで情報を更新)</param>
        public void SetUndoRedo(UndoRedoInfo undoRedo, String focusedName)
        {
            // Base-class state goes into the embedded base record first; the rest of the method
            // decides which OUT address, if any, the record is tied to.
            SetUndoRedo(undoRedo.baseUndoRedo);

            //非表示の状態かをチェックしておく
            //表示している状態での取り消しの場合は、mDispOutUnitAD(現在表示中のOUT番地)を使用する
            //非表示の状態からの取り消しの場合は、mCloseOutUnitAD(クローズ時のOUT番地)を使用する
            undoRedo.mDispOutUnitAD = DEFAULT_AD;
            // When the panel is hidden, was last closed while showing an address, and the undo
            // concerns one of its boxes (matched by full Name), the closed address is used.
            // Example: the panel was shown for address 5 and then closed, so mDispOutUnitAD is -1
            // and mCloseOutUnitAD is 5; with focusedName equal to ForcedOutputUnitAddress.Name the
            // record gets 5. focusedName must not be null.
            if (mDispOutUnitAD == DEFAULT_AD && mCloseOutUnitAD != DEFAULT_AD && focusedName.Length > 0)
            {
                //フォーカスの当たっている項目のものか
                if (EnableForcedOutputUnitAddress.Name.Equals(focusedName) ||
                    ForcedOutputUnitAddress.Name.Equals(focusedName) ||
                    ExternalTerminalMonitorUnitAddress.Name.Equals(focusedName))
                {
                    undoRedo.mDispOutUnitAD = mCloseOutUnitAD;
                }
            }
            else
            {
                // Otherwise the current address is recorded, which is -1 when the panel is hidden.
                // If the first condition held but the name matched no box, this branch is not
                // reached and the record stays at -1.
                undoRedo.mDispOutUnitAD = mDispOutUnitAD;
            }

            //取り消し用の情報をセットしておく
            if (undoRedo.mDispOutUnitAD != DEFAULT_AD)
            {
                undoRedo.mNowUnitKind = mNowUnitKind;
                // The array reference itself is stored in the record.
                undoRedo.mUserAddressSettingData = mUserAddressSettingData;
                // At a display scale of 1.0, the +80 and -24 reverse ChangeingPosition's shift of
                // X by -80 and Y by +24, giving the point that was passed to Show.
                undoRedo.mLocation.X = Location.X + 80;/*ユーザー番地設定ユニットの座標*/
                undoRedo.mLocation.Y = Location.Y - 24; /*ユーザー番地設定ユニットの座標*/
            }
        }

        /// <summary>
        /// OUT番地設定のUNDO/REDO処理
        /// </summary>
        /// <param name="undoRedo">UNDO処理：設定する情報、 REDO処理：取得する情報(参照渡しで情報を更新)</param>
        /// <param name="mainFrame">[in]メインフレームのインスタンス</param> 
        public void GetUndoRedo(UndoRedoInfo undoRedo, MainFrame mainFrame)
        {
            // Base state is restored first; mDispOutUnitAD then takes the record's address, so a
            // -1 record leaves the panel treated as hidden.
            GetUndoRedo(undoRedo.baseUndoRedo);

            //現在表示している情報をセットしておく
            mDispOutUnitAD = undoRedo.mDispOutUnitAD;
            //取り消しの情報が記憶している場合
            if (mDispOutUnitAD != DEFAULT_AD)
            {
                //取り消しのために一旦閉じておく
                Hide();

                //取得した情報をセットしておく
                mDispOutUnitAD = DEFAULT_AD;
                // Takes over the record's array and copies its three slots into the boxes, default
                // text included.
                mUserAddressSettingData = undoRedo.mUserAddressSettingData;
                EnableForcedOutputUnitAddress.Text = mUserAddressSettingData[0];
                ForcedOutputUnitAddress.Text = mUserAddressSettingData[1];
                // With the boxes filled, the parameterless UpdateUserAddress re-applies or removes
                // all three mappings from their text.
                ExternalTerminalMonitorUnitAddress.Text = mUserAddressSettingData[2];

                //FPGAにユーザー番地設定の情報を送る
                UpdateUserAddress();

                //ユーザーに設定した座標位置にウィンドウのコントロールを設定しておく
                Location = undoRedo.mLocation;

                //取り消し情報から表示する出力ユニットの設定をしておく
                mNowUnitKind = undoRedo.mNowUnitKind;
                // Rebuilds the owning unit's name from its kind and address so the unit can be
                // looked up by name.
                String text = "";
                // For OUT, the default name and the address are joined with a space; for example,
                // address 12 gives the OUT default name, a space, then 12. Any other kind uses the
                // OUTTIMER default name as the format string, with the address as argument {0}.
                if (mNowUnitKind == UnitsKind.OUT)
                {
                    text = String.Format("{0} {1}",
                        ConstClass.UnitsDefaultName[(int)UnitIndex.OUT],
                        undoRedo.mDispOutUnitAD.ToString());
                }
                else
                {
                    text = String.Format(ConstClass.UnitsDefaultName[(int)UnitIndex.OUTTIMER],
                        undoRedo.mDispOutUnitAD.ToString());
                }
                // The looked-up unit must exist and be an OutUnit; the cast and the member access
                // that follows rely on it.
                OutUnit outU = (OutUnit)DataManage.GetInstance().GetUnitData(text, false);
                activeBtn = outU.mUserAddressSettingBtn;

                // Hands the unit to MainFrame.DispSettingUnit; after this method the panel itself
                // is still hidden, with mDispOutUnitAD at -1.
                mainFrame.DispSettingUnit = outU;

            }
        }

        /// <summary>
        /// ユーザー番地設定の住所値をセットする処理
        /// </summary>
        public void DispUserAddressSetValue()
        {
            //入力した値がデフォルトではなかったら履歴値をセットしておく
			if (mUserAddressSettingData[0] != FlexUnitTool.Properties.Resources.UserAddressDefaultText)
            {
                // A slot holding the default text leaves its box as it is; otherwise the stored
                // number is shown in black.
                EnableForcedOutputUnitAddress.Text = mUserAddressSettingData[0].ToString();
                EnableForcedOutputUnitAddress.ForeColor = System.Drawing.Color.Black;
            }
			if (mUserAddressSettingData[1] != FlexUnitTool.Properties.Resources.UserAddressDefaultText)
            {
                ForcedOutputUnitAddress.Text = mUserAddressSettingData[1].ToString();
                ForcedOutputUnitAddress.ForeColor = System.Drawing.Color.Black;
            }
			if (mUserAddressSettingData[2] != FlexUnitTool.Properties.Resources.UserAddressDefaultText)
            {
                ExternalTerminalMonitorUnitAddress.Text = mUserAddressSettingData[2].ToString();
                ExternalTerminalMonitorUnitAddress.ForeColor = System.Drawing.Color.Black;
            }
        }

        #region << 表示・非表示系メソッド >>

        /// <summary>
        /// WindowUIの表示
        /// </summary>
        public void Show(Button btn, Point pos, int outUnitAD, UnitsKind unitKind,Boolean undoRedoFlag=true)
        {
            // Layout is suspended while the panel is repositioned and resumed with
            // ResumeLayout(false) at the end, which does not force a layout pass.
            SuspendLayout();
            //OUT番地をクリックした時
            if (unitKind == mNowUnitKind && outUnitAD == mDispOutUnitAD)
            {
                // Called again for the unit kind and address already shown, Show acts as a toggle;
                // it hides with Hide rather than Close, so mCloseOutUnitAD keeps its earlier
                // value.
                Hide();
                mDispOutUnitAD = DEFAULT_AD;
                mNowUnitKind = UnitsKind.None;
                activeBtn = null;
            }
            else
            {
                //非表示の時は変更点の位置取得・表示処理・表示番地をバッファに格納
                if (mDispOutUnitAD == DEFAULT_AD)
                {
                    // From hidden: position the panel, fill the boxes from
                    // mUserAddressSettingData, bring it to front and show it, then record
                    // outUnitAD so an identical next call toggles it off.
                    ChangeingPosition(pos);
                    DispUserAddressSetValue();
                    BringToFront();
                    base.Show();
                    mDispOutUnitAD = outUnitAD;
                }
                //表示中の場合は変更点の位置取得のみ
                else
                {
                    // Already shown for another unit or address: the panel only moves and switches
                    // address, without reloading its boxes.
                    ChangeingPosition(pos);
                    mDispOutUnitAD = outUnitAD;
                }
                mNowUnitKind = unitKind;
                activeBtn = btn;
                // With undoRedoFlag false focus is left where it is; otherwise, including by
                // default, the first box is selected.
                if (undoRedoFlag)
                {
                    EnableForcedOutputUnitAddress.Select();
                }
            }
            ResumeLayout(false);
        }

        /// <summary>
        /// WindowUIの非表示
        /// </summary>
        public void Close()
        {
            // Moves the shown address into mCloseOutUnitAD and marks the panel hidden with -1; a
            // second Close in a row stores -1 there as well.
            Hide();
            mCloseOutUnitAD = mDispOutUnitAD;
            mDispOutUnitAD = DEFAULT_AD;
        }

        /// <summary>
        /// フォーカスを設定したい項目をクリックした時の処理
        /// </summary>
        public void SetFocus(String name)
        {
            // name must be a box's full Name, which InitComponent suffixed with the default text
            // in parentheses. The matching box has its default text cleared and gets focus; an
            // unknown name does nothing.
            if (EnableForcedOutputUnitAddress.Name.Equals(name))
            {
                if (EnableForcedOutputUnitAddress.Text.Equals(FlexUnitTool.Properties.Resources.UserAddressDefaultText))
                {
                    EnableForcedOutputUnitAddress.Text = "";
                }
                EnableForcedOutputUnitAddress.Select();
            }
            else if (ForcedOutputUnitAddress.Name.Equals(name))
            {
                if (ForcedOutputUnitAddress.Text.Equals(FlexUnitTool.Properties.Resources.UserAddressDefaultText))
                {
                    ForcedOutputUnitAddress.Text = "";
                }
                ForcedOutputUnitAddress.Select();
            }
            else if (ExternalTerminalMonitorUnitAddress.Name.Equals(name))
            {
                if (ExternalTerminalMonitorUnitAddress.Text.Equals(FlexUnitTool.Properties.Resources.UserAddressDefaultText))
                {
                    ExternalTerminalMonitorUnitAddress.Text = "";
                }
                ExternalTerminalMonitorUnitAddress.Select();
            }
        }
        #endregion

        #region <<内部メソッド ここから>>

        /// <summary>
        /// Itemコンポーネントを生成
        /// </summary>
        private void InitComponent()
        {
            //アイテムの数値順を保持しておく
            int itemIndex = 0;

            // Panel-level Leave and KeyDown handlers are wired here and removed again in
            // DeleteComponent.
            SuspendLayout();
            this.Leave += new EventHandler(UserAddressSetting_Leave);
            this.KeyDown += new KeyEventHandler(UserAddressSetting_KeyDown);


            // 強制出力使用可能化 アイテム配置
            CreateLabel(FlexUnitTool.Properties.Resources.EnableForcedOutput, 7, ITEM_POS_Y + 35 * itemIndex);
            // Row 0: label and box at Y 40; each following row adds 35 to Y through itemIndex.
            EnableForcedOutputUnitAddress = CreateCustumTextBox(
                this, FlexUnitTool.Properties.Resources.EnableForcedOutput, TextBoxType.UserAddress, new Point(ITEM_POS_X + 7, ITEM_POS_Y + 35 * itemIndex));
            // When CreateCustumTextBox returns null, the row keeps its label but gets no box,
            // handlers or child control. Otherwise Name gets the default text appended in
            // parentheses, so Name comparisons in SetFocus and SetUndoRedo need that full form.
            if (EnableForcedOutputUnitAddress != null)
            {
                //デフォルト値のテキストを名前にセットしておく
                EnableForcedOutputUnitAddress.Name += "(" + FlexUnitTool.Properties.Resources.UserAddressDefaultText + ")";

                EnableForcedOutputUnitAddress.Enter += new EventHandler(EnableForcedOutputUnitAddress_Enter);
                EnableForcedOutputUnitAddress.Validating += new CancelEventHandler(EnableForcedOutputUnitAddress_Validating);
                EnableForcedOutputUnitAddress.Validated += new EventHandler(EnableForcedOutputUnitAddress_Validated);
                EnableForcedOutputUnitAddress.PreviewKeyDown += new PreviewKeyDownEventHandler(EnableForcedOutputUnitAddress_PreviewKeyDown);
                EnableForcedOutputUnitAddress.TextChanged += new EventHandler(EnableForcedOutputUnitAddress_TextChanged);
                this.Controls.Add(EnableForcedOutputUnitAddress);
            }
            itemIndex++;

            // 強制出力 アイテム配置
            CreateLabel(FlexUnitTool.Properties.Resources.ForcedOutput, 7, ITEM_POS_Y + 35 * itemIndex);
            // Row 1 at Y 75.
            ForcedOutputUnitAddress = CreateCustumTextBox(
                this, FlexUnitTool.Properties.Resources.ForcedOutput, TextBoxType.UserAddress, new Point(ITEM_POS_X + 7, ITEM_POS_Y + 35 * itemIndex));
            if (ForcedOutputUnitAddress != null)
            {
                //デフォルト値のテキストを名前にセットしておく
                ForcedOutputUnitAddress.Name += "(" + FlexUnitTool.Properties.Resources.UserAddressDefaultText + ")";

                ForcedOutputUnitAddress.Enter += new EventHandler(ForcedOutputUnitAddress_Enter);
                ForcedOutputUnitAddress.Validating += new CancelEventHandler(ForcedOutputUnitAddress_Validating);
                ForcedOutputUnitAddress.Validated += new EventHandler(ForcedOutputUnitAddress_Validated);
                // The middle box gets no TextChanged handler, and its PreviewKeyDown only records
                // Tab.
                ForcedOutputUnitAddress.PreviewKeyDown += new PreviewKeyDownEventHandler(ForcedOutputUnitAddress_PreviewKeyDown);
                this.Controls.Add(ForcedOutputUnitAddress);
            }
            itemIndex++;

            // 外部端子モニタ アイテム配置
            CreateLabel(FlexUnitTool.Properties.Resources.ExternalTerminalMonitor, 7, ITEM_POS_Y + 35 * itemIndex);
            // Row 2 at Y 110.
            ExternalTerminalMonitorUnitAddress = CreateCustumTextBox(
                this, FlexUnitTool.Properties.Resources.ExternalTerminalMonitor, TextBoxType.UserAddress, new Point(ITEM_POS_X + 7, ITEM_POS_Y + 35 * itemIndex));
            if (ExternalTerminalMonitorUnitAddress != null)
            {
                //デフォルト値のテキストを名前にセットしておく
                ExternalTerminalMonitorUnitAddress.Name += "(" + FlexUnitTool.Properties.Resources.UserAddressDefaultText + ")";

                ExternalTerminalMonitorUnitAddress.Enter += new EventHandler(ExternalTerminalMonitorUnitAddress_Enter);
                ExternalTerminalMonitorUnitAddress.Validating += new CancelEventHandler(ExternalTerminalMonitorUnitAddress_Validating);
                ExternalTerminalMonitorUnitAddress.Validated += new EventHandler(ExternalTerminalMonitorUnitAddress_Validated);
                ExternalTerminalMonitorUnitAddress.PreviewKeyDown += new PreviewKeyDownEventHandler(ExternalTerminalMonitorUnitAddress_PreviewKeyDown);
                ExternalTerminalMonitorUnitAddress.TextChanged += new EventHandler(ExternalTerminalMonitorUnitAddress_TextChanged);
                this.Controls.Add(ExternalTerminalMonitorUnitAddress);
            }

            ResumeLayout(false);
        }
        #region Tabが押された処理
        /// <summary>
        /// Any key pressed in the first box raises mextuadrflg and Tab also raises EnterKeyFlg.
        /// Shift+Tab alone raises Efoutflg for the backward wrap in the Validating handler, and any
        /// other key clears it.
        /// </summary>
        private void EnableForcedOutputUnitAddress_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (Keys.Tab == e.KeyCode)
            {
                // Nothing in this class sets EnterKeyFlg back to false, so after the first Tab in
                // any box it stays true.
                EnterKeyFlg = true;
            }
            mextuadrflg = true;
            if (Keys.Tab == e.KeyCode && e.Shift && sender == EnableForcedOutputUnitAddress)
            {
                Efoutflg = true;
            }
            else
            {
                Efoutflg = false;
            }
        }

        /// <summary>
        /// The middle box only records Tab in EnterKeyFlg; it does not touch mextuadrflg or any
        /// wrap flag.
        /// </summary>
        private void ForcedOutputUnitAddress_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (Keys.Tab == e.KeyCode)
            {
                EnterKeyFlg = true;
            }
        }

        /// <summary>
        /// Works like the first box but for the forward wrap: a plain Tab sets Etmonflg, while
        /// Shift+Tab or any other key clears it.
        /// </summary>
        private void ExternalTerminalMonitorUnitAddress_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (Keys.Tab == e.KeyCode)
            {
                EnterKeyFlg = true;
            }
            mextuadrflg = true;
            if (Keys.Tab == e.KeyCode && sender == ExternalTerminalMonitorUnitAddress)
            {
                if (e.Shift)
                {
                    Etmonflg = false;
                }
                else
                {
                    Etmonflg = true;
                }
            }
            else
            {
                Etmonflg = false;
            }
        }
        #endregion

        /// <summary>
        /// 強制出力可能化番地の中身が変わった時のみ強制出力番地にフォーカスが写って欲しいので
        /// その為の切り替え
        /// </summary>
        private void EnableForcedOutputUnitAddress_TextChanged(object sender, EventArgs e)
        {
            // Clearing the box drops mextuadrflg, so leaving the panel afterwards closes it.
            if (EnableForcedOutputUnitAddress.Text == "")
            {
                mextuadrflg = false;
                return;
            }
            // PreviewKeyDown runs before TextChanged, so a non-empty change keeps the flag just
            // raised only once a Tab has been seen; before that, typing clears it.
            if (EnterKeyFlg)
            {
                mextuadrflg = true;
            }
            else
            {
                mextuadrflg = false;
            }
        }

        /// <summary>
        /// 外部端子モニタ番地の中身が変わった時のみ強制出力可能化番地にフォーカスが写って欲しいので
        /// その為の切り替え
        /// </summary>
        private void ExternalTerminalMonitorUnitAddress_TextChanged(object sender, EventArgs e)
        {
            // Same rule for the third box.
            if (ExternalTerminalMonitorUnitAddress.Text == "")
            {
                mextuadrflg = false;
                return;
            }
            if (EnterKeyFlg)
            {
                mextuadrflg = true;
            }
            else
            {
                mextuadrflg = false;
            }
        }
        /// <summary>
        /// コンポーネントを削除
        /// </summary>
        private void DeleteComponent()
        {
            // Handlers are detached with new delegates, which compare equal to the ones added
            // because they target the same method and instance; each box is then disposed.
            this.Leave -= new EventHandler(UserAddressSetting_Leave);
            this.KeyDown -= new KeyEventHandler(UserAddressSetting_KeyDown);
            if (EnableForcedOutputUnitAddress != null)
            {
                EnableForcedOutputUnitAddress.Enter -= new EventHandler(EnableForcedOutputUnitAddress_Enter);
                EnableForcedOutputUnitAddress.Validating -= new CancelEventHandler(EnableForcedOutputUnitAddress_Validating);
                EnableForcedOutputUnitAddress.Validated -= new EventHandler(EnableForcedOutputUnitAddress_Validated);
                EnableForcedOutputUnitAddress.PreviewKeyDown -= new PreviewKeyDownEventHandler(EnableForcedOutputUnitAddress_PreviewKeyDown);
                EnableForcedOutputUnitAddress.TextChanged -= new EventHandler(EnableForcedOutputUnitAddress_TextChanged);
                EnableForcedOutputUnitAddress.Dispose();
            }
            if (ForcedOutputUnitAddress != null)
            {
                ForcedOutputUnitAddress.Enter -= new EventHandler(ForcedOutputUnitAddress_Enter);
                ForcedOutputUnitAddress.Validating -= new CancelEventHandler(ForcedOutputUnitAddress_Validating);
                ForcedOutputUnitAddress.Validated -= new EventHandler(ForcedOutputUnitAddress_Validated);
                ForcedOutputUnitAddress.Dispose();
            }
            if (ExternalTerminalMonitorUnitAddress != null)
            {
                ExternalTerminalMonitorUnitAddress.Enter -= new EventHandler(ExternalTerminalMonitorUnitAddress_Enter);
                ExternalTerminalMonitorUnitAddress.Validating -= new CancelEventHandler(ExternalTerminalMonitorUnitAddress_Validating);
                ExternalTerminalMonitorUnitAddress.Validated -= new EventHandler(ExternalTerminalMonitorUnitAddress_Validated);
                ExternalTerminalMonitorUnitAddress.PreviewKeyDown -= new PreviewKeyDownEventHandler(ExternalTerminalMonitorUnitAddress_PreviewKeyDown);
                ExternalTerminalMonitorUnitAddress.TextChanged -= new EventHandler(ExternalTerminalMonitorUnitAddress_TextChanged);
                ExternalTerminalMonitorUnitAddress.Dispose();
            }
        }

        /// <summary>
        /// 座標の計算処理
        /// </summary>
        private void ChangeingPosition(Point pos)
        {
            //ユニットからウィンドウを表示するまでの調整
            ScaleInfo scaleInfo = DataManage.GetInstance().NowDispScaleInfo(this);
            // The offsets follow the current display scale. At 1.0 the panel goes 24 down and 80
            // left of pos; at 1.5 it goes 36 down and (int)(210 - 90) = 120 left.
            pos.Y += (int)(24.0f * scaleInfo.nowScale);
            pos.X -= (int)(140.0f * scaleInfo.nowScale - 60.0f * scaleInfo.nowScale);
            // Location is set first and MyLocation is built from it, so both hold the same point.
            this.Location = pos;
            //座標の設定
            MyLocation = new UserPoint(Location.X, Location.Y);
        }

        /// <summary>
        /// ユーザー番地設定ユニットに登録されている番地に対し、入力された値からEditに情報を更新する処理
        /// </summary>
        private void UpdateUserAddress()
        {
            // Re-applies all three boxes in order: default text removes that slot's mapping,
            // anything else is parsed and sent. Each box must hold either the default text or a
            // decimal number, since an empty string fails the parse.
            ushort[] userAddressSetting = new ushort[1];

            //強制出力可能化番地 情報入力処理
            if (EnableForcedOutputUnitAddress.Text.Equals(FlexUnitTool.Properties.Resources.UserAddressDefaultText))
            {
                // OUTユニットを登録していたが削除した可能性があるので
                // 情報を削除させる
                RemoveUserAddress(UserAddressSetKind.ReadState, UserAddressSettingfpgaAddress[0], 0, UserAddressItem.EnableForcedOutput);

            }
            else
            {
                //先に入力値を数値型に変換しておく
                userAddressSetting[0] = Convert.ToUInt16(EnableForcedOutputUnitAddress.Text);
                // Slot index, UserAddressSettingfpgaAddress index and item always line up: 0 for
                // enable forced output, 1 for forced output, 2 for external terminal monitor.
                UpdateUserAddress(UserAddressSetKind.ReadState,
                                                    userAddressSetting[0], UserAddressSettingfpgaAddress[0], 0,
                                                    UserAddressItem.EnableForcedOutput);
            }

            //強制出力番地  情報入力処理
            if (ForcedOutputUnitAddress.Text.Equals(FlexUnitTool.Properties.Resources.UserAddressDefaultText))
            {
                // OUTユニットを登録していたが削除した可能性があるので
                // 情報を削除させる
                RemoveUserAddress(UserAddressSetKind.ReadState, UserAddressSettingfpgaAddress[1], 0, UserAddressItem.ForcedOutput);
            }
            else
            {
                //先に入力値を数値型に変換しておく
                userAddressSetting[0] = Convert.ToUInt16(ForcedOutputUnitAddress.Text);
                UpdateUserAddress(UserAddressSetKind.ReadState,
                                                    userAddressSetting[0], UserAddressSettingfpgaAddress[1], 0,
                                                    UserAddressItem.ForcedOutput);
            }

            //外部端末モニタ番地 情報入力処理
            if (ExternalTerminalMonitorUnitAddress.Text.Equals(FlexUnitTool.Properties.Resources.UserAddressDefaultText))
            {
                // OUTユニットを登録していたが削除した可能性があるので
                // 情報を削除させる
                RemoveUserAddress(UserAddressSetKind.Setting, UserAddressSettingfpgaAddress[2], 0, UserAddressItem.ExternalTerminalMonitor);
            }
            else
            {
                //先に入力値を数値型に変換しておく
                userAddressSetting[0] = Convert.ToUInt16(ExternalTerminalMonitorUnitAddress.Text);
                // Only the external terminal monitor uses UserAddressSetKind.Setting, both here
                // and in its handlers.
                UpdateUserAddress(UserAddressSetKind.Setting,
                                                    userAddressSetting[0], UserAddressSettingfpgaAddress[2], 0,
                                                    UserAddressItem.ExternalTerminalMonitor);
            }
        }
        #endregion <<内部メソッド ここまで>>

        //ユーザー番地設定のUNDO/REDO処理で使用
        [Serializable]
        public class UndoRedoInfo
        {
            //基底クラスの情報を登録
            public UnitsBaseUC.UndoRedoInfo baseUndoRedo;

            //ユーザー番地設定ユニットの表示項目に登録している情報
            public string[] mUserAddressSettingData;

            //OUT_ユーザー番地設定表示ユニットに登録していたOUT番地
            public int mDispOutUnitAD;

            //現在表示している設定画面が出力ユニットかタイマー付出力ユニットか
            public UnitsKind mNowUnitKind;

            //座標値
            public Point mLocation;

            /// <summary>
            /// コンストラクタ
            /// </summary>
            public UndoRedoInfo(UserAddressSetting unit)
            {
                // The base record is taken from the panel as it is at construction.
                baseUndoRedo = new UnitsBaseUC.UndoRedoInfo(unit);
                // The array starts as three null slots; SetUndoRedo replaces it only when it ties
                // the record to an address.
                mUserAddressSettingData = new string[3];//出力ユニットに登録している番地設定の数（強制出力可能か,強制出力使用時,外部端末モニタの3種類）
            }
        }
    }
}
