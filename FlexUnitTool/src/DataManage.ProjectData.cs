/*
 * Collects the unit state held in mUnitsList, mInitRegisterData and mYInfoList and turns it into
 * the flat forms used when a project is saved or exported: the register byte image, extension
 * records, user address lists, Y device tables, interrupt masks, SSI records and compare records.
 * Most getters walk mUnitsList in its enumeration order and, for counter units, also go into the
 * detail list of the counter's detail diagram, so the order of that dictionary decides the order
 * of output entries. GetData4ProjectFormat chains several of these getters to fill one
 * PrjFileStruct: register bytes and extension info first, then user addresses, Y device values and
 * interrupt data. The Y device table must be built by CreateYDeviceInfo before the Y methods are
 * used, because ClearYDeviceInfo leaves it null. Several getters catch exceptions, log them and
 * report failure through a false, zero or null result instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using log4net;

namespace FlexUnitTool
{
    /// <summary>
    /// データ管理クラス
    /// </summary>
    public partial class DataManage : IDisposable
    {
        /// <summary>
        /// ユニットで設定されたデータを返却する
        /// </summary>
        /// <param name="registerData">FPGA情報バイト配列(出力用)</param>
        /// <param name="exInfoData">拡張情報(出力用)</param>
        /// <param name="changedTargetFlg">フラグON情報のみ取得対象とするか否か(デフォルト:取得対象)</param>
        /// <returns>なし</returns>
        public void GetUnitsData(ref byte[] registerData, ref List<PrjExInfo> exInfoData, bool changedTargetFlg = true)
        {
            // targetFlg is reused for every entry below: it takes the entry's changed flag, and is
            // forced to true when changedTargetFlg is false, so that every entry is written
            // whether or not it changed.
            bool targetFlg = false;
            int cnt = 0;
            // Three independent counters number the extension entries per kind. Counter units can
            // take orders 0 to 13, logic operation units 14 to 17 and parallel units 18 to 24.
            // Once a kind's range is used up, further units of that kind get no extension entry.
            int logicOperation_cnt = 14;
            int parallel_cnt = 18;

            // FPGA情報スタートアドレスにInit_RegisterDataを設定する
            foreach (KeyValuePair<ushort, ushort> valuePair in mInitRegisterData)
            {
                // Each initial value is split little-endian into the byte at its key and the byte
                // after it. For example, key 0x0010 with value 0x1234 puts 0x34 at index 16 and
                // 0x12 at index 17. This base is written by plain assignment, and the unit values
                // below are ORed on top of it, so bits set here stay set in the result.
                registerData[(int)valuePair.Key] = (byte)(valuePair.Value & 0x00FF);
                registerData[(int)valuePair.Key + 1] = (byte)((valuePair.Value & 0xFF00) >> 8);
            }

            // Each unit contributes up to three sources of register words, all ORed little-endian
            // into registerData. These are its own UnitData entries, its connectors'
            // RegAddr/RegData pairs, and for counter units also the detail units and the latch
            // counter event selection.
            foreach (KeyValuePair<string, UnitsBaseUC> valuePair in mUnitsList)
            {
                foreach (UnitsDataInfo unitData in valuePair.Value.UnitData)
                {
                    targetFlg = unitData.changed;
                    if (changedTargetFlg == false) { targetFlg = true; }
                    if (targetFlg == true)
                    {
                        int ad = unitData.address;
                        // ORing instead of assigning lets several entries share one register
                        // address, each adding its own bits, but it can never clear a bit that is
                        // already set. For example, value 0x0102 at address 40 ORs 0x02 into byte
                        // 40 and 0x01 into byte 41. The address must be at least one below the
                        // buffer length, or the index throws.
                        registerData[ad] |= (byte)(unitData.value & 0x00FF);
                        ad++;
                        registerData[ad] |= (byte)((unitData.value & 0xFF00) >> 8);
                        ad++;
                    }
                }

                if (valuePair.Value.Connector != null)
                {
                    foreach (KeyValuePair<string, ConnectorUC> item in valuePair.Value.Connector)
                    {
                        // Changed, RegAddr and RegData are parallel arrays read with the same
                        // index, so RegAddr and RegData need at least Changed.Length elements.
                        for (int loop = 0; loop < item.Value.Changed.Length; loop++)
                        {
                            targetFlg = item.Value.Changed[loop];
                            if (changedTargetFlg == false) { targetFlg = true; }
                            if (targetFlg == true)
                            {
                                int adrs = item.Value.RegAddr[loop];
                                registerData[adrs] |= (byte)(item.Value.RegData[loop] & 0x00FF);
                                adrs++;
                                registerData[adrs] |= (byte)((item.Value.RegData[loop] & 0xFF00) >> 8);
                                adrs++;
                            }
                        }
                    }
                }

                // カウンタユニットの場合
                if (valuePair.Value.MyKind == UnitsKind.Counter)
                {
                    // The cast guards against a unit that reports Counter kind without being a
                    // CounterUnit. Such a unit skips the detail and latch steps but still reaches
                    // the extension step below.
                    CounterUnit counterUnit = valuePair.Value as CounterUnit;
                    if (counterUnit != null)
                    {
                        // Detail units in the counter's detail diagram are written the same way as
                        // top-level units: first their UnitData entries, then their connector
                        // words, with the same changed filter.
                        foreach (KeyValuePair<string, UnitsBaseUC> valuePair1 in counterUnit.DetailDiagram.CounterDataMng.CounterDetailList)
                        {
                            foreach (UnitsDataInfo detailUnitData in valuePair1.Value.UnitData)
                            {
                                targetFlg = detailUnitData.changed;
                                if (changedTargetFlg == false) { targetFlg = true; }
                                if (targetFlg == true)
                                {
                                    int ad = detailUnitData.address;
                                    registerData[ad] |= (byte)(detailUnitData.value & 0x00FF);
                                    ad++;
                                    registerData[ad] |= (byte)((detailUnitData.value & 0xFF00) >> 8);
                                    ad++;
                                }
                            }

                            if (valuePair1.Value.Connector != null)
                            {
                                foreach (KeyValuePair<string, ConnectorUC> item in valuePair1.Value.Connector)
                                {
                                    for (int loop = 0; loop < item.Value.Changed.Length; loop++)
                                    {
                                        targetFlg = item.Value.Changed[loop];
                                        if (changedTargetFlg == false) { targetFlg = true; }
                                        if (targetFlg == true)
                                        {
                                            int adrs = item.Value.RegAddr[loop];
                                            registerData[adrs] |= (byte)(item.Value.RegData[loop] & 0x00FF);
                                            adrs++;
                                            registerData[adrs] |= (byte)((item.Value.RegData[loop] & 0xFF00) >> 8);
                                            adrs++;
                                        }
                                    }
                                }
                            }
                        }

                        // ラッチカウンタイベント選択情報
                        counterUnit.InitLatchCounterEventSelect();  // 情報を項目から初期構築
                        // The latch event selection list is first rebuilt by
                        // InitLatchCounterEventSelect and then refreshed here, so the loop below
                        // writes the current state of the diagram. Both calls run on every counter
                        // unit, even when changedTargetFlg later filters out all of its entries.
                        UpdateLatchCounterEventSelectInfo(counterUnit);
                        foreach (UnitsDataInfo detailUnitData in counterUnit.LatchCounterEventSelect)
                        {
                            targetFlg = detailUnitData.changed;
                            if (changedTargetFlg == false) { targetFlg = true; }
                            if (targetFlg == true)
                            {
                                int ad = detailUnitData.address;
                                registerData[ad] |= (byte)(detailUnitData.value & 0x00FF);
                                ad++;
                                registerData[ad] |= (byte)((detailUnitData.value & 0xFF00) >> 8);
                                ad++;
                            }
                        }
                    }
                }

                // パラレルユニット or カウンタユニット or 論理演算ユニットの場合
                if (valuePair.Value.MyKind == UnitsKind.Parallel
                    || valuePair.Value.MyKind == UnitsKind.Counter
                    || valuePair.Value.MyKind == UnitsKind.Logic_Operation)
                {
                    // An order of -1 means this kind has no slot left. The check after the switch
                    // also keeps any order inside 0 to 24.
                    int order = -1;
                    switch (valuePair.Value.MyKind)
                    {
                        case UnitsKind.Counter:
                            // For example, the fifteenth counter unit finds cnt already at 14, so
                            // its order stays -1 and it gets no extension record.
                            if (cnt < 14)
                            {
                                order = cnt;
                            }
                            break;
                        case UnitsKind.Logic_Operation:
                            if (logicOperation_cnt < 18)
                            {
                                order = logicOperation_cnt;
                            }
                            break;
                        case UnitsKind.Parallel:
                            if (parallel_cnt < 25)
                            {
                                order = parallel_cnt;
                            }
                            break;
                    }
                    // Order only decides whether a record is made. It is not passed to
                    // SetUnitExData, and records are appended in mUnitsList order, not sorted by
                    // order.
                    if ((order >= 0) && (order < 25))
                    {
                        UnitsBaseUC unitstemp = valuePair.Value;
                        PrjExInfo exData = new PrjExInfo();
                        // SetUnitExData fills the new record from the unit before it is appended
                        // to the caller's list. The caller's list is added to, not cleared, so any
                        // entries already in it come first.
                        SetUnitExData(ref exData, unitstemp);
                        exInfoData.Add(exData);

                        // The per-kind counter advances only after a record was actually added, so
                        // units that were refused do not use up a slot.
                        switch (valuePair.Value.MyKind)
                        {
                            case UnitsKind.Counter:
                                cnt++;
                                break;
                            case UnitsKind.Logic_Operation:
                                logicOperation_cnt++;
                                break;
                            case UnitsKind.Parallel:
                                parallel_cnt++;
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// レジスタデータを返却する 
        /// </summary>
        /// <param name="regData">辞書型(空)</param>
        /// <param name="targetChanged">レジスタ出力区分(保存時：True, 読込時：False)</param>
        /// <returns>件数</returns>
        public int GetRegisterData(out Dictionary<ushort, ushort> regData, bool targetChanged = true)
        {
            // The return value is the number of register entries gathered, or 0 when gathering
            // failed.
            int cnt = 0;
            // A fresh dictionary is created on every call, so nothing from an earlier call carries
            // over.
            regData = new Dictionary<ushort, ushort>();

            try
            {
                foreach (KeyValuePair<string, UnitsBaseUC> value in mUnitsList)
                {
                    // SI units and units whose UnitData is null are skipped entirely, including
                    // their counter details and connector data. The three helper calls then add
                    // entries for the unit in the order unit data, counter details, connector
                    // data.
                    if ((value.Value.MyKind != UnitsKind.SI) && (value.Value.UnitData != null))
                    {
                        // ユニットデータ
                        GetRegisterDataForUnit(value, ref regData);

                        // カウンタユニットの場合
                        GetRegisterDataForCounter(value, ref regData);

                        // コネクタ入出力データ
                        GetRegisterDataForConnector(value, ref regData);
                    }
                }
            }
            catch (Exception e)
            {
                // On any exception the partly filled dictionary is cleared and replaced by null.
                // The caller then sees a null dictionary with a count of 0 instead of a partial
                // result.
                Logger.Error(Properties.Resources.ExceptionMsg);
                Logger.Error(e.Message);
                regData.Clear();
                regData = null;
            }
            finally
            {
                // The count is taken in finally, after the catch has run. The null check makes a
                // failed call return 0.
                if (regData != null)
                {
                    cnt = regData.Count;
                }
            }

            return cnt;
        }

        /// <summary>
        /// 割込み情報を返却する
        /// </summary>
        /// <param name="si_data">ユニットで選択されているAD番号</param>
        /// <returns>なし</returns>
        public void GetInterruptData(ref ushort[] si_data)
        {
            // Any exception in building or copying the table is logged as a warning and reported
            // by setting the caller's array to null.
            try
            {
                // AD番号を設定するBit位置
                // 値は0～7で設定されているとして
                // 0[AD0]-0x0001, 1[AD1]-0x0002, 2[AD2]-0x0004, 3[AD3]-0x0008,
                // 4[AD4]-0x0010, 5[AD5]-0x0020, 6[AD6]-0x0040, 7[AD7]-0x0080
                SortedList<int, ushort> si_Input_Data = new SortedList<int, ushort>();
                // There are eight slots, one for each input bit of an SI unit's input connector.
                // They all start at 0, so all eight are copied out even when there are no SI
                // units.
                for (int idx = 0; idx < 8; idx++)
                {
                    si_Input_Data.Add(idx, 0);
                }

                // ユニットからSIユニットを取得
                foreach (KeyValuePair<string, UnitsBaseUC> value in mUnitsList)
                {
                    // Every SI unit in mUnitsList adds to the same eight slots, so inputs shared
                    // by several SI units end up as several bits in one slot.
                    if (value.Value.MyKind == UnitsKind.SI)
                    {
                        SIUnit si = value.Value as SIUnit;
                        if (si != null)
                        {
                            // Only the connector labelled Input is read. An SI unit without it
                            // adds nothing.
                            ConnectorUC coInput = si.GetConnector(ConnectorUC.ConnectorType.Input, ConnectorLabel.Input.ToString());
                            if (coInput != null)
                            {
                                for (int idx = 0; idx < 8; idx++)
                                {
                                    // Bit idx of the connector's first register word selects slot
                                    // idx, and the SI unit's MyAD selects which bit is set in that
                                    // slot. For example, an SI unit with MyAD 3 whose RegData[0]
                                    // is 0x0005 ORs 0x0008 into slots 0 and 2.
                                    if ((coInput.RegData[0] & (0x0001 << idx)) == (0x0001 << idx))
                                    {
                                        ushort val = si_Input_Data[idx];
                                        val |= (ushort)(0x0001 << si.MyAD);
                                        si_Input_Data[idx] = val;
                                    }
                                }
                            }
                        }
                    }
                }

                // The slots are copied in key order into the caller's array, which must already
                // exist and hold at least eight elements. A null or shorter array throws here and
                // is handled by the catch.
                for (int idx = 0; idx < si_Input_Data.Count; idx++)
                {
                    si_data[idx] = si_Input_Data.Values[idx];
                }
            }
            catch (Exception e)
            {
                Logger.Warn(e.Message);

                // Setting the caller's reference to null lets a failure be told apart from a valid
                // result that happens to be all zero.
                if (si_data != null)
                {
                    si_data = null;
                }
            }
        }

        /// <summary>
        /// SSIエンコーダ情報を返却する
        /// </summary>
        /// <param name="ssi_data">ユニットで選択されているSSIエンコーダ情報</param>
        /// <returns>件数</returns>
        public int GetSsiData(out SsiEncoderInfoStruct[] ssi_data)
        {
            // The return value is the number of SSI records copied, which is at most two.
            int cnt = 0;
            // Two records are allocated, each given a 13-element filler array. An unused slot
            // therefore still has a filler array when fewer than two SSI units exist.
            ssi_data = new SsiEncoderInfoStruct[2];
            for (int idx = 0; idx < 2; idx++)
            {
                ssi_data[idx].filler = new ushort[13];
            }

            try
            {
                // ユニットからSSIユニットを取得
                foreach (KeyValuePair<string, UnitsBaseUC> value in mUnitsList)
                {
                    // The first two SSI units in mUnitsList order fill slots 0 and 1 in turn,
                    // whatever their MyAD is. GetData4ProjectFormat_SSI instead places them by
                    // MyAD.
                    if (cnt >= 2) { break; }
                    if (value.Value.MyKind == UnitsKind.SSI)
                    {
                        SSIUnit ssi = value.Value as SSIUnit;
                        if (ssi != null)
                        {
                            // Assigning SSIData replaces the whole record, including the filler
                            // that was preallocated for this slot.
                            ssi_data[cnt] = ssi.SSIData;
                            cnt++;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Warn(e.Message);

                // On failure the filler arrays are dropped and the array reference is set to null.
                // The count returned is still the number of records copied before the exception.
                if (ssi_data != null)
                {
                    for (int idx = 0; idx < 2; idx++)
                    {
                        if (ssi_data[idx].filler != null)
                        {
                            ssi_data[idx].filler = null;
                        }
                    }
                    ssi_data = null;
                }
            }

            return cnt;
        }

        /// <summary>
        /// Compare情報(コンパレータユニット)を返却する
        /// </summary>
        /// <param name="compare_data">Compare情報の受け取り先</param>
        /// <returns>件数</returns>
        public int GetCompareData(out List<CompareInfoStruct> compare_data)
        {
            // The return value counts only the enabled compare records that were added to the
            // list.
            int cnt = 0;
            compare_data = new List<CompareInfoStruct>();

            try
            {
                // ユニットからコンパレータユニットを取得
                foreach (KeyValuePair<string, UnitsBaseUC> value in mUnitsList)
                {
                    // The limit of 16 is checked only before each top-level unit. Once a counter
                    // unit is entered, all of its enabled compare details are added.
                    if (cnt >= 16) { break; }
                    if (value.Value.MyKind == UnitsKind.Counter)
                    {
                        CounterUnit cntunit = value.Value as CounterUnit;
                        if (cntunit != null)
                        {
                            foreach (KeyValuePair<string, UnitsBaseUC> valuePair in cntunit.DetailDiagram.CounterDataMng.CounterDetailList)
                            {
                                // Only compare details whose CompareInfo.enabled equals 1 are
                                // returned. They come in mUnitsList order, then in detail-list
                                // order within each counter.
                                if (valuePair.Value.MyCounterDetailKind == CounterUnitsKind.Counter_Compare)
                                {
                                    Compare2 comp = valuePair.Value as Compare2;
                                    if ((comp != null) && (comp.CompareInfo.enabled == 1))
                                    {
                                        compare_data.Add(comp.CompareInfo);
                                        cnt++;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Warn(e.Message);

                // On failure the out list is set to null, while the returned count still reflects
                // the entries added before the exception.
                if (compare_data != null)
                {
                    compare_data = null;
                }
            }

            return cnt;

        }

        /// <summary>
        /// ユーザ指定アドレスのLowアドレス・hiアドレスを返却する
        /// </summary>
        /// <param name="data">ユーザ指定アドレスのリスト(アドレス)× 3(bit幅指定)</param>
        /// <param name="kind">指定する種類(10,11,12)</param>
        /// <param name="hi_Low">Hi or Low(HiLow_KindクラスのINDEX値)</param>
        public void GetUserAddressData(out List<ushort>[] data, UserAddressSetKind kind, UserAddressHiLowKind hi_Low)
        {
            // Three output lists are built, and index itemKind of data always pairs with index
            // itemKind of each UserAddressData source.
            data = new List<ushort>[3];
            for (int loop = 0; loop < 3; loop++)
            {
                data[loop] = new List<ushort>();
            }

            foreach (KeyValuePair<string, UnitsBaseUC> value in mUnitsList)
            {
                // Only counter units own user address entries here. Within them, timer, cam switch
                // and compare details each hold three UserAddressData lists.
                if (value.Value.MyKind == UnitsKind.Counter)
                {
                    CounterUnit cntunit = value.Value as CounterUnit;
                    if (cntunit != null)
                    {
                        foreach (KeyValuePair<string, UnitsBaseUC> valuePair in cntunit.DetailDiagram.CounterDataMng.CounterDetailList)
                        {
                            switch (valuePair.Value.MyCounterDetailKind)
                            {
                                // Each entry of the timer, cam switch and compare details is
                                // passed to GetSetUserAddress together with kind, hi_Low and the
                                // output list for the same index. Other detail kinds are ignored.
                                case CounterUnitsKind.Counter_Counter_Timer:
                                    CounterTimer timer = valuePair.Value as CounterTimer;
                                    if (timer != null)
                                    {
                                        for (int itemKind = 0; itemKind < data.Length; itemKind++)
                                        {
                                            // ユーザ指定アドレス情報(timer)
                                            foreach (UserAddressInfo userInfo in timer.UserAddressData[itemKind])
                                            {
                                                GetSetUserAddress(userInfo, kind, hi_Low, ref data[itemKind]);
                                            }
                                        }
                                    }
                                    break;
                                case CounterUnitsKind.Counter_Cam_Switch:
                                    CamSwitch camSw = valuePair.Value as CamSwitch;
                                    if (camSw != null)
                                    {
                                        for (int itemKind = 0; itemKind < data.Length; itemKind++)
                                        {
                                            // ユーザ指定アドレス情報(cam_sw)
                                            foreach (UserAddressInfo userInfo in camSw.UserAddressData[itemKind])
                                            {
                                                GetSetUserAddress(userInfo, kind, hi_Low, ref data[itemKind]);
                                            }
                                        }
                                    }
                                    break;
                                case CounterUnitsKind.Counter_Compare:
                                    Compare2 camComp = valuePair.Value as Compare2;
                                    if (camComp != null)
                                    {
                                        for (int itemKind = 0; itemKind < data.Length; itemKind++)
                                        {
                                            // ユーザ指定アドレス情報(camComp)
                                            foreach (UserAddressInfo userInfo in camComp.UserAddressData[itemKind])
                                            {
                                                GetSetUserAddress(userInfo, kind, hi_Low, ref data[itemKind]);
                                            }
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
            }

            // ユーザ指定アドレス情報（ユニット以外で保持しているもの・・・）
            UserAddressSetting userAddrSetting = UserAddressSetting.GetInstance;
            // Entries kept outside the units, in the UserAddressSetting singleton, are handled the
            // same way after all unit entries, so they come last in each list.
            for (int itemKind = 0; itemKind < data.Length; itemKind++)
            {
                foreach (UserAddressInfo userInfo in userAddrSetting.UserAddressData[itemKind])
                {
                    GetSetUserAddress(userInfo, kind, hi_Low, ref data[itemKind]);
                }
            }
        }

        /// <summary>
        /// ユーザ指定アドレス情報を返却する
        /// </summary>
        /// <param name="data">ユーザ指定アドレス情報のリスト(出力用)</param>
        public void GetUserAddressData(out List<PrjUserAddress> data)
        {
            // Unlike the overload above, this one returns every entry as a flat list of records,
            // each copying the entry's fields as they are.
            data = new List<PrjUserAddress>();

            // Records are added in mUnitsList order, then detail-list order, then by list index 0
            // to 2, with the singleton's entries last.
            foreach (KeyValuePair<string, UnitsBaseUC> value in mUnitsList)
            {
                if (value.Value.MyKind == UnitsKind.Counter)
                {
                    CounterUnit cntunit = value.Value as CounterUnit;
                    if (cntunit != null)
                    {
                        foreach (KeyValuePair<string, UnitsBaseUC> valuePair in cntunit.DetailDiagram.CounterDataMng.CounterDetailList)
                        {
                            switch (valuePair.Value.MyCounterDetailKind)
                            {
                                case CounterUnitsKind.Counter_Counter_Timer:
                                    CounterTimer timer = valuePair.Value as CounterTimer;
                                    if (timer != null)
                                    {
                                        for (int loop = 0; loop < 3; loop++)
                                        {
                                            // ユーザ指定アドレス情報(timer)
                                            foreach (UserAddressInfo userInfo in timer.UserAddressData[loop])
                                            {
                                                // Each record takes its CounterNo from the owning
                                                // counter unit's MyAD, so entries from the timer,
                                                // cam switch and compare details of one counter all
                                                // share the same CounterNo.
                                                PrjUserAddress tmp = new PrjUserAddress();
                                                tmp.CounterNo = (short)cntunit.MyAD;
                                                tmp.itemKind = (short)userInfo.itemKind;
                                                tmp.setKind = (short)userInfo.setKind;
                                                tmp.val = userInfo.Value;
                                                tmp.fpgaLowAdrs = userInfo.FPGA_LowAddress;
                                                tmp.fpgaHiAdrs = userInfo.FPGA_HiAddress;
                                                tmp.bitMask = userInfo.BitMask;
                                                tmp.bitShift = userInfo.BitShiftVal;

                                                data.Add(tmp);
                                            }
                                        }
                                    }
                                    break;
                                case CounterUnitsKind.Counter_Cam_Switch:
                                    CamSwitch camSw = valuePair.Value as CamSwitch;
                                    if (camSw != null)
                                    {
                                        for (int loop = 0; loop < 3; loop++)
                                        {
                                            // ユーザ指定アドレス情報(cam_sw)
                                            foreach (UserAddressInfo userInfo in camSw.UserAddressData[loop])
                                            {
                                                PrjUserAddress tmp = new PrjUserAddress();
                                                tmp.CounterNo = (short)cntunit.MyAD;
                                                tmp.itemKind = (short)userInfo.itemKind;
                                                tmp.setKind = (short)userInfo.setKind;
                                                tmp.val = userInfo.Value;
                                                tmp.fpgaLowAdrs = userInfo.FPGA_LowAddress;
                                                tmp.fpgaHiAdrs = userInfo.FPGA_HiAddress;
                                                tmp.bitMask = userInfo.BitMask;
                                                tmp.bitShift = userInfo.BitShiftVal;

                                                data.Add(tmp);
                                            }
                                        }
                                    }
                                    break;
                                case CounterUnitsKind.Counter_Compare:
                                    Compare2 camComp = valuePair.Value as Compare2;
                                    if (camComp != null)
                                    {
                                        for (int loop = 0; loop < 3; loop++)
                                        {
                                            // ユーザ指定アドレス情報(camComp)
                                            foreach (UserAddressInfo userInfo in camComp.UserAddressData[loop])
                                            {
                                                PrjUserAddress tmp = new PrjUserAddress();
                                                tmp.CounterNo = (short)cntunit.MyAD;
                                                tmp.itemKind = (short)userInfo.itemKind;
                                                tmp.setKind = (short)userInfo.setKind;
                                                tmp.val = userInfo.Value;
                                                tmp.fpgaLowAdrs = userInfo.FPGA_LowAddress;
                                                tmp.fpgaHiAdrs = userInfo.FPGA_HiAddress;
                                                tmp.bitMask = userInfo.BitMask;
                                                tmp.bitShift = userInfo.BitShiftVal;

                                                data.Add(tmp);
                                            }
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
            }

            // ユーザ指定アドレス情報（ユニット以外で保持しているもの・・・）
            UserAddressSetting userAddrSetting = UserAddressSetting.GetInstance;
            // The three singleton lists are read with fixed indices 0 to 2, matching the three
            // lists read from each detail unit.
            for (int itemKind = 0; itemKind < 3; itemKind++)
            {
                foreach (UserAddressInfo userInfo in userAddrSetting.UserAddressData[itemKind])
                {
                    PrjUserAddress tmp = new PrjUserAddress();
                    // CounterNo -1 marks entries that belong to no counter unit, separating them
                    // from the unit-owned records, which carry a counter's MyAD.
                    tmp.CounterNo = (short)(-1);
                    tmp.itemKind = (short)userInfo.itemKind;
                    tmp.setKind = (short)userInfo.setKind;
                    tmp.val = userInfo.Value;
                    tmp.fpgaLowAdrs = userInfo.FPGA_LowAddress;
                    tmp.fpgaHiAdrs = userInfo.FPGA_HiAddress;
                    tmp.bitMask = userInfo.BitMask;
                    tmp.bitShift = userInfo.BitShiftVal;

                    data.Add(tmp);
                }
            }
        }

        #region Y装置初期値返却

        /// <summary>
        /// Y装置初期値を返却する
        /// 呼び出し元:保存時・・・Y装置初期値
        ///           出力時・・・(Y装置初期値)ユーザ指定レジスタ情報(装置番号16以上) ⇒ 同一レジスタ、全て「0」は出力対象から除外する
        /// </summary>
        /// <param name="y_data">Y装置初期値・・・ユニット上で作成した値</param>
        /// <param name="caller">呼び出し元</param>
        /// <returns>件数</returns>
        public int GetYData(out PrjYInfo[] y_data, GetYData_Caller caller)
        {
            // The return value is the number of elements in y_data.
            int cnt = 0;
            // y_data stays null when the table is empty. GetData4ProjectFormat checks for this
            // null before using the result.
            y_data = null;
            if (mYInfoList.Count > 0)
            {
                // Copying into a SortedDictionary orders the output by ascending Y address,
                // whatever order the entries were added to mYInfoList.
                SortedDictionary<ushort, PrjYInfo> items = new SortedDictionary<ushort, PrjYInfo>(mYInfoList);
                // For export, entries whose six register fields are all zero are dropped. For
                // saving, every entry is kept.
                if (caller == GetYData_Caller.OutputDATFile)
                {
                    // 出力時はレジスタデータ・・・0は除く
                    y_data = new PrjYInfo[cnt];
                    // The array starts empty and grows by one for each entry that is kept. For
                    // example, address 16 with all zeros and address 17 with outRegster 0x0001
                    // give a single element, for 17, and a count of 1.
                    foreach (KeyValuePair<ushort, PrjYInfo> pair in items)
                    {
                        if ((pair.Value.inputRegster0 != 0)
                            || (pair.Value.inputRegster1 != 0)
                            || (pair.Value.latchRegster0 != 0)
                            || (pair.Value.latchRegster1 != 0)
                            || (pair.Value.logicRegster != 0)
                            || (pair.Value.outRegster != 0))
                        {
                            cnt++;
                            Array.Resize(ref y_data, cnt);
                            // The fields are copied one by one into the newly added last element,
                            // so y_data ends up in ascending address order.
                            y_data[cnt - 1].y_Address = pair.Value.y_Address;
                            y_data[cnt - 1].inputRegster0 = pair.Value.inputRegster0;
                            y_data[cnt - 1].inputRegster1 = pair.Value.inputRegster1;
                            y_data[cnt - 1].latchRegster0 = pair.Value.latchRegster0;
                            y_data[cnt - 1].latchRegster1 = pair.Value.latchRegster1;
                            y_data[cnt - 1].logicRegster = pair.Value.logicRegster;
                            y_data[cnt - 1].outRegster = pair.Value.outRegster;
                        }
                    }
                }
                else
                {
                    // 保存時は全て
                    cnt = items.Count;
                    // On the save path the array is sized to the whole table and filled straight
                    // from the sorted values.
                    y_data = new PrjYInfo[cnt];
                    items.Values.CopyTo(y_data, 0);
                }
            }
            else
            {
                // An empty table returns 0 with y_data left null.
                cnt = 0;
            }

            return cnt;
        }

        #endregion

        /// <summary>
        /// ユーザ指定アドレスの重複判定を行う
        /// </summary>
        /// <param name="bm">ユーザアドレス([16～23](装置番号16～23)または[65507～65535](装置汎用データ))</param>
        /// <returns>true:重複あり</returns>
        public bool UserAddressDuplicateDetection(ushort bm)
        {
            // Returns true as soon as any user address entry has a Value equal to bm.
            bool bRet = false;

            // All three lists of every timer, cam switch and compare detail of every counter unit
            // are searched. The bRet checks at each nesting level stop the whole search at the
            // first match.
            foreach (KeyValuePair<string, UnitsBaseUC> value in mUnitsList)
            {
                if (value.Value.MyKind == UnitsKind.Counter)
                {
                    CounterUnit cntunit = value.Value as CounterUnit;
                    if (cntunit != null)
                    {
                        foreach (KeyValuePair<string, UnitsBaseUC> valuePair in cntunit.DetailDiagram.CounterDataMng.CounterDetailList)
                        {
                            if (valuePair.Value.MyCounterDetailKind == CounterUnitsKind.Counter_Counter_Timer)
                            {
                                CounterTimer timer = valuePair.Value as CounterTimer;
                                if (timer != null)
                                {
                                    for (int loop = 0; loop < 3; loop++)
                                    {
                                        // ユーザ指定アドレス情報(timer)
                                        foreach (UserAddressInfo userInfo in timer.UserAddressData[loop])
                                        {
                                            if (bm == userInfo.Value)
                                            {
                                                bRet = true;
                                                break;
                                            }
                                        }
                                        // This break leaves the list-index loop after a match, so
                                        // the detail loop below can also stop.
                                        if (bRet) { break; }
                                    }
                                }
                            }
                            else if (valuePair.Value.MyCounterDetailKind == CounterUnitsKind.Counter_Cam_Switch)
                            {
                                CamSwitch camSw = valuePair.Value as CamSwitch;
                                if (camSw != null)
                                {
                                    for (int loop = 0; loop < 3; loop++)
                                    {
                                        // ユーザ指定アドレス情報(cam_sw)
                                        foreach (UserAddressInfo userInfo in camSw.UserAddressData[loop])
                                        {
                                            if (bm == userInfo.Value)
                                            {
                                                bRet = true;
                                                break;
                                            }
                                        }
                                        if (bRet) { break; }
                                    }
                                }
                            }
                            else if (valuePair.Value.MyCounterDetailKind == CounterUnitsKind.Counter_Compare)
                            {
                                Compare2 camComp = valuePair.Value as Compare2;
                                if (camComp != null)
                                {
                                    for (int loop = 0; loop < 3; loop++)
                                    {
                                        // ユーザ指定アドレス情報(camComp)
                                        foreach (UserAddressInfo userInfo in camComp.UserAddressData[loop])
                                        {
                                            if (bm == userInfo.Value)
                                            {
                                                bRet = true;
                                                break;
                                            }
                                        }
                                        if (bRet) { break; }
                                    }
                                }
                            }

                            // A match in any detail ends the detail-list loop, and the check below
                            // then ends the unit loop.
                            if (bRet) { break; }
                        }
                    }
                }

                if (bRet) { break; }
            }

            // The UserAddressSetting singleton is searched only when no unit entry matched.
            if (!bRet)
            {
                // ユーザ指定アドレス情報（ユニット以外で保持しているもの・・・）
                UserAddressSetting userAddrSetting = UserAddressSetting.GetInstance;
                for (int itemKind = 0; itemKind < 3; itemKind++)
                {
                    foreach (UserAddressInfo userInfo in userAddrSetting.UserAddressData[itemKind])
                    {
                        if (bm == userInfo.Value)
                        {
                            bRet = true;
                            break;
                        }
                    }
                    if (bRet) { break; }
                }
            }

            return bRet;
        }

        /// <summary>
        /// ユーザ指定アドレスの重複判定を行う（32bitの重複検出）
        /// </summary>
        /// <param name="bm">ユーザアドレス([16～23](装置番号16～23)または[65507～65535](装置汎用データ))</param>
        /// <returns>true:重複あり</returns>
        public bool UserAddress32bitDataDuplicateDetection(ushort bm)
        {
            // Returns true when bm equals the Value of an entry in list index 2 of any timer, cam
            // switch or compare detail.
            bool bRet = false;

            foreach (KeyValuePair<string, UnitsBaseUC> value in mUnitsList)
            {
                if (value.Value.MyKind == UnitsKind.Counter)
                {
                    CounterUnit cntunit = value.Value as CounterUnit;
                    if (cntunit != null)
                    {
                        foreach (KeyValuePair<string, UnitsBaseUC> valuePair in cntunit.DetailDiagram.CounterDataMng.CounterDetailList)
                        {
                            if (valuePair.Value.MyCounterDetailKind == CounterUnitsKind.Counter_Counter_Timer)
                            {
                                CounterTimer timer = valuePair.Value as CounterTimer;
                                if (timer != null)
                                {
                                    // Only list index 2 is checked, walked from last to first. The
                                    // direction does not change the result, because any match sets
                                    // true. Entries held by UserAddressSetting are not searched by
                                    // this method.
                                    for (int loop = timer.UserAddressData[2].Count - 1; loop >= 0; loop--)
                                    {
                                        // ユーザ指定アドレス情報(timer)
                                        UserAddressInfo userInfo = timer.UserAddressData[2][loop];
                                        if (userInfo.Value == bm)
                                        {
                                            bRet = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            else if (valuePair.Value.MyCounterDetailKind == CounterUnitsKind.Counter_Cam_Switch)
                            {
                                CamSwitch camSw = valuePair.Value as CamSwitch;
                                if (camSw != null)
                                {
                                    for (int loop = camSw.UserAddressData[2].Count - 1; loop >= 0; loop--)
                                    {
                                        // ユーザ指定アドレス情報(cam_sw)
                                        UserAddressInfo userInfo = camSw.UserAddressData[2][loop];
                                        if (userInfo.Value == bm)
                                        {
                                            bRet = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            else if (valuePair.Value.MyCounterDetailKind == CounterUnitsKind.Counter_Compare)
                            {
                                Compare2 camComp = valuePair.Value as Compare2;
                                if (camComp != null)
                                {
                                    for (int loop = camComp.UserAddressData[2].Count - 1; loop >= 0; loop--)
                                    {
                                        // ユーザ指定アドレス情報(camComp)
                                        UserAddressInfo userInfo = camComp.UserAddressData[2][loop];
                                        if (bm == userInfo.Value)
                                        {
                                            bRet = true;
                                            break;
                                        }
                                    }
                                }
                            }

                            // A match in one detail ends the detail loop, and the outer check then
                            // ends the unit loop.
                            if (bRet) { break; }
                        }
                    }
                }

                if (bRet) { break; }
            }

            return bRet;
        }

        /// <summary>
        /// カウンタユニット取得
        /// </summary>
        /// <returns>カウンタユニットリスト</returns>
        public List<CounterUnit> GetAllCounterUnit()
        {
            // The result holds the counter units in mUnitsList order. It is a new list, so
            // changing it does not change mUnitsList.
            List<CounterUnit> ret = new List<CounterUnit>();

            foreach (KeyValuePair<string, UnitsBaseUC> pair in mUnitsList)
            {
                // Units are chosen by their runtime type, not by MyKind, so every CounterUnit
                // instance is included whatever kind it reports.
                if (pair.Value is CounterUnit)
                {
                    ret.Add(pair.Value as CounterUnit);
                }
            }

            return ret;
        }

        /// <summary>
        /// Y装置情報クラスを作成する
        /// (新規作成からの作成・ファイルからの読込に呼ばれる)
        /// </summary>
        /// <returns>なし</returns>
        public void CreateYDeviceInfo()
        {
            // The old table is cleared first and then replaced by a new empty dictionary, so
            // afterwards mYInfoList exists and holds no entries.
            ClearYDeviceInfo();
            mYInfoList = new Dictionary<ushort, PrjYInfo>();
        }

        /// <summary>
        /// Y装置情報クラスをクリアする
        /// </summary>
        /// <returns>なし</returns>
        public void ClearYDeviceInfo()
        {
            // Does nothing when the table is already null.
            if (mYInfoList != null)
            {
                // Entries are removed one at a time from the end before the reference is dropped.
                // After the call mYInfoList is null, so CreateYDeviceInfo must run again before
                // UpdateYDevice, GetYData or GetYDeviceConnections.
                while (mYInfoList.Count > 0)
                {
                    KeyValuePair<ushort, PrjYInfo> valuepair = mYInfoList.Last();
                    mYInfoList.Remove(valuepair.Key);
                }

                mYInfoList.Clear();
                mYInfoList = null;
            }
        }

        /// <summary>
        /// Y装置情報クラスにデータを設定する
        /// (ファイルから/画面から)
        /// </summary>
        /// <param name="y_adrs">アドレス</param>
        /// <param name="dataKind">データKIND</param>
        /// <param name="val">データ値</param>
        /// <param name="resetFlg">Flag値を解除するかどうか (デフォルトは解除しない)</param>
        /// <returns>true:設定成功 false:引数エラー等</returns>
        public bool UpdateYDevice(ushort y_adrs, Y_DeviceDataKind dataKind, ushort val, bool resetFlg = false)
        {
            // Returns true only after the chosen register field has been stored in the table.
            bool bRet = false;

            try
            {
                // アドレスが16～31でない場合はエラー
                if (y_adrs < 16 || y_adrs > 31)
                {
                    throw new Exception(Properties.Resources.ArgErrorMsg);
                }

                // If the table is null, this throws, and the catch turns it into a false return.
                if (mYInfoList.ContainsKey(y_adrs))
                {
                    // Y装置初期値上書き
                    PrjYInfo yInfo = mYInfoList[y_adrs];
                    switch (dataKind)
                    {
                        // SetBitData applies val to the selected register field and passes
                        // resetFlg through. The other five fields keep their stored values.
                        case Y_DeviceDataKind.Input0:
                            yInfo.y_Address = y_adrs;
                            SetBitData(ref yInfo.inputRegster0, val, resetFlg);
                            mYInfoList[y_adrs] = yInfo;
                            break;
                        case Y_DeviceDataKind.Input1:
                            yInfo.y_Address = y_adrs;
                            SetBitData(ref yInfo.inputRegster1, val, resetFlg);
                            mYInfoList[y_adrs] = yInfo;
                            break;
                        case Y_DeviceDataKind.Latch0:
                            yInfo.y_Address = y_adrs;
                            SetBitData(ref yInfo.latchRegster0, val, resetFlg);
                            mYInfoList[y_adrs] = yInfo;
                            break;
                        case Y_DeviceDataKind.Latch1:
                            yInfo.y_Address = y_adrs;
                            SetBitData(ref yInfo.latchRegster1, val, resetFlg);
                            mYInfoList[y_adrs] = yInfo;
                            break;
                        case Y_DeviceDataKind.Logic:
                            yInfo.y_Address = y_adrs;
                            SetBitData(ref yInfo.logicRegster, val, resetFlg);
                            mYInfoList[y_adrs] = yInfo;
                            break;
                        case Y_DeviceDataKind.Out:
                            yInfo.y_Address = y_adrs;
                            SetBitData(ref yInfo.outRegster, val, resetFlg);
                            mYInfoList[y_adrs] = yInfo;
                            break;
                        default:
                            // An unknown data kind is logged and returns false, and the stored
                            // entry is left as it was.
                            throw new Exception(Properties.Resources.ArgErrorMsg);
                    }
                    bRet = true;
                }
                else
                {
                    // 追加
                    PrjYInfo yInfo = new PrjYInfo();
                    switch (dataKind)
                    {
                        case Y_DeviceDataKind.Input0:
                            yInfo.y_Address = y_adrs;
                            SetBitData(ref yInfo.inputRegster0, val, resetFlg);
                            break;
                        case Y_DeviceDataKind.Input1:
                            yInfo.y_Address = y_adrs;
                            SetBitData(ref yInfo.inputRegster1, val, resetFlg);
                            break;
                        case Y_DeviceDataKind.Latch0:
                            yInfo.y_Address = y_adrs;
                            SetBitData(ref yInfo.latchRegster0, val, resetFlg);
                            break;
                        case Y_DeviceDataKind.Latch1:
                            yInfo.y_Address = y_adrs;
                            SetBitData(ref yInfo.latchRegster1, val, resetFlg);
                            break;
                        case Y_DeviceDataKind.Logic:
                            yInfo.y_Address = y_adrs;
                            SetBitData(ref yInfo.logicRegster, val, resetFlg);
                            break;
                        case Y_DeviceDataKind.Out:
                            yInfo.y_Address = y_adrs;
                            SetBitData(ref yInfo.outRegster, val, resetFlg);
                            break;
                        default:
                            // An unknown data kind throws before Add, so no partial entry is
                            // stored.
                            throw new Exception(Properties.Resources.ArgErrorMsg);
                    }
                    // Add is safe from duplicate keys here, because this branch only runs when the
                    // address is not already in the table.
                    mYInfoList.Add(y_adrs, yInfo);
                    bRet = true;
                }
            }
            catch (Exception e)
            {
                Logger.Warn(e.Message);
            }

            return bRet;
        }

        /// <summary>
        /// Y装置データ対象リストに存在する件数を返却する
        /// </summary>
        /// <param name="checkDataKind">判定種類</param>
        /// <param name="ad">判定する番号</param>
        /// <returns>存在する件数</returns>
        public int GetYDeviceConnections(Y_DeviceCheckDataKind checkDataKind, int ad)
        {
            // Counts the Y device entries in which the bit for ad is set in the register chosen by
            // checkDataKind.
            int retCnt = 0;

            // The table must not be null, or the foreach throws, since this method has no catch.
            foreach (KeyValuePair<ushort, PrjYInfo> yinfo in mYInfoList)
            {
                switch (checkDataKind)
                {
                    // Counter input and latch registers hold two bits per counter: bit ad*2 for
                    // the first input and bit ad*2+1 for the second. For example, ad 3 tests
                    // 0x0040 for the first and 0x0080 for the second.
                    case Y_DeviceCheckDataKind.Counter_Input0:
                        if ((yinfo.Value.inputRegster0 & (0x0001 << (ad * 2))) == (0x0001 << (ad * 2)))
                        {
                            retCnt++;
                        }
                        break;
                    case Y_DeviceCheckDataKind.Counter_Input1:
                        if ((yinfo.Value.inputRegster0 & (0x0001 << ((ad * 2) + 1))) == (0x0001 << ((ad * 2) + 1)))
                        {
                            retCnt++;
                        }
                        break;
                    case Y_DeviceCheckDataKind.Counter_Latch0:
                        if ((yinfo.Value.latchRegster0 & (0x0001 << (ad * 2))) == (0x0001 << (ad * 2)))
                        {
                            retCnt++;
                        }
                        break;
                    case Y_DeviceCheckDataKind.Counter_Latch1:
                        if ((yinfo.Value.latchRegster0 & (0x0001 << ((ad * 2) + 1))) == (0x0001 << ((ad * 2) + 1)))
                        {
                            retCnt++;
                        }
                        break;
                    // Logic and out registers hold one bit per unit number, so ad 5 tests 0x0020.
                    case Y_DeviceCheckDataKind.Logic_Input:
                        if ((yinfo.Value.logicRegster & (0x0001 << ad)) == (0x0001 << ad))
                        {
                            retCnt++;
                        }
                        break;
                    case Y_DeviceCheckDataKind.Out_Input:
                        if ((yinfo.Value.outRegster & (0x0001 << ad)) == (0x0001 << ad))
                        {
                            retCnt++;
                        }
                        break;
                    // Out difference bits come after the OUT bits: the bit position is UnitSetMax
                    // for OUT plus ad. For example, if UnitSetMax returned 4, ad 1 would test bit
                    // 5.
                    case Y_DeviceCheckDataKind.OutDif_Input:
                        if ((yinfo.Value.outRegster & (0x0001 << (UnitSetMax((int)UnitsKind.OUT) + ad))) == (0x0001 << (UnitSetMax((int)UnitsKind.OUT) + ad)))
                        {
                            retCnt++;
                        }
                        break;
                }
            }

            // Kinds not listed in the switch add nothing, so they return 0.
            return retCnt;
        }

        /// <summary>
        /// FPGA初期値を返却する
        /// </summary>
        /// <param name="address">FPGA情報アドレス</param>
        /// <param name="val">初期値</param>
        /// <returns>なし</returns>
        public void GetFPGAInitData(ushort address, ref ushort val)
        {
            // val is left unchanged when the initial table is null or has no entry for the
            // address, so the caller's preset value serves as the default.
            if ((mInitRegisterData != null) && (mInitRegisterData.ContainsKey(address)))
            {
                val = mInitRegisterData[address];
            }
        }

        /// <summary>
        /// 保存時のFPGA情報・・・0～8191の領域情報に設定データを加工する
        /// </summary>
        /// <param name="prjData">加工済みデータ([0]FPGA情報 [1]拡張情報)</param>
        /// <returns>(true:成功)</returns>
        public bool GetData4ProjectFormat(ref PrjFileStruct prjData)
        {
            // Returns true once all the steps have run. Any exception leaves the parts of prjData
            // already written in place and returns false.
            bool bRet = false;

            try
            {
                List<PrjExInfo> exInfotmp = new List<PrjExInfo>();

                // With the flag true, only changed entries are ORed over the initial register
                // data. prjData.fpgaData must already be allocated and large enough for every
                // address used.
                GetUnitsData(ref prjData.fpgaData, ref exInfotmp, true);

                prjData.exInfoNum = 0;
                // Extension records are copied into the fixed exInfo array, with exInfoNum as both
                // the index and the final count. More records than the array holds throws and ends
                // in the catch.
                while (prjData.exInfoNum < exInfotmp.Count)
                {
                    prjData.exInfo[prjData.exInfoNum] = exInfotmp[prjData.exInfoNum];
                    prjData.exInfoNum += 1;
                }

                List<PrjUserAddress> tmp;
                // User address records are copied the same way into userAdrs, with userAdrsNum as
                // both index and count.
                GetUserAddressData(out tmp);
                prjData.userAdrsNum = 0;
                while (prjData.userAdrsNum < tmp.Count)
                {
                    prjData.userAdrs[prjData.userAdrsNum] = tmp[prjData.userAdrsNum];
                    prjData.userAdrsNum += 1;
                }

                // Y装置をセットする
                PrjYInfo[] YData = null;
                // The save caller gets every Y entry. Each entry is placed at slot y_Address - 16,
                // so address 16 goes to slot 0 and address 31 to slot 15.
                GetYData(out YData, GetYData_Caller.ProjectWrite);
                if (YData != null)
                {
                    foreach (PrjYInfo yinfo in YData)
                    {
                        prjData.Y_Info[yinfo.y_Address - 16] = yinfo;
                    }
                }

                // Slots that were never filled still have y_Address 0 and get their address from
                // their index. For example, slot 3 becomes 19, so every slot carries an address
                // even without data.
                for (int loop = 0; loop < prjData.Y_Info.Length; loop++)
                {
                    if (prjData.Y_Info[loop].y_Address == 0)
                    {
                        prjData.Y_Info[loop].y_Address = (ushort)(loop + 16);
                    }
                }

                // 割込み情報設定
                GetInterruptData(ref prjData.interrupt);

                // GetInterruptData reports its own failure by setting prjData.interrupt to null
                // instead of throwing, so that case still reaches this line and returns true.
                bRet = true;
            }
            catch (Exception e)
            {
                Logger.Warn(e.Message);
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// 保存時のSSIエンコーダ情報データを加工する
        /// </summary>
        /// <param name="ssiData">加工済みデータ(出力)</param>
        /// <returns>件数</returns>
        public int GetData4ProjectFormat_SSI(ref SsiEncoderInfo ssiData)
        {
            // The return value counts the SSI units whose MyAD was 1 or 2.
            int cnt = 0;

            try
            {
                // ユニットからSSIユニットを取得
                foreach (KeyValuePair<string, UnitsBaseUC> value in mUnitsList)
                {
                    // At most two SSI units are taken, in mUnitsList order.
                    if (cnt >= 2) { break; }
                    if (value.Value.MyKind == UnitsKind.SSI)
                    {
                        SSIUnit ssi = value.Value as SSIUnit;
                        // Unlike GetSsiData, the slot comes from MyAD: 1 goes to ssi[0] and 2 to
                        // ssi[1]. SSI units with any other MyAD are ignored and not counted.
                        if ((ssi != null) && ((ssi.MyAD >= 1) && (ssi.MyAD <= 2)))
                        {
                            ssiData.ssi[ssi.MyAD - 1] = ssi.SSIData;
                            cnt++;
                        }
                    }
                }

                // addId is set after the loop whatever the count. It is skipped only when an
                // exception occurs, and then the error is logged.
                ssiData.addId = 2;
            }
            catch (Exception e)
            {
                Logger.Warn(e.Message);
            }

            return cnt;
        }

        /// <summary>
        /// 保存時のCompare情報(コンパレータユニット)を加工する
        /// </summary>
        /// <param name="compareData">加工済みデータ(出力)</param>
        /// <returns>件数</returns>
        public int GetData4ProjectFormat_Compare(ref CompareInfo compareData)
        {
            // Compare records are placed into a fixed array by position, not appended.
            int cnt = 0;

            try
            {
                // ユニットからコンパレータユニットを取得
                foreach (KeyValuePair<string, UnitsBaseUC> value in mUnitsList)
                {
                    // The limit of 16 is checked only before each top-level unit, against the same
                    // cnt that the method returns.
                    if (cnt >= 16) { break; }
                    if (value.Value.MyKind == UnitsKind.Counter)
                    {
                        CounterUnit cntunit = value.Value as CounterUnit;
                        if (cntunit != null)
                        {
                            foreach (KeyValuePair<string, UnitsBaseUC> valuePair in cntunit.DetailDiagram.CounterDataMng.CounterDetailList)
                            {
                                if (valuePair.Value.MyCounterDetailKind == CounterUnitsKind.Counter_Compare)
                                {
                                    Compare2 comp = valuePair.Value as Compare2;
                                    if (comp != null)
                                    {
                                        // The slot is the counter's MyAD times two plus the
                                        // compare detail's MyAD. For example, counter 3 with
                                        // compare 1 goes to slot 7. Unlike GetCompareData,
                                        // disabled compare records are copied as well. An index
                                        // outside the array throws and ends in the catch.
                                        int index = (cntunit.MyAD * 2) + comp.MyAD;
                                        compareData.compare[index] = comp.CompareInfo;
                                    }
                                }
                            }
                        }
                    }
                }

                // addId is set only when the whole loop finished without an exception.
                compareData.addId = 3;
            }
            catch (Exception e)
            {
                Logger.Warn(e.Message);
            }

            return cnt;
        }
    }
}
