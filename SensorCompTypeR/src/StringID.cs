/*
 * Maps named resource identifiers for this dialog group onto values of the GXW3StringID
 * enumeration, each built by casting an integer literal to that enum type. Code in the same
 * assembly reads them as StringID.NAME without an instance, since const fields are implicitly
 * static, and can pass them wherever a GXW3StringID is expected. The values sit in separate
 * numeric blocks that start at 2000001, 2000101, 2000201, 3000001, 5000001, 5000101 and 6000001,
 * and no two constants here share a value. C# copies const values into the code that uses them
 * when that code is compiled, so changing a number here takes effect only after the referencing
 * code is rebuilt.
 */
namespace Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.SensorCompTypeR
{
	/// <summary>
	/// 文字列リソースID定数クラス
	/// </summary>
	internal class StringID
	{
		/// <summary>
		///操缓セ・郡ダイアログタイトル
		/// </summary>
        public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_DLG_BAR = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000001;

		/// <summary>
		/// ユニット選泓材欧F纇プ
		/// </summary>
        public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_EXCUTE_SETTING = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000002;

		/// <summary>
		///p[窑・啶僸冁・
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_TARGET_UNIT = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000003;

		/// <summary>
		///チ[竉氛湭]
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_SELECT_CHANNEL = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000004;

		/// <summary>
		/// モ[]
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_MONITOR_STATE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000005;

		/// <summary>
		/// Value 2000006 keeps the first block contiguous, sitting between
		/// IDS_INTELLISENSOR_MONITOR_STATE at 2000005 and IDS_INTELLISENSOR_INPUT_RANGE at 2000007.
		/// Any number slotted into the middle of a block would have to move or reuse a neighbour's
		/// value. A new entry therefore fits at the next unused number after the block's last
		/// value, which is 2000042 here because the block ends at 2000041.
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_UNIT_STATE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000006;

		/// <summary>
		///入力\腪
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_INPUT_RANGE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000007;

		/// <summary>
		///温度値
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_TEMP_VALUE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000008;

		/// <summary>
		/// エ[R[h
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_ERROR_CODE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000009;

		/// <summary>
		/// A[R[h
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_ALARM_CODE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000010;

		/// <summary>
		///エラー内容
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_ERROR_DETAIL = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000011;

		/// <summary>
		///エラーの解除
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_ERROR_CLEAR = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000012;

		/// <summary>
		///機能\
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_SELECT_FUNCTION = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000013;


		/// <summary>
		///校正黣1
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_POINT1 = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000014;

		/// <summary>
		///校正黣2
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_POINT2 = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000015;

		/// <summary>
		///対象チ[竜I扯
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_CHANNEL_TARGET = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000016;

		/// <summary>
		///校正黣1の説明
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_POINT1_DESC = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000017;

		/// <summary>
		///の説明
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_POINT2_DESC = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000018;

		/// <summary>
		///校正黣1
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_OFFSET_SETTING1 = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000019;

		/// <summary>
		///温度値
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_OFFSET_VALUE1 = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000020;

		/// <summary>
		/// s
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_OFFSET_EXECUTE1 = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000021;

		/// <summary>
		///該当するチ[竜校正される
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_OFFSET_DESC1 = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000022;

		/// <summary>
		///校正黣2
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_OFFSET_SETTING2 = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000023;

		/// <summary>
		///温度値
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_OFFSET_VALUE2 = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000024;

		/// <summary>
		/// s
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_OFFSET_EXECUTE2 = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000025;

		/// <summary>
		/// Takes 2000026, directly after IDS_INTELLISENSOR_OFFSET_EXECUTE2 at 2000025 and before
		/// IDS_INTELLISENSOR_GAIN_EXECUTE at 2000027. As a result, the gain entries 2000026 to
		/// 2000028 follow the second offset group, 2000023 to 2000025, in the same block.
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_GAIN_VALUE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000026;

		/// <summary>
		/// s
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_GAIN_EXECUTE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000027;

		/// <summary>
		///校正黣1、黣2で求めたゲイン値に校正される
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_GAIN_DESC = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000028;

		/// <summary>
		///校正\
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_VALUE_FIX = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000029;

		/// <summary>
		///表示されているチ[竜\示されている「x、郡、ゲイン値」で校正を行います。
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_VALUE_DESC = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000030;

		/// <summary>
		///登録\
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_REGIST_VALUE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000031;

		/// <summary>
		///登耗・竉ID
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_REGIST_STATE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000032;

		/// <summary>
		///チ[竜1
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_CHANNEL1_LABEL = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000033;

		/// <summary>
		///チ[竜2
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_CHANNEL2_LABEL = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000034;

		/// <summary>
		///チ[竜3
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_CHANNEL3_LABEL = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000035;

		/// <summary>
		///チ[竜4
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_CHANNEL4_LABEL = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000036;


		/// <summary>
		///チ[竜器郡の校正を行えます。
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_DA_DLG_DESCRIPTION = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000037;


		/// <summary>
		/// sw
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_REGIST_EXECUTE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000038;

		/// <summary>
		///閉じる
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_DIALOG_CLOSE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000039;


		/// <summary>
		///終窑・竉ID
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_OFFSET_VALUE_TYPE_R = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000040;

		/// <summary>
		///表示チ[竉・終窑敝元に校正を行います。
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_OFFSET_DESC_TYPE_R = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000041;

		/// <summary>
		///インテリセンサ補正設定画面タイトル
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_SETTING = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000101;

		/// <summary>
		///設定なし
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELI_SENSORCOMP_NOSET = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000102;

		/// <summary>
		///モニタ中
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_ON_MONITOR_TEXT = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000103;

		/// <summary>
		///モニタ停D
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_STOP_MONITOR_TEXT = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000104;

		/// <summary>
		///なし
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_ERRORCODE_NOSET = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000105;

		/// <summary>
		///チ[竜1
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_CH = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000106;

		/// <summary>
		///インテリセンサ補正ユニット選択ダイアログタイトル
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_UNIT_SELECT_DLG_BAR = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000201;

		/// <summary>
		///エラー／アラームコード内容ダイアログタイトル
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_ERROR_INFO_DETAIL = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)3000001;

		/// <summary>
		/// エラー／アラームコード内容ダイアログボタン（閉じる）
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_ERROR_INFO_DETAIL_CLOSE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)3000002;

		/// <summary>
		/// 3000003 lies in the block that runs from 3000001 to 3000007, between
		/// IDS_INTELLISENSOR_ERROR_INFO_DETAIL_CLOSE at 3000002 and IDS_INTELLISENSOR_CONTENT at
		/// 3000004. As with every entry here, the cast from int is not checked against the
		/// enumeration's declared members, so any integer in range compiles.
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_CODE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)3000003;

		/// <summary>
		///xL
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_CONTENT = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)3000004;

		/// <summary>
		///R
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_DISPOSAL = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)3000005;

		/// <summary>
		///[
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_ERROR = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)3000006;

		/// <summary>
		///A[
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSOR_ALARM = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)3000007;

		/// <summary>
		///「インテリセンサ奚新途を他のモードに切り机Fします」
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_CHANGESETTING = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)5000001;

		/// <summary>
		///切り替え先の補正モ[ドを"\択してください
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_CHANGESETTING_MODE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)5000002;

		/// <summary>
		///「チ[竜补タイトル
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_COMPENSATION_SETTING = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)5000003;

		/// <summary>
		///チ[竜補正を行います
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_COMPENSATION_COMP_MESSAGE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)5000004;

		/// <summary>
		///「郡bZ[Wタイトル
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_OFFSET_SETTING = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)5000005;

		/// <summary>
		///温度値補正を行います
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_OFFSET_SETTING_COMP_MESSAGE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)5000006;

		/// <summary>
		///「ゲインゝ」タイトル
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_GAIN_SETTING = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)5000007;

		/// <summary>
		///ゲイン補正を行います
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_GAIN_SETTING_COMP_MESSAGE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)5000008;

		/// <summary>
		///「エラ[C・ネ[⑤bZ[Wタイトル
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_ERROR_RESET_MESSAGE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)5000009;

		/// <summary>
		///該当するエラ[がクリアされます
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_CLEAR_ERROR_COMP_MESSAGE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)5000010;

		/// <summary>
		///「校豸Z[Wタイトル
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_DO_FIX_MESSAGE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)5000011;

		/// <summary>
		///校正を行います
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_FIX_COMP_MESSAGE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)5000012;

		/// <summary>
		///「登メッ[Wタイトル
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_DO_BACKUP_MESSAGE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)5000013;

		/// <summary>
		///登、wを行います
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_REGIST_COMP_MESSAGE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)5000014;

		/// <summary>
		///「操缓セ・郡メッ[Wタイトル
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_TO_OPE_MODE_MESSAGE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)5000015;

		/// <summary>
		///操缓セ・郡　{qに移行します
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_TO_OPERATION_MODE_MESSAGE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)5000016;

		/// <summary>
		///「補正しない」
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_NOTCOMPENSATION = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)5000017;

		/// <summary>
		///選択したユニットが既に異なるユニットID_のユニットで救されています
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_ERR_UNITMISSMATCH = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)5000101;

		/// <summary>
		///操缓空郡不明です
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_UNKNOWN_DZ_MESSAGE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)5000102;

		/// <summary>
		///切り替え先の補正モ[ドを"\択してください
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_ERR_CHANGESETTING_MODE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)5000103;

		/// <summary>
		///入力値が不正です
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_INVALID_INPUT_VALUE_MESSAGE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)5000104;

		/// <summary>
		///チ[竜補正に失，筏蓼筏
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_COMPESATION_ERR = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)5000105;

		/// <summary>
		///チ[竜补ソフト画面に戻り
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_COMPENSATION_NOT_COMP_MESSAGE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)5000106;

		/// <summary>
		///温度値補正に失，筏蓼筏
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_OFFSET_ERR = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)5000107;

		/// <summary>
		///補正ソフト画面に戻り
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_OFFSET_SETTING_NOT_COMP_MESSAGE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)5000108;

		/// <summary>
		///ゲイン補正に失，筏蓼筏
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_GAIN_ERR = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)5000109;

		/// <summary>
		///補正ソフト画面に戻り
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_GAIN_SETTING_NOT_COMP_MESSAGE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)5000110;

		/// <summary>
		///校正に失，筏蓼筏
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_FIX_NOT_COMP_MESSAGE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)5000111;

		/// <summary>
		///登、w行に失，筏蓼筏
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_REGIST_NOT_COMP_MESSAGE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)5000112;

		/// <summary>
		///操缓空郡{qに失，筏蓼筏
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_TO_OPE_MODE_NOT_COMP_MESSAGE = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)5000113;

		/// <summary>
		///メモリ珩yい
		/// </summary>
		public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_ERR_MEMORY_NEW = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)5000114;
        /// <summary>
        /// "x郡",取得失敗 
        /// </summary>
        public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_PROFILE_INPUT_RANGE_SETTINGS = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)6000001;
        /// <summary>
        /// "瞀之郡(リミッタ) "取得失敗 
        /// </summary>
        public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_PROFILE_UPPER_LIMIT_SETTING_LIMITER = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)6000002;
        /// <summary>
        /// "キ之郡(リミッタ) "取得失敗 
        /// </summary>
        public const Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID IDS_INTELLISENSORCOMP_PROFILE_LOWER_LIMIT_SETTING_LIMITER = (Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)6000003;
    }
}
