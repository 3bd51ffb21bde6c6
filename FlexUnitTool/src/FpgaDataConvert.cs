/*
 * Turns a settings image read back from the FPGA, an array of 16-bit words, into the project-file
 * structures and the SSI and compare records. The image holds a 32-bit total size in words 0-1 and
 * a CRC in words 2-3. From word 4 it is a chain of blocks, each with its own length in words at
 * +0, a block ID at +2 and an entry count at +3, and GetOffset walks this chain to find a block by
 * ID. DataSizeCheck, CrcCheck, CheckParamBlock and CheckUnknownParamBlock are separate checks a
 * caller can run on an image. ConvertToProjectData calls the per-block converters, and most of
 * them catch exceptions while parsing, log them and return 0. User-address entries are classified
 * by register address through CheckGetCounterAdValue and CheckGetUserAddresItem.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using log4net;
using System.Collections.Generic;

namespace FlexUnitTool
{
    /// <summary>
    /// FPGAのData変換クラス
    /// </summary>
    public class FpgaDataConvert
    {
        #region [Member Variables]

        // FlexUnitToolLog用
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Header layout in 16-bit words: words 0-1 hold the total size, words 2-3 the CRC, and
        /// block data starts at word 4; inside a block the same value 4 also marks where entries
        /// begin after the length, ID and count words.
        /// </summary>
        private const int ALL_SIZE_OFFSET = 0;
        private const int CRC_OFFSET = 2;
        private const int DATA_OFFSET = 4;
        /// <summary>
        /// Index of a block's entry count relative to the block start; the block length is at +0
        /// and the block ID at +2.
        /// </summary>
        private const int DATABLOCKNUM_OFFSET = 3;
        /// <summary>
        /// Converters accept a block only when GetOffset returns an offset above this value, which
        /// rules out the -1 not-found result and blocks starting within words 4 to 8.
        /// </summary>
        private const int SETTINGDATA_INFO_SIZE = 8;

        //>=Ver.1.3.0以降
        private const ushort Enable_Forced_Output = 0x1E00;           // 強制出力有効設定
        /// <summary>
        /// These register addresses and Enable_Forced_Output have no counter: the user-address
        /// conversion gives them ForcedOutputId instead of calling CheckGetCounterAdValue, and
        /// CheckGetUserAddresItem maps each to its own OU_ item.
        /// </summary>
        private const ushort Forced_Output = 0x1E02;                  // 強制出力値
        private const ushort External_terminal_monitor = 0x0596;      // 外部端子モニタ設定
        /// <summary>
        /// Sentinel counter value for the three addresses above; it lies outside the accepted range
        /// 0-7, so it is tested for separately and stored as CounterNo -1.
        /// </summary>
        private const int    ForcedOutputId = 999;                    // 外部端子モニタ設定関連の処理

        #endregion

        #region [Public Methods]
        /// <summary>
        /// SettingDataの、Data部の長さをチェック
        /// </summary>
        /// <param name="fpgaReadData"></param>
        /// <returns></returns>
        public static bool DataSizeCheck(UInt16[] fpgaReadData)
        {
            // Starts false so that null, too short or mismatched input all return false.
            bool checkResult = false;

            // Two words are the minimum needed to read the 32-bit size field.
            if ((fpgaReadData != null) && (fpgaReadData.Length >= 2))
            {
                // Words 0 and 1 are combined by Bit32Bit16Union into the image's own size, counted
                // in 16-bit words, so it can be compared with the array length.
                Bit32Bit16Union size = new Bit32Bit16Union(fpgaReadData[ALL_SIZE_OFFSET], fpgaReadData[ALL_SIZE_OFFSET + 1]);

                Logger.Info(string.Format("read data size={0}, data in set data size={1}", fpgaReadData.Length, size.ui32));

                // データ長とReadDataの長さが異なっていたら不正データ扱い
                if (fpgaReadData.Length == size.ui32)
                {
                    // Only an exact match passes: a read of 12 words against a stored size of 10
                    // fails just as a truncated read does.
                    checkResult = true;
                }
                else
                {
                    Logger.Warn("Is different size.");
                }
            }
            else
            {
                Logger.Warn("null data or data length is less than 2.");
            }

            return checkResult;
        }

        /// <summary>
        /// FPGA設定データのCRCチェック
        /// </summary>
        /// <param name="fpgaReadData"></param>
        /// <returns></returns>
        public static bool CrcCheck(UInt16[] fpgaReadData)
        {
            bool checkResult = false;

            // Words 0-3 are read before any length test, so the caller must pass a non-null array
            // of at least four words.
            Bit32Bit16Union checkCRC = new Bit32Bit16Union(fpgaReadData[CRC_OFFSET], fpgaReadData[CRC_OFFSET + 1]);
            Bit32Bit16Union allsize =  new Bit32Bit16Union(fpgaReadData[ALL_SIZE_OFFSET], fpgaReadData[ALL_SIZE_OFFSET + 1]);

            // Rejects a stored size larger than the array or smaller than the four header words;
            // the signed view si32 is used here, so a size that reads as negative also fails the
            // second test.
            if ((fpgaReadData.Length < allsize.si32) || (allsize.si32 < DATA_OFFSET))
            {
                return checkResult;
            }

            // The CRC covers only the words after the header, up to the stored size: for a size of
            // 10, words 4 to 9 (six words) are copied, and any words past the stored size are
            // ignored.
            UInt16[] calcData = new UInt16[allsize.si32 - DATA_OFFSET];
            Array.Copy(fpgaReadData, DATA_OFFSET, calcData, 0, calcData.Length);
            // The CRC32 comes from the shared DataManage instance over the copied words and is
            // compared with the 32-bit value from words 2-3.
            uint calcCRC = (uint)DataManage.GetInstance().CreateCRC32(calcData, true);
            Logger.Info(string.Format("Data CRC={0,0:X8}, Calc CRC={1,0:X8}", checkCRC.ui32, calcCRC));

            if (calcCRC == checkCRC.ui32)
            {
                checkResult = true;
            }
            else
            {
                Logger.Warn("CRC different values.");
            }

            return checkResult;
        }
        #endregion

        #region[ConvertData]
        /// <summary>
        /// FPGA受取データ ⇒ PRJFileStruct構造体（全パラメータ）
        /// </summary>
        /// <param name="fpgaReadData">FPGA読取(全データ)</param>
        /// <param name="prjData">PRJデータ構造体</param>
        /// <param name="ssiData">SSIデータ構造体</param>
        /// <param name="compData">Compareデータ構造体</param>
        /// <returns></returns>
        public static bool ConvertToProjectData(UInt16[] fpgaReadData
                                                , out PrjFileStruct prjData
                                                , out SsiEncoderInfo ssiData
                                                , out CompareInfo compData)
        {
            bool retval = false;

            // The out structure is created first so the converters below can fill its fields
            // directly as out arguments.
            prjData = new PrjFileStruct();
            
            // FPGAのレジスタデータ（設定IDなしの設定値順）
            ConvertToFpgaData(fpgaReadData, out prjData.fpgaData);

            // ユーザアドレス
            prjData.userAdrsNum = ConvertToUserAddressData(fpgaReadData, out prjData.userAdrs);

            // Yデバイス
            ConvertToYDeviceData(fpgaReadData, out prjData.Y_Info);

            // 割込み(Interrupt)
            ConvertToInterruptData(fpgaReadData, out prjData.interrupt);

            // PrjFileStruct構造体に必要な数量を設定しておく
            prjData.exInfo = new PrjExInfo[25];

            // Header fields record the project-file version and the byte size of each section,
            // taken from the arrays just filled; the register area is the 44544-byte image from
            // ConvertToFpgaData.
            ST_ProjectFileVersion prjFileVer = VersionManage.ProjectFileVersion();
            prjData.head.upVer = prjFileVer.upper;
            prjData.head.lowVer = prjFileVer.lower;
            prjData.head.regsterAreaSize = prjData.fpgaData.Length;
            // The user-address and Y sections are each sized as one int count followed by their
            // records; only userAdrsNum of the 100 user-address slots are counted, while all 16 Y
            // slots are.
            prjData.head.userAdrsInfoSize =  Marshal.SizeOf(typeof(int)) + (Marshal.SizeOf(typeof(PrjUserAddress)) * prjData.userAdrsNum);
            prjData.head.yInfoSize = Marshal.SizeOf(typeof(int)) + (Marshal.SizeOf(typeof(PrjYInfo)) * prjData.Y_Info.Length);
            // Interrupt data is a plain array of 14 ushort values, so its size is 28 bytes with no
            // count field; the extended info is the 25-element array created above.
            prjData.head.interruptInfoSize = Marshal.SizeOf(typeof(System.UInt16)) * prjData.interrupt.Length;
            prjData.head.exInfoSize = Marshal.SizeOf(typeof(PrjExInfo)) * prjData.exInfo.Length;

            // SSIエンコーダ
            ConvertToSSIData(fpgaReadData, out ssiData);

            // 比較演算
            ConvertToCompareData(fpgaReadData, out compData);

            // Always reports true: the counts the converters return, including 0 after a caught
            // exception, are not tested, and only userAdrsNum carries a count into the header.
            retval = true;
            return (retval);
        }

        /// <summary>
        /// FPGA受取データ ⇒ PRJFileStruct構造体（FPGAレジスタ設定値）
        /// </summary>
        /// <param name="fpgaReadData">FPGA読取全データ</param>
        /// <param name="fpgaPrjData">FPGAレジスタ設定値リスト</param>
        /// <returns>データ設定数</returns>
        public static int ConvertToFpgaData(UInt16[] fpgaReadData, out byte[] fpgaPrjData)
        {
            int retval = 0;

            // Fixed 44544-byte register image indexed by register byte address; it is assigned
            // before the try, so a caller still receives the partly filled array if parsing fails.
            fpgaPrjData = new byte[44544];

            // レジスタデータの先頭位置
            int adr_DataTop = DATA_OFFSET + fpgaReadData[DATA_OFFSET];

            // レジスタのデフォルト値を設定
            try
            {
                // Defaults go in first so registers absent from the read data keep their initial
                // values; each 16-bit value is stored low byte first, e.g. value 0x1234 at key
                // 0x0100 puts 0x34 at byte 0x100 and 0x12 at byte 0x101.
                foreach (KeyValuePair<UInt16, UInt16> data in DataManage.GetInstance().InitRegisterData)
                {
                    fpgaPrjData[data.Key] = (byte)(data.Value & 0x00ff);
                    fpgaPrjData[data.Key + 1] = (byte)((data.Value & 0xff00) >> 8);
                }

                // 先頭ブロックがFPGAレジスタ設定データのブロックか確認
                if ((int)DataTransClass.ParameterBlockId.SetRegisterValue == fpgaReadData[adr_DataTop + 2])
                {
                    // adr_DataTop is word 4 plus the length stored at word 4, so it is the start
                    // of the block that follows the one at word 4; that block must carry the
                    // SetRegisterValue ID, and its count word gives the number of two-word
                    // entries.
                    UInt16 blockNum = fpgaReadData[adr_DataTop + DATABLOCKNUM_OFFSET];
                    // Entries begin four words into the block, each an address word followed by a
                    // value word.
                    int addr = adr_DataTop + DATA_OFFSET;
                    UInt16 adr;

                    for (int fpgaNo = 0; fpgaNo < blockNum; fpgaNo++)
                    {
                        // Each entry overwrites the default at its address in the same
                        // low-byte-first order, e.g. the pair (0x0010, 0xABCD) sets byte 0x10 to
                        // 0xCD and byte 0x11 to 0xAB.
                        adr = fpgaReadData[addr];
                        addr += 1;
                        fpgaPrjData[adr] = (byte)(fpgaReadData[addr] & 0x00ff);
                        fpgaPrjData[adr + 1] = (byte)((fpgaReadData[addr] & 0xff00) >> 8);
                        addr += 1;
                        // The count is the number of entries applied, including repeats of the
                        // same address, where the later entry wins.
                        retval++;
                    }
                }
            }
            catch (Exception e)
            {
                // An address of 44543 or more, or a count that runs past the end of the read data,
                // throws and lands here; the result becomes 0 even though some bytes were already
                // written.
                Logger.Warn(e.Message);
                retval = 0;
            }

            return retval;
        }

        /// <summary>
        /// ユーザアドレスのソートしたリストを作成する
        /// </summary>
        /// <param name="fpgaReadData"></param>
        /// <param name="userAddressPrjData"></param>
        /// <returns></returns>
        public static int ConvertToUserAddressData(UInt16[] fpgaReadData, out PrjUserAddress[] userAddressPrjData)
        {
            int retval = 0;
            int adrsNum = 0;
            int blockNextOffset = 0;
            // The twelve block IDs scanned, in this order, which is also the order their accepted
            // entries take in the output.
            ushort[] paramKeys = { (ushort)DataTransClass.ParameterBlockId.SetCounterAD_1st, 
                                    (ushort)DataTransClass.ParameterBlockId.SetCounterAD_2nd, 
                                    (ushort)DataTransClass.ParameterBlockId.SetCounterAD_3rd, 
                                    (ushort)DataTransClass.ParameterBlockId.SetCounterSpeed1_1st,
                                    (ushort)DataTransClass.ParameterBlockId.SetCounterSpeed1_2nd,
                                    (ushort)DataTransClass.ParameterBlockId.SetCounterSpeed1_3rd,
                                    (ushort)DataTransClass.ParameterBlockId.SetCounterSpeed2_1st,
                                    (ushort)DataTransClass.ParameterBlockId.SetCounterSpeed2_2nd,
                                    (ushort)DataTransClass.ParameterBlockId.SetCounterSpeed2_3rd,
                                    (ushort)DataTransClass.ParameterBlockId.SetDelayStepNumber_1st, 
                                    (ushort)DataTransClass.ParameterBlockId.SetDelayStepNumber_2nd, 
                                    (ushort)DataTransClass.ParameterBlockId.SetDelayStepNumber_3rd };

            // The output always has 100 slots, each given a new record, so slots after the copied
            // entries keep default records.
            userAddressPrjData = new PrjUserAddress[100];
            for (int idx = 0; idx < userAddressPrjData.Length; idx++)
            {
                userAddressPrjData[idx] = new PrjUserAddress();
            }

            // Collects accepted entries from all twelve blocks in turn; it is not reset between
            // blocks.
            List<PrjUserAddress> outputList = new List<PrjUserAddress>();

            int workOffset = 0;

            try
            {
                for (int loopCnt = 0; loopCnt < paramKeys.Length; loopCnt++)
                {
                    // ユーザアドレス
                    workOffset = GetOffset(fpgaReadData, (DataTransClass.ParameterBlockId)paramKeys[loopCnt]);
                    // A missing block (-1) or one starting within the first eight words is skipped
                    // without error.
                    if (workOffset > SETTINGDATA_INFO_SIZE)
                    {
                        // 次の設定値の開始アドレス
                        blockNextOffset = workOffset + fpgaReadData[workOffset];

                        // The ID at +2 is checked against the requested key again before the count
                        // at +3 is trusted.
                        if (fpgaReadData[workOffset + 2] == paramKeys[loopCnt])
                        {
                            adrsNum = fpgaReadData[workOffset + 3];
                            Logger.Info(string.Format("  ParameterId={0}, BlockNumber={1}", ((DataTransClass.ParameterBlockId)fpgaReadData[workOffset + 2]).ToString(), adrsNum));

                            // Each entry is six words: +0 value, +2 FPGA low address, +3 high
                            // address, +4 bit mask, +5 shift; +1 is not read. With a block at word
                            // 20 holding two entries, the loop visits words 24 and 30 and stops
                            // before 36.
                            if (adrsNum > 0)
                            {
                                // ArraryのIndexを計算
                                for (int fpgaNo = workOffset + 4; fpgaNo < workOffset + 4 + (adrsNum * 6); fpgaNo += 6)  // Daoの分だけ
                                {
                                    // [BIT Mask]
                                    UInt16 bitMask = fpgaReadData[fpgaNo + 4];
                                    // [BITシフト数]
                                    UInt16 bitShift = fpgaReadData[fpgaNo + 5];

                                    Logger.Info(string.Format("  設定データ参照位置={0,0:X4}", fpgaNo));
                                    Logger.Info(string.Format("    +設定値          ：{0,0:X4}", fpgaReadData[fpgaNo]));
                                    Logger.Info(string.Format("    +FPGA下位アドレス：{0,0:X4}", fpgaReadData[fpgaNo + 2]));
                                    Logger.Info(string.Format("    +FPGA上位アドレス：{0,0:X4}", fpgaReadData[fpgaNo + 3]));
                                    Logger.Info(string.Format("    +BITマスク       ：{0,0:X4}", bitMask));
                                    Logger.Info(string.Format("    +BITシフト量     ：{0,0:X4}", bitShift));

                                    // The counter number decides whether an entry is kept: the
                                    // forced-output and terminal-monitor addresses get the
                                    // ForcedOutputId sentinel, and every other entry is resolved
                                    // from its low address, mask and shift.
                                    int wkCounterVal;
                                    if ((fpgaReadData[fpgaNo + 2] == Enable_Forced_Output) ||
                                        (fpgaReadData[fpgaNo + 2] == Forced_Output) ||
                                        (fpgaReadData[fpgaNo + 2] == External_terminal_monitor))
                                    {
                                        wkCounterVal = ForcedOutputId;
                                    }
                                    else
                                    {
                                        wkCounterVal = CheckGetCounterAdValue(fpgaReadData[fpgaNo + 2], (DataTransClass.ParameterBlockId)paramKeys[loopCnt], bitMask, bitShift);
                                    }

                                    // Only counters 0-7 or the sentinel pass;
                                    // CheckGetCounterAdValue can return -1 or, for 0xAnxx
                                    // addresses, values up to 15, and those entries are logged and
                                    // dropped, e.g. low address 0xA90C gives counter 9 and is
                                    // rejected.
                                    if (((wkCounterVal >= 0) && (wkCounterVal < 8)) || (wkCounterVal == ForcedOutputId))
                                    {
                                        PrjUserAddress addr = new PrjUserAddress();

                                        // Every kept entry is tagged as an address setting.
                                        addr.setKind = (byte)SettingKind.AddressSetting;
                                        addr.val = fpgaReadData[fpgaNo];
                                        addr.fpgaLowAdrs = fpgaReadData[fpgaNo + 2];
                                        addr.fpgaHiAdrs = fpgaReadData[fpgaNo + 3];
                                        addr.bitMask = bitMask;
                                        addr.bitShift = bitShift;
                                        // 外部端子モニタ等はArrayに入らないため、-1固定で対応する
                                        addr.CounterNo = (wkCounterVal != ForcedOutputId) ? (short)wkCounterVal : (short)-1;
                                        // The item kind is resolved from the stored counter
                                        // number, low address, mask and shift; CounterNo -1 only
                                        // comes from the forced-output addresses, which
                                        // CheckGetUserAddresItem matches before it indexes by
                                        // counter number.
                                        addr.itemKind = (short)CheckGetUserAddresItem(addr.CounterNo, addr.fpgaLowAdrs, addr.bitMask, addr.bitShift);

                                        Logger.Info(string.Format("    +AD値            ：{0}", addr.CounterNo));
                                        Logger.Info(string.Format("    +項目種別        ：{0}", ((UserAddressItem)addr.itemKind).ToString()));

                                        // 項目種別チェック
                                        if (addr.itemKind != -1)
                                        {
                                            // An entry whose kind is not -1 is kept; a kind of -1
                                            // is logged with its value and address and skipped.
                                            outputList.Add(addr);
                                        }
                                        else
                                        {
                                            Logger.Warn(string.Format("**Not UserAddressItem Code({0})!**", ((UserAddressItem)addr.itemKind).ToString()));
                                            Logger.Warn(string.Format("  (Val=[{0,0:X4}], Address=[{1,0:X4}])このデータの追加を中断します。", addr.val, addr.fpgaLowAdrs));
                                        }
                                    }
                                    else
                                    {
                                        Logger.Warn(string.Format("**AD({0}) value is over number!**", wkCounterVal));
                                        Logger.Warn(string.Format("  (Val=[{0,0:X4}], Address=[{1,0:X4}])このデータの追加を中断します。", fpgaReadData[fpgaNo], fpgaReadData[fpgaNo + 2]));
                                    }
                                }
                            }
                        }
                        // 次のデータのオフセットへ移動
                        workOffset = blockNextOffset;
                    }

                    // ユーザアドレス情報の上書き；あとから出力した方が採用される。
                    if (outputList.Count > 0)
                    {
                        // The whole list so far is copied from slot 0 after every block, so the
                        // final array holds all accepted entries in block order and retval their
                        // total; more than 100 entries make CopyTo throw, which is caught below
                        // and leaves the previous copy in the array.
                        retval = outputList.Count;
                        outputList.CopyTo(userAddressPrjData, 0);
                    }
                }
            }
            catch (Exception e)
            {
                // An index past the end of the read data or an overfull output lands here; the
                // count becomes 0, so ConvertToProjectData records no user addresses even though
                // some slots may already be filled.
                Logger.Warn(e.Message);
                retval = 0;
            }
            finally
            {
                if (outputList != null)
                {
                    outputList.Clear();
                    outputList = null;
                }
            }

            return retval;
        }

        /// <summary>
        /// Yデバイスのリストを作成する
        /// </summary>
        /// <param name="fpgaReadData"></param>
        /// <param name="yDevPrjData"></param>
        public static int ConvertToYDeviceData(UInt16[] fpgaReadData, out PrjYInfo[] yDevPrjData)
        {
            int retval = 0;
            int numOfYAddr = 0;
            // Sixteen slots, one for each Y address from 16 to 31.
            yDevPrjData = new PrjYInfo[16];

            List<PrjYInfo> yDevList = new List<PrjYInfo>();

            // The block lookup runs outside the try, so an exception from GetOffset itself is not
            // caught in this method.
            int workOffset = GetOffset(fpgaReadData, DataTransClass.ParameterBlockId.SetYSignalInput);
            // Without a matching block, the 16 slots keep their array defaults without the Y
            // addresses set below, and 0 is returned.
            if (workOffset > SETTINGDATA_INFO_SIZE)
            {
                try
                {
                    if (((DataTransClass.ParameterBlockId)fpgaReadData[workOffset + 2]).Equals(DataTransClass.ParameterBlockId.SetYSignalInput))
                    {
                        // Each Y entry is eight words: +0 Y address, +2/+3 event-signal registers,
                        // +4/+5 latch-count registers, +6 logic register, +7 output register; +1
                        // is not read. Entry 2 of a block at word 40 starts at word 40 + 4 + 16 =
                        // 60.
                        numOfYAddr = fpgaReadData[workOffset + 3];
                        Logger.Info(string.Format("  ParameterId={0}, BlockNumber={1}", ((DataTransClass.ParameterBlockId)fpgaReadData[workOffset + 2]).ToString(), numOfYAddr));

                        // リストに追加
                        for (int idx = 0; idx < numOfYAddr; idx++)
                        {
                            PrjYInfo wkParam = new PrjYInfo();
                            wkParam.y_Address = fpgaReadData[workOffset + 4 + (idx * 8) + 0];
                            wkParam.inputRegster0 = fpgaReadData[workOffset + 4 + (idx * 8) + 2];
                            wkParam.inputRegster1 = fpgaReadData[workOffset + 4 + (idx * 8) + 3];
                            wkParam.latchRegster0 = fpgaReadData[workOffset + 4 + (idx * 8) + 4];
                            wkParam.latchRegster1 = fpgaReadData[workOffset + 4 + (idx * 8) + 5];
                            wkParam.logicRegster = fpgaReadData[workOffset + 4 + (idx * 8) + 6];
                            wkParam.outRegster = fpgaReadData[workOffset + 4 + (idx * 8) + 7];

                            Logger.Info(string.Format("    +Y信号アドレス                  ：{0,0:X4}", fpgaReadData[workOffset + 4 + (idx * 8) + 0]));
                            Logger.Info(string.Format("    +イベント信号生成レジスタ0      ：{0,0:X4}", fpgaReadData[workOffset + 4 + (idx * 8) + 2]));
                            Logger.Info(string.Format("    +イベント信号生成レジスタ1      ：{0,0:X4}", fpgaReadData[workOffset + 4 + (idx * 8) + 3]));
                            Logger.Info(string.Format("    +ラッチカウント信号生成レジスタ0：{0,0:X4}", fpgaReadData[workOffset + 4 + (idx * 8) + 4]));
                            Logger.Info(string.Format("    +ラッチカウント信号生成レジスタ1：{0,0:X4}", fpgaReadData[workOffset + 4 + (idx * 8) + 5]));
                            Logger.Info(string.Format("    +論理演算制御レジスタ1          ：{0,0:X4}", fpgaReadData[workOffset + 4 + (idx * 8) + 6]));
                            Logger.Info(string.Format("    +出力信号制御レジスタ1          ：{0,0:X4}", fpgaReadData[workOffset + 4 + (idx * 8) + 7]));

                            yDevList.Add(wkParam);
                        }

                        // Every slot is first given its own Y address, 16 plus its index, so slots
                        // without data still carry one.
                        for (int idx = 0; idx < yDevPrjData.Length; idx++)
                        {
                            yDevPrjData[idx] = new PrjYInfo();
                            yDevPrjData[idx].y_Address = (ushort)((idx) + 16);  // UserAddressの順に設定
                        }

                        int arrayIndex = 0;
                        foreach (PrjYInfo wkParam in yDevList)
                        {
                            // Only Y addresses 16-31 are placed, at index address minus 16, e.g. Y
                            // address 20 fills slot 4; other addresses are dropped, and a repeated
                            // address overwrites the earlier entry.
                            if ((wkParam.y_Address >= 16) && (wkParam.y_Address <= 31))
                            {
                                arrayIndex = wkParam.y_Address - 16;
                                yDevPrjData[arrayIndex].y_Address = wkParam.y_Address;
                                yDevPrjData[arrayIndex].inputRegster0 = wkParam.inputRegster0;
                                yDevPrjData[arrayIndex].inputRegster1 = wkParam.inputRegster1;
                                yDevPrjData[arrayIndex].latchRegster0 = wkParam.latchRegster0;
                                yDevPrjData[arrayIndex].latchRegster1 = wkParam.latchRegster1;
                                yDevPrjData[arrayIndex].logicRegster = wkParam.logicRegster;
                                yDevPrjData[arrayIndex].outRegster = wkParam.outRegster;
                            }
                        }

                        // On success the slot count, 16, is returned rather than the number of
                        // entries read.
                        retval = yDevPrjData.Length;

                    }
                }
                catch (Exception e)
                {
                    Logger.Warn(e.Message);
                    retval = 0;
                }
                finally
                {
                    if (yDevList != null)
                    {
                        yDevList.Clear();
                        yDevList = null;
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// 割込みのリストを作成する
        /// </summary>
        /// <param name="fpgaReadData"></param>
        /// <param name="interruptPrjData"></param>
        public static int ConvertToInterruptData(UInt16[] fpgaReadData, out ushort[] interruptPrjData)
        {
            int retval = 0;
            int numOfInte = 0;
            // Fourteen slots, of which only the first eight are filled; slots 8-13 stay 0.
            interruptPrjData = new ushort[14];

            int workOffset = GetOffset(fpgaReadData, DataTransClass.ParameterBlockId.SetInterrupt);
            if (workOffset > SETTINGDATA_INFO_SIZE)
            {
                try
                {
                    // Block layout: +3 count, +4 interrupt cause ID, +5 enable-bit mask, then
                    // eight SI numbers from +6.
                    if (((DataTransClass.ParameterBlockId)fpgaReadData[workOffset + 2]).Equals(DataTransClass.ParameterBlockId.SetInterrupt))
                    {
                        numOfInte = fpgaReadData[workOffset + 3];
                        Logger.Info(string.Format("  ParameterId={0}, BlockNumber={1}", ((DataTransClass.ParameterBlockId)fpgaReadData[workOffset + 2]).ToString(), numOfInte));
                        Logger.Info(string.Format("    +割込み要因ID                   ：{0,0:X4}", fpgaReadData[workOffset + 4]));     // 常に1
                        Logger.Info(string.Format("    +割込み要因有効ビット指定       ：{0,0:X4}", fpgaReadData[workOffset + 4 + 1])); // ビットの位置で有効にする要因を指定できる

                        // Exactly eight SI numbers are read whatever count the block reports; a
                        // block cut short before them ends in the catch below with 0.
                        for (int idx = 0; idx < 8; idx++)
                        {
                            Logger.Info(string.Format("    +割込み要因対応SINo({0,0:X4})   ：{1,0:X4}", idx, fpgaReadData[workOffset + 4 + 2 + idx]));
                            interruptPrjData[idx] = fpgaReadData[workOffset + 4 + 2 + idx];
                        }
                        // Returns 14, the array length, on success.
                        retval = interruptPrjData.Length;
                    }
                }
                catch (Exception e)
                {
                    Logger.Warn(e.Message);
                    retval = 0;
                }
            }

            return retval;
        }

        /// <summary>
        /// SSIデータ作成
        /// </summary>
        /// <param name="fpgaReadData"></param>
        /// <param name="ssiData"></param>
        /// <returns></returns>
        public static int ConvertToSSIData(UInt16[] fpgaReadData, out SsiEncoderInfo ssiData)
        {
            int retval = 0;
            int numOfSsi = 0;
            ssiData = new SsiEncoderInfo();
            // Room for two SSI records; a block count above two makes the assignment in the loop
            // throw, which is caught and returns 0.
            ssiData.ssi = new SsiEncoderInfoStruct[2];

            int workOffset = GetOffset(fpgaReadData, DataTransClass.ParameterBlockId.SetSSI);
            if (workOffset > SETTINGDATA_INFO_SIZE)
            {
                try
                {
                    if (((DataTransClass.ParameterBlockId)fpgaReadData[workOffset + 2]).Equals(DataTransClass.ParameterBlockId.SetSSI))
                    {
                        // The count at +3 sets how many records follow; the two words logged at +4
                        // and +5 are also the start of the first record.
                        numOfSsi = fpgaReadData[workOffset + 3];
                        Logger.Info(string.Format("  ParameterId={0}, BlockNumber={1}", ((DataTransClass.ParameterBlockId)fpgaReadData[workOffset + 2]).ToString(), numOfSsi));
                        Logger.Info(string.Format("    +割込み要因ID                   ：{0,0:X4}", fpgaReadData[workOffset + 4]));
                        Logger.Info(string.Format("    +割込み要因有効ビット指定       ：{0,0:X4}", fpgaReadData[workOffset + 4 + 1]));

                        // Marshal.SizeOfで指定するサイズ（7*2）は16Bit単位の数値
                        int sizeOldbase = Marshal.SizeOf(typeof(SsiEncoderInfoStruct));
                        // Each record in the image is one word shorter than SsiEncoderInfoStruct
                        // (its byte size halved gives its word count), and the first word is set
                        // to 1 instead of being read. For a 14-byte struct, each buffer is 7
                        // words, each record 6 words, and record 1 starts at +10.
                        for (int idx = 0; idx < numOfSsi; idx++)
                        {
                            // ブロックの先頭にIDを付けておく
                            UInt16[] wkd = new UInt16[sizeOldbase / 2];
                            Array.Copy(fpgaReadData, workOffset + 4 + ((sizeOldbase / 2 - 1) * idx), wkd, 1, (sizeOldbase / 2 - 1));
                            wkd[0] = 1;

                            // The buffer is pinned so Marshal.PtrToStructure can read it as raw
                            // memory laid out like the struct; the handle is freed after each
                            // record is read.
                            System.Runtime.InteropServices.GCHandle gCHandle = System.Runtime.InteropServices.GCHandle.Alloc(wkd, System.Runtime.InteropServices.GCHandleType.Pinned);
                            ssiData.ssi[idx] = (SsiEncoderInfoStruct)Marshal.PtrToStructure(gCHandle.AddrOfPinnedObject(), typeof(SsiEncoderInfoStruct));
                            gCHandle.Free();
                        }
                        // addId is set to 2 only when the SSI block was found with a matching ID.
                        ssiData.addId = 2;
                    }
                    // numOfSsi is still 0 when the ID did not match, so the result is 0 in that
                    // case.
                    retval = numOfSsi;
                }
                catch (Exception e)
                {
                    Logger.Warn(e.Message);
                    retval = 0;
                }
            }

            return retval;
        }

        /// <summary>
        /// 比較演算データ作成
        /// </summary>
        /// <param name="fpgaReadData"></param>
        /// <param name="compData"></param>
        /// <returns></returns>
        public static int ConvertToCompareData(UInt16[] fpgaReadData, out CompareInfo compData)
        {
            int retval = 0;
            int num_of_comp = 0;
            compData = new CompareInfo();
            // Sixteen slots addressed by counter and counter/timer number; slots with no entry
            // keep default values.
            compData.compare = new CompareInfoStruct[16];

            int workOffset = GetOffset(fpgaReadData, DataTransClass.ParameterBlockId.SetCompare);
            if (workOffset > SETTINGDATA_INFO_SIZE)
            {
                try
                {
                    if (((DataTransClass.ParameterBlockId)fpgaReadData[workOffset + 2]).Equals(DataTransClass.ParameterBlockId.SetCompare))
                    {
                        // Each entry is four words: +0 counter AD number, +1 counter/timer AD
                        // number, +2 condition; +3 is not read.
                        num_of_comp = fpgaReadData[workOffset + 3];
                        Logger.Info(string.Format("  ParameterId={0}, BlockNumber={1}", ((DataTransClass.ParameterBlockId)fpgaReadData[workOffset + 2]).ToString(), num_of_comp));
                        Logger.Info(string.Format("    +割込み要因ID                   ：{0,0:X4}", fpgaReadData[workOffset + 4]));
                        Logger.Info(string.Format("    +割込み要因有効ビット指定       ：{0,0:X4}", fpgaReadData[workOffset + 4 + 1]));

                        // Marshal.SizeOfで指定するサイズ（7*2）は16Bit単位の数値
                        int sizeOldbase = Marshal.SizeOf(typeof(CompareInfoStruct));
                        for (int idx = 0; idx < num_of_comp; idx++)
                        {
                            int ctr_addr = fpgaReadData[workOffset + 4 + (idx * 4) + 0];
                            int ctrtmr_addr = fpgaReadData[workOffset + 4 + (idx * 4) + 1];

                            // The slot index is counter * 2 + counter/timer number, e.g. counter 3
                            // with counter/timer 1 goes to slot 7; an index of 16 or more throws
                            // and the method returns 0, and two entries for the same slot leave
                            // the later one.
                            compData.compare[ctr_addr * 2 + ctrtmr_addr].counterAdNo = (ushort)ctr_addr;
                            compData.compare[ctr_addr * 2 + ctrtmr_addr].counterTimerAdNo = (ushort)ctrtmr_addr;
                            compData.compare[ctr_addr * 2 + ctrtmr_addr].condition = fpgaReadData[workOffset + 4 + (idx * 4) + 2];
                            compData.compare[ctr_addr * 2 + ctrtmr_addr].enabled = 1;
                        }
                        // addId is set to 3 only when the compare block was found with a matching
                        // ID.
                        compData.addId = 3;
                    }
                    retval = num_of_comp;
                }
                catch (Exception e)
                {
                    Logger.Warn(e.Message);
                    retval = 0;
                }
            }

            return retval;
        }

        /// <summary>
        /// 全パラメタの存在を確認
        /// </summary>
        /// <param name="fpgaReadData"></param>
        /// <returns></returns>
        public static bool CheckParamBlock(UInt16[] fpgaReadData)
        {
            bool checkResult = true;

            // Every ID in the enum except SetEndOfData must be present; the first missing one ends
            // the scan with false.
            Array enumArray = Enum.GetValues(typeof(DataTransClass.ParameterBlockId));
            for (int idx = 0; idx < enumArray.Length; idx++)
            {
                DataTransClass.ParameterBlockId paramId = (DataTransClass.ParameterBlockId)enumArray.GetValue(idx);
                
                if (paramId != DataTransClass.ParameterBlockId.SetEndOfData)
                {
                    int offset = GetOffset(fpgaReadData, paramId);
                    // GetOffset returns -1 when a block is not found and at least 4 otherwise, so
                    // this test catches only the not-found case.
                    if (offset < 4)
                    {
                        checkResult = false;
                        break;
                    }
                }
            }

            return checkResult;
        }

        /// <summary>
        /// 全パラメタから未登録のデータがないことを確認
        /// </summary>
        /// <param name="fpgaReadData"></param>
        /// <returns></returns>
        public static bool CheckUnknownParamBlock(UInt16[] fpgaReadData)
        {
            bool checkResult = true;

            // Setting dataの先頭位置にポイント
            int adr_DataTop = DATA_OFFSET;
            // ParameterIDの定義を取得
            Array idArray = Enum.GetValues(typeof(DataTransClass.ParameterBlockId));

            // Blcokのサイズをみながら未登録IDの有無を確認
            while (adr_DataTop < fpgaReadData.Length)
            {
                // The walk follows block lengths to the physical end of the array, not to the
                // stored size, and does not stop at SetEndOfData; a zero length, which would never
                // advance, or an ID word past the end counts as invalid.
                if ((adr_DataTop + 2 >= fpgaReadData.Length) || (fpgaReadData[adr_DataTop] == 0))
                {
                    checkResult = false;
                    break;
                }

                // The raw ID is compared with each value the enum defines; any other value fails
                // the whole check.
                DataTransClass.ParameterBlockId blockID = (DataTransClass.ParameterBlockId)fpgaReadData[adr_DataTop + 2];
                bool isExist = false;
                for (int idx = 0; idx < idArray.Length; idx++)
                {
                    if (blockID.Equals(idArray.GetValue(idx)))
                    {
                        isExist = true;
                        break;
                    }
                }

                if (!isExist)
                {
                    checkResult = false;
                    break;
                }

                // Advances by the length word, e.g. blocks of 10 and 6 words starting at word 4
                // move the checks to words 14 and 20; the loop ends true once the offset reaches
                // or passes the array end.
                adr_DataTop = adr_DataTop + fpgaReadData[adr_DataTop];
            }

            return checkResult;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// ブロックオフセットを取得する
        /// </summary>
        /// <param name="blockId"></param>
        /// <param name="fpgaReadData"></param>
        /// <returns></returns>
        private static int GetOffset(UInt16[] fpgaReadData, DataTransClass.ParameterBlockId blockId)
        {
            // The search begins at the first block, word 4.
            int offset = DATA_OFFSET;
            bool getFlag = false;
            // Both the stored total size and the array length bound the walk, whichever ends
            // first.
            int allsize = new Bit32Bit16Union(fpgaReadData[ALL_SIZE_OFFSET], fpgaReadData[ALL_SIZE_OFFSET + 1]).si32;

            do
            {
                // Not found when the offset reaches the stored size or the ID word at +2 would lie
                // past the array.
                if ((offset >= allsize) || (offset + 2 >= fpgaReadData.Length))
                {
                    offset = -1;
                    break;
                }

                DataTransClass.ParameterBlockId findId = (DataTransClass.ParameterBlockId)fpgaReadData[offset + 2];

                // SetEndOfData ends the search with -1, so blocks after it are never found, and
                // asking for SetEndOfData itself also gives -1.
                if (findId.Equals(DataTransClass.ParameterBlockId.SetEndOfData))
                {
                    offset = -1;
                    break;
                }

                if (findId.Equals(blockId))
                {
                    getFlag = true;
                    break;
                }
                else
                {
                    // 次のデータブロックへ
                    int blockSize = fpgaReadData[offset];
                    // A zero length would keep the offset in place forever, so it is treated as
                    // not found.
                    if (blockSize == 0)
                    {
                        offset = -1;
                        break;
                    }
                    // E.g. a 10-word block at word 4 moves the search to word 14.
                    offset = offset + blockSize;
                }

            } while (!getFlag);

            return offset;
        }

        /// <summary>
        /// カウンタAD値の確認および取得（32-39Byte）
        /// </summary>
        /// <param name="adrs"></param>
        /// <param name="blockId"></param>
        /// <param name="maskVal"></param>
        /// <param name="bitShift"></param>
        /// <returns></returns>
        private static short CheckGetCounterAdValue(UInt16 adrs, DataTransClass.ParameterBlockId blockId, UInt16 maskVal = 0, UInt16 bitShift = 0)
        {
            // -1 means no counter; it is also the result for any address the branches below do not
            // cover.
            short counterNo = -1;

            // Counter registers sit in 0x400-wide windows: 0x2400-0x27FF is counter 0,
            // 0x2800-0x2BFF counter 1, up to 0x4000-0x43FF for counter 7, so 0x2A10 gives 1. The
            // second test in each branch matches high byte 0x26 and so on, which lies inside the
            // same window. 0xAnxx addresses, tested after the windows, take the digit n, so 0xA30C
            // gives 3.
            if ( ((adrs >= 0x2400) && (adrs < 0x2800)) ||
                (((adrs & 0xff00) - 0x0200) == 0x2400)){
                counterNo = 0;
            }
            else if (((adrs >= 0x2800) && (adrs < 0x2c00)) ||
                (((adrs & 0xff00) - 0x0200) == 0x2800))
            {
                counterNo = 1;
            }
            else if (((adrs >= 0x2c00) && (adrs < 0x3000)) ||
                (((adrs & 0xff00) - 0x0200) == 0x2C00))
            {
                counterNo = 2;
            }
            else if (((adrs >= 0x3000) && (adrs < 0x3400)) ||
                (((adrs & 0xff00) - 0x0200) == 0x3000))
            {
                counterNo = 3;
            }
            else if (((adrs >= 0x3400) && (adrs < 0x3800)) ||
                (((adrs & 0xff00) - 0x0200) == 0x3400))
            {
                counterNo = 4;
            }
            else if (((adrs >= 0x3800) && (adrs < 0x3c00)) ||
                (((adrs & 0xff00) - 0x0200) == 0x3800))
            {
                counterNo = 5;
            }
            else if (((adrs >= 0x3c00) && (adrs < 0x4000)) ||
                (((adrs & 0xff00) - 0x0200) == 0x3c00))
            {
                counterNo = 6;
            }
            else if (((adrs >= 0x4000) && (adrs < 0x4400)) ||
                (((adrs & 0xff00) - 0x0200) == 0x4000))
            {
                counterNo = 7;
            }
            else if ((adrs & 0xf000) == 0xa000)
            {
                // BUSY運用カウンタ
                counterNo = (short)((adrs & 0x0f00) >> 8);
            }
            else if ((adrs == 0x0130) || (adrs == 0x0132))
            {
                // For 0x0130 and 0x0132 the counter is the single bit selected: mask 1 << n with
                // shift n gives n, e.g. mask 0x0008 with shift 3 gives 3; any other pairing,
                // including the default mask and shift of 0 with mask 0, gives -1.
                if ((maskVal == (0x0001)) && (bitShift == 0))
                {
                    counterNo = 0;
                }
                else if ((maskVal == (0x0002)) && (bitShift == 1))
                {
                    counterNo = 1;
                }
                else if ((maskVal == (0x0004)) && (bitShift == 2))
                {
                    counterNo = 2;
                }
                else if ((maskVal == (0x0008)) && (bitShift == 3))
                {
                    counterNo = 3;
                }
                else if ((maskVal == (0x0010)) && (bitShift == 4))
                {
                    counterNo = 4;
                }
                else if ((maskVal == (0x0020)) && (bitShift == 5))
                {
                    counterNo = 5;
                }
                else if ((maskVal == (0x0040)) && (bitShift == 6))
                {
                    counterNo = 6;
                }
                else if ((maskVal == (0x0080)) && (bitShift == 7))
                {
                    counterNo = 7;
                }
                else
                {
                    counterNo = -1;
                }
            }
            else if (adrs == 0x1606)
            {
                // Register 0x1606 packs two bits per counter: mask 0x3 << 2n with shift 2n gives
                // n, e.g. mask 0x000C with shift 2 gives 1 and mask 0xC000 with shift 14 gives 7.
                if ((maskVal == (0x0001 + 0x0002)) && (bitShift == 0))
                {
                    counterNo = 0;
                }
                else if ((maskVal == (0x0004 + 0x0008)) && (bitShift == 2))
                {
                    counterNo = 1;
                }
                else if ((maskVal == (0x0010 + 0x0020)) && (bitShift == 4))
                {
                    counterNo = 2;
                }
                else if ((maskVal == (0x0040 + 0x0080)) && (bitShift == 6))
                {
                    counterNo = 3;
                }
                else if ((maskVal == (0x0100 + 0x0200)) && (bitShift == 8))
                {
                    counterNo = 4;
                }
                else if ((maskVal == (0x0400 + 0x0800)) && (bitShift == 10))
                {
                    counterNo = 5;
                }
                else if ((maskVal == (0x1000 + 0x2000)) && (bitShift == 12))
                {
                    counterNo = 6;
                }
                else if ((maskVal == (0x4000 + 0x8000)) && (bitShift == 14))
                {
                    counterNo = 7;
                }
                else
                {
                    counterNo = -1;
                }
            }
            else
            {
                counterNo = -1;
            }

            return counterNo;
        }

        /// <summary>
        /// ユーザーアドレス表示項目種別の確認および取得
        /// </summary>
        /// <param name="adVal"></param>
        /// <param name="adrs"></param>
        /// <param name="maskVal"></param>
        /// <param name="bitShiftVal"></param>
        /// <returns></returns>
        private static UserAddressItem CheckGetUserAddresItem(int adVal, UInt16 adrs, UInt16 maskVal, UInt16 bitShiftVal)
        {
            // NoneItem stays the result unless one of the address checks below matches.
            UserAddressItem item = UserAddressItem.NoneItem;
            // Base address of each counter's window, indexed by the counter number 0-7 that
            // CheckGetCounterAdValue returns.
            UInt16[] ctrAdrsList = { 0x2400, 0x2800, 0x2c00, 0x3000, 0x3400, 0x3800, 0x3c00, 0x4000 };

            // Each base plus 0x200; an address whose high byte equals one of these is tested first
            // as a comparator value.
            UInt16[] comparisonCtrList = 
            {   // BUSY運用３
                0x2600, 0x2a00, 0x2e00, 0x3200, 0x3600, 0x3a00, 0x3e00, 0x4200
            };

            bool isTargetAdrs = false;
            for (int idx = 0; idx < comparisonCtrList.Length; idx++)
            {
                if ((adrs & 0xff00) == comparisonCtrList[idx])
                {
                    isTargetAdrs = true;
                    break;
                }
            }

            if (isTargetAdrs)
            {
                // Within such a page, low bytes 0x08 and 0x0A give compare value A and 0x0C and
                // 0x0E give B, e.g. 0x260A gives Cmp_CompareValueA; any other low byte leaves
                // NoneItem and falls through to the general lookup.
                UInt16 checkAddr = (UInt16)(adrs & 0xff);
                switch (checkAddr)
                {
                    // "比較器Ａ同期カウンタ値"と"比較器ＡＭｉｎ値"を区別できないので便宜上"Cmp_CompareValueA"として登録しているが
                    // 実際にはParamTableEditor上でA/Bの区別はできず、結局のところ0x0700台と0x0B台の同期カウンタは
                    // 比較器で使用できない。
                    case (0x8):
                    case (0xa):
                        item = UserAddressItem.Cmp_CompareValueA;
                        break;
                    case (0xc):
                    case (0xe):
                        item = UserAddressItem.Cmp_CompareValueB;
                        break;
                    default:
                        item = UserAddressItem.NoneItem;
                        break;
                }
            }
            // end. BUSY運用３

            if (item == UserAddressItem.NoneItem)
            {
                // The forced-output and terminal-monitor addresses are matched before ctrAdrsList
                // is indexed, which matters because their counter number is -1.
                switch (adrs)
                {
                    case Enable_Forced_Output:
                    case Forced_Output:
                    case External_terminal_monitor:
                        switch (adrs)
                        {
                            case Enable_Forced_Output:
                                item = UserAddressItem.OU_EnableForcedOutput;
                                break;
                            case Forced_Output:
                                item = UserAddressItem.OU_ForcedOutput;
                                break;
                            case External_terminal_monitor:
                                item = UserAddressItem.OU_ExternalTerminalMonitor;
                                break;
                            default:
                                item = UserAddressItem.NoneItem;
                                break;
                        }
                        break;
                    default:
                        // 0xAnxx addresses are step-number items: the low byte divided by 4 picks
                        // step 0-15, e.g. 0xA30C gives CS_Step_No3, and a low byte of 0x40 or more
                        // gives NoneItem.
                        if ((adrs & 0xf000) == 0xA000)
                        {
                            // ステップ番号情報設定
                            UserAddressItem[] csStepAddrList = 
                            {   
                                UserAddressItem.CS_Step_No0, UserAddressItem.CS_Step_No1, UserAddressItem.CS_Step_No2, UserAddressItem.CS_Step_No3,
                                UserAddressItem.CS_Step_No4, UserAddressItem.CS_Step_No5, UserAddressItem.CS_Step_No6, UserAddressItem.CS_Step_No7,
                                UserAddressItem.CS_Step_No8, UserAddressItem.CS_Step_No9, UserAddressItem.CS_Step_No10,UserAddressItem.CS_Step_No11,
                                UserAddressItem.CS_Step_No12,UserAddressItem.CS_Step_No13,UserAddressItem.CS_Step_No14,UserAddressItem.CS_Step_No15,
                            };

                            int csAddrIndex = (adrs & 0x00ff) / 0x0004;

                            if (csAddrIndex >= 0 && csAddrIndex <= 15)
                            {
                                item = csStepAddrList[csAddrIndex];
                            }
                            else
                            {
                                item = UserAddressItem.NoneItem;
                            }

                        }
                        else
                        {
                            // Here adVal is a counter number 0-7; the offset from that counter's
                            // base picks the item, e.g. 0x2820 for counter 1 gives offset 0x20.
                            int addr_wk = adrs - ctrAdrsList[adVal];
                            switch (addr_wk)
                            {
                                case 0x0020:
                                case 0x00a0:
                                    // Offsets 0x20 and 0xA0 hold two items told apart by bit
                                    // field: mask 0x18 with shift 3 is run/stop, and any other
                                    // mask or shift is preset.
                                    if ((maskVal == (0x18)) && (bitShiftVal == 3))
                                    {
                                        item = UserAddressItem.CT_RUN_STOP;
                                    }
                                    else
                                    {
                                        item = UserAddressItem.CT_PRESET;
                                    }
                                    break;

                                case 0x0030:
                                case 0x00b0:
                                    item = UserAddressItem.CT_CountEneble;
                                    break;

                                default:
                                    // Other addresses are measured from the counter's base plus
                                    // 0x200, with two word offsets per item, e.g. 0x2620 for
                                    // counter 0 gives 0x20, the count value.
                                    switch (adrs - (ctrAdrsList[adVal] + 0x0200))
                                    {
                                        case 0x00:
                                        case 0x02:
                                            item = UserAddressItem.CT_PresetValue;
                                            break;
                                        case 0x10:
                                        case 0x12:
                                            item = UserAddressItem.CT_UpperLimit;
                                            break;
                                        case 0x14:
                                        case 0x16:
                                            item = UserAddressItem.CT_LowerLimit;
                                            break;
                                        case 0x18:
                                        case 0x1a:
                                            item = UserAddressItem.CT_AddValue;
                                            break;
                                        case 0x20:
                                        case 0x22:
                                            item = UserAddressItem.CT_CountValue;
                                            break;

                                        case 0x1c:
                                        case 0x1e:
                                            item = UserAddressItem.CT_LatchValue;
                                            break;

                                        default:
                                            // The overflow and underflow flags at 0x0130 and
                                            // 0x0132 lie below every counter base, so both offsets
                                            // above come out negative and only this exact match
                                            // applies; 0x1606 matches nothing here and yields
                                            // NoneItem.
                                            switch (adrs)
                                            {
                                                case 0x0130:
                                                    item = UserAddressItem.CT_Overflow;
                                                    break;
                                                case 0x0132:
                                                    item = UserAddressItem.CT_Underflow;
                                                    break;
                                                default:
                                                    item = UserAddressItem.NoneItem;
                                                    break;
                                            }
                                            break;
                                    }
                                    break;
                            }
                        }
                        break;
                }
            }

            return item;
        }
        #endregion
    }
}
