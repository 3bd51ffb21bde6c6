using Mileria.GXW3.Resource.StringTable.Managed;

namespace Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.TempTurning
{
    /// <summary>
    /// 文字列IDクラス
    /// </summary>
    internal class StringID
    {
        /// <summary>
        /// 画面:タイトル
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_FORM_TITLE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 0;

        /// <summary>
        /// 対象ユニット
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_TARGETUNIT = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 1;

        /// <summary>
        /// プロトコル動作状態
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PROT_STATUS = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 2;

        /// <summary>
        /// 動作中の文言
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_MONITOR_MONITORING = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 3;

        /// <summary>
        /// 停止中の文言
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_MONITOR_STOPPING = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 4;

        /// <summary>
        /// 開始
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PROT_START = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 5;

        /// <summary>
        /// 停止
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PROT_STOP = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 6;

        /// <summary>
        /// エラーコード
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_ERROR_ERRORCODE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 7;

        /// <summary>
        /// 詳細ディスプレイ
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_ERROR_DETAILDISP = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 8;

        /// <summary>
        /// エラークリア
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_ERROR_CLEAR = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 9;

        /// <summary>
        /// ｱﾗｰﾑｺｰﾄﾞ  
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_ALARM_ALARMCODE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 10;

        /// <summary>
        /// 日時
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_DATETIME = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 11;

        /// <summary>
        /// バッファメモリ
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_BUFFERMEMORY = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 12;

        /// <summary>
        /// IO信号
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_IO_SIGNAL = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 13;

        /// <summary>
        /// モニタリング表示パラメータ項目
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_MONPARAM_ITEM = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 14;

        /// <summary>
        /// モニタリング表示パラメータChCt
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_MONPARAM_CHCT = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 15;

        /// <summary>
        /// モニタリング表示パラメータ色
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_MONPARAM_COLOR = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 16;

        /// <summary>
        /// モニタリング表示パラメータ数値
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_MONPARAM_VALUE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 17;

        /// <summary>
        /// モニタリング表示パラメータCh
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_MONPARAM_CH = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 18;


        /// <summary>
        /// ファイル
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_MENU_FILE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 19;

        /// <summary>
        /// ファイル-読込
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_MENU_FILE_OPEN = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 20;

        /// <summary>
        /// ファイル-保存
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_MENU_FILE_SAVE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 21;

        /// <summary>
        /// ファイル-閉じる
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_MENU_FILE_CLOSE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 22;

        /// <summary>
        /// 設定
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_MENU_SETTING = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 23;

        /// <summary>
        /// モニター設定
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_MENU_SETTING_MONSETTING = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 24;

        /// <summary>
        /// 設定-モニター登録
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_MENU_SETTING_MONREGIST = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 25;

        /// <summary>
        /// 操作
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_MENU_OPERATION = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 26;

        /// <summary>
        /// 実行中
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PROT_NOW = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 27;

        /// <summary>
        /// 停止中
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PROT_STOPPING = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 28;

        /// <summary>
        /// オプション
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_MENU_OPTION = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 29;

        /// <summary>
        /// センサー入力種別
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_MENU_SENSOR = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 30;

        /// <summary>
        /// OK
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_OK = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 31;

        /// <summary>
        /// CANCEL
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CANCEL = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 32;

        /// <summary>
        /// エラーなし
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_ERROR_NONERROR = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 33;

        /// <summary>
        /// アラーム設定
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_ALARM_SETTING = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 34;

        /// <summary>
        /// 通信オープンエラー
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_ERR_COMOPEN = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 35;

        /// <summary>
        /// ユニット変更に失敗しました。
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_UNIT_CHANGE_ERROR = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 36;
        
        /// <summary>
        /// トレースデータをクリアします。
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_TRACE_CLEAR = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 37;
        
        /// <summary>
        /// ファイルを保存する場所を指定してください。
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CSV_READ_MESSAGE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 38;
        
        /// <summary>
        /// //温度単位設定文言　℃
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_TEMP_ENG_UNIT_C = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 39;
        
        /// <summary>
        /// //温度単位設定文言　℉
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_TEMP_ENG_UNIT_F = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 40;
        
        /// <summary>
        /// ファイル読込
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_FILE_OPEN = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 41;
        
        /// <summary>
        /// ファイル保存
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_FILE_SAVE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 42;

        /// <summary>
        /// //温度単位設定文言　倍
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_TEMP_ENG_UNIT_TIMES = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 43;

        /// <summary>
        /// 温度ガイダンス下限値設定
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_TEMP_GUIDANCE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 44;

        /// <summary>
        /// モニタ登録
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CONTEXTMENU_MONREGIST = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 46;

        /// <summary>
        /// 削除 
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CONTEXTMENU_DELETE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 47;

        /// <summary>
        /// 表示色変更
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CONTEXTMENU_COLOR_CHANGE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 48;

        /// <summary>
        /// モニタ表示制御 
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CONTEXTMENU_VIEW_CONTROL = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 49;

        /// <summary>
        /// ON表示
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CONTEXTMENU_ON_VIEW = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 50;

        /// <summary>
        /// OFF表示 
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CONTEXTMENU_OFF_VIEW = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + 51;

        //Enum項目
        /// <summary>
        /// 共通コンボ入力：ON/OFF
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COMBO_ON_OFF = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (0 + 1000);

        /// <summary>
        /// 共通コンボ入力:0:遅い
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COMBO_0_SLOW = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (1 + 1000);

        /// <summary>
        /// 共通コンボ入力:1:普通
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COMBO_1_NORMAL = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (2 + 1000);

        /// <summary>
        /// 共通コンボ入力:2:速い
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COMBO_2_FAST = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (3 + 1000);

        /// <summary>
        /// 共通コンボ入力:0:OFF
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COMBO_0_OFF = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (4 + 1000);

        /// <summary>
        /// 共通コンボ入力:1:ON
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COMBO_1_ON = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (5 + 1000);

        /// <summary>
        /// 共通コンボ入力:0:保証値重視制御
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COMBO_0_NORMAL_MODE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (6 + 1000);

        /// <summary>
        /// 共通コンボ入力:1:応答性重視制御
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COMBO_1_HIGH_RESPONSE_MODE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (7 + 1000);

        /// <summary>
        /// 共通コンボ入力:0:0 1:1
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COMBO_0 = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (8 + 1000);

        /// <summary>
        /// 共通コンボ入力:0:0 1:1
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COMBO_1 = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (9 + 1000);

        /// <summary>
        /// 共通コンボ入力:0:0 1:1
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COMBO_2 = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (10 + 1000);

        /// <summary>
        /// 共通コンボ入力:0:0 1:1
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COMBO_3 = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (11 + 1000);

        /// <summary>
        /// 共通コンボ入力:0:0 1:1
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COMBO_4 = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (12 + 1000);

        /// <summary>
        /// 共通コンボ入力:0:設定
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COMBO_0_SETTING = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (13 + 1000);

        /// <summary>
        /// 共通コンボ入力:1:移動
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COMBO_1_MOVE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (14 + 1000);

        /// <summary>
        /// 共通コンボ入力 ０	オート／マニュアル動作モード（Ｐｲﾝｸﾞ運転要求コマンド）停止中
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COMBO_0_TURNING_STOP = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (15 + 1000);

        /// <summary>
        /// PING終了
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COMBO_0_TURNING_FINISH = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (16 + 1000);

        /// <summary>
        /// 共通コンボ入力 １ Ｐｲﾝｸﾞ開始
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COMBO_1_TURNING_NOW = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (17 + 1000);

        /// <summary>
        /// 共通コンボ入力 ０  「停止」 　フィードフォワード制御（FF）停止
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COMBO_0_FEEDFORWARD_STOP = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (18 + 1000);

        /// <summary>
        /// 共通コンボ入力 １    「開始」    フィードフォワード制御開始
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COMBO_1_FEEDFORWARD_START = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (19 + 1000);

        /// <summary>
        /// 共通コンボ入力（オート/マニュアル）0:オート
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COMBO_0_AUTOMAN_AUTO = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (20 + 1000);

        /// <summary>
        /// 共通コンボ入力（オート/マニュアル）1:マニュアル
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COMBO_1_AUTOMAN_MAN = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (21 + 1000);

        /// <summary>
        /// 共通コンボ入力（設定/移動）設定
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COMBO_0_SETTING_COMMAND = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (22 + 1000);

        /// <summary>
        /// 共通コンボ入力（設定/移動）移動
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COMBO_1_MOVE_COMMAND = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (23 + 1000);

        /// <summary>
        /// 共通コンボ入力:5:BranchOff8 6:BranchOff9 7:BranchOff10
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COMBO_5 = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (24 + 1000);

        /// <summary>
        /// 共通コンボ入力:6:BranchOff9
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COMBO_6 = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (25 + 1000);

        /// <summary>
        /// 共通コンボ入力:7:BranchOff10
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COMBO_7 = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (26 + 1000);

        /// <summary>
        /// 共通コンボ入力:0:Variable1 1:Variable2 2:Variable3 3:Variable4
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COMBO_8 = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (27 + 1000);

        /// <summary>
        /// 共通コンボ入力:0:Variable5 1:Variable6 2:Variable7 3:Variable8
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COMBO_9 = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (28 + 1000);

        /// <summary>
        /// 共通コンボ入力:0:Variable9 1:Variable10
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COMBO_10 = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (29 + 1000);
        
        /// <summary>
        /// 共通コンボ入力:0:使用しない 1:使用する
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COMBO_0_ENABLE_FALSE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (30 + 1000);

        /// <summary>
        /// 共通コンボ入力:1:使用する
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COMBO_1_ENABLE_TRUE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (31 + 1000);

        /// <summary>
        /// 共通コンボ入力:0:使用しない
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COMBO_0_NOT_AUTO = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (32 + 1000);

        /// <summary>
        /// 共通コンボ入力:1:使用する
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COMBO_1_AUTO_SETTING = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (33 + 1000);

        //グリッドの共通処理用データ
        /// <summary>
        /// 共通グリッド項目:名称ヘッダ
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COL_HEADER_NAME = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (34 + 1000);

        /// <summary>
        /// 共通グリッド項目:値ヘッダ
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMMON_COL_HEADER_VALUE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (35 + 1000);

        //伝送線表示テーブル
        /// <summary>
        /// 制御パラメータの親カテゴリの名称
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_PARENT = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (0 + 2000);

        /// <summary>
        /// 温度測定表示
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_TEMP_MEASURE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (1 + 2000);

        /// <summary>
        /// ユーザ設定
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_TARGET_VALUE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (2 + 2000);

        /// <summary>
        /// ターゲット値
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_TARGET_VALUE_MONITOR = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (3 + 2000);

        /// <summary>
        /// 積分時間
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_INTEGRATION_TIME = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (4 + 2000);

        /// <summary>
        /// 微分時間
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_DERIVATIVE_TIME = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (5 + 2000);

        /// <summary>
        /// ３項動作（Ｐｲﾝｸﾞ運転パラメータ）
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_ADJUST_SENSITIVITY = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (6 + 2000);

        /// <summary>
        /// 温度補償
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_TEMP_COMP_FLG = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (7 + 2000);

        /// <summary>
        /// 上限リミッーター
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_UPPER_LIMITER = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (8 + 2000);

        /// <summary>
        /// 下限リミッター
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_LOWER_LIMITER = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (9 + 2000);

        /// <summary>
        /// 立上りを変更Ｔｓｔ設定値
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_SET_LIMITER_RISE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (10 + 2000);

        /// <summary>
        /// 面方向を変更Ｔｓｔ設定値
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_SET_LIMITER_DOWN = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (11 + 2000);

        /// <summary>
        /// ＡＮアラーム判定値１
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_ALARM_SETVAL1 = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (12 + 2000);

        /// <summary>
        /// ＡＮアラーム判定値２
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_ALARM_SETVAL2 = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (13 + 2000);

        /// <summary>
        /// ＡＮアラーム判定値３
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_ALARM_SETVAL3 = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (14 + 2000);

        /// <summary>
        /// ＡＮアラーム判定値４
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_ALARM_SETVAL4 = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (15 + 2000);

        /// <summary>
        /// アラーム不感帯
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_ALARM_DEAD_ZONE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (16 + 2000);

        /// <summary>
        /// アラーム確定Ｔｄｅｌ回数
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_ALARM_DELAY_TIMES = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (17 + 2000);

        /// <summary>
        /// 昇温信号上昇幅
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_TEMP_RISE_RANGE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (18 + 2000);

        /// <summary>
        /// 昇温信号保持
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_TEMP_RISE_SOAK = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (19 + 2000);

        /// <summary>
        /// 昇温信号方向
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_TEMP_RISE_FLAG = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (20 + 2000);

        /// <summary>
        /// オートチューニングバイアス
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_AT_BIAS = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (21 + 2000);

        /// <summary>
        /// ＡＴ動作モード
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_AT_MODE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (22 + 2000);

        /// <summary>
        /// ＡＴエラー時間
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_AT_ERROR_TIME = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (23 + 2000);

        /// <summary>
        /// 連続ＡＴ実行定数値バックアップフラグ
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_AT_PID_BACKUP = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (24 + 2000);

        /// <summary>
        /// オーバーシュート抑制の強さ
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_OVER_SHOOT_STRENGTH = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (25 + 2000);

        /// <summary>
        /// 比例帯
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_PROPORTIONALBAND = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (26 + 2000);

        /// <summary>
        /// 現在の操作量
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_OPERATION_AMOUNT = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (27 + 2000);

        /// <summary>
        /// 操作量マニュアル出力値
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_MAN_OUTPUT = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (28 + 2000);

        /// <summary>
        /// アンチワインドアップリセット時間
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_MANUAL_RESEET = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (29 + 2000);

        /// <summary>
        /// ＡＮ制御周期
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CONTROL_CYCLE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (30 + 2000);

        /// <summary>
        /// マニュアルアクションモード（手動操作）
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_MAN_MODE_FLG = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (31 + 2000);

        /// <summary>
        /// 制御パラメータのサブカテゴリの名称
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CONTROL_PARAM = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (32 + 2000);

        /// <summary>
        /// 制御パラメータ1
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CATEGORY_CONTROL_PARAM = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (33 + 2000);

        /// <summary>
        /// 入力信号
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CATEGORY_INPUT_SIGNAL = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (34 + 2000);

        /// <summary>
        /// リミッター
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CATEGORY_LIMITER = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (35 + 2000);

        /// <summary>
        /// アラーム
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CATEGORY_ALARM = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (36 + 2000);

        /// <summary>
        /// ループダイレクト
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CATEGORY_ROOP_DIRECT = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (37 + 2000);

        /// <summary>
        /// 昇温信号条件
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CATEGORY_RISE_TEMP = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (38 + 2000);

        /// <summary>
        /// 昇温信号成立条件
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CATEGORY_RISE_TEMP_SAME = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (39 + 2000);

        /// <summary>
        /// オートチューニング
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CATEGORY_AUTO_TURNING = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (40 + 2000);

        /// <summary>
        /// 外乱抑制制御
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CATEGORY_DISTURB_SUPPRESSION = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (41 + 2000);

        /// <summary>
        /// オーバーシュート抑制
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CATEGORY_OVER_SHOOT = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (42 + 2000);

        /// <summary>
        /// トランジスタ出力フラグ
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_TRANSISTOR_OUTPUT_FLG = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (43 + 2000);

        /// <summary>
        /// トランジスタ出力遅延時間
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_TRANSISTOR_OUTPUT_DELAY = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (44 + 2000);

        /// <summary>
        /// 操作量上リミット
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_UPPER_OUTPUT_LIMITER = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (45 + 2000);

        /// <summary>
        /// 操作量下リミット
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_LOWER_OUTPUT_LIMITER = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (46 + 2000);

        /// <summary>
        /// 操作量１周期変化制限リミット
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_OUT_CHANGE_LIMITER = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (47 + 2000);

        /// <summary>
        /// ループ異常判定時間
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_ROOP_DISCONNECT_TIME = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (48 + 2000);

        /// <summary>
        /// ループ異常判定不感帯
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_ROOP_DISCONNECT_DEAD_BAND = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (49 + 2000);

        /// <summary>
        /// ＰＩＤ同時昇温
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_SIMULTANEOUS_RISE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (50 + 2000);

        /// <summary>
        /// オートチューニングループ異常判定
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_AT_ROOP_DICONECT = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (51 + 2000);

        /// <summary>
        /// フィードフォワード制御
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_FEED_FORWARD = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (52 + 2000);

        /// <summary>
        /// フィードフォワード制御ゲイン
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_FEED_FORWARD_TURNING = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (53 + 2000);

        /// <summary>
        /// フィードフォワード制御演算フラグ
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_FEED_FORWARD_CHANGE_FLG = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (54 + 2000);

        /// <summary>
        /// フィードフォワード制御状態フラグ
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_FEED_FORWARD_TURNING_STATE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (55 + 2000);

        /// <summary>
        /// フィードフォワード制御エラーフラグ
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_FEED_FORWARD_TURNING_ERR_FLG = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (56 + 2000);

        /// <summary>
        /// ノイズ判定位置
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_NOISE_JUDGE_POSITION = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (57 + 2000);

        /// <summary>
        /// Ｐｲﾝｸﾞ戻り目標値
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_TARGET_VAL_RETURNTURN = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (58 + 2000);

        /// <summary>
        /// フィードフォワード制御レディ信号
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_FEED_FORWARD_READY_FLG = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (59 + 2000);

        /// <summary>
        /// フィードフォワード強制レディＯＮ
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_FEED_FORWARD_FORCE_READY_FLG = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (60 + 2000);

        /// <summary>
        /// トランジスタ加熱出力
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_TRANSISTOR_HEAT_OUTPUT_FLG = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (61 + 2000);

        /// <summary>
        /// トランジスタ加熱出力遅延
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_TRANSISTOR_HEAT_OUTPUT_DELAY = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (62 + 2000);

        /// <summary>
        /// トランジスタ冷却出力
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_TRANSISTOR_COOL_OUTPUT_FLG = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (63 + 2000);

        /// <summary>
        /// トランジスタ冷却出力遅延
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_TRANSISTOR_COOL_OUTPUT_DELAY = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (64 + 2000);

        /// <summary>
        /// 加熱比例帯
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_HEAT_PROPORTIONALBAND = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (65 + 2000);

        /// <summary>
        /// 冷却比例帯
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_COOL_PROPORTIONALBAND = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (66 + 2000);

        /// <summary>
        /// 加熱側現在の操作量
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_HEAT_OPERATION_AMOUNT = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (67 + 2000);

        /// <summary>
        /// 冷却側現在の操作量
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PARAM_COOL_OPERATION_AMOUNT = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (68 + 2000);

        /// <summary>
        /// 加熱側ＡＮ制御周期
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_HEAT_CONTROL_CYCLE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (69 + 2000);

        /// <summary>
        /// 冷却側ＡＮ制御周期
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COOL_CONTROL_CYCLE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (70 + 2000);

        /// <summary>
        /// トランジスタ開出力フラグ
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_TRANSISTOR_OPEN_OUTPUT_FLG = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (71 + 2000);

        /// <summary>
        /// トランジスタ開出力遅延時間
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_TRANSISTOR_OPEN_OUTPUT_DELAY = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (72 + 2000);

        /// <summary>
        /// トランジスタ閉出力フラグ
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_TRANSISTOR_CLOSE_OUTPUT_FLG = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (73 + 2000);

        /// <summary>
        /// トランジスタ閉出力遅延時間
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_TRANSISTOR_CLOSE_OUTPUT_DELAY = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (74 + 2000);

        //操作量テーブル
        /// <summary>
        /// 制御コマンドの親カテゴリの名称
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CONTROL_ORDER = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (0 + 3000);

        /// <summary>
        /// オート／マニュアル動作モード
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CONTROL_ORDER_MOVE_MODE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (1 + 3000);

        /// <summary>
        /// Ｐｲﾝｸﾞ運転要求
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CONTROL_ORDER_AUTO_TURNING = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (2 + 3000);

        /// <summary>
        /// 可変温度調節演算ＯＮ
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CONTROL_ORDER_PID_CONTROL = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (3 + 3000);

        /// <summary>
        /// 演算定数バックアップ
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CONTROL_ORDER_SET_BACKUP = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (4 + 3000);

        /// <summary>
        /// 設定値領域パック出力／不揮発レジスタ化
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CONTROL_ORDER_DEFAULTSETREGIST = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (5 + 3000);

        /// <summary>
        /// ＦＦ制御
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CONTROL_ORDER_FEED_FORWARD = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (6 + 3000);

        /// <summary>
        /// オート／マニュアル
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CONTROL_ORDER_AUTO_MAN = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (7 + 3000);

        /// <summary>
        /// ＡＴ状態
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CONTROL_ORDER_AT_STATUS = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (8 + 3000);

        /// <summary>
        /// アラームフラグ状態
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CONTROL_ORDER_ALARM_FLAG = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (9 + 3000);

        /// <summary>
        /// 制御状態の親カテゴリの名称
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CONTROL_STATUS_MOVE_MODE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (10 + 3000);

        /// <summary>
        /// Ｐｲﾝｸﾞ運転中
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CONTROL_STATUS_AUTO_TURNING = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (11 + 3000);

        /// <summary>
        /// 演算定数バックアップ中
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CONTROL_STATUS_SET_BACKUP = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (12 + 3000);

        /// <summary>
        /// 設定値バック→不揮発格納中
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CONTROL_STATUS_DEFAULTSETREGIST = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (13 + 3000);

        /// <summary>
        /// ＦＦ制御中
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CONTROL_STATUS_FEED_FORWARD = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (14 + 3000);

        /// <summary>
        /// マニュアル中
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CONTROL_STATUS_AUTO_MAN = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (15 + 3000);

        /// <summary>
        /// error表示画面
        /// </summary>
        public const GXW3StringID IDS_ERRDISP_FORM_TITLE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (0 + 10000);

        /// <summary>
        /// ERROR
        /// </summary>
        public const GXW3StringID IDS_ERRDISP_ERROR = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (1 + 10000);

        /// <summary>
        /// エラーコード
        /// </summary>
        public const GXW3StringID IDS_ERRDISP_CODE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (2 + 10000);

        /// <summary>
        /// エラー発生場所
        /// </summary>
        public const GXW3StringID IDS_ERRDISP_CONTENTS = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (3 + 10000);

        /// <summary>
        /// 説明
        /// </summary>
        public const GXW3StringID IDS_ERRDISP_DESCRIPTION = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (4 + 10000);

        /// <summary>
        /// アラーム
        /// </summary>
        public const GXW3StringID IDS_ERRDISP_ALARM = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (5 + 10000);

        /// <summary>
        /// CLOSE
        /// </summary>
        public const GXW3StringID IDS_ERRDISP_CLOSE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (6 + 10000);

        /// <summary>
        /// モニター設定画面
        /// </summary>
        public const GXW3StringID IDS_MONDLGSETTING_FORM_TITLE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (0 + 20000);

        /// <summary>
        /// 縦軸設定
        /// </summary>
        public const GXW3StringID IDS_MONDLGSETTING_VERTICAL_AXIS_SETTING = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (1 + 20000);

        /// <summary>
        /// 横軸設定
        /// </summary>
        public const GXW3StringID IDS_MONDLGSETTING_CROSS_AXIS_SETTING = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (2 + 20000);

        /// <summary>
        /// 目盛間隔
        /// </summary>
        public const GXW3StringID IDS_MONDLGSETTING_SCALE_INTERVAL = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (3 + 20000);

        /// <summary>
        /// ロギング設定
        /// </summary>
        public const GXW3StringID IDS_MONDLGSETTING_LOGGING_SETTING = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (4 + 20000);

        /// <summary>
        /// ロギング間隔
        /// </summary>
        public const GXW3StringID IDS_MONDLGSETTING_LOGGING_INTERVAL = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (5 + 20000);

        /// <summary>
        /// 秒
        /// </summary>
        public const GXW3StringID IDS_MONDLGSETTING_SECOND = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (6 + 20000);

        /// <summary>
        /// 0～9999を入力して下さい。
        /// </summary>
        public const GXW3StringID IDS_MONDLGSETTING_INPUT_ERR_VARTICAL = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (7 + 20000);

        /// <summary>
        /// 1～7200を入力して下さい。
        /// </summary>
        public const GXW3StringID IDS_MONDLGSETTING_INPUT_ERR_TIME_AXIS = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (8 + 20000);

        /// <summary>
        /// 10～7200を入力して下さい。
        /// </summary>
        public const GXW3StringID IDS_MONDLGSETTING_INPUT_ERR_LOGGING = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (9 + 20000);

        /// <summary>
        /// 下限値 &lt;= 上限値になるように入力してください。
        /// </summary>
        public const GXW3StringID IDS_MONDLGSETTING_INPUT_ERR_UPPER_LOWER = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (10 + 20000);


        /// <summary>
        /// モニター登録
        /// </summary>
        public const GXW3StringID IDS_MONREGIST_FORM_TITLE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (0 + 30000);

        /// <summary>
        /// パラメータ
        /// </summary>
        public const GXW3StringID IDS_MONREGIST_PARAM = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (1 + 30000);

        /// <summary>
        /// ＣＨ
        /// </summary>
        public const GXW3StringID IDS_MONREGIST_PARAM_CH = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (2 + 30000);

        /// <summary>
        /// ＣＴ
        /// </summary>
        public const GXW3StringID IDS_MONREGIST_PARAM_CT = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (3 + 30000);

        /// <summary>
        /// 追加
        /// </summary>
        public const GXW3StringID IDS_MONREGIST_PARAM_ADD = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (4 + 30000);

        /// <summary>
        /// 表示
        /// </summary>
        public const GXW3StringID IDS_MONREGIST_PARAM_DISP = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (5 + 30000);

        /// <summary>
        /// チェック
        /// </summary>
        public const GXW3StringID IDS_MONREGIST_PARAM_CHECK = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (6 + 30000);

        /// <summary>
        /// Ｒ
        /// </summary>
        public const GXW3StringID IDS_MONREGIST_PARAM_R = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (7 + 30000);

        /// <summary>
        /// Ｗ
        /// </summary>
        public const GXW3StringID IDS_MONREGIST_PARAM_W = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (8 + 30000);

        /// <summary>
        /// Ｒ／Ｗ
        /// </summary>
        public const GXW3StringID IDS_MONREGIST_PARAM_RW = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (9 + 30000);

        /// <summary>
        /// 8個以上は登録できません。
        /// </summary>
        public const GXW3StringID IDS_MONREGIST_MESSAGE_ADD_ERR = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (10 + 30000);

        /// <summary>
        /// 0～&lt;CH数値&gt;-1を入力して下さい。
        /// </summary>
        public const GXW3StringID IDS_MONREGIST_INPUT_VAL_ERR = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (11 + 30000);

        /// <summary>
        /// --共通--
        /// </summary>
        public const GXW3StringID IDS_MONREGIST_CH_COMMON = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (12 + 30000);


        /// <summary>
        /// CSVヘッダ：ベース修正温調
        /// </summary>
        public const GXW3StringID IDS_CSV_HEADER_BASIC = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (1 + 40000);

        /// <summary>
        /// CSVヘッダ：付加修正温調1
        /// </summary>
        public const GXW3StringID IDS_CSV_HEADER_APPEND1 = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (2 + 40000);

        /// <summary>
        /// CSVヘッダ：付加修正温調2
        /// </summary>
        public const GXW3StringID IDS_CSV_HEADER_APPEND2 = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (3 + 40000);

        /// <summary>
        /// CSVトレースデータ
        /// </summary>
        public const GXW3StringID IDS_CSV_HEADER_TRACE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (4 + 40000);

        /// <summary>
        /// ユニット名
        /// </summary>
        public const GXW3StringID IDS_CSV_TITLE_UNITNAME = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (5 + 40000);

        /// <summary>
        /// モニター
        /// </summary>
        public const GXW3StringID IDS_CSV_TITLE_MONITOR = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (6 + 40000);

        /// <summary>
        /// 色情報
        /// </summary>
        public const GXW3StringID IDS_CSV_TITLE_COLOR = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (7 + 40000);

        /// <summary>
        /// 表示状態
        /// </summary>
        public const GXW3StringID IDS_CSV_TITLE_VISIBLE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (8 + 40000);

        /// <summary>
        /// 日時
        /// </summary>
        public const GXW3StringID IDS_CSV_TITLE_DATETIME = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (9 + 40000);

        /// <summary>
        /// CH
        /// </summary>
        public const GXW3StringID IDS_CSV_TITLE_CH = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (10 + 40000);

        /// <summary>
        /// ヒータ入力範囲
        /// </summary>
        public const GXW3StringID IDS_CSV_TITLE_INPUT_RANGE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (11 + 40000);

        /// <summary>
        /// 制御方式
        /// </summary>
        public const GXW3StringID IDS_CSV_TITLE_CONTROL_MODE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (12 + 40000);

        /// <summary>
        /// 制御周期
        /// </summary>
        public const GXW3StringID IDS_CSV_TITLE_CONTROL_CYCLE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (13 + 40000);

        /// <summary>
        /// 制御方式
        /// </summary>
        public const GXW3StringID IDS_CSV_TITLE_INTERVAL_MODE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (14 + 40000);

        /// <summary>
        /// アラーム出力モード
        /// </summary>
        public const GXW3StringID IDS_CSV_TITLE_ALARM_MODE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (15 + 40000);

        /// <summary>
        /// ユニットの種類が異なります。
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_ERR_UNITMISSMATCH = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (0 + 1000000);

        /// <summary>
        /// 設定された値が不感帯内にあります
        ///運転を続けますか？
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_UNKNOWN_DZ_MESSAGE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (1 + 1000000);

        /// <summary>
        /// モード変更エラー
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_ERR_CHANGESETTING_MODE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (2 + 1000000);

        /// <summary>
        /// 入力値が不正です！
        ///コントローラの動作を停止し、画面の入力値を確認してください
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_INVALID_INPUT_VALUE_MESSAGE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (3 + 1000000);

        /// <summary>
        /// 温度単位-補償
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMPESATION_ERR = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (4 + 1000000);

        /// <summary>
        /// 動作確認を行った後、変更しなければならない値が設定されました。
        ///動作確認機能で決定ボタンを押して、設定値を更新してください。
        ///更新した設定値を保存しない場合は以下の動作確認機能で設定した項目は
        ///モードを切り替える度に変更する必要があります
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_COMPENSATION_NOT_COMP_MESSAGE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (5 + 1000000);

        /// <summary>
        /// 温度単位-オフセット
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_OFFSET_ERR = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (6 + 1000000);

        /// <summary>
        /// 動作確認を行った後、変更しなければならない値が設定されました。
        ///動作確認機能で決定ボタンを押して、設定値を更新してください。
        ///更新した設定値を保存しない場合は、画像上の値に変更してください。
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_OFFSET_SETTING_NOT_COMP_MESSAGE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (7 + 1000000);

        /// <summary>
        /// 温度単位-ゲイン
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_GAIN_ERR = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (8 + 1000000);

        /// <summary>
        /// 入力信号-温度指定自動選択
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_GAIN_SETTING_NOT_COMP_MESSAGE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (9 + 1000000);

        /// <summary>
        /// この値を設定すると自動的に修正制御９が設定されます
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_FIX_NOT_COMP_MESSAGE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (10 + 1000000);

        /// <summary>
        /// 登録
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_REGIST_NOT_COMP_MESSAGE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (11 + 1000000);

        /// <summary>
        /// 設定値よりモード番４Ｈへ
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_TO_OPE_MODE_NOT_COMP_MESSAGE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (12 + 1000000);

        /// <summary>
        /// メモリが無くなって起動出来ない為新規作成いたします。
        ///原因はトレースデータが多く作られているからです。
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_ERR_MEMORY_NEW = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (13 + 1000000);

        /// <summary>
        /// トレースデータ以外が難しく起動出来ない為新規作成いたします。
        ///原因はトレースCSVファイル以外を読み込んだからです。
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_ERR_NON_TRACE_SAVE_DATA = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (14 + 1000000);

        /// <summary>
        /// リセット操作後はコントローラの動作を停止し画面の入力値がモニターで入力している値になっているか確認してください。
        ///入力値がコントローラと異なる状態で制御運転を開始すると、意図しない方向に制御しようとする可能性があります。
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_ERR_RESET_MESSAGE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (15 + 1000000);

        /// <summary>
        /// エラー発生中にモニターの制御停止は行わないでください
        ///ユニットの電源を再投入して停止処理を行ってください
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_CLEAR_ERR_COMP_MESSAGE = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (16 + 1000000);

        /// <summary>
        /// トレースファイル以外のCSVが選択されています。
        ///取り込みに時間が掛かる可能性があります。
        ///取り込みを続けますか？
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_ERR_NON_TRACE_DATA = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (17 + 1000000);

        /// <summary>
        /// トレース設定最大数エラー
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_ERR_MAX_TRACE_DATA = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (18 + 1000000);

        /// <summary>
        /// ファイル読込エラー
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_ERR_FILE_READ_CSV = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (19 + 1000000);

        /// <summary>
        /// ファイル保存エラー
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_ERR_FILE_WRITE_CSV = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (20 + 1000000);

        /// <summary>
        /// トレース時間使用エラー
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_ERR_MAX_TRACE_TIME = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (21 + 1000000);

        /// <summary>
        /// 入力値範囲設定
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PROFILE_INPUT_RANGE_SETTINGS = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (0 + 2000000);

        /// <summary>
        /// 温調動作中は変更出来ません。
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PROFILE_UPPER_LIMIT_SETTING_LIMITER = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (1 + 2000000);

        /// <summary>
        /// 温調動作中は変更出来ません。
        /// </summary>
        public const GXW3StringID IDS_TEMPTURNING_PROFILE_LOWER_LIMIT_SETTING_LIMITER = (GXW3StringID)GXW3StringID.IDS_TEMPTURNING + (2 + 2000000);
    }
}
