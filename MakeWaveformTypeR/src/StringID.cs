using System;
using System.Collections.Generic;
using Mileria.GXW3.Resource.StringTable.Managed;

namespace Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.MakeWaveformTypeR
{
    class StringID
    {
        #region Windows DialogBox-1
        /// <summary>
        /// The title of unit tool
        /// </summary>
        public const GXW3StringID IDS_WF_DIALOG_TITLE = (GXW3StringID)2000001;
        #endregion
        #region Buttom naming
        /// <summary>
        /// The title of Button of open file
        /// </summary>
        public const GXW3StringID IDS_WF_BUTTON_FILE_OPEN = (GXW3StringID)2000101;
        /// <summary>
        /// The title of Button of save file
        /// </summary>
        public const GXW3StringID IDS_WF_BUTTON_FILE_WRITE = (GXW3StringID)2000102;
        /// <summary>
        /// The title of Button of induction load device display
        /// </summary>
        public const GXW3StringID IDS_WF_BUTTON_DEVICE_READ = (GXW3StringID)2000103;
        /// <summary>
        /// The title of Button of induction card display
        /// </summary>
        public const GXW3StringID IDS_WF_BUTTON_DEVICE_WRITE = (GXW3StringID)2000104;
        /// <summary>
        /// The title of  Button of card read
        /// </summary>
        public const GXW3StringID IDS_WF_BUTTON_CARD_READ = (GXW3StringID)2000105;
        /// <summary>
        /// The title of  Button of card write
        /// </summary>
        public const GXW3StringID IDS_WF_BUTTON_CARD_WRITE = (GXW3StringID)2000106;
        /// <summary>
        /// The title of Button of close
        /// </summary>
        public const GXW3StringID IDS_WF_BUTTON_CARD_CLOSE = (GXW3StringID)2000107;
        #endregion

        #region Group Naming
        /// <summary>
        /// The title of The group of reading in the card
        /// </summary>
        public const GXW3StringID IDS_WF_GROUP_CARD_READ = (GXW3StringID)2000201;
        /// <summary>
        /// The title of The group of writing in the card 
        /// </summary>
        public const GXW3StringID IDS_WF_GROUP_CARD_WRITE = (GXW3StringID)2000202;
        #endregion

        #region Text
        /// <summary>
        /// Wave pattern
        /// </summary>
        public const GXW3StringID IDS_WF_TEXT_UNIT_TYPE = (GXW3StringID)2000301;
        /// <summary>
        /// PT entry
        /// </summary>
        public const GXW3StringID IDS_WF_TEXT_PT_ENTRY_TITLE = (GXW3StringID)2000302;
        public const GXW3StringID IDS_WF_TEXT_PT_ENTRY_GUIDE = (GXW3StringID)2000303;
        /// <summary>
        /// Output setting of usual wave pattern
        /// </summary>
        public const GXW3StringID IDS_WF_TEXT_OUTPUT_SETTING_TITLE = (GXW3StringID)2000304;
        public const GXW3StringID IDS_WF_TEXT_OUTPUT_SETTING_GUIDE = (GXW3StringID)2000305;
        /// <summary>
        /// I/O of wave pattern data
        /// </summary>
        public const GXW3StringID IDS_WF_TEXT_FILE_INOUT_TITLE = (GXW3StringID)2000306;
        public const GXW3StringID IDS_WF_TEXT_FILE_INOUT_GUIDE = (GXW3StringID)2000307;
        /// <summary>
        /// Write all to the device data of the card
        /// </summary>
        public const GXW3StringID IDS_WF_TEXT_WRITE_GUIDE = (GXW3StringID)2000308;
        /// <summary>
        /// Read from the Device Information Data
        /// </summary>
        public const GXW3StringID IDS_WF_TEXT_READ_GUIDE = (GXW3StringID)2000309;
        /// <summary>
        /// Data count
        /// </summary>
        public const GXW3StringID IDS_WF_TEXT_DATA_COUNT = (GXW3StringID)2000310;
        /// <summary>
        /// Free count
        /// </summary>
        public const GXW3StringID IDS_WF_TEXT_FREE_COUNT = (GXW3StringID)2000311;
        /// <summary>
        /// Upper limit over
        /// </summary>
        public const GXW3StringID IDS_WF_TEXT_UP_LIMIT_OVER = (GXW3StringID)2000312;
        /// <summary>
        /// Maximum free count
        /// </summary>
        public const GXW3StringID IDS_WF_TEXT_MAX_FREE_COUNT = (GXW3StringID)2000313;
        /// <summary>
        /// Minimum data count
        /// </summary>
        public const GXW3StringID IDS_WF_TEXT_MIN_DATA_COUNT = (GXW3StringID)2000314;
        #endregion

        #region GridA
        /// <summary>
        /// The title of List of Number in grid A
        /// </summary>
        public const GXW3StringID IDS_WF_GRIDA_NO = (GXW3StringID)2000401;
        /// <summary>
        /// The title of List of Graph in grid A
        /// </summary>
        public const GXW3StringID IDS_WF_GRIDA_GRAPH = (GXW3StringID)2000402;
        /// <summary>
        /// The title of List of Name in grid A
        /// </summary>
        public const GXW3StringID IDS_WF_GRIDA_NAME = (GXW3StringID)2000403;
        /// <summary>
        /// The title of List of Range in grid A
        /// </summary>
        public const GXW3StringID IDS_WF_GRIDA_RANGE = (GXW3StringID)2000404;
        /// <summary>
        /// The title of List of Count in grid A
        /// </summary>
        public const GXW3StringID IDS_WF_GRIDA_COUNT = (GXW3StringID)2000405;
        /// <summary>
        /// The title of List of Comment in grid A
        /// </summary>
        public const GXW3StringID IDS_WF_GRIDA_COMMENT = (GXW3StringID)2000406;
        #endregion
        #region GridB
        /// <summary>
        /// The title of List of Number in grid B
        /// </summary>
        public const GXW3StringID IDS_WF_GRIDB_NO = (GXW3StringID)2000501;
        /// <summary>
        /// The title of List of Stopping mode in grid B
        /// </summary>
        public const GXW3StringID IDS_WF_GRIDB_STOPPING_MODE = (GXW3StringID)2000502;
        /// <summary>
        /// The title of List of Stopping settingdata in grid B
        /// </summary>
        public const GXW3StringID IDS_WF_GRIDB_STOPPING_SETTINGDATA = (GXW3StringID)2000503;
        /// <summary>
        /// The title of List of Start address in grid B
        /// </summary>
        public const GXW3StringID IDS_WF_GRIDB_STARTADDRESS = (GXW3StringID)2000504;
        /// <summary>
        /// The title of List of Size in grid B
        /// </summary>
        public const GXW3StringID IDS_WF_GRIDB_SIZE = (GXW3StringID)2000505;
        /// <summary>
        /// The title of List of Repetition count in grid B
        /// </summary>
        public const GXW3StringID IDS_WF_GRIDB_REPETITION_COUNT = (GXW3StringID)2000506;
        /// <summary>
        /// The title of List of Conv cycle constant in grid B
        /// </summary>
        public const GXW3StringID IDS_WF_GRIDB_CONV_CYCLE_CONSTANT = (GXW3StringID)2000507;
        /// <summary>
        /// The title of List of connect in grid B
        /// </summary>
        public const GXW3StringID IDS_WF_GRIDB_CHANNEL_STRING = (GXW3StringID)2000508;
        #endregion
        #region ComboSTD
        /// <summary>
        /// 0 fixed
        /// </summary>
        public const GXW3StringID IDS_WF_COMBO_OUTPUT_ZERO = (GXW3StringID)2000601;
        /// <summary>
        /// 4.5V offset
        /// </summary>
        public const GXW3StringID IDS_WF_COMBO_OUTPUT_OFFSET = (GXW3StringID)2000602;
        /// <summary>
        /// Setting carried out by wave pattern setting
        /// </summary>
        public const GXW3StringID IDS_WF_COMBO_OUTPUT_SETTINGDATA = (GXW3StringID)2000603;
        #endregion
        #region Guidance
        /// <summary>
        /// Number
        /// </summary>
        public const GXW3StringID IDS_WF_GUIDANCE_NO = (GXW3StringID)2000701;
        /// <summary>
        /// Usual wave pattern output
        /// </summary>
        public const GXW3StringID IDS_WF_GUIDANCE_STDEMAND_OUTPUT = (GXW3StringID)2000702;
        /// <summary>
        /// Stopping mode
        /// </summary>
        public const GXW3StringID IDS_WF_GUIDANCE_STOPPING_MODE = (GXW3StringID)2000703;
        /// <summary>
        /// Stopping setting data
        /// </summary>
        public const GXW3StringID IDS_WF_GUIDANCE_STOPPING_SETTINGDATA = (GXW3StringID)2000704;
        /// <summary>
        /// Start address
        /// </summary>
        public const GXW3StringID IDS_WF_GUIDANCE_STARTADDRESS = (GXW3StringID)2000705;
        /// <summary>
        /// Size
        /// </summary>
        public const GXW3StringID IDS_WF_GUIDANCE_SIZE = (GXW3StringID)2000706;
        /// <summary>Repetition count  usual type</summary>
        public const GXW3StringID IDS_WF_GUIDANCE_REPETITION_COUNT = (GXW3StringID)2000707;
        public const GXW3StringID IDS_WF_GUIDANCE_CONV_CYCLE_CONSTANT = (GXW3StringID)2000708;
        #endregion
        #region Unit Type
        /// <summary>
        /// Usual wave pattern
        /// </summary>
        public const GXW3StringID IDS_WF_COMBO_UNITTYPE_00 = (GXW3StringID)2000801;
        /// <summary>
        /// Extended waveform
        /// </summary>
        public const GXW3StringID IDS_WF_COMBO_UNITTYPE_01 = (GXW3StringID)2000802;
        #endregion
        #region Data
        /// <summary>
        /// None
        /// </summary>
        public const GXW3StringID IDS_WF_DATA_NON = (GXW3StringID)2000901;
        #endregion
        #region Message
        /// <summary>
        /// do you change to {0} mode? Data that has been editted in the screen other than {0} mode becomes invalid.
        /// </summary>
        public const GXW3StringID IDS_WF_MESSAGE_DATA_CHANGE = (GXW3StringID)2001001;
        public const GXW3StringID IDS_WF_MESSAGE_LOAD_WF_DATA_COMPATIBILITY = (GXW3StringID)2001002;
        /// <summary>
        /// Delete the isolated wave pattern information selected by the user
        /// </summary>
        public const GXW3StringID IDS_WF_MESSAGE_DEL_ISOLATED_WAVE_PTN_INFO = (GXW3StringID)2001003;
        /// <summary>
        /// The wave pattern information may be assigned so that the wave pattern information is not deleted of the product.If delete the wave pattern information, the product will not run properly.
        /// </summary>
        public const GXW3StringID IDS_WF_MESSAGE_DEL_ASSIGNED_WAVE_PTN_INFO = (GXW3StringID)2001004;
        public const GXW3StringID IDS_WF_MESSAGE_UNIT_CHANGE_ANS = (GXW3StringID)2001005;
        /// <summary>
        /// The wave pattern type of the target data does not match the device.
        /// </summary>
        public const GXW3StringID IDS_WF_MESSAGE_UNIT_TYPE_NO_MATCH = (GXW3StringID)2001006;
        /// <summary>
        /// The wave pattern type of the target data does not match the device. If write data to the device, the data may not work properly or execute the program.
        /// </summary>
        public const GXW3StringID IDS_WF_MESSAGE_UNIT_TYPE_WARNING_WRITE = (GXW3StringID)2001007;
        /// <summary>
        /// The model name or extended unit may not match the device from which the data was acquired.
        /// </summary>
        public const GXW3StringID IDS_WF_MESSAGE_UNIT_TYPE_WARNING_READ = (GXW3StringID)2001008;
        #endregion
        #region IDS_WF_ERROR_PT_NO_DATA
        /// <summary>
        /// no data
        /// </summary>
        public const GXW3StringID IDS_WF_ERROR_PT_NO_DATA = (GXW3StringID)2001009;
        public const GXW3StringID IDS_WF_ERROR_PT_COUNT_OVER = (GXW3StringID)2001010;
        /// <summary>
        /// The value of the stopping setting data is incorrect.
        /// </summary>
        public const GXW3StringID IDS_WF_ERROR_STOPPING_SETTING_DATA = (GXW3StringID)2001011;
        /// <summary>
        /// Rewrite the start address within the range.
        /// </summary>
        public const GXW3StringID IDS_WF_ERROR_PT_START_ADDRESS = (GXW3StringID)2001012;
        public const GXW3StringID IDS_WF_ERROR_PT_REPETITION_COUNT = (GXW3StringID)2001013;
        /// <summary>
        /// Rewrite the conv cycle constant within the range.
        /// </summary>
        public const GXW3StringID IDS_WF_ERROR_PT_CONV_CYCLE_CONSTANT = (GXW3StringID)2001014;
        /// <summary>
        /// fail to input.
        /// </summarty>
        public const GXW3StringID IDS_WF_ERROR_INPUT_PT_NO_INVALID = (GXW3StringID)2001015;
        public const GXW3StringID IDS_WF_ERROR_INPUT_DATA_INVALID = (GXW3StringID)2001016;
        #endregion
        #region Error
        /// <summary>
        /// is an empty, it can not be opened.
        /// </summarty>
        public const GXW3StringID IDS_WF_ERROR_EMPTY_FILE = (GXW3StringID)2001101;
        /// <summary>
        /// Format is different. and it can not be opened
        /// </summarty>
        public const GXW3StringID IDS_WF_ERROR_DATA_WDA = (GXW3StringID)2001102;
        /// <summary>
        /// the data is saved in newer version.  Upgrade to newer version.
        /// </summarty>
        public const GXW3StringID IDS_WF_ERROR_NEW_VERSION_HEADER = (GXW3StringID)2001103;
        /// <summary>
        /// The value of the stopping setting data is incorrect.  The file could be corrupted. Stopping setting data: {0}kB
        /// </summarty>
        public const GXW3StringID IDS_WF_ERROR_WF_STOPPING_SETTINGDATA_L60AD2DA2 = (GXW3StringID)2001104;
        /// <summary>
        /// Could not open {0}
        /// </summarty>
        public const GXW3StringID IDS_WF_ERROR_FILE_OPEN = (GXW3StringID)2001105;
        #endregion

        #region IDS_PT_DIALOG_TITLE
        /// <summary>
        /// wave pattern setttings
        /// </summary>
        public const GXW3StringID IDS_PT_DIALOG_TITLE = (GXW3StringID)2010001;
        #endregion
        #region Buttom naming
        /// <summary>
        /// Reset magnify ratio
        /// </summary>
        public const GXW3StringID IDS_PT_BUTTON_RESET_MAGNIFY = (GXW3StringID)2010101;
        /// <summary>
        /// Digital value
        /// </summary>
        public const GXW3StringID IDS_PT_BUTTON_DISPLAY_VALUE = (GXW3StringID)2010102;
        /// <summary>
        /// Only initialize graph input space
        /// </summary>
        public const GXW3StringID IDS_PT_BUTTON_INIT_GRAPH = (GXW3StringID)2010103;
        /// <summary>
        /// Read file
        /// </summary>
        public const GXW3StringID IDS_PT_BUTTON_OPEN_PT = (GXW3StringID)2010104;
        /// <summary>
        /// Write file
        /// </summary>
        public const GXW3StringID IDS_PT_BUTTON_SAVE_PT = (GXW3StringID)2010105;
        public const GXW3StringID IDS_PT_BUTTON_OK = (GXW3StringID)2010106;
        public const GXW3StringID IDS_PT_BUTTON_CANCEL = (GXW3StringID)2010107;
        #endregion
        #region Group Naming
        /// <summary>
        /// Information
        /// </summary>
        public const GXW3StringID IDS_PT_GROUP_INFO = (GXW3StringID)2010201;
        /// <summary>
        /// Magnify ratio setting
        /// </summary>
        public const GXW3StringID IDS_PT_GROUP_MAGNIFY = (GXW3StringID)2010202;
        /// <summary>
        /// Digital value
        /// </summary>
        public const GXW3StringID IDS_PT_GROUP_DIGITAL = (GXW3StringID)2010203;
        /// <summary>
        /// Graph
        /// </summary>
        public const GXW3StringID IDS_PT_GROUP_GRAPH = (GXW3StringID)2010204;
        /// <summary>
        /// Detail
        /// </summary>
        public const GXW3StringID IDS_PT_GROUP_DETAIL = (GXW3StringID)2010205;
        #endregion
        #region Text
        /// <summary>
        /// Set the form and magnification of the waveform, behavior upon stopping and waveform name.
        /// </summary>
        public const GXW3StringID IDS_PT_TEXT_DIALOG_GUIDE = (GXW3StringID)2010301;
        /// <summary>
        /// Waveform No.and waveform name
        /// </summary>
        public const GXW3StringID IDS_PT_TEXT_INFO_GUIDE = (GXW3StringID)2010302;
        /// <summary>
        /// Horizontal magnify ratio (RFR setting range)
        /// </summary>
        public const GXW3StringID IDS_PT_TEXT_HMAGNIFY_TITLE = (GXW3StringID)2010303;
        /// <summary>
        /// Vertical magnify ratio
        /// </summary>
        public const GXW3StringID IDS_PT_TEXT_VMAGNIFY_TITLE = (GXW3StringID)2010304;
        /// <summary>
        /// Time
        /// </summary>
        public const GXW3StringID IDS_PT_TEXT_HPERCENT = (GXW3StringID)2010305;
        public const GXW3StringID IDS_PT_TEXT_VPERCENT = (GXW3StringID)2010306;
        /// <summary>
        /// Select the waveform form and edit the waveform pattern.
        /// </summary>
        public const GXW3StringID IDS_PT_TEXT_GRAPH_GUIDE = (GXW3StringID)2010307;
        /// <summary>
        /// Enter the digital value of the waveform.
        /// </summary>
        public const GXW3StringID IDS_PT_TEXT_DIGITAL_VALUE = (GXW3StringID)2010308;
        /// <summary>
        /// Number of points set
        /// </summary>
        public const GXW3StringID IDS_PT_TEXT_DATA_COUNT = (GXW3StringID)2010309;
        /// <summary>
        /// Edit the detailed information of the wave pattern.
        /// </summary>
        public const GXW3StringID IDS_PT_TEXT_DETAIL_GUIDE = (GXW3StringID)2010310;
        /// <summary>
        /// Waveform monitor
        /// </summary>
        public const GXW3StringID IDS_PT_TEXT_COORDINATES = (GXW3StringID)2010311;
        public const GXW3StringID IDS_PT_TEXT_VGAGE1 = (GXW3StringID)2010312;
        public const GXW3StringID IDS_PT_TEXT_VGAGE2 = (GXW3StringID)2010313;
        public const GXW3StringID IDS_PT_TEXT_VGAGE3 = (GXW3StringID)2010314;
        public const GXW3StringID IDS_PT_TEXT_HGAGE1 = (GXW3StringID)2010315;
        public const GXW3StringID IDS_PT_TEXT_HGAGE2 = (GXW3StringID)2010316;
        public const GXW3StringID IDS_PT_TEXT_HGAGE3 = (GXW3StringID)2010317;
        public const GXW3StringID IDS_PT_TEXT_HGAGE4 = (GXW3StringID)2010318;
        public const GXW3StringID IDS_PT_TEXT_HGAGE5 = (GXW3StringID)2010319;
        #endregion
        #region ComboSTD
        /// <summary>
        /// Display all range
        /// </summary>
        public const GXW3StringID IDS_PT_COMBO_RANGE_ALL = (GXW3StringID)2010401;
        /// <summary>
        /// Set up a part of the range
        /// </summary>
        public const GXW3StringID IDS_PT_COMBO_RANGE_HALF = (GXW3StringID)2010402;
        /// <summary>
        /// No pattern
        /// </summary>
        public const GXW3StringID IDS_PT_COMBO_WAVECURVE_NOP = (GXW3StringID)2010501;
        /// <summary>
        /// Straight line
        /// </summary>
        public const GXW3StringID IDS_PT_COMBO_WAVECURVE_STR = (GXW3StringID)2010502;
        /// <summary>
        /// Curved line
        /// </summary>
        public const GXW3StringID IDS_PT_COMBO_WAVECURVE_CRC = (GXW3StringID)2010503;
        /// <summary>
        /// Exponential function (sigmoid)
        /// </summary>
        public const GXW3StringID IDS_PT_COMBO_WAVECURVE_EXP = (GXW3StringID)2010504;
        /// <summary>
        /// Log function (buildup)
        /// </summary>
        public const GXW3StringID IDS_PT_COMBO_WAVECURVE_LOG = (GXW3StringID)2010505;
        /// <summary>
        /// Sine curve
        /// </summary>
        public const GXW3StringID IDS_PT_COMBO_WAVECURVE_SIN = (GXW3StringID)2010506;
        /// <summary>
        /// Cosine curve
        /// </summary>
        public const GXW3StringID IDS_PT_COMBO_WAVECURVE_COS = (GXW3StringID)2010507;
        #endregion
        #region GrodA
        /// <summary>
        /// The title of List of Number in grid A
        /// </summary>
        public const GXW3StringID IDS_PT_GRIDA_NO = (GXW3StringID)2010601;
        /// <summary>
        /// The title of List of Name in grid A
        /// </summary>
        public const GXW3StringID IDS_PT_GRIDA_NAME = (GXW3StringID)2010602;
        /// <summary>
        /// The title of List of Range in grid A
        /// </summary>
        public const GXW3StringID IDS_PT_GRIDA_RANGE = (GXW3StringID)2010603;
        /// <summary>
        /// The title of List of Count in grid A
        /// </summary>
        public const GXW3StringID IDS_PT_GRIDA_COUNT = (GXW3StringID)2010604;
        /// <summary>
        /// The title of List of Comment in grid A
        /// </summary>
        public const GXW3StringID IDS_PT_GRIDA_COMMENT = (GXW3StringID)2010605;
        #endregion
        #region GridB
        /// <summary>
        /// The title of List of Number in grid B
        /// </summary>
        public const GXW3StringID IDS_PT_GRIDB_NO = (GXW3StringID)2010701;
        /// <summary>
        /// The title of List of Start in grid B
        /// </summary>
        public const GXW3StringID IDS_PT_GRIDB_START = (GXW3StringID)2010702;
        /// <summary>
        /// The title of List of End in grid B
        /// </summary>
        public const GXW3StringID IDS_PT_GRIDB_END = (GXW3StringID)2010703;
        /// <summary>
        /// The title of List of Stroke in grid B
        /// </summary>
        public const GXW3StringID IDS_PT_GRIDB_STROKE = (GXW3StringID)2010704;
        /// <summary>
        /// The title of List of Curve in grid B
        /// </summary>
        public const GXW3StringID IDS_PT_GRIDB_CURVE = (GXW3StringID)2010705;
        /// <summary>
        /// The title of List of Updown in grid B
        /// </summary>
        public const GXW3StringID IDS_PT_GRIDB_UPDOWN = (GXW3StringID)2010706;
        /// <summary>
        /// The title of List of Minmax in grid B
        /// </summary>
        public const GXW3StringID IDS_PT_GRIDB_MINMAX = (GXW3StringID)2010707;
        /// <summary>
        /// The title of List of Phase in grid B
        /// </summary>
        public const GXW3StringID IDS_PT_GRIDB_PHASE = (GXW3StringID)2010708;
        #endregion
        #region ComboMOV
        /// <summary>
        /// Up
        /// </summary>
        public const GXW3StringID IDS_PT_COMBO_UPDWON_UP = (GXW3StringID)2010801;
        public const GXW3StringID IDS_PT_COMBO_UPDOWN_DOWN = (GXW3StringID)2010802;
        #endregion
        #region ComboPAH
        /// <summary>
        /// 0 : Addition
        /// </summary>
        public const GXW3StringID IDS_PT_COMBO_PHASE_ZERO = (GXW3StringID)2010901;
        /// <summary>
        /// 180 : Subtraction
        /// </summary>
        public const GXW3StringID IDS_PT_COMBO_PHASE_ONEEIGHTY = (GXW3StringID)2010902;
        #endregion
        #region Data
        /// <summary>
        ///None
        /// </summary>
        public const GXW3StringID IDS_PT_DATA_NON = (GXW3StringID)2011001;
        #endregion
        #region Message
        /// <summary>
        ///Edit all waveform区間点and have corrected数of digital value. ?
        /// </summary>
        public const GXW3StringID IDS_PT_MESSAGE_CHANGE_DIGITAL_RANGE = (GXW3StringID)2011101;
        /// <summary>
        ///Edit all waveform区間点and have corrected数of digital value. ?
        /// </summary>
        public const GXW3StringID IDS_PT_WARNING_WAVE_CHANGE_DIGITAL_RANGE_L60AD2DA2 = (GXW3StringID)2011102;
        /// <summary>
        ///There are too much points. The maximum number of points is {0}.
        /// </summary>
        public const GXW3StringID IDS_PT_WARNING_WFPTSIZE_OVER = (GXW3StringID)2011103;
        /// <summary>
        ///Initializing graph input space will lose waveform setting. Do you initialize graph input space?
        /// </summary>
        public const GXW3StringID IDS_PT_WARNING_WAVE_INIT_GRAPH_AREA = (GXW3StringID)2011104;
        /// <summary>
        ///Data register the wavepattern information has been changed?Setting of the waveform was discontinued is cancelled.
        /// </summary>
        public const GXW3StringID IDS_PT_WARNING_WAVE_DATA_ABORT = (GXW3StringID)2011105;
        /// <summary>
        ///Input range is {0} thru {1}.
        /// </summary>
        public const GXW3StringID IDS_PT_ERROR_INPUT_RANGE_OVER = (GXW3StringID)2011106;
        /// <summary>
        ///Name is up to {0} letters.
        /// </summary>
        public const GXW3StringID IDS_PT_ERROR_WAVE_PATTERN_NAME_LENGTH_OVER = (GXW3StringID)2011107;
        /// <summary>
        ///Input range of point number is {0} thru {1}.
        /// </summary>
        public const GXW3StringID IDS_PT_ERROR_DATA_COUNT_INPUT_RANGE_OVER = (GXW3StringID)2011108;
        /// <summary>
        ///Comment is up to 30 letters.
        /// </summary>
        public const GXW3StringID IDS_PT_ERROR_WAVE_PATTERN_COMMENT_LENGTH_OVER = (GXW3StringID)2011109;
        /// <summary>
        ///The number of points to be edited exceeds the upper limit{0}maximum number can be set.
        /// </summary>
        public const GXW3StringID IDS_PT_ERROR_POINTS_OVER = (GXW3StringID)2011110;
        /// <summary>
        ///The Digital value of the Sine curves and cosine curves can not be edited
        /// </summary>
        public const GXW3StringID IDS_PT_ERRPR_UPDATE_DIGITAL_VALUE_OF_SIN_COS = (GXW3StringID)2011111;
        /// <summary>
        ///fail to input
        /// </summary>
        public const GXW3StringID IDS_PT_ERROR_INPUT_DATA_INVALID = (GXW3StringID)2011112;
        #endregion
        #region Error
        /// <summary>
        /// is an empty, it can not be opened.
        /// </summarty>
        public const GXW3StringID IDS_PT_ERROR_DATA_WDN = (GXW3StringID)2011201;
        /// <summary>
        /// the data is saved in newer version.  Upgrade to newer version.
        /// </summarty>
        public const GXW3StringID IDS_PT_ERROR_NEW_VERSION_HEADER = (GXW3StringID)2011202;
        public const GXW3StringID IDS_PT_ERROR_SET_WF_NOT_SAME_DIGITAL_VALUE = (GXW3StringID)2011203;
        public const GXW3StringID IDS_PT_ERROR_LAST_POINT_POS = (GXW3StringID)2011204;
        #endregion
        #region COMBOMAG
        /// <summary>
        /// 100％
        /// </summary>
        public const GXW3StringID IDS_PT_COMBO_MAGNIFY_01 = (GXW3StringID)2011301;
        /// <summary>
        /// 120％
        /// </summary>
        public const GXW3StringID IDS_PT_COMBO_MAGNIFY_02 = (GXW3StringID)2011302;
        /// <summary>
        /// 140％
        /// </summary>
        public const GXW3StringID IDS_PT_COMBO_MAGNIFY_03 = (GXW3StringID)2011303;
        /// <summary>
        /// 160％
        /// </summary>
        public const GXW3StringID IDS_PT_COMBO_MAGNIFY_04 = (GXW3StringID)2011304;
        /// <summary>
        /// 180％
        /// </summary>
        public const GXW3StringID IDS_PT_COMBO_MAGNIFY_05 = (GXW3StringID)2011305;
        /// <summary>
        /// 200％
        /// </summary>
        public const GXW3StringID IDS_PT_COMBO_MAGNIFY_06 = (GXW3StringID)2011306;
        /// <summary>
        /// 300％
        /// </summary>
        public const GXW3StringID IDS_PT_COMBO_MAGNIFY_07 = (GXW3StringID)2011307;
        /// <summary>
        /// 400％
        /// </summary>
        public const GXW3StringID IDS_PT_COMBO_MAGNIFY_08 = (GXW3StringID)2011308;
        /// <summary>
        /// 500％
        /// </summary>
        public const GXW3StringID IDS_PT_COMBO_MAGNIFY_09 = (GXW3StringID)2011309;
        /// <summary>
        /// 600％
        /// </summary>
        public const GXW3StringID IDS_PT_COMBO_MAGNIFY_10 = (GXW3StringID)2011310;
        #endregion
        #region Menu
        /// <summary>
        /// Delete Term
        /// </summary>
        public const GXW3StringID IDS_PT_MENU_DEL_TERM = (GXW3StringID)2011401;
        /// <summary>
        /// NOP
        /// </summary>
        public const GXW3StringID IDS_PT_MENU_NOP = (GXW3StringID)2011402;
        /// <summary>
        /// CRC
        /// </summary>
        public const GXW3StringID IDS_PT_MENU_CRC = (GXW3StringID)2011403;
        /// <summary>
        /// STR
        /// </summary>
        public const GXW3StringID IDS_PT_MENU_STR = (GXW3StringID)2011404;
        /// <summary>
        /// EXP
        /// </summary>
        public const GXW3StringID IDS_PT_MENU_EXP = (GXW3StringID)2011405;
        /// <summary>
        /// LOG
        /// </summary>
        public const GXW3StringID IDS_PT_MENU_LOG = (GXW3StringID)2011406;
        /// <summary>
        /// SIN
        /// </summary>
        public const GXW3StringID IDS_PT_MENU_SIN = (GXW3StringID)2011407;
        /// <summary>
        /// COS
        /// </summary>
        public const GXW3StringID IDS_PT_MENU_COS = (GXW3StringID)2011408;
        /// <summary>
        /// ADD Term
        /// </summary>
        public const GXW3StringID IDS_PT_MENU_ADD_TERM = (GXW3StringID)2011409;
        /// <summary>
        /// Insert Line
        /// </summary>
        public const GXW3StringID IDS_PT_MENU_INS_LINE = (GXW3StringID)2011410;
        /// <summary>
        /// Delete Line
        /// </summary>
        public const GXW3StringID IDS_PT_MENU_DEL_LINE = (GXW3StringID)2011411;


        #endregion 
        #region IDS_DIGIVAL_DIALOG_TITLE
        /// <summary>
        /// digital value
        /// </summary>
        public const GXW3StringID IDS_DIGIVAL_DIALOG_TITLE = (GXW3StringID)2020001;
        #endregion
        #region Buttom
        public const GXW3StringID IDS_DIGIVAL_BUTTON_CLOSE = (GXW3StringID)2020101;
        public const GXW3StringID IDS_DIGIVAL_BUTTON_GUIDE = (GXW3StringID)2020201;
        #endregion
        #region Grid
        /// <summary>
        /// No
        /// </summary>
        public const GXW3StringID IDS_DIGIVAL_GRID_NO = (GXW3StringID)2020301;
        /// <summary>
        /// Value
        /// </summary>
        public const GXW3StringID IDS_DIGIVAL_GRID_VALUE = (GXW3StringID)2020302;
        /// <summary>
        /// Point
        /// </summary>
        public const GXW3StringID IDS_DIGIVAL_GRID_POINT = (GXW3StringID)2020303;
        #endregion

        #region IDS_DEVW_DIALOG_TITLE
        /// <summary>
        /// Write to device
        /// </summary>
        public const GXW3StringID IDS_DEVW_DIALOG_TITLE = (GXW3StringID)2030001;
        #endregion
        #region buttom
        public const GXW3StringID IDS_DEVW_BUTTON_OK = (GXW3StringID)2030101;
        public const GXW3StringID IDS_DEVW_BUTTON_CANCEL = (GXW3StringID)2030102;
        #endregion
        #region Text
        public const GXW3StringID IDS_DEVW_NAME = (GXW3StringID)2030201;
        public const GXW3StringID IDS_DEVW_START = (GXW3StringID)2030202;
        public const GXW3StringID IDS_DEVW_DEVIC = (GXW3StringID)2030203;
        public const GXW3StringID IDS_DEVW_TARGET = (GXW3StringID)2030204;
        public const GXW3StringID IDS_DEVW_GUIDANCE = (GXW3StringID)2030205;
        /// <summary>
        /// Format is different. and it can not be opened.
        /// </summary>
        public const GXW3StringID IDS_DEVW_FORMAT_FILE_REG = (GXW3StringID)2030206;
        #endregion
        #region Message
        /// <summary>
        /// Cover the data of the specified device name?
        /// </summary>
        public const GXW3StringID IDS_DEVW_MESSAGE_DATA_NAME_EXIST = (GXW3StringID)2030301;
        /// <summary>
        /// Outputted as the new data?
        /// </summary>
        public const GXW3StringID IDS_DEVW_MESSAGE_NEW_DATA = (GXW3StringID)2030302;
        /// <summary>
        /// Output completed
        /// </summary>
        public const GXW3StringID IDS_DEVW_MESSAGE_OUTPUT_END = (GXW3StringID)2030303;
        #endregion
        #region Error
        /// <summary>
        /// Name is not specified. Enter the name.
        /// </summarty>
        public const GXW3StringID IDS_DEVW_ERROR_NO_NAME = (GXW3StringID)2030304;
        /// <summary>
        /// Name is up to 15 letters.
        /// </summarty>
        public const GXW3StringID IDS_DEVW_ERROR_LONG_NAME = (GXW3StringID)2030305;
        /// <summary>
        /// Invalid value is included in input data.
        /// </summarty>
        public const GXW3StringID IDS_DEVW_ERROR_INVALID = (GXW3StringID)2030306;
        /// <summary>
        /// The start address exceeds the upper limit of {0}.
        /// </summarty>
        public const GXW3StringID IDS_DEVW_ERROR_SIZE_OVER = (GXW3StringID)2030307;
        /// <summary>
        /// Can not make the amount of memory more than 8%
        /// </summarty>
        public const GXW3StringID IDS_DEVW_ERROR_MAKE_DATA_SIZE_OVER = (GXW3StringID)2030308;
        /// <summary>
        /// It obtain error when saving information.
        /// </summarty>
        public const GXW3StringID IDS_DEVW_ERROR_ACCESS_FAILD = (GXW3StringID)2030309;
        /// <summary>
        /// Reserved word can't be used.
        /// </summary>
        public const GXW3StringID IDS_DEVW_ERROR_FILEPATHCHECK_RESERVED = (GXW3StringID)2030310;
        #endregion
        #region Error of CommonW and CommonR
        /// <summary>
        /// There is no data in the controller memory.
        /// </summarty>
        public const GXW3StringID IDS_ERROR_DEV_MEM_NO_NON_DATA = (GXW3StringID)2030401;
        #endregion
        #region IDS_CARDW_DIALOG_TITLE
        /// <summary>
        /// IDS_CARDW_DIALOG_TITLE
        /// </summary>
        public const GXW3StringID IDS_CARDW_DIALOG_TITLE = (GXW3StringID)2040001;
        #endregion
        #region Message
        /// <summary>
        /// Save with csv format completed.
        /// </summarty>
        public const GXW3StringID IDS_CARDW_MESSAGE_SAVE_CSV_END = (GXW3StringID)2040101;
        #endregion
        #region Error
        /// <summary>
        /// unable to generate the file
        /// </summarty>
        public const GXW3StringID IDS_CARDW_ERROR_IMPORT_EXPORT_FILE_CREATE_FAIL = (GXW3StringID)2040102;
        /// <summary>
        /// unable to save the file
        /// </summarty>
        public const GXW3StringID IDS_CARDW_ERROR_IMPORT_EXPORT_FILE_SAVE_FAIL = (GXW3StringID)2040103;
        /// <summary>
        /// unable to save as specified file name.
        /// </summarty>
        public const GXW3StringID IDS_CARDW_ERROR_FILENAME_EXIST = (GXW3StringID)2040104;
        /// <summary>
        /// It's not allowed to use the reserved file name.
        /// </summarty>
        public const GXW3StringID IDS_CARDW_ERROR_FILEPATHCHECK_RESERVED = (GXW3StringID)2040105;
        /// <summary>
        /// The specified path exceeds the maximum length.
        /// </summarty>
        public const GXW3StringID IDS_CARDW_ERROR_FILEPATHCHECK_MAXPATH_OVER = (GXW3StringID)2040106;
        /// <summary>
        /// The file with the specified name exceeds the maximum length.
        /// </summarty>
        public const GXW3StringID IDS_CARDW_ERROR_FILENAMECHECK_MAXPATH_OVER = (GXW3StringID)2040107;
        /// <summary>
        /// There are invalid characters in the path. Check the characters.
        /// </summarty>
        public const GXW3StringID IDS_ERROR_FILEPATHCHECK_INVALID = (GXW3StringID)2040108;
        #endregion

        #region Error
        /// <summary>
        /// No path was specified. Specify the path, and carry out this again.
        /// </summarty>
        public const GXW3StringID IDS_CARDW_ERROR_EMPTY_PATH = (GXW3StringID)2040201;
        /// <summary>
        /// You cannot save information on the current directory. Confirm the specified path.
        /// </summarty>
        public const GXW3StringID IDS_CARDW_ERROR_CURRENT_FOLDER = (GXW3StringID)2040202;
        /// <summary>
        /// Duplication of file name
        /// </summarty>
        public const GXW3StringID IDS_CARDW_ERROR_FILENAMEEXI_MULTI = (GXW3StringID)2040203;
        #endregion

        #region MessageCommon
        /// <summary>
        /// It was changed it to "{0}".
        /// </summarty>
        public const GXW3StringID IDS_FORMAT_BK_FILENAME = (GXW3StringID)2040204;
        /// <summary>
        /// The CSV file was saved.
        /// </summarty>
        public const GXW3StringID IDS_MSG_SAVE_CSV_ONLY_END = (GXW3StringID)2040205;
        #endregion

        #region IDS_DEVR_DIALOG_TITLE
        /// <summary>
        /// read from device
        /// </summary>
        public const GXW3StringID IDS_DEVR_DIALOG_TITLE = (GXW3StringID)2050001;
        #endregion
        #region Buttom
        public const GXW3StringID IDS_DEVR_BUTTON_OK = (GXW3StringID)2050101;
        public const GXW3StringID IDS_DEVR_BUTTON_CANCEL = (GXW3StringID)2050102;
        #endregion
        #region Text
        public const GXW3StringID IDS_DEVR_NAME = (GXW3StringID)2050201;
        public const GXW3StringID IDS_DEVR_START = (GXW3StringID)2050202;
        public const GXW3StringID IDS_DEVR_DEVIC = (GXW3StringID)2050203;
        public const GXW3StringID IDS_DEVR_GUIDANCE = (GXW3StringID)2050204;
        #endregion
        #region Message
        /// <summary>
        /// Load completed.
        /// </summary>
        public const GXW3StringID IDS_DEVR_MESSAGE_LOAD_START = (GXW3StringID)2050301;
        /// <summary>
        /// It obtain error when loading information.
        /// </summary>
        public const GXW3StringID IDS_DEVR_ERROR_ACCESS_FAILD_READ = (GXW3StringID)2050302;
        /// <summary>
        /// Reading of data was specified.
        /// </summary>
        public const GXW3StringID IDS_DEVR_ERROR_READ = (GXW3StringID)2050303;
        /// <summary>
        /// The data sent from the controller is incorrect.
        /// </summary>
        public const GXW3StringID IDS_DEVR_ERROR_LOAD_START_ADDRESS_FAILD = (GXW3StringID)2050304;
        #endregion
        #region Error
        /// <summary>
        /// There is no data in the controller memory.
        /// </summarty>
        public const GXW3StringID IDS_DEVR_ERROR_NO_NON_DATA = (GXW3StringID)2050402;
        #endregion

        #region IDS_CARDR_DIALOG_TITLE
        /// <summary>
        /// read from card
        /// </summarty>
        public const GXW3StringID IDS_CARDR_DIALOG_TITLE = (GXW3StringID)2060001;
        #endregion
        #region Message
        /// <summary>
        /// Load of the CSV file started.
        /// </summarty>
        public const GXW3StringID IDS_CARDR_MESSAGE_LOAD_CSV_START = (GXW3StringID)2060101;
        #endregion
        #region Error
        /// <summary>
        /// unable to read the file
        /// </summarty>
        public const GXW3StringID IDS_CARDR_ERROR_FILE_OPEN_CSV = (GXW3StringID)2060102;
        /// <summary>
        /// The CSV file can't be loaded.
        /// </summarty>
        public const GXW3StringID IDS_CARDR_ERROR_DATA_CSV = (GXW3StringID)2060103;
        #endregion

        #region Error
        /// <summary>
        /// No path was specified. Specify the path, and carry out this again.
        /// </summarty>
        public const GXW3StringID IDS_CARDR_ERROR_EMPTY_PATH = (GXW3StringID)2060201;
        /// <summary>
        /// There is a problem with Path.
        /// </summarty>
        public const GXW3StringID IDS_CARDR_ERROR_CURRENT_FOLDER = (GXW3StringID)2060202;
        /// <summary>
        /// Duplication of file name
        /// </summarty>
        public const GXW3StringID IDS_CARDR_ERROR_FILENAMEEXI_MULTI = (GXW3StringID)2060203;
        #endregion

        #region IDS_WFSAVE_DIALOG_TITLE
        /// <summary>
        /// download of wavepatternD
        /// </summarty>
        public const GXW3StringID IDS_WFSAVE_DIALOG_TITLE = (GXW3StringID)2070001;
        #endregion
        #region Message
        /// <summary>
        /// Save completed
        /// </summarty>
        public const GXW3StringID IDS_WFSAVE_MESSAGE_SAVE_END = (GXW3StringID)2070101;
        #endregion

        #region IDS_PTSAVE_DIALOG_TITLE
        /// <summary>
        /// Save data of waveform pattern
        /// </summarty>
        public const GXW3StringID IDS_PTSAVE_DIALOG_TITLE = (GXW3StringID)2080001;
        #endregion
        #region Message
        /// <summary>
        /// Save completed
        /// </summarty>
        public const GXW3StringID IDS_PTSAVE_SAVE_END = (GXW3StringID)2080101;
        #endregion

        #region IDS_WFLOAD_DIALOG_TITLE
        /// <summary>
        /// Load WFD file
        /// </summarty>
        public const GXW3StringID IDS_WFLOAD_DIALOG_TITLE = (GXW3StringID)2090001;
        #endregion
        #region Message
        /// <summary>
        /// Load completed
        /// </summarty>
        public const GXW3StringID IDS_WFLOAD_MESSAGE_LOAD_START = (GXW3StringID)2090101;
        #endregion

        #region IDS_PTLOAD_DIALOG_TITLE
        /// <summary>
        /// Load PTD file
        /// </summarty>
        public const GXW3StringID IDS_PTLOAD_DIALOG_TITLE = (GXW3StringID)2100001;
        #endregion
        #region Message
        /// <summary>
        /// Load completed
        /// </summarty>
        public const GXW3StringID IDS_PTLOAD_MESSAGE_LOAD_START = (GXW3StringID)2100101;
        #endregion

        #region IDS_COMMON_MESSAGE_LOAD_WF_DATA_COMPATIBILITY
        public const GXW3StringID IDS_COMMON_MESSAGE_LOAD_WF_DATA_COMPATIBILITY = (GXW3StringID)2110001;
        #endregion


    }
}
