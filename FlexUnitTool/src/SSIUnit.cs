/*
 * Implements one SSI encoder unit on the circuit canvas. It is a user control with data, clock and
 * output connectors, a row of combo boxes and a text box whose values live in an
 * SsiEncoderInfoStruct, and a Detail button that opens a DataFrameSetting panel for the frame
 * fields. The constructor builds the controls, registers two register addresses with their FPGA
 * initial values, then fills the struct with defaults; OnLoad pushes the struct back into the
 * controls. Most change handlers bracket their edit with MainFrame.setUndo and setRedo, store the
 * value in the struct and mark the project edited; only the transmission speed is also written
 * into a register word. The panel is created and disposed on demand, and a partner SSI unit found
 * by name must have its panel closed before this one opens.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using log4net;

namespace FlexUnitTool
{
	/// <summary>
	/// SSIユニットクラス
	/// </summary>
	public class SSIUnit : UnitsBaseUC
	{
		//データフレーム設定フォーム開始位置Ｘ
		private const int		DATA_FRAME_SETTING_SIZE_X		= 300;

		//データフレーム設定フォーム開始位置Ｙ
		private const int		DATA_FRAME_SETTING_SIZE_Y		= 320;

		/// <summary>
		/// Receives the error logged when the speed register update fails or the address list is
		/// short, and the warnings from the Validated handlers when a text does not convert.
		/// </summary>
		private static readonly ILog Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
			
		//////////////////////////////////////////
		// ラベル名
		//////////////////////////////////////////
		//コントロールのX開始位置
		private const int		CONTROL_POS_X					= 150;

		//エンコーダタイプのラベル
		private const string	ENCODER_TYPE_LABEL				= "Encoder Type";

		//伝送速度のラベル
		private const string	TRANSMISSION_SPEED_LABEL		= "Transmission Speed";

		//モノフロップ時間のラベル
		private const string	MONOFLOP_TIME_LABEL				= "Monoflop Time";

		//モノフロップ時間の単位のラベル
		private const string	MONOFLOP_TIME_US_LABEL			= "us";
		//モノフロップ時間の単位を表示する位置Ｙ
		private const int		MONOFLOP_TIME_US_LABEL_POS_Y	= 7;

		//信号エラー検出のラベル
		private const string	SIGNAL_ERROR_DETECTION_LABEL	= "Signal Error Detection";

		//方向のラベル
		private const string	DIRECTION_LABEL					= "Direction";

		//データフレーム設定フォームのラベル
		private const string	DATA_FRAME_SETTING_LABEL		= "Data Frame Setting";

		//ボタンのラベル
		private const string	BUTTON_LABEL					= "Detail";

		//接続カウンターの初期値
		private const int		CONNECTED_COUNTER_INIT_VALUE	= 0;
		//エンコーダタイプの初期値
		private const int		ENCODER_TYPE_COMBBOX_INIT_VALUE	= 0;
		//伝送速度の初期値
		private const int		TRANSMISSION_SPEED_COMBBOX_INIT_VALUE = 0;
		//モノフロップ時間の初期値
		private const int		MONOFLOP_TIME_INIT_VALUE		= 10;
		//モノフロップ時間入力可能最小値
		private const int		MONOFLOP_TIME_MIN_VALUE			= 10;
		//モノフロップ時間入力可能最大値
		private const int		MONOFLOP_TIME_MAX_VALUE			= 10000;
		//信号エラー検出の初期値
		private const int		SIGNAL_ERROR_DETECTION_INIT_VALUE = 0;
		//方向の初期値
		private const int		DIRECTION_INIT_VALUE			= 0;
		//入力データ種類の初期値
		private const int		INPUT_DATA_TYPE_INIT_VALUE		= 0;
		//データフレーム長の初期値
		private const int		DATA_FRAME_LENGTH_INIT_VALUE	= 1;
		//データフレームデータ長の初期値
		public const int				MULTI_TURN_DATA_LENGTH_INIT_VALUE	= 0;
		//データフレームスタートビットの初期値
		public const int				MULTI_TURN_START_BIT_INIT_VALUE		= 0;
		//エンコーダ分解能の初期値
		public const int				ENCODER_RESOLUTION_INIT_VALUE		= 0;
		//シングルターンデータ長の初期値
		private const int		SINGLE_TURN_DATA_LENGTH_INIT_VALUE	= 0;
		//シングルターンスタートビットの初期値
		public const int				SINGLE_TURN_START_BIT_INIT_VALUE	= 0;
		//パリティの初期値
		private const int		PARITY_INIT_VALUE				= 0;

		//データフレーム設定フォームの名称
		public const string				DATA_FRAME_SETTING_FORMNAME			= "Data Frame Setting";

		/// <summary>
		/// Positions in the encoder type combo, which lists single turn then multi turn;
		/// SetEncoderTypeChangeData compares SelectedIndex against Multi_Turn.
		/// </summary>
		public enum EncoderTypeIndex
		{
			Single_Turn = 0,
			Multi_Turn,
		}

		/// <summary>
		/// Serializable undo/redo snapshot: the base unit record plus this unit's SSI settings and
		/// whether its data frame panel was shown.
		/// </summary>
		[Serializable]
		public class UndoRedoInfo
		{
			/// <summary>
			/// Holds kind, first address, ad, names, location and size; CreateUnit rebuilds the
			/// unit from these fields alone.
			/// </summary>
			public UnitsBaseUC.UndoRedoInfo baseUndoRedo;
			public SsiEncoderInfoStruct mSSIData;
			public bool mDataFrameSettingDispFlg;

			/// <summary>
			/// Fills only baseUndoRedo: the call below passes the base record, so it binds to the
			/// overload taking UnitsBaseUC.UndoRedoInfo, and mSSIData and mDataFrameSettingDispFlg
			/// stay unset until SSIUnit.SetUndoRedo(SSIUnit.UndoRedoInfo) is called with this
			/// object.
			/// </summary>
			public UndoRedoInfo(SSIUnit unit)
			{
				baseUndoRedo = new UnitsBaseUC.UndoRedoInfo(unit);
				unit.SetUndoRedo(baseUndoRedo);
				// The stored width is 40 pixels less than the captured one and the height is kept,
				// e.g. a captured 340x300 is stored and later rebuilt as 300x300.
				baseUndoRedo.mSize = new Size(baseUndoRedo.mSize.Width - 40, baseUndoRedo.mSize.Height);
			}

			/// <summary>
			/// The rebuilt unit starts with the default SSI settings from its constructor; the
			/// saved settings come back only when GetUndoRedo is called with this record.
			/// </summary>
			public SSIUnit CreateUnit()
			{
				SSIUnit unit = new SSIUnit(baseUndoRedo.mKind, baseUndoRedo.mFirstAddress, baseUndoRedo.mAd, baseUndoRedo.mDefaultName,
											baseUndoRedo.mTitleName, baseUndoRedo.mLocation, baseUndoRedo.mSize);
				return unit;
			}
		}

		//アドレスのインデックス
		private enum MyAddressListIndex : int
		{
			/// <summary>
			/// Values are positions in mMyAddressList in the order the constructor adds them: 0 is
			/// MyFirstAddress, 1 is MyFirstAddress + 2.
			/// </summary>
			add8_00 = 0,	// ([7:0] Ch/CH [23:16] EncoderType, [27:24]伝送速度)
			add8_02,		// ([0] 行う/行わない, [8]エラー検出行う/エラー検出行わない, [23:16]データフレームFPGAアドレス)
		}

		//接続先アドレスのインデックス
		private enum MyConnectorAddressListIndex : int
		{
			/// <summary>
			/// The connector address list holds only MyFirstAddress, so this is its single index.
			/// </summary>
			add8_00 = 0,	// ([27:24]信号用)
		}
		
		//////////////////////////////////////////
		// ユーザコントロール
		//////////////////////////////////////////
		//エンコーダタイプのコンボボックス
		private CustumComboBox mEncoderTypeCmbBox;

		//伝送速度のコンボボックス
		private CustumComboBox mTransmissionSpeedCmbBox;
		/// <summary>
		/// Index 0 to 7 of the speed combo, in the same order as TransmissionSpeedVal and the
		/// register bit patterns.
		/// </summary>
		public int TransmissionSpeedCmbBox
		{
			get
			{
				return mTransmissionSpeedCmbBox.SelectedIndex;
			}
		}

		//モノフロップ時間のテキストボックス
		private CustumTextBox mMonoflopTimeTxtBox;

		//信号エラー検出のコンボボックス
		private CustumComboBox mSignalErrorDetectionCmbBox;

		//方向のコンボボックス
		private CustumComboBox mDirectionCmbBox;

		//データフレーム設定のボタン
		private Button mDataFrameSettingBtn;
		public Button DataFrameSettingBtn
		{
			get
			{
				return mDataFrameSettingBtn;
			}
		}

		//////////////////////////////////////////
		// ユーザコントロールの内容
		//////////////////////////////////////////
		//SSIの内容
		private SsiEncoderInfoStruct mSSIData;
		/// <summary>
		/// The setter only stores the value; the controls show it once SetSSIData runs, as OnLoad
		/// and GetUndoRedo do.
		/// </summary>
		public SsiEncoderInfoStruct SSIData
		{
			get
			{
				return mSSIData;
			}
			set
			{
				mSSIData = value;
			}
		}


		//////////////////////////////////////////
		// ユーザコントロールの位置
		//////////////////////////////////////////
		//データフレーム設定フォームの表示しているかどうか
		private bool		mDataFrameSettingDispFlg;
		/// <summary>
		/// True while this unit's panel is on the parent; CreateSelectBox in the partner unit reads
		/// it so that only one panel of the pair is open at a time.
		/// </summary>
		public bool			DataFrameSettingDispFlg
		{
			get
			{
				return mDataFrameSettingDispFlg;
			}
		}

		//データフレーム設定フォーム
		private DataFrameSetting	mDataFrameSetting;
		/// <summary>
		/// Null until the first panel opens; after a close it still refers to the disposed panel,
		/// so DataFrameSettingDispFlg, not a null test, tells whether the panel is live.
		/// </summary>
		public DataFrameSetting DataFrameSetting
		{
			get
			{
				return mDataFrameSetting;
			}
		}
		/// <summary>
		/// Set on Shift+Tab from the panel's input data type combo and consumed by
		/// mDataFrameSetting_Leave, which then moves focus to the parity combo instead of closing
		/// the panel.
		/// </summary>
		private bool Idtflg = false;
		/// <summary>
		/// Set on Tab from the parity combo; mDataFrameSetting_Leave consumes it by moving focus
		/// back to the input data type combo, so Tab wraps inside the panel.
		/// </summary>
		private bool Parityflg = false;
		/// <summary>
		/// Speeds in kHz, indexed like the speed combo: index 5 is 1000 (1 MHz), index 6 is 1500
		/// (1.5 MHz). Used to fill transmissionSpeed and, in SetSSIData, to map a stored speed back
		/// to a combo index.
		/// </summary>
		private readonly UInt16[] TransmissionSpeedVal = new UInt16[] { 100, 200, 300, 400, 500, 1000, 1500, 2000 };

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="kind">ユニット種類</param>
		/// <param name="address">１つ目アドレス</param>
		/// <param name="ad">ad</param>
		/// <param name="defName">デフォルト名称</param>
		/// <param name="title">表示名称</param>
		/// <param name="p">ユニットを表示する開始位置</param>
		/// <param name="sz">ユニットを表示するサイズ</param>
		public SSIUnit(UnitsKind kind, UInt16 address, int ad, string defName, String title, Point p, Size sz)
				: base(kind, address, ad, defName, title, p, sz)
		{
			// 各変数の初期化
			mDataFrameSettingDispFlg = false;

			// 作成中の描画処理停止
			SuspendLayout();

			// ラベルと選択要素を作成
			string[] strArray;
			// Row counter for layout: each settings row sits at y = 30 + 35 * i with its control
			// at x = CONTROL_POS_X + 27, so the encoder type row (i = 1) is at y 65 and the data
			// frame row (i = 6) at y 240. All controls must exist before SSIData_Init, which
			// writes the monoflop text box.
			int i = 0;

			// コネクタNo1
			AddConnector(ConnectorUC.ConnectorKind.INPUT, ConnectorUC.ConnectorType.Data, ConnectorLabel.Data.ToString(), 
							Properties.Resources.Data, new Point(0, 30 + 35 * i),
							new Color[] { ConnectorUC.ColorNo001, ConnectorUC.ColorNo001, });
			// The clock output sits at the right edge, Width - 20, on the same row as the data
			// input.
			AddConnector(ConnectorUC.ConnectorKind.OUTPUT, ConnectorUC.ConnectorType.Clock, ConnectorLabel.Clock.ToString(), 
							Properties.Resources.Clock, new Point(Width - 20, 30 + 35 * i),
							new Color[] { ConnectorUC.ColorNo007, ConnectorUC.ColorNo007, });

			// The output connector uses a 30-pixel step, so with i = 1 it lands at y 60, while the
			// settings rows below use 35.
			i = i + 1;
			// コネクタNo2
			AddConnector(ConnectorUC.ConnectorKind.OUTPUT, ConnectorUC.ConnectorType.Output, ConnectorLabel.Output.ToString(),
							Properties.Resources.Output, new Point(Width - 20, 30 + 30 * i),
							new Color[] { ConnectorUC.ColorNo005, ConnectorUC.ColorNo005, });

			//////////////////////////////////////////
			// エンコーダタイプ
			//////////////////////////////////////////
			// ラベル表示
			CreateLabel(Properties.Resources.EncoderType, 27, 30 + 35 * i);
			// コンボボックスの作成
			strArray = new String[] { Properties.Resources.SingleTurn,
										Properties.Resources.MultiTurn };
			// コンボボックス表示
			mEncoderTypeCmbBox = CreateCustumComboBox(this, Properties.Resources.EncoderType, strArray, ENCODER_TYPE_COMBBOX_INIT_VALUE,
														CONTROL_POS_X + 27, 30 + 35 * i);
			// A control is only hooked up and added when the factory returned one;
			// OnHandleDestroyed repeats the same null guard before unhooking.
			if (mEncoderTypeCmbBox != null)
			{
				mEncoderTypeCmbBox.SelectedIndexChanged += new EventHandler(EncoderTypeCmbBox_SelectedIndexChanged);
				Controls.Add(mEncoderTypeCmbBox);
			}

			i = i + 1;
			//////////////////////////////////////////
			// 伝送速度
			//////////////////////////////////////////
			// ラベル表示
			CreateLabel(Properties.Resources.TransmissionSpeed, 27, 30 + 35 * i);
			// コンボボックスの作成
			strArray = new String[] { DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.KiloHerz,100),		// 100kHz
										DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.KiloHerz,200),		// 200kHz
										DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.KiloHerz,300),		// 300kHz
										DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.KiloHerz,400),		// 400kHz
										DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.KiloHerz,500),		// 500kHz
										DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.MegaHerz,1),		// 1MHz
										DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.MegaHerz,1.5F),	// 1.5MHz
										DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.MegaHerz,2F) };	// 2MHz
			// コンボボックス表示
			mTransmissionSpeedCmbBox = CreateCustumComboBox(this, Properties.Resources.TransmissionSpeed, strArray, TRANSMISSION_SPEED_COMBBOX_INIT_VALUE,
															CONTROL_POS_X + 27, 30 + 35 * i);
			if (mTransmissionSpeedCmbBox != null)
			{
				mTransmissionSpeedCmbBox.SelectedIndexChanged += new EventHandler(TransmissionSpeedCmbBox_SelectedIndexChanged);
				Controls.Add(mTransmissionSpeedCmbBox);
			}

			i = i + 1;
			//////////////////////////////////////////
			// モノフロップ時間
			//////////////////////////////////////////
			// ラベル表示
			CreateLabel(Properties.Resources.MonoflopTime, 27, 30 + 35 * i);
			// テキストボックスの作成＆表示
			mMonoflopTimeTxtBox = CreateCustumTextBox(this, Properties.Resources.MonoflopTime, TextBoxType.Normal, new Point(CONTROL_POS_X + 27, 30 + 35 * i),
														MONOFLOP_TIME_MIN_VALUE, MONOFLOP_TIME_MAX_VALUE, MONOFLOP_TIME_INIT_VALUE);
			// Validating raises values below the minimum to it; Validated then copies the text
			// into mSSIData.monoflopTime.
			if (mMonoflopTimeTxtBox != null)
			{
				// When Validating sets Cancel, WinForms does not raise Validated, so only accepted
				// text reaches mSSIData.
				mMonoflopTimeTxtBox.Validating += new System.ComponentModel.CancelEventHandler(MonoflopTimeTxtBox_Validating);
				mMonoflopTimeTxtBox.Validated += new System.EventHandler(MonoflopTimeTxtBox_Validated);
				Controls.Add(mMonoflopTimeTxtBox);
			}
			// μｓのラベル表示
			CreateLabel(Properties.Resources.MicroSecond, CONTROL_POS_X + 27 + 85, 30 + 35 * i + MONOFLOP_TIME_US_LABEL_POS_Y);

			i = i + 1;
			//////////////////////////////////////////
			// 信号エラー検出
			//////////////////////////////////////////
			// ラベル表示
			CreateLabel(Properties.Resources.SignalErrorDetection, 27, 30 + 35 * i);
			// コンボボックスの作成
			strArray = new String[] { Properties.Resources.Disable, Properties.Resources.Enable };
			// コンボボックス表示
			mSignalErrorDetectionCmbBox = CreateCustumComboBox(this, Properties.Resources.SignalErrorDetection, strArray, SIGNAL_ERROR_DETECTION_INIT_VALUE, 
																CONTROL_POS_X + 27, 30 + 35 * i);
			if (mSignalErrorDetectionCmbBox != null)
			{
				mSignalErrorDetectionCmbBox.SelectedIndexChanged += new EventHandler(SignalErrorDetectionCmbBox_SelectedIndexChanged);
				Controls.Add(mSignalErrorDetectionCmbBox);
			}

			i = i + 1;
			//////////////////////////////////////////
			// 方向
			//////////////////////////////////////////
			// ラベル表示
			CreateLabel(Properties.Resources.Direction, 27, 30 + 35 * i);
			// コンボボックスの作成
			strArray = new String[] { Properties.Resources.Forward, Properties.Resources.Reverse };
			// コンボボックス表示
			mDirectionCmbBox = CreateCustumComboBox(this, Properties.Resources.Direction, strArray, DIRECTION_INIT_VALUE, 
													CONTROL_POS_X + 27, 30 + 35 * i);
			if (mDirectionCmbBox != null)
			{
				mDirectionCmbBox.SelectedIndexChanged += new EventHandler(DirectionCmbBox_SelectedIndexChanged);
				Controls.Add(mDirectionCmbBox);
			}

			i = i + 1;
			//////////////////////////////////////////
			// データフレーム設定
			//////////////////////////////////////////
			// ラベル表示
			CreateLabel(Properties.Resources.DataFrameSetting, 27, 30 + 35 * i);
			// ボタンの作成
			mDataFrameSettingBtn = CreateButton(Properties.Resources.Detail, CONTROL_POS_X + 27, 30 + 35 * i);
			if (mDataFrameSettingBtn != null)
			{
				mDataFrameSettingBtn.Click += new EventHandler(DataFrameSettingBtn_Click);
				mDataFrameSettingBtn.Name = Properties.Resources.DataFrameSetting;
				Controls.Add(mDataFrameSettingBtn);
			}


			////////////////////////////
			//アドレスの登録
			////////////////////////////
			UInt16 FPGAData = 0;

			//アドレスリストにアドレスを登録します（ここから）
			mMyAddressList.Add(MyFirstAddress);//0x000
			// The list order must match MyAddressListIndex, because the speed handler reads index
			// 0 and SSIData_Init reads index 1.
			mMyAddressList.Add((UInt16)(MyFirstAddress + 0x002));
			//add 8-bitのインデックス番号を使う際は、MyAddressListIndex列挙型 を参照して下さい。

			//MyFirstAddressに記述されたレジスタのデータを、始めにFPGAのD/Bから引っ張ってきます
			//mMyAddressList[(int)MyAddressListIndex.xx]部分をこのユニットで使用しているアドレスの数にあわせて記述して下さい。
			for (i = 0; i < mMyAddressList.Count; ++i)
			{
				// Reset before each lookup so that, if GetFPGAInitData leaves the value untouched,
				// nothing carries over from the previous address.
				FPGAData = 0;
				mDataMng.GetFPGAInitData(mMyAddressList[i], ref FPGAData);
				// Each register is recorded as FPGA unit data with its initial value; the speed
				// handler later passes the first address to UpdateData.
				UnitsDataInfo unitdataInfo = new UnitsDataInfo(UnitsDataKind.FPGA, mMyAddressList[i], FPGAData, false);
				UnitData.Add(unitdataInfo);
			}
			//アドレスリストにアドレスを登録します（ここまで）
			//////////////////////////////////

			////////////////////////////
			//接続先アドレスの登録
			////////////////////////////

			//接続先アドレスリストに接続先アドレスを登録します（ここから）
			MyConnectorAddressList.Add(MyFirstAddress);
			//add 8-bitのインデックス番号を使う際は、MyConnectorAddressListIndex列挙型 を参照して下さい。

			//MyFirstAddressに記述されたレジスタのデータを、始めにFPGAのD/Bから引っ張ってきます
			//mMyConnectorAddressList[(int)MyAddressListIndex.xx]部分をこのユニットで使用しているアドレスの数にあわせて記述して下さい。

			foreach (KeyValuePair<String, ConnectorUC> lkvp in Connector)
			{

				/////////////////////////////////////////////////////////////////////////////
				//入力コネクタに設定されてるアドレスの確認と初期値設定
				/////////////////////////////////////////////////////////////////////////////
				if (lkvp.Value.ConnectKind == ConnectorUC.ConnectorKind.INPUT)
				{
					// Connector keys are split on '_' and the part after the first underscore is
					// compared with the Data label; keys without an underscore are left as they
					// are.
					string[] connectorData = lkvp.Key.Split('_');
					if (connectorData.Length > 1)
					{
						if (connectorData[1].Equals(ConnectorLabel.Data.ToString()))
						{
							// The data input connector takes this unit's first register as its
							// initial-value address, together with that register's FPGA initial
							// data.
							lkvp.Value.RegAddr[(int)ConnectorUC.RegAddrIndex.FPGAInit] = MyFirstAddress;
							FPGAData = 0;
							mDataMng.GetFPGAInitData(lkvp.Value.RegAddr[(int)ConnectorUC.RegAddrIndex.FPGAInit], ref FPGAData);
							lkvp.Value.RegData[(int)ConnectorUC.RegDataIndex.FPGAInit] = FPGAData;
						}
						else
						{
							//初期値のレジスタファイルのアドレスが無効なアドレス
							lkvp.Value.RegAddr[(int)ConnectorUC.RegAddrIndex.FPGAInit] = 0;		//無効なアドレスを入れるようにする
							lkvp.Value.RegData[(int)ConnectorUC.RegDataIndex.FPGAInit] = 0;
						}
					}
				}
			}


			//初期値設定
			mSSIData = new SsiEncoderInfoStruct();
			// The filler array is allocated with 13 elements before the defaults are applied.
			mSSIData.filler = new ushort[13];
			// SSIData_Init reads MyAddressList[1] and writes the monoflop text box, so it must run
			// after the address registration and control creation above.
			SSIData_Init();

			//表示を再開
			ResumeLayout();
		}

		/// <summary>
		/// Pushes mSSIData into the controls before the base load, so settings assigned through
		/// SSIData after construction are what the user sees.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			SetSSIData();
			base.OnLoad(e);
		}

		/// <summary>
		/// 破棄された時の処理
		/// </summary>
		/// <param name="e">イベント</param>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			//データフレーム設定フォーム
			DataFrameSettingClose();
			// The panel is closed first so that its handlers into this unit are removed before the
			// unit's own controls are unhooked and disposed.
			if (mEncoderTypeCmbBox != null)
			{
				mEncoderTypeCmbBox.SelectedIndexChanged -= new EventHandler(EncoderTypeCmbBox_SelectedIndexChanged);
				mEncoderTypeCmbBox.Dispose();
			}
			
			if (mTransmissionSpeedCmbBox != null)
			{
				mTransmissionSpeedCmbBox.SelectedIndexChanged -= new EventHandler(TransmissionSpeedCmbBox_SelectedIndexChanged);
				mTransmissionSpeedCmbBox.Dispose();
			}

			if (mMonoflopTimeTxtBox != null)
			{
				mMonoflopTimeTxtBox.Validating -= new System.ComponentModel.CancelEventHandler(MonoflopTimeTxtBox_Validating);
				mMonoflopTimeTxtBox.Validated -= new System.EventHandler(MonoflopTimeTxtBox_Validated);
				mMonoflopTimeTxtBox.Dispose();
			}

			if (mSignalErrorDetectionCmbBox != null)
			{
				mSignalErrorDetectionCmbBox.SelectedIndexChanged -= new EventHandler(SignalErrorDetectionCmbBox_SelectedIndexChanged);
				mSignalErrorDetectionCmbBox.Dispose();
			}

			if (mDirectionCmbBox != null)
			{
				mDirectionCmbBox.SelectedIndexChanged -= new EventHandler(DirectionCmbBox_SelectedIndexChanged);
				mDirectionCmbBox.Dispose();
			}
			
			if (mDataFrameSettingBtn != null)
			{
				mDataFrameSettingBtn.Click -= new EventHandler(DataFrameSettingBtn_Click);
				mDataFrameSettingBtn.Dispose();
			}
			mMyAddressList.Clear();
			mMyConnectorAddressList.Clear();

			//親クラスの終了処理を最後に呼ぶこと！
			base.OnHandleDestroyed(e);
		}

		/// <summary>
		/// ボタンを押した時の処理
		/// </summary>
		/// <param name="sender">イベント発行オブジェクト</param>
		/// <param name="e">イベント</param>
		private void DataFrameSettingBtn_Click(object sender, EventArgs e)
		{
			// Toggles the panel: CreateSelectBox opens it when closed and disposes it when open,
			// and because e is passed, a new panel takes focus.
			CreateSelectBox(sender, e);
		}

		/// <summary>
		/// キーを押した時の処理(データフレーム設定フォーム内)
		/// </summary>
		/// <param name="sender">イベント発行オブジェクト</param>
		/// <param name="e">イベント</param>
		private void mDataFrameSetting_KeyDown(object sender, KeyEventArgs e)
		{
			// Escape closes the panel, then returns focus to the unit selected in the data
			// manager, or to the canvas picture box of the parent AllCircuitUC when none is
			// selected.
			if (Keys.Escape == e.KeyCode)
			{
				//キー
				DataFrameSettingClose();
				UnitsBaseUC unit = this.mDataMng.GetSelectedUnit();
				if (unit != null)
				{
					unit.UnitFocus();
				}
				else
				{
					AllCircuitUC pParentUC = ParentUC as AllCircuitUC;
					if (pParentUC != null)
					{
						PictureBox pict = pParentUC.GetPictBox;
						if (pict != null)
						{
							pict.Focus();
						}
					}
				}
			}
		}

		/// <summary>
		/// 離れた時の処理(データフレーム設定フォーム内)
		/// </summary>
		/// <param name="sender">イベント発行オブジェクト</param>
		/// <param name="e">イベント</param>
		private void mDataFrameSetting_Leave(object sender, EventArgs e)
		{
			//ユニットのボタンからフォーカスが離れるなら何もしない
			if ((mDataFrameSettingBtn.Focused) && (mDataFrameSettingDispFlg))
			{
				// Focus moving to this unit's own Detail button is ignored here, so the button's
				// click closes the panel through CreateSelectBox rather than this handler closing
				// it first.
				return;
			}
			// Focus is pulled back to the panel before the checks below; only when no flag is set
			// does the method fall through to DataFrameSettingClose.
			mDataFrameSetting.Focus();

			//フォーカスが離れる時、テキストボックスのバリデートチェックで止まる場合は
			//フォーカスをテキストボックスに戻す
			if (Idtflg)
			{
				// Shift+Tab from the first combo wraps to the parity combo; the flag is cleared so
				// it acts for one leave only.
				mDataFrameSetting.ParityTypeCmbBoxPlace.Focus();
				Idtflg = false;
				return;
			}
			else if (Parityflg)
			{
				mDataFrameSetting.InputDataTypeCmbBoxPlace.Focus();
				Parityflg = false;
				return;
			}
			else if (mDataFrameSetting.DataFrameLengthTxtBox_ErrFlg)
			{
				// A text box in the panel failed validation: focus returns to it with its text
				// selected and the panel stays open. Flags are checked in this fixed order, and
				// only the first one set is handled and cleared per leave.
				mDataFrameSetting.DataFrameLengthTxtBox_ErrFlg = false;

				mDataFrameSetting.mDataFrameLengthTxtBox.Focus();
				mDataFrameSetting.mDataFrameLengthTxtBox.SelectAll();
				return;
			}
			else if (mDataFrameSetting.MultiTurnDataLengthTxtBox_ErrFlg)
			{
				mDataFrameSetting.MultiTurnDataLengthTxtBox_ErrFlg = false;

				mDataFrameSetting.mMultiTurnDataLengthTxtBox.Focus();
				mDataFrameSetting.mMultiTurnDataLengthTxtBox.SelectAll();
				return;
			}
			else if (mDataFrameSetting.MultiTurnStartBitTxtBox_ErrFlg)
			{
				mDataFrameSetting.MultiTurnStartBitTxtBox_ErrFlg = false;

				mDataFrameSetting.mMultiTurnStartBitTxtBox.Focus();
				mDataFrameSetting.mMultiTurnStartBitTxtBox.SelectAll();
				return;
			}
			else if (mDataFrameSetting.EncoderResolutionTxtBox_ErrFlg)
			{
				mDataFrameSetting.EncoderResolutionTxtBox_ErrFlg = false;

				mDataFrameSetting.mEncoderResolutionTxtBox.Focus();
				mDataFrameSetting.mEncoderResolutionTxtBox.SelectAll();
				return;
			}
			else if (mDataFrameSetting.SingleTurnDataLengthTxtBox_ErrFlg)
			{
				mDataFrameSetting.SingleTurnDataLengthTxtBox_ErrFlg = false;

				mDataFrameSetting.mSingleTurnDataLengthTxtBox.Focus();
				mDataFrameSetting.mSingleTurnDataLengthTxtBox.SelectAll();
				return;
			}
			else if (mDataFrameSetting.SingleTurnStartBitTxtBox_ErrFlg)
			{
				mDataFrameSetting.SingleTurnStartBitTxtBox_ErrFlg = false;

				mDataFrameSetting.mSingleTurnStartBitTxtBox.Focus();
				mDataFrameSetting.mSingleTurnStartBitTxtBox.SelectAll();
				return;
			}
			// Reached only when focus left the panel with no pending Tab wrap and no validation
			// error.
			DataFrameSettingClose();
		}

		/// <summary>
		/// 選択が変わった時の処理（エンコーダタイプ）
		/// </summary>
		/// <param name="sender">イベント発行オブジェクト</param>
		/// <param name="e">イベント</param>
		private void EncoderTypeCmbBox_SelectedIndexChanged(Object sender, EventArgs e)
		{
			// Undo/Redo用
			bool bRet = false;
			// An undo step is recorded only when the combo reports a change; setRedo below runs
			// only if setUndo returned true, after the new value is stored, so the pair brackets
			// the edit.
			MainFrame pMainFrame = WindowManager.GetInstance().MainFrame;
			bool thisValueChanged = mEncoderTypeCmbBox.IsValueChanged();
			if (thisValueChanged)
			{
				bRet = (pMainFrame == null) ? false : pMainFrame.setUndo("", 0, "", 0);
			}

			// Index 0 or 1 maps directly to encoderType 0 (single turn) or 1 (multi turn).
			UInt16[] EncoderTypeVal = new UInt16[] { 0, 1 };
			// With the panel open, its EncoderType_Check and SetEncoderResolutionEnable handle the
			// dependent fields; with it closed, SetEncoderTypeChangeData clears them in mSSIData
			// directly.
			mSSIData.encoderType = EncoderTypeVal[mEncoderTypeCmbBox.SelectedIndex];

			// ビットを立てるのはデータフレーム設定フォーム側で行うこと
			if (mDataFrameSettingDispFlg)
			{
				//エンコードタイプで変わるフォーム
				mDataFrameSetting.EncoderType_Check(mEncoderTypeCmbBox.SelectedIndex);
				//エンコード分解能の入力可能変更フォーム
				mDataFrameSetting.SetEncoderResolutionEnable(mEncoderTypeCmbBox.SelectedIndex);
			}
			else
			{
				//エンコードタイプ変更時のSSIDataをセットする
				SetEncoderTypeChangeData();
			}
			// The project is marked edited even when IsValueChanged reported no change.
			ProjectManage.GetInstance().IsProjectEdited = true;
			if (thisValueChanged)
			{
				mEncoderTypeCmbBox.UpdateLastVal();

				if (bRet)
					pMainFrame.setRedo("", 0, "", 0);
			}
		}

		/// <summary>
		/// 選択が変わった時の処理（伝送速度）
		/// </summary>
		/// <param name="sender">イベント発行オブジェクト</param>
		/// <param name="e">イベント</param>
		private void TransmissionSpeedCmbBox_SelectedIndexChanged(Object sender, EventArgs e)
		{
			// Undo/Redo用
			bool bRet = false;
			MainFrame pMainFrame = WindowManager.GetInstance().MainFrame;
			// Same undo/redo bracketing as the encoder type handler, but here the value also goes
			// into a register.
			bool thisValueChanged = mTransmissionSpeedCmbBox.IsValueChanged();
			if (thisValueChanged)
			{
				bRet = (pMainFrame == null) ? false : pMainFrame.setUndo("", 0, "", 0);
			}
			
			// ビット定義
			UInt16[] TransmissionSpeedBit = new UInt16[] { 0x0000, 0x1000, 0x2000, 0x3000, 0x4000, 0x5000, 0x6000, 0x7000 };
			
			// 14-13-12ビット目マスク
			UInt16 mask = 0x7000;
			
			// レジスタが2個以上あることを確認してから処理を行う
			if (MyAddressList.Count > (int)MyAddressListIndex.add8_02)
			{
				// addr:0x000のレジスタのデータを取得し、14-13-12ビット部分を選択値で書き換え、書きこむ
				bool result = UpdateData(
					MyAddressList[(int)MyAddressListIndex.add8_00],	//[15:12]伝送速度  +  [11:0:-] 
					TransmissionSpeedBit[mTransmissionSpeedCmbBox.SelectedIndex],	// データ内容
					mask, 
					true);	//転送
				// UpdateData replaced bits 12 to 14 of the first register (mask 0x7000) with the
				// combo index shifted left by 12, and the transfer flag is true; for index 5 (1
				// MHz) the field becomes 0x5000.
				if (result == true)
				{
					// The struct stores the speed in kHz only when the register update succeeded.
					mSSIData.transmissionSpeed = TransmissionSpeedVal[mTransmissionSpeedCmbBox.SelectedIndex];
				}
				else
				{
					Logger.Error(String.Format(Properties.Resources.ErrMsgNoGetData, System.Reflection.MethodBase.GetCurrentMethod().Name, "UnitsDataInfo(MyAddressList[(int)MyAddressListIndex.add8_00])"));
					// On failure the method returns here, so the connector loop, the edited flag,
					// UpdateLastVal and setRedo below do not run.
					return;
				}

				//接続先フィルタに対してもフィルタの時間を対応する
				UInt16 iIdx;
				UInt16 iData;
				String sSrcUnitName;
				InUnit pSrcUnit;
				// Passes the chosen speed index to the IN unit that feeds this unit's data
				// connector.
				foreach (KeyValuePair<String, ConnectorUC> lkvp in Connector)
				{
					//→設定対象がデータコネクタのみ
					if (lkvp.Value.ConnectType == ConnectorUC.ConnectorType.Data)
					{
						// Bits 8 to 11 of the data connector's initial register data hold the
						// source number plus one: 0x0300 gives 3, which names the IN unit with
						// suffix "2" (upper-case hex of 3 - 1). Zero means no source.
						iData = lkvp.Value.RegData[(UInt16)ConnectorUC.RegAddrIndex.FPGAInit];
						iData &= (UInt16)0x0f00;
						iData >>= 8;
						if (iData != 0)
						{
							//→接続先コネクタが存在
							sSrcUnitName = String.Format(ConstClass.UnitsDefaultName[(int)UnitsKind.IN] + " {0}", Convert.ToString(iData-1,16).ToUpper());
							// Only a unit that resolves to an InUnit is updated; its
							// FilterTimeCmbBox gets the same index as this speed combo.
							pSrcUnit = this.mDataMng.GetUnitData(sSrcUnitName, false) as InUnit;
							if(pSrcUnit != null)
							{
								//→接続先が入力ユニットが存在
								pSrcUnit.FilterTimeCmbBox = this.mTransmissionSpeedCmbBox.SelectedIndex;
							}
						}
					}
				}
				ProjectManage.GetInstance().IsProjectEdited = true;
			}
			else
			{
				// Reached when fewer than two registers are registered; nothing is written and the
				// struct keeps its old speed.
				Logger.Error(String.Format(Properties.Resources.ErrMsgOutOfLength, System.Reflection.MethodBase.GetCurrentMethod().Name, "MyAddressList"));
			}
			if (thisValueChanged)
			{
				mTransmissionSpeedCmbBox.UpdateLastVal();

				if (bRet)
					pMainFrame.setRedo("", 0, "", 0);
			}
		}

		/// <summary>
		/// バリデート前の処理（モノフロップ時間）
		/// </summary>
		/// <param name="sender">イベント発行オブジェクト</param>
		/// <param name="e">イベント</param>
		private void MonoflopTimeTxtBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// 入力可能な範囲に数字が入力されているかどうかチェック
			long longData;
			// Non-numeric text skips the check, and the maximum is not tested here. A number below
			// 10 is replaced by 10 and validation is cancelled, which keeps focus in the box; e.g.
			// "5" becomes "10".
			if (Int64.TryParse(mMonoflopTimeTxtBox.Text, out longData))
			{
				if (longData < MONOFLOP_TIME_MIN_VALUE)
				{
					mMonoflopTimeTxtBox.Text = MONOFLOP_TIME_MIN_VALUE.ToString();
					e.Cancel = true;
				}
			}
			// テキストボックスにエラーがあるかどうかをセットする
			mMonoflopTimeTxtBox.ValidationStatus = e.Cancel;
		}

		/// <summary>
		/// バリデート後の処理（モノフロップ時間）
		/// </summary>
		/// <param name="sender">イベント発行オブジェクト</param>
		/// <param name="e">イベント</param>
		private void MonoflopTimeTxtBox_Validated(object sender, EventArgs e)
		{
			//数値以外は無い
			try
			{
				// Convert.ToUInt16 throws for non-numeric text or values above 65535; the catch
				// logs a warning before setUndo runs, so monoflopTime stays unchanged and no undo
				// step is recorded.
				UInt16 MonoflopTimeData = Convert.ToUInt16(mMonoflopTimeTxtBox.Text);
				MainFrame pMainFrame = WindowManager.GetInstance().MainFrame;
				// Old and new values go to setUndo before mSSIData changes. There is no
				// IsValueChanged test, so each successful validation records a step, even for the
				// same value.
				bool bRet = (pMainFrame == null) ? false : pMainFrame.setUndo(mSSIData.monoflopTime, MonoflopTimeData, ((CustumTextBox)sender).Name, MyFirstAddress, "対象ユニットのMonoflopTime");

				mSSIData.monoflopTime = MonoflopTimeData;
				ProjectManage.GetInstance().IsProjectEdited = true;
				if (bRet)
					pMainFrame.setRedo("", 0, "", 0);
			}
			catch (System.Exception ex)
			{
				Logger.Warn(ex.Message);
			}
		}

		/// <summary>
		/// 選択が変わった時の処理（信号エラー検出）
		/// </summary>
		/// <param name="sender">イベント発行オブジェクト</param>
		/// <param name="e">イベント</param>
		private void SignalErrorDetectionCmbBox_SelectedIndexChanged(Object sender, EventArgs e)
		{
			// Undo/Redo用
			bool bRet = false;
			MainFrame pMainFrame = WindowManager.GetInstance().MainFrame;
			bool thisValueChanged = mSignalErrorDetectionCmbBox.IsValueChanged();
			if (thisValueChanged)
			{
				bRet = (pMainFrame == null) ? false : pMainFrame.setUndo("", 0, "", 0);
			}

			// SSI構造体に値を保存
			UInt16[] SignalErrorDetectionVal = new UInt16[] { 0, 1 };
			// Index 0 is Disable and 1 is Enable, in the order of the combo's items.
			mSSIData.signalErrorDetection = SignalErrorDetectionVal[mSignalErrorDetectionCmbBox.SelectedIndex];
			
			ProjectManage.GetInstance().IsProjectEdited = true;
			if (thisValueChanged)
			{
				mSignalErrorDetectionCmbBox.UpdateLastVal();

				if (bRet)
					pMainFrame.setRedo("", 0, "", 0);
			}
		}
		
		/// <summary>
		/// 選択が変わった時の処理（方向）
		/// </summary>
		/// <param name="sender">イベント発行オブジェクト</param>
		/// <param name="e">イベント</param>
		private void DirectionCmbBox_SelectedIndexChanged(Object sender, EventArgs e)
		{
			// Undo/Redo用
			bool bRet = false;
			MainFrame pMainFrame = WindowManager.GetInstance().MainFrame;
			bool thisValueChanged = mDirectionCmbBox.IsValueChanged();
			if (thisValueChanged)
			{
				bRet = (pMainFrame == null) ? false : pMainFrame.setUndo("", 0, "", 0);
			}

			// SSI構造体に値を保存
			UInt16[] DirectionVal = new UInt16[] { 0, 1 };
			// Index 0 is Forward and 1 is Reverse, in the order of the combo's items.
			mSSIData.direction = DirectionVal[mDirectionCmbBox.SelectedIndex];
			ProjectManage.GetInstance().IsProjectEdited = true;

			if (thisValueChanged)
			{
				mDirectionCmbBox.UpdateLastVal();

				if (bRet)
					pMainFrame.setRedo("", 0, "", 0);
			}
		}


		/// <summary>
		/// 選択が変わった時の処理（入力データ種類）
		/// </summary>
		/// <param name="sender">イベント発行オブジェクト</param>
		/// <param name="e">イベント</param>
		private void InputDataTypeCmbBox_SelectedIndexChanged(Object sender, EventArgs e)
		{
			// Undo/Redo用
			bool bRet = false;

			// SSI構造体に値を保存
			UInt16[] InputDataTypeVal = new UInt16[] { 0, 1 };
			{
				// Raised by the panel's InputDataTypeChanged event; setUndo gets the stored value
				// and the newly selected one, on every event and without an IsValueChanged test.
				MainFrame pMainFrame = WindowManager.GetInstance().MainFrame;
				bRet = (pMainFrame == null) ? false : pMainFrame.setUndo(mSSIData.inputDataType, InputDataTypeVal[mDataFrameSetting.InputDataTypeCmbBox], ((CustumComboBox)sender).Name, MyFirstAddress, "対象ユニットのInputDataType");
			}

			// Stores the panel's index, 0 or 1; value 1 is the one SetEncoderTypeChangeData treats
			// as serial. Encoder resolution enabling is then refreshed from the current encoder
			// type.
			mSSIData.inputDataType = InputDataTypeVal[mDataFrameSetting.InputDataTypeCmbBox];

			//エンコード分解能の入力可能変更フォーム
			mDataFrameSetting.SetEncoderResolutionEnable( mSSIData.encoderType );
			ProjectManage.GetInstance().IsProjectEdited = true;

			if (bRet)
			{
				// MainFrame is fetched again because the earlier local only exists inside the
				// block above.
				MainFrame pMainFrame = WindowManager.GetInstance().MainFrame;
				pMainFrame.setRedo("", 0, "", 0);
			}
		}

		/// <summary>
		/// 選択が変わった時の処理（データフレーム長）
		/// </summary>
		/// <param name="sender">イベント発行オブジェクト</param>
		/// <param name="e">イベント</param>
		private void DataFrameLengthTxtBox_Validated(object sender, EventArgs e)
		{
			//数値以外は無い
			try
			{
				// The panel's text is converted after it validated; non-numeric text or values
				// above 65535 throw, the catch only logs, and dataFrameLength keeps its old value
				// with no undo step.
				UInt16 DataFrameLengthVal = Convert.ToUInt16(mDataFrameSetting.DataFrameLengthTxtBox);
				MainFrame pMainFrame = WindowManager.GetInstance().MainFrame;
				bool bRet = (pMainFrame == null) ? false : pMainFrame.setUndo(mSSIData.dataFrameLength, DataFrameLengthVal, ((CustumTextBox)sender).Name, MyFirstAddress, "対象ユニットのDataFrameLength");

				mSSIData.dataFrameLength = DataFrameLengthVal;
				ProjectManage.GetInstance().IsProjectEdited = true;
				if (bRet)
					pMainFrame.setRedo("", 0, "", 0);
			}
			catch (System.Exception ex)
			{
				Logger.Warn(ex.Message);
			}
		}

		/// <summary>
		/// 選択が変わった時の処理（マルチターンデータ長）
		/// </summary>
		/// <param name="sender">イベント発行オブジェクト</param>
		/// <param name="e">イベント</param>
		private void MultiTurnDataLengthTxtBox_Validated(object sender, EventArgs e)
		{
			//数値以外は無い
			try
			{
				// Same pattern as the data frame length: the conversion comes first, so a bad
				// value leaves multiTurnDataLength and the undo history untouched.
				UInt16 MultiTurnDataLengthVal = Convert.ToUInt16(mDataFrameSetting.MultiTurnDataLengthTxtBox);
				MainFrame pMainFrame = WindowManager.GetInstance().MainFrame;
				bool bRet = (pMainFrame == null) ? false : pMainFrame.setUndo(mSSIData.multiTurnDataLength, MultiTurnDataLengthVal, ((CustumTextBox)sender).Name, MyFirstAddress, "対象ユニットのMultiTurnDataLength");

				mSSIData.multiTurnDataLength = MultiTurnDataLengthVal;
				ProjectManage.GetInstance().IsProjectEdited = true;
				if (bRet)
					pMainFrame.setRedo("", 0, "", 0);
			}
			catch (System.Exception ex)
			{
				Logger.Warn(ex.Message);
			}
		}

		/// <summary>
		/// 選択が変わった時の処理（マルチターンスタートビット）
		/// </summary>
		/// <param name="sender">イベント発行オブジェクト</param>
		/// <param name="e">イベント</param>
		private void MultiTurnStartBitTxtBox_Validated(object sender, EventArgs e)
		{
			//数値以外は無い
			try
			{
				// Same pattern for the multi-turn start bit; values above 65535 fail the
				// conversion and are only logged.
				UInt16 MultiTurnStartBitVal = Convert.ToUInt16(mDataFrameSetting.MultiTurnStartBitTxtBox);
				MainFrame pMainFrame = WindowManager.GetInstance().MainFrame;
				bool bRet = (pMainFrame == null) ? false : pMainFrame.setUndo(mSSIData.multiTurnStartBit, MultiTurnStartBitVal, ((CustumTextBox)sender).Name, MyFirstAddress, "対象ユニットのMultiTurnStartBit");

				mSSIData.multiTurnStartBit = MultiTurnStartBitVal;
				ProjectManage.GetInstance().IsProjectEdited = true;
				if (bRet)
					pMainFrame.setRedo("", 0, "", 0);
			}
			catch (System.Exception ex)
			{
				Logger.Warn(ex.Message);
			}
		}

		/// <summary>
		/// 選択が変わった時の処理（エンコーダ分解能）
		/// </summary>
		/// <param name="sender">イベント発行オブジェクト</param>
		/// <param name="e">イベント</param>
		private void EncoderResolutionTxtBox_Validated(object sender, EventArgs e)
		{
			//数値以外は無い
			try
			{
				// Resolution is converted to UInt32, so it accepts up to 4294967295, unlike the
				// 16-bit fields.
				UInt32 EncoderResolutionVal = Convert.ToUInt32(mDataFrameSetting.EncoderResolutionTxtBox);
				MainFrame pMainFrame = WindowManager.GetInstance().MainFrame;
				bool bRet = (pMainFrame == null) ? false : pMainFrame.setUndo(mSSIData.encoderResolution, EncoderResolutionVal, ((CustumTextBox)sender).Name, MyFirstAddress, "対象ユニットのEncoderResolution");

				mSSIData.encoderResolution = EncoderResolutionVal;
				ProjectManage.GetInstance().IsProjectEdited = true;
				if (bRet)
					pMainFrame.setRedo("", 0, "", 0);
			}
			catch (System.Exception ex)
			{
				Logger.Warn(ex.Message);
			}
		}

		/// <summary>
		/// 選択が変わった時の処理（シングルターンデータ長）
		/// </summary>
		/// <param name="sender">イベント発行オブジェクト</param>
		/// <param name="e">イベント</param>
		private void SingleTurnDataLength_Validated(object sender, EventArgs e)
		{
			//数値以外は無い
			try
			{
				// Same pattern for the single-turn data length, limited to 16 bits.
				UInt16 SingleTurnDataLengthVal = Convert.ToUInt16(mDataFrameSetting.SingleTurnDataLengthTxtBox);
				MainFrame pMainFrame = WindowManager.GetInstance().MainFrame;
				bool bRet = (pMainFrame == null) ? false : pMainFrame.setUndo(mSSIData.singleTurnDataLength, SingleTurnDataLengthVal, ((CustumTextBox)sender).Name, MyFirstAddress, "対象ユニットのSingleTurnDataLength");

				mSSIData.singleTurnDataLength = SingleTurnDataLengthVal;
				ProjectManage.GetInstance().IsProjectEdited = true;
				if (bRet)
					pMainFrame.setRedo("", 0, "", 0);
			}
			catch (System.Exception ex)
			{
				Logger.Warn(ex.Message);
			}
		}

		/// <summary>
		/// 選択が変わった時の処理（シングルターンスタートビット）
		/// </summary>
		/// <param name="sender">イベント発行オブジェクト</param>
		/// <param name="e">イベント</param>
		private void SingleTurnStartBit_Validated(object sender, EventArgs e)
		{
			//数値以外は無い
			try
			{
				// Same pattern for the single-turn start bit, limited to 16 bits.
				UInt16 SingleTurnStartBitVal = Convert.ToUInt16(mDataFrameSetting.SingleTurnStartBitTxtBox);
				MainFrame pMainFrame = WindowManager.GetInstance().MainFrame;
				bool bRet = (pMainFrame == null) ? false : pMainFrame.setUndo(mSSIData.singleTurnStartBit, SingleTurnStartBitVal, ((CustumTextBox)sender).Name, MyFirstAddress, "対象ユニットのSingleTurnStartBit");
				
				mSSIData.singleTurnStartBit = SingleTurnStartBitVal;
				ProjectManage.GetInstance().IsProjectEdited = true;
				if (bRet)
					pMainFrame.setRedo("", 0, "", 0);
			}
			catch (System.Exception ex)
			{
				Logger.Warn(ex.Message);
			}
		}


		/// <summary>
		///選択が変わった時の処理（パリティ）
		/// </summary>
		/// <param name="sender">イベント発行オブジェクト</param>
		/// <param name="e">イベント</param>
		private void ParityTypeCmbBox_SelectedIndexChanged(Object sender, EventArgs e)
		{
			// Undo/Redo用
			bool bRet = false;
			{
				MainFrame pMainFrame = WindowManager.GetInstance().MainFrame;
				// The panel's parity index is cast to UInt32 for the undo record; setUndo runs on
				// every event.
				bRet = (pMainFrame == null) ? false : pMainFrame.setUndo(mSSIData.parity, (UInt32)mDataFrameSetting.ParityTypeCmbBox, ((CustumComboBox)sender).Name, MyFirstAddress, "対象ユニットのParity");
			}

			// SSI構造体に値を保存
			UInt16[] ParityVal = new UInt16[] { 0, 1, 2 };
			// Indices 0, 1 and 2 map one-to-one; an index of 3 or more would throw
			// IndexOutOfRangeException on this three-entry table.
			mSSIData.parity = ParityVal[mDataFrameSetting.ParityTypeCmbBox];
			ProjectManage.GetInstance().IsProjectEdited = true;
			if (bRet)
			{
				MainFrame pMainFrame = WindowManager.GetInstance().MainFrame;
				pMainFrame.setRedo("", 0, "", 0);
			}
		}

		/// <summary>
		///キーが押された時の処理（データフレーム設定フォーム）
		/// </summary>
		/// <param name="sender">イベント発行オブジェクト</param>
		/// <param name="e">イベント</param>
		private void DataFrameSetting_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			//（ShiftキーONで）Tabが押された時のみ下記の処理
			if ((e.KeyCode == Keys.Tab) && 
				(e.Shift == true) && 
				(sender == this.mDataFrameSetting.InputDataTypeCmbBoxPlace))
			{
				//入力データ種類入力ボックス
				Idtflg = true;
			}
			//Tabが押された時のみ下記の処理
			else if ((e.KeyCode == Keys.Tab) && 
				(sender == this.mDataFrameSetting.ParityTypeCmbBoxPlace))
			{ 
				//パリティのタブが来た時
				Parityflg = true;
			}

		}


		//以下、保存用の関数
		/// <summary>
		/// 保存の情報を取得する
		/// </summary>
		/// <param name="undoRedo">保存情報</param>
		public void SetUndoRedo(SSIUnit.UndoRedoInfo undoRedo)
		{
			// Copies the settings and panel flag into the snapshot; the base fields were filled
			// when the record was constructed.
			undoRedo.mSSIData = SSIData;
			undoRedo.mDataFrameSettingDispFlg = DataFrameSettingDispFlg;
		}

		/// <summary>
		/// 復元するための情報をセット
		/// </summary>
		/// <param name="undoRedo">保存情報</param>
		/// <param name="dataFrameSettingDispFlg">データフレーム設定フォームを表示する位置</param>
		public void GetUndoRedo(SSIUnit.UndoRedoInfo undoRedo, out bool dataFrameSettingDispFlg)
		{
			// Base fields are restored first, then the settings, which SetSSIData then shows in
			// the controls.
			GetUndoRedo(undoRedo.baseUndoRedo);

			//ユニットの設定内容を退避
			SSIData = undoRedo.mSSIData;
			SetSSIData();

			//rushデータフレーム設定フォームを再描画しない
			mDataFrameSettingDispFlg = false;
			// The panel flag is forced false without disposing any panel, and the saved flag is
			// returned through the out parameter; a later CreateSelectBox call creates a fresh
			// panel.
			dataFrameSettingDispFlg = undoRedo.mDataFrameSettingDispFlg;
		}
		
		/// <summary>
		/// 対象コントロールにフォーカスをセットする
		/// </summary>
		/// <param name="name"></param>
		public void SetFocus(string name)
		{
			// The monoflop box is matched by name here; any other name is passed to the panel,
			// which also takes focus. If no panel was ever created, nothing happens.
			if(mMonoflopTimeTxtBox.Name.Equals(name))
			{
				mMonoflopTimeTxtBox.Focus();
			}
			else
			{
				if (mDataFrameSetting != null)
				{
					mDataFrameSetting.SetFocus(name);
					mDataFrameSetting.Focus();
				}
			}
		}

		/// <summary>
		/// データフレーム設定フォームの表示を作る
		/// </summary>
		/// <param name="sender">イベント発行オブジェクト</param>
		/// <param name="e">イベント</param>
		public override void CreateSelectBox(object sender, EventArgs e = null)
		{
			//同時にホールドは持たない
			bool isOpened = false;
			// Only a Button sender does anything; calls with any other sender are ignored.
			Button btn = sender as Button;
			if (null != btn)
			{
				//もう一つのユニットを得る
				int otherIdx = MyAD == 1 ? 2 : 1;
				// The partner is looked up by name: MyAD 1 gives index 2 and suffix "1", any other
				// MyAD gives index 1 and suffix "0", using the Counter default name and lower-case
				// hex; it is used only if it resolves to an SSIUnit.
				string otherName = string.Format(ConstClass.UnitsDefaultName[(int)UnitsKind.Counter] + "{0}",Convert.ToString(otherIdx - 1, 16));
				SSIUnit other = this.mDataMng.GetUnitData(otherName, false) as SSIUnit;
				if (null != other)
				{
					//もう一つのユニットの開閉取得
					isOpened = other.DataFrameSettingDispFlg;
				}
				// While the partner's panel is open, clicks here neither open nor close this
				// unit's panel.
				if (!isOpened)
				{
					if (!mDataFrameSettingDispFlg)
					{
						//対象ユニットの位置を得て、自身の位置を決める
						//親コントロールに対して、自分の下にもってくる
						Point loc = this.PointToScreen(btn.Location);
						// The button position goes through screen coordinates into the parent's
						// client area, because the panel is added to the parent, not to this unit.
						// It is placed right under the button with a fixed size of 300 by 320.
						Point pos_p = this.Parent.PointToClient(loc);
						// The panel is given mSSIData at creation; its edits come back only
						// through the events wired below.
						mDataFrameSetting = new DataFrameSetting(UnitsKind.DataFrameSetting, MyFirstAddress, MyAD, "Data Frame Setting",
							DisplayTextUtility.CreateDisplayText(UnitsKind.DataFrameSetting),
							new Point(pos_p.X, pos_p.Y + btn.Height), //プレイスボックスの下に表示させる
							new Size(DATA_FRAME_SETTING_SIZE_X, DATA_FRAME_SETTING_SIZE_Y), mSSIData);//大きさはデフォルトサイズ
						// The panel follows the Detail button in tab order.
						mDataFrameSetting.TabIndex = mDataFrameSettingBtn.TabIndex + 1;
						mDataFrameSetting.InputDataTypeChanged += new DataFrameSetting.InputDataType_Changed_EventHandler(InputDataTypeCmbBox_SelectedIndexChanged);
						mDataFrameSetting.DataFrameLengthValidated += new DataFrameSetting.DataFrameLength_Validated_EventHandler(DataFrameLengthTxtBox_Validated);
						mDataFrameSetting.MultiTurnDataLengthValidated += new DataFrameSetting.MultiTurnDataLength_Validated_EventHandler(MultiTurnDataLengthTxtBox_Validated);
						mDataFrameSetting.MultiTurnStartBitValidated += new DataFrameSetting.MultiTurnStartBit_Validated_EventHandler(MultiTurnStartBitTxtBox_Validated);
						mDataFrameSetting.EncoderResolutionValidated += new DataFrameSetting.EncoderResolution_Validated_EventHandler(EncoderResolutionTxtBox_Validated);
						mDataFrameSetting.SingleTurnDataLengthValidated += new DataFrameSetting.SingleTurnDataLength_Validated_EventHandler(SingleTurnDataLength_Validated);
						mDataFrameSetting.SingleTurnStartBitValidated += new DataFrameSetting.SingleTurnStartBit_Validated_EventHandler(SingleTurnStartBit_Validated);
						mDataFrameSetting.ParityTypeChanged += new DataFrameSetting.ParityType_Changed_EventHandler(ParityTypeCmbBox_SelectedIndexChanged);
						// PreviewKeyDown on the first and last combos lets Tab wrapping set Idtflg
						// and Parityflg.
						mDataFrameSetting.InputDataTypeCmbBoxPlace.PreviewKeyDown += new PreviewKeyDownEventHandler(DataFrameSetting_PreviewKeyDown);
						mDataFrameSetting.ParityTypeCmbBoxPlace.PreviewKeyDown += new PreviewKeyDownEventHandler(DataFrameSetting_PreviewKeyDown);
						mDataFrameSetting.KeyDown += new KeyEventHandler(mDataFrameSetting_KeyDown);
						// Leave closes the panel when focus goes elsewhere, unless
						// mDataFrameSetting_Leave finds a pending wrap or validation error.
						mDataFrameSetting.Leave += new EventHandler(mDataFrameSetting_Leave);
						this.Parent.Controls.Add(mDataFrameSetting);
						// Brought to front so it draws above neighbouring units on the parent.
						mDataFrameSetting.BringToFront();
						mDataFrameSettingDispFlg = true;
						// e is null when called with the default argument; the panel then opens
						// without taking focus.
						if (null != e)
						{
							mDataFrameSetting.Focus();
						}
					}
					else
					{
						// Closing through the button unhooks every handler attached above,
						// including both preview key handlers, before disposing.
						mDataFrameSetting.InputDataTypeChanged -= new DataFrameSetting.InputDataType_Changed_EventHandler(InputDataTypeCmbBox_SelectedIndexChanged);
						mDataFrameSetting.DataFrameLengthValidated -= new DataFrameSetting.DataFrameLength_Validated_EventHandler(DataFrameLengthTxtBox_Validated);
						mDataFrameSetting.MultiTurnDataLengthValidated -= new DataFrameSetting.MultiTurnDataLength_Validated_EventHandler(MultiTurnDataLengthTxtBox_Validated);
						mDataFrameSetting.MultiTurnStartBitValidated -= new DataFrameSetting.MultiTurnStartBit_Validated_EventHandler(MultiTurnStartBitTxtBox_Validated);
						mDataFrameSetting.EncoderResolutionValidated -= new DataFrameSetting.EncoderResolution_Validated_EventHandler(EncoderResolutionTxtBox_Validated);
						mDataFrameSetting.SingleTurnDataLengthValidated -= new DataFrameSetting.SingleTurnDataLength_Validated_EventHandler(SingleTurnDataLength_Validated);
						mDataFrameSetting.SingleTurnStartBitValidated -= new DataFrameSetting.SingleTurnStartBit_Validated_EventHandler(SingleTurnStartBit_Validated);
						mDataFrameSetting.ParityTypeChanged -= new DataFrameSetting.ParityType_Changed_EventHandler(ParityTypeCmbBox_SelectedIndexChanged);
						mDataFrameSetting.InputDataTypeCmbBoxPlace.PreviewKeyDown -= new PreviewKeyDownEventHandler(DataFrameSetting_PreviewKeyDown);
						mDataFrameSetting.ParityTypeCmbBoxPlace.PreviewKeyDown -= new PreviewKeyDownEventHandler(DataFrameSetting_PreviewKeyDown);
						mDataFrameSetting.KeyDown -= new KeyEventHandler(mDataFrameSetting_KeyDown);
						mDataFrameSetting.Leave -= new EventHandler(mDataFrameSetting_Leave);
						mDataFrameSetting.Dispose();
						mDataFrameSettingDispFlg = false;
					}
				}
			}
		}

		/// <summary>
		/// データフレーム設定フォームを閉じる時
		/// </summary>
		public void DataFrameSettingClose()
		{
			// Does nothing unless the flag says a panel is open, so repeated calls, or calls
			// before any panel exists, have no effect.
			if (mDataFrameSettingDispFlg)
			{
				// Handlers are removed before Dispose so the disposed panel no longer calls into
				// this unit.
				mDataFrameSetting.KeyDown -= new KeyEventHandler(mDataFrameSetting_KeyDown);
				mDataFrameSetting.Leave -= new EventHandler(mDataFrameSetting_Leave);

				mDataFrameSetting.InputDataTypeChanged -= new DataFrameSetting.InputDataType_Changed_EventHandler(InputDataTypeCmbBox_SelectedIndexChanged);
				mDataFrameSetting.DataFrameLengthValidated -= new DataFrameSetting.DataFrameLength_Validated_EventHandler(DataFrameLengthTxtBox_Validated);
				mDataFrameSetting.MultiTurnDataLengthValidated -= new DataFrameSetting.MultiTurnDataLength_Validated_EventHandler(MultiTurnDataLengthTxtBox_Validated);
				mDataFrameSetting.MultiTurnStartBitValidated -= new DataFrameSetting.MultiTurnStartBit_Validated_EventHandler(MultiTurnStartBitTxtBox_Validated);
				mDataFrameSetting.EncoderResolutionValidated -= new DataFrameSetting.EncoderResolution_Validated_EventHandler(EncoderResolutionTxtBox_Validated);
				mDataFrameSetting.SingleTurnDataLengthValidated -= new DataFrameSetting.SingleTurnDataLength_Validated_EventHandler(SingleTurnDataLength_Validated);
				mDataFrameSetting.SingleTurnStartBitValidated -= new DataFrameSetting.SingleTurnStartBit_Validated_EventHandler(SingleTurnStartBit_Validated);
				mDataFrameSetting.ParityTypeChanged -= new DataFrameSetting.ParityType_Changed_EventHandler(ParityTypeCmbBox_SelectedIndexChanged);

				mDataFrameSetting.Dispose();
				mDataFrameSettingDispFlg = false;
			}
		}

		/// <summary>
		/// ユーザーコントロールに接続されてるカウンタの表示を変える
		/// </summary>
		/// <param name="ad"></param>
		/// <returns></returns>
		public bool SetConnectedCounterData(int ad, bool removeFlg)
		{
			// Updates bit ad of connectedCounter for the counter unit whose name ends in ad;
			// returns true only when the bit was written.
			bool retVal = false;
			// ad is formatted as upper-case hex, e.g. ad 10 gives suffix "A".
			string counterName = ConstClass.UnitsDefaultName[(int)UnitsKind.Counter] + Convert.ToString(ad, 16).ToUpper();
			CounterUnit counter = this.mDataMng.GetUnitData(counterName, false) as CounterUnit;
			if (null != counter)
			{
				string counterTimerName = string.Format(ConstClass.CounterTimerKindName[(int)UpDownCounterKind.CounterOut], 0);
				// The CounterOut timer with index 0 in that counter's detail diagram carries the
				// preset connector checked below.
				UnitsBaseUC counterTimer = counter.DetailDiagram.CounterDataMng.GetUnitData(counterName, counterTimerName, false);
				if (null != counterTimer)
				{
					CounterTimer setTimer = (CounterTimer)counterTimer;
					if (removeFlg)
					{
						//クリアの場合
						UInt16 mask = (UInt16)(1 << ad);
						// With removeFlg true, XOR flips bit ad: ad 2 gives mask 0x0004 and clears
						// the bit when set. Casting 1 << ad to UInt16 gives a zero mask for ad 16
						// or more.
						mSSIData.connectedCounter ^= mask;
						retVal = true;
					}
					else
					{
						//プリセットの接続の削除の場合
						ConnectorUC connector = null;
						// Only the first Preset-type connector is used; if the timer has none, the
						// method returns false.
						foreach (KeyValuePair<String, ConnectorUC> lkvp in setTimer.Connector)
						{
							if (lkvp.Value.ConnectType == ConnectorUC.ConnectorType.Preset)
							{
								connector = lkvp.Value;
								break;
							}
						}
						if (null != connector)
						{
							//形状が非表示もしくプリセットコネクタに設定が有る
							if ((setTimer.mPresetUnitAddress.Text != Properties.Resources.UserAddressDefaultText) ||
								(setTimer.mPresetValueUnitAddress.Text != Properties.Resources.UserAddressDefaultText) ||
								(connector.PluralConnectCheck()))
							{
								//状態が異なる　->　ユーザーに問い合わせる
								DialogResult result = MessageBox.Show(this.Parent, Properties.Resources.CounterSSIConectingMsg, ConstClass.APPLICATION_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
								// Confirmation is asked when either preset address box holds other
								// than the default text or the preset connector has multiple
								// connections. The dialog defaults to No, and No leaves the
								// counter and the bit unchanged and returns false.
								if (result == DialogResult.Yes)
								{
									// Yes resets both address boxes to the grey default text,
									// removes the user addresses for PRESET_1 and PRESET_VALE_1
									// and the preset connection from the diagram, then sets the
									// bit.
									setTimer.mPresetUnitAddress.Text = Properties.Resources.UserAddressDefaultText;
									setTimer.mPresetUnitAddress.ForeColor = System.Drawing.Color.Gray;

									setTimer.mPresetValueUnitAddress.Text = Properties.Resources.UserAddressDefaultText;
									setTimer.mPresetValueUnitAddress.ForeColor = System.Drawing.Color.Gray;

									counterTimer.RemoveUserAddress(setTimer.MyCounterSubKind, UserAddressSetKind.USER_VALUE, setTimer.PresetUnitAddress, 0, UserAddressItem.PRESET_1, -1, -1);
									counterTimer.RemoveUserAddress(setTimer.MyCounterSubKind, UserAddressSetKind.USER_VALUE, setTimer.PresetValueUnitAddress, 0, UserAddressItem.PRESET_VALE_1, -1, -1);

									counter.DetailDiagram.RemoveConnectedData(connector);

									UInt16 mask = (UInt16)(1 << ad);
									mSSIData.connectedCounter |= mask;
									retVal = true;
								}
							}
							else
							{
								//状態が同じ
								UInt16 mask = (UInt16)(1 << ad);
								// Nothing to clear on the counter, so the bit is set directly.
								mSSIData.connectedCounter |= mask;
								retVal = true;
							}
						}
					}
				}
			}
			return retVal;
		}

		/// <summary>
		/// ユーザーコントロールが表示している設定ボックスを削除する
		/// </summary>
		public override void DetectorSelectClose()
		{
			// Closing the unit's settings box means closing the data frame panel.
			DataFrameSettingClose();
		}

		/// <summary>
		/// ユーザーコントロールの設定ボックスのコントロールのコレクションを取得する
		/// </summary>
		/// <returns></returns>
		public override System.Windows.Forms.Control.ControlCollection GetSelectBoxControls()
		{
			// The panel must have been created, since the field is null before the first open.
			return mDataFrameSetting.Controls;
		}

		/// <summary>
		/// SSIDataの初期化処理
		/// </summary>
		private void SSIData_Init()
		{
			// ssiNo takes MyAD; the other defaults match the controls' initial state: speed 100
			// kHz (TransmissionSpeedVal[0]) and monoflop 10 in both the struct and the text box.
			mSSIData.ssiNo = (UInt16)MyAD;
			mSSIData.connectedCounter = CONNECTED_COUNTER_INIT_VALUE;
			mSSIData.encoderType = ENCODER_TYPE_COMBBOX_INIT_VALUE;
			mSSIData.transmissionSpeed = TransmissionSpeedVal[TRANSMISSION_SPEED_COMBBOX_INIT_VALUE];
			mSSIData.monoflopTime = MONOFLOP_TIME_INIT_VALUE;
			mMonoflopTimeTxtBox.Text = MONOFLOP_TIME_INIT_VALUE.ToString();
			mSSIData.signalErrorDetection = SIGNAL_ERROR_DETECTION_INIT_VALUE;
			mSSIData.direction = DIRECTION_INIT_VALUE;
			mSSIData.inputDataType = INPUT_DATA_TYPE_INIT_VALUE;
			// dataFrameFpgaAddress is the second register, MyFirstAddress + 2.
			mSSIData.dataFrameFpgaAddress = MyAddressList[(int)MyAddressListIndex.add8_02];
			mSSIData.dataFrameLength = DATA_FRAME_LENGTH_INIT_VALUE;
			mSSIData.multiTurnDataLength = MULTI_TURN_DATA_LENGTH_INIT_VALUE;
			mSSIData.multiTurnStartBit = MULTI_TURN_START_BIT_INIT_VALUE;
			mSSIData.encoderResolution = ENCODER_RESOLUTION_INIT_VALUE;
			mSSIData.singleTurnDataLength = SINGLE_TURN_DATA_LENGTH_INIT_VALUE;
			mSSIData.singleTurnStartBit = SINGLE_TURN_START_BIT_INIT_VALUE;
			mSSIData.parity = PARITY_INIT_VALUE;
			mSSIData.enabled = 1;
		}

		/// <summary>
		/// SSIDataの内容で表示する内容を作る
		/// </summary>
		private void SetSSIData()
		{
			// Stored values become combo indices directly, so encoderType, signalErrorDetection
			// and direction must be 0 or 1 to match the two-item lists.
			mEncoderTypeCmbBox.SelectedIndex = (int)mSSIData.encoderType;

			// A speed not found in TransmissionSpeedVal leaves the combo selection as it was, e.g.
			// 250 matches nothing.
			for (int i = 0; i < TransmissionSpeedVal.Length; ++i)
			{
				if (mSSIData.transmissionSpeed == TransmissionSpeedVal[i])
				{
					mTransmissionSpeedCmbBox.SelectedIndex = i;
				}
			}

			// The monoflop time is shown as a decimal number.
			mMonoflopTimeTxtBox.Text = mSSIData.monoflopTime.ToString();

			mSignalErrorDetectionCmbBox.SelectedIndex = (int)mSSIData.signalErrorDetection;

			mDirectionCmbBox.SelectedIndex = (int)mSSIData.direction;
		}

		/// <summary>
		/// エンコードタイプ変更時の処理
		/// </summary>
		private void SetEncoderTypeChangeData()
		{
			// Called only while the panel is closed. Only the fields of the other encoder type are
			// reset and those of the chosen type are kept; e.g. switching to multi-turn keeps
			// multiTurnDataLength.
			if (mEncoderTypeCmbBox.SelectedIndex == (int)EncoderTypeIndex.Multi_Turn)
			{
				// マルチターンを選択したら、
				// SSIDataのシングルターンスタートビットは0になる。※初期値が0。
				mSSIData.singleTurnStartBit = SINGLE_TURN_START_BIT_INIT_VALUE;

				// #define SSI_INPUT_BIT_SERIAL (1)
				// シリアルを選択中に、エンコードタイプをマルチターンに変更したら、エンコード
				// 分解能は0になる
				int nInputBitSerialIndex = 1;
				// Resolution is cleared only when the input data type is 1; with type 0 it is
				// kept.
				if (mSSIData.inputDataType == (UInt16)nInputBitSerialIndex)
				{
					mSSIData.encoderResolution = 0;
				}
			}
			else
			{
				// シングルターンを選択したら、
				// SSIDataのマルチターンデータ長、マルチターンスタートビットは0になる
				mSSIData.multiTurnDataLength = MULTI_TURN_DATA_LENGTH_INIT_VALUE;
				mSSIData.multiTurnStartBit = MULTI_TURN_START_BIT_INIT_VALUE;
			}
		}

	}
}
