/*
 * Builds the on-screen block for one counter/timer unit of an FPGA configuration. Its constructor
 * lays out input and output connectors according to the counter kind, works out the register
 * addresses each input connector drives, and reads their initial values through
 * mDataMng.GetFPGAInitData. Addresses come from two bases: MyFirstAddress for the first eight, and
 * a per-AD base (0x2400 + 0x400 × AD) for the two event blocks and the six latch/counter/event
 * select registers. A CounterDetailUC is created last, reached through DetailDiagram, and disposed
 * when the window handle is destroyed. Undo/redo goes through the nested UndoRedoInfo, which
 * captures base state, sub kind, select registers and detail, and can rebuild a unit with
 * CreateUnit.
 */
namespace FlexUnitTool {
    using FlexUnitTool.Properties;
    using log4net;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    /// <summary>
    /// A connector-bearing unit whose connector set depends on CounterKind. The 16-bit kinds get
    /// Latch1, Event2 and Event3 on both sides, and the unsigned 16-bit kind also gets a pattern
    /// generator output. The 32-bit kinds get a cam output instead.
    /// </summary>
    public class CounterUnit : WatchableBaseUC {
        /// <summary>
        /// One entry per NowLatchCounterEventSelIndex member, each at MyADAddress plus the matching
        /// offset. GetUndoRedo replaces the whole array, so a reference taken from
        /// LatchCounterEventSelect before a restore no longer points at the unit's array
        /// afterwards.
        /// </summary>
        private UnitsDataInfo[] mLatchCounterEventSelect;
        /// <summary>
        /// Detail diagram built at the end of the constructor from this unit. It is set to null in
        /// OnHandleDestroyed, after which SetUndoRedo, GetUndoRedo and ChkPastePossible would
        /// dereference null.
        /// </summary>
        private CounterDetailUC mDetail;
        /// <summary>
        /// Sub kind that the constructor reads to choose connectors and to decide which register
        /// blocks Latch0, Event0 and Event1 use.
        /// </summary>
        private CounterKind mMyCounterKind;
        /// <summary>
        /// log4net logger named after CounterUnit; it reports the exception that ends the
        /// constructor's connector loop.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Returns a select register's offset from the AD base, indexed in
        /// NowLatchCounterEventSelIndex order; for example adrs_AD18 (3) gives 0x18. A value
        /// outside 0..5 throws IndexOutOfRangeException.
        /// </summary>
        public ushort GetLatchCounterEventSelectAddAddress(NowLatchCounterEventSelIndex index) {
            return this.mLatchCounterEventSelectAddAddress[(int)index];
        }

        /// <summary>
        /// Base address per AD number, 0x400 apart: AD n maps to 0x2400 + 0x400 × n, so only AD 0
        /// to 7 survive the constructor's lookup. The same formula is written inline when the
        /// constructor builds the event address blocks.
        /// </summary>
        public readonly ushort[] CounterOffsetAddress = new ushort[] { 
            0x2400, 0x2800, 0x2c00, 0x3000, 0x3400, 0x3800, 0x3c00, 0x4000
         };
        /// <summary>
        /// Offsets added to MyADAddress for the six select registers, in
        /// NowLatchCounterEventSelIndex order. The decimal 20 is 0x14, matching adrs_AD14.
        /// </summary>
        private readonly ushort[] mLatchCounterEventSelectAddAddress = new ushort[] { 0x22, 0xa2, 0x12, 0x18, 20, 0x1a };
        /// <summary>
        /// Bit 13, OR-ed into the first register of each Input or Latch connector; for example an
        /// initial value of 0x0005 becomes 0x2005.
        /// </summary>
        private readonly ushort Y_CONNECTED_BIT = 0x2000;

        /// <summary>
        /// Works in order: connectors, then the address list, then each input connector's registers
        /// and initial data, and finally the select registers and the detail diagram. SuspendLayout
        /// and ResumeLayout keep the control from laying itself out after every connector is added.
        /// </summary>
        public CounterUnit(UnitsKind kind, CounterKind subKind, ushort address, int ad, string defName, string title, Point p, Size sz) : base(kind, address, ad, defName, title, p, sz) {
            this.SuspendLayout();
            this.mMyCounterKind = subKind;
            // Row index for the left column. Each row sits 30 pixels below the previous one,
            // starting at y = 30; the first call uses 0x23 × 0, which also gives 30.
            int stIndex = 0;
            base.AddConnector(ConnectorUC.ConnectorKind.INPUT, ConnectorUC.ConnectorType.Input, ConnectorLabel.Input0.ToString(), string.Format(Resources.Input_Format, 0), new Point(0, 30 + (0x23 * stIndex)), new System.Drawing.Color[] { ConnectorUC.ColorNo003, ConnectorUC.ColorNo003 });
            stIndex++;
            base.AddConnector(ConnectorUC.ConnectorKind.INPUT, ConnectorUC.ConnectorType.Input, ConnectorLabel.Input1.ToString(), string.Format(Resources.Input_Format, 1), new Point(0, 30 + (30 * stIndex)), new System.Drawing.Color[] { ConnectorUC.ColorNo003, ConnectorUC.ColorNo003 });
            stIndex++;
            base.AddConnector(ConnectorUC.ConnectorKind.INPUT, ConnectorUC.ConnectorType.Latch, ConnectorLabel.Latch0.ToString(), string.Format(Resources.Latch_Format, 0), new Point(0, 30 + (30 * stIndex)), new System.Drawing.Color[] { ConnectorUC.ColorNo003, ConnectorUC.ColorNo003 });
            stIndex++;
            // Latch1 exists only on 16-bit kinds, but the increment after this if always runs.
            // Other kinds therefore keep an empty row 3, and their Event0 still sits at row 4 (y =
            // 150).
            if ((this.mMyCounterKind == CounterKind.CounterTimer16bit_signed) || (this.mMyCounterKind == CounterKind.CounterTimer16bit_unsigned)) {
                base.AddConnector(ConnectorUC.ConnectorKind.INPUT, ConnectorUC.ConnectorType.Latch, ConnectorLabel.Latch1.ToString(), string.Format(Resources.Latch_Format, 1), new Point(0, 30 + (30 * stIndex)), new System.Drawing.Color[] { ConnectorUC.ColorNo003, ConnectorUC.ColorNo003 });
            }
            stIndex++;
            base.AddConnector(ConnectorUC.ConnectorKind.INPUT, ConnectorUC.ConnectorType.Event, ConnectorLabel.Event0.ToString(), string.Format(Resources.Event_Format, 0), new Point(0, 30 + (30 * stIndex)), new System.Drawing.Color[] { ConnectorUC.ColorNo008, ConnectorUC.ColorNo008 });
            stIndex++;
            base.AddConnector(ConnectorUC.ConnectorKind.INPUT, ConnectorUC.ConnectorType.Event, ConnectorLabel.Event1.ToString(), string.Format(Resources.Event_Format, 1), new Point(0, 30 + (30 * stIndex)), new System.Drawing.Color[] { ConnectorUC.ColorNo008, ConnectorUC.ColorNo008 });
            // On 16-bit kinds Event2 and Event3 take rows 6 and 7, and the encoder then lands on
            // row 8 (y = 270). On other kinds the encoder is on row 6 (y = 210).
            if ((this.mMyCounterKind == CounterKind.CounterTimer16bit_signed) || (this.mMyCounterKind == CounterKind.CounterTimer16bit_unsigned)) {
                stIndex++;
                base.AddConnector(ConnectorUC.ConnectorKind.INPUT, ConnectorUC.ConnectorType.Event, ConnectorLabel.Event2.ToString(), string.Format(Resources.Event_Format, 2), new Point(0, 30 + (30 * stIndex)), new System.Drawing.Color[] { ConnectorUC.ColorNo008, ConnectorUC.ColorNo008 });
                stIndex++;
                base.AddConnector(ConnectorUC.ConnectorKind.INPUT, ConnectorUC.ConnectorType.Event, ConnectorLabel.Event3.ToString(), string.Format(Resources.Event_Format, 3), new Point(0, 30 + (30 * stIndex)), new System.Drawing.Color[] { ConnectorUC.ColorNo008, ConnectorUC.ColorNo008 });
            }
            stIndex++;
            base.AddConnector(ConnectorUC.ConnectorKind.INPUT, ConnectorUC.ConnectorType.Encoder, ConnectorLabel.AbsoluteEncoder.ToString(), Resources.AbsoluteEncoder, new Point(0, 30 + (30 * stIndex)), new System.Drawing.Color[] { ConnectorUC.ColorNo005, ConnectorUC.ColorNo005 });
            // The right column restarts at row 0, at x = Width - 20.
            stIndex = 0;
            base.AddConnector(ConnectorUC.ConnectorKind.OUTPUT, ConnectorUC.ConnectorType.Output, ConnectorLabel.Output0.ToString(), string.Format(Resources.Output_Format, 0), new Point(base.Width - 20, 30 + (0x23 * stIndex)), new System.Drawing.Color[] { ConnectorUC.ColorNo007, ConnectorUC.ColorNo010 });
            stIndex++;
            base.AddConnector(ConnectorUC.ConnectorKind.OUTPUT, ConnectorUC.ConnectorType.Output, ConnectorLabel.Event0.ToString(), string.Format(Resources.Event_Format, 0), new Point(base.Width - 20, 30 + (30 * stIndex)), new System.Drawing.Color[] { ConnectorUC.ColorNo008, ConnectorUC.ColorNo008 });
            stIndex++;
            base.AddConnector(ConnectorUC.ConnectorKind.OUTPUT, ConnectorUC.ConnectorType.Output, ConnectorLabel.Event1.ToString(), string.Format(Resources.Event_Format, 1), new Point(base.Width - 20, 30 + (30 * stIndex)), new System.Drawing.Color[] { ConnectorUC.ColorNo008, ConnectorUC.ColorNo008 });
            if ((this.mMyCounterKind == CounterKind.CounterTimer16bit_signed) || (this.mMyCounterKind == CounterKind.CounterTimer16bit_unsigned)) {
                stIndex++;
                base.AddConnector(ConnectorUC.ConnectorKind.OUTPUT, ConnectorUC.ConnectorType.Output, ConnectorLabel.Event2.ToString(), string.Format(Resources.Event_Format, 2), new Point(base.Width - 20, 30 + (30 * stIndex)), new System.Drawing.Color[] { ConnectorUC.ColorNo008, ConnectorUC.ColorNo008 });
                stIndex++;
                base.AddConnector(ConnectorUC.ConnectorKind.OUTPUT, ConnectorUC.ConnectorType.Output, ConnectorLabel.Event3.ToString(), string.Format(Resources.Event_Format, 3), new Point(base.Width - 20, 30 + (30 * stIndex)), new System.Drawing.Color[] { ConnectorUC.ColorNo008, ConnectorUC.ColorNo008 });
                // Only the unsigned 16-bit kind gets the pattern generator output, placed on row 5
                // (y = 180).
                if (this.mMyCounterKind == CounterKind.CounterTimer16bit_unsigned) {
                    stIndex++;
                    base.AddConnector(ConnectorUC.ConnectorKind.OUTPUT, ConnectorUC.ConnectorType.PGOutput, ConnectorLabel.PGOutput.ToString(), Resources.PatternGeneratorOutput, new Point(base.Width - 20, 30 + (30 * stIndex)), new System.Drawing.Color[] { ConnectorUC.ColorNo007, ConnectorUC.ColorNo007 });
                    stIndex += 2;
                }
                else {
                    stIndex += 3;
                }
            }
            // 32-bit kinds skip the Event2/Event3 block, so stIndex is still 2 here and the cam
            // output goes on row 3 (y = 120).
            if ((this.mMyCounterKind == CounterKind.CounterTimer32bit_signed) || (this.mMyCounterKind == CounterKind.CounterTimer32bit_unsigned)) {
                stIndex++;
                base.AddConnector(ConnectorUC.ConnectorKind.OUTPUT, ConnectorUC.ConnectorType.CamOutput, ConnectorLabel.CamOutput.ToString(), Resources.CamOutput, new Point(base.Width - 20, 30 + (30 * stIndex)), new System.Drawing.Color[] { ConnectorUC.ColorNo007, ConnectorUC.ColorNo007 });
            }
            // First eight addresses are MyFirstAddress + 0, 2, ..., 14, which are indices 0 to 7
            // of MyConnectorAddressListIndex.
            for (int j = 0; j <= 14; j += 2) {
                this.MyConnectorAddressList.Add((ushort)(base.MyFirstAddress + j));
            }
            // Two blocks of eight from the AD base. i = 0 gives offsets 0x68 to 0x76 (indices 8 to
            // 15), and i = 1 gives 0xE8 to 0xF6 (indices 16 to 23). For AD 1, index 8 is 0x2868
            // and index 16 is 0x28E8.
            for (int i = 0; i < 2; i++) {
                for (int j = 0; j <= 14; j += 2) {
                    this.MyConnectorAddressList.Add((ushort)(((0x2400 + (0x400 * base.MyAD)) + 0x68) + (0x80 * i) + j));
                }
            }
            // Only INPUT connectors are given registers here; outputs keep whatever AddConnector
            // set.
            foreach (KeyValuePair<string, ConnectorUC> pair in base.Connector) {
                ConnectorLabel label;
                ushort data;
                if (pair.Value.ConnectKind == ConnectorUC.ConnectorKind.INPUT) {
                    // The label is the part after '_' in the dictionary key. Keys that don't split
                    // into exactly two parts are skipped.
                    string[] name = pair.Key.Split(new char[] { '_' });
                    if (name.Length != 2) {
                        continue;
                    }
                    try {
                        label = (ConnectorLabel)Enum.Parse(typeof(ConnectorLabel), name[1]);
                        data = 0;
                        // Each case takes addresses from the list by index and reads their initial
                        // values. The Count checks make a case do nothing when the list is shorter
                        // than the highest index that check covers.
                        switch (label) {
                            // Input0 uses list indices 0 and 1, Input1 uses 2 and 3, Latch0 uses 4
                            // and 5 (plus 6 and 7 on 32-bit kinds), and Latch1 uses 6 and 7.
                            case ConnectorLabel.Input0:
                                // Two registers per connector. The first gets Y_CONNECTED_BIT and
                                // is flagged changed; the second keeps its initial value and is
                                // not flagged.
                                if (this.mMyConnectorAddressList.Count <= 1) {
                                    break;
                                }
                                pair.Value.RegAddr[0] = this.mMyConnectorAddressList[(int)MyConnectorAddressListIndex.add1__0];
                                this.mDataMng.GetFPGAInitData(pair.Value.RegAddr[0], ref data);
                                pair.Value.RegData[0] = (ushort)(data | this.Y_CONNECTED_BIT);
                                pair.Value.Changed[0] = true;
                                pair.Value.RegAddr[1] = this.mMyConnectorAddressList[(int)MyConnectorAddressListIndex.add1__2];
                                this.mDataMng.GetFPGAInitData(pair.Value.RegAddr[1], ref data);
                                pair.Value.RegData[1] = data;
                                break;

                            case ConnectorLabel.Input1:
                                if (this.mMyConnectorAddressList.Count <= 3) {
                                    break;
                                }
                                pair.Value.RegAddr[0] = this.mMyConnectorAddressList[(int)MyConnectorAddressListIndex.add1__4];
                                this.mDataMng.GetFPGAInitData(pair.Value.RegAddr[0], ref data);
                                pair.Value.RegData[0] = (ushort)(data | this.Y_CONNECTED_BIT);
                                pair.Value.Changed[0] = true;
                                pair.Value.RegAddr[1] = this.mMyConnectorAddressList[(int)MyConnectorAddressListIndex.add1__6];
                                this.mDataMng.GetFPGAInitData(pair.Value.RegAddr[1], ref data);
                                pair.Value.RegData[1] = data;
                                break;

                            case ConnectorLabel.Latch0:
                                if (this.mMyConnectorAddressList.Count <= 5) {
                                    break;
                                }
                                pair.Value.RegAddr[0] = this.mMyConnectorAddressList[(int)MyConnectorAddressListIndex.add1__8];
                                this.mDataMng.GetFPGAInitData(pair.Value.RegAddr[0], ref data);
                                pair.Value.RegData[0] = (ushort)(data | this.Y_CONNECTED_BIT);
                                pair.Value.Changed[0] = true;
                                pair.Value.RegAddr[1] = this.mMyConnectorAddressList[(int)MyConnectorAddressListIndex.add1__A];
                                this.mDataMng.GetFPGAInitData(pair.Value.RegAddr[1], ref data);
                                pair.Value.RegData[1] = data;
                                // 32-bit kinds have no Latch1 connector, so here Latch0 also takes
                                // the registers at indices 6 and 7 that Latch1 uses on 16-bit
                                // kinds. The first of these is again marked with Y_CONNECTED_BIT
                                // and flagged changed.
                                if ((this.mMyCounterKind == CounterKind.CounterTimer32bit_signed) || (this.mMyCounterKind == CounterKind.CounterTimer32bit_unsigned)) {
                                    pair.Value.RegAddr[2] = this.mMyConnectorAddressList[(int)MyConnectorAddressListIndex.add1__C];
                                    this.mDataMng.GetFPGAInitData(pair.Value.RegAddr[2], ref data);
                                    pair.Value.RegData[2] = (ushort)(data | this.Y_CONNECTED_BIT);
                                    pair.Value.Changed[2] = true;
                                    pair.Value.RegAddr[3] = this.mMyConnectorAddressList[(int)MyConnectorAddressListIndex.add1__E];
                                    this.mDataMng.GetFPGAInitData(pair.Value.RegAddr[3], ref data);
                                    pair.Value.RegData[3] = data;
                                }
                                break;

                            case ConnectorLabel.Latch1:
                                if (this.mMyConnectorAddressList.Count <= 7) {
                                    break;
                                }
                                pair.Value.RegAddr[0] = this.mMyConnectorAddressList[(int)MyConnectorAddressListIndex.add1__C];
                                this.mDataMng.GetFPGAInitData(pair.Value.RegAddr[0], ref data);
                                pair.Value.RegData[0] = (ushort)(data | this.Y_CONNECTED_BIT);
                                pair.Value.Changed[0] = true;
                                pair.Value.RegAddr[1] = this.mMyConnectorAddressList[(int)MyConnectorAddressListIndex.add1__E];
                                this.mDataMng.GetFPGAInitData(pair.Value.RegAddr[1], ref data);
                                pair.Value.RegData[1] = data;
                                break;

                            case ConnectorLabel.Event0:
                                // 16-bit kinds map Event0 to the first event block (indices 8 to
                                // 11). 32-bit kinds map it to the second block (16 to 19), which
                                // Event2 uses on 16-bit kinds. Event registers are copied
                                // unchanged and not flagged changed.
                                if ((this.mMyCounterKind != CounterKind.CounterTimer32bit_signed) && (this.mMyCounterKind != CounterKind.CounterTimer32bit_unsigned)) {
                                    if (this.MyConnectorAddressList.Count <= 11) {
                                        break;
                                    }
                                    pair.Value.RegAddr[0] = this.mMyConnectorAddressList[(int)MyConnectorAddressListIndex.add__68];
                                    this.mDataMng.GetFPGAInitData(pair.Value.RegAddr[0], ref data);
                                    pair.Value.RegData[0] = data;
                                    pair.Value.RegAddr[1] = this.mMyConnectorAddressList[(int)MyConnectorAddressListIndex.add__6A];
                                    this.mDataMng.GetFPGAInitData(pair.Value.RegAddr[1], ref data);
                                    pair.Value.RegData[1] = data;
                                    pair.Value.RegAddr[2] = this.mMyConnectorAddressList[(int)MyConnectorAddressListIndex.add__6C];
                                    this.mDataMng.GetFPGAInitData(pair.Value.RegAddr[2], ref data);
                                    pair.Value.RegData[2] = data;
                                    pair.Value.RegAddr[3] = this.mMyConnectorAddressList[(int)MyConnectorAddressListIndex.add__6E];
                                    this.mDataMng.GetFPGAInitData(pair.Value.RegAddr[3], ref data);
                                    pair.Value.RegData[3] = data;
                                    break;
                                }
                                if (this.mMyConnectorAddressList.Count <= 0x13) {
                                    break;
                                }
                                pair.Value.RegAddr[0] = this.mMyConnectorAddressList[(int)MyConnectorAddressListIndex.add__E8];
                                this.mDataMng.GetFPGAInitData(pair.Value.RegAddr[0], ref data);
                                pair.Value.RegData[0] = data;
                                pair.Value.RegAddr[1] = this.mMyConnectorAddressList[(int)MyConnectorAddressListIndex.add__EA];
                                this.mDataMng.GetFPGAInitData(pair.Value.RegAddr[1], ref data);
                                pair.Value.RegData[1] = data;
                                pair.Value.RegAddr[2] = this.mMyConnectorAddressList[(int)MyConnectorAddressListIndex.add__EC];
                                this.mDataMng.GetFPGAInitData(pair.Value.RegAddr[2], ref data);
                                pair.Value.RegData[2] = data;
                                pair.Value.RegAddr[3] = this.mMyConnectorAddressList[(int)MyConnectorAddressListIndex.add__EE];
                                this.mDataMng.GetFPGAInitData(pair.Value.RegAddr[3], ref data);
                                pair.Value.RegData[3] = data;
                                break;

                            case ConnectorLabel.Event1:
                                // Same split as Event0: Event1 uses indices 12 to 15 on 16-bit
                                // kinds, and 20 to 23 (Event3's block on 16-bit kinds) on 32-bit
                                // kinds.
                                if ((this.mMyCounterKind != CounterKind.CounterTimer32bit_signed) && (this.mMyCounterKind != CounterKind.CounterTimer32bit_unsigned)) {
                                    if (this.MyConnectorAddressList.Count <= 15) {
                                        break;
                                    }
                                    pair.Value.RegAddr[0] = this.mMyConnectorAddressList[(int)MyConnectorAddressListIndex.add__70];
                                    this.mDataMng.GetFPGAInitData(pair.Value.RegAddr[0], ref data);
                                    pair.Value.RegData[0] = data;
                                    pair.Value.RegAddr[1] = this.mMyConnectorAddressList[(int)MyConnectorAddressListIndex.add__72];
                                    this.mDataMng.GetFPGAInitData(pair.Value.RegAddr[1], ref data);
                                    pair.Value.RegData[1] = data;
                                    pair.Value.RegAddr[2] = this.mMyConnectorAddressList[(int)MyConnectorAddressListIndex.add__74];
                                    this.mDataMng.GetFPGAInitData(pair.Value.RegAddr[2], ref data);
                                    pair.Value.RegData[2] = data;
                                    pair.Value.RegAddr[3] = this.mMyConnectorAddressList[(int)MyConnectorAddressListIndex.add__76];
                                    this.mDataMng.GetFPGAInitData(pair.Value.RegAddr[3], ref data);
                                    pair.Value.RegData[3] = data;
                                    break;
                                }
                                if (this.MyConnectorAddressList.Count <= 0x17) {
                                    break;
                                }
                                pair.Value.RegAddr[0] = this.mMyConnectorAddressList[(int)MyConnectorAddressListIndex.add__F0];
                                this.mDataMng.GetFPGAInitData(pair.Value.RegAddr[0], ref data);
                                pair.Value.RegData[0] = data;
                                pair.Value.RegAddr[1] = this.mMyConnectorAddressList[(int)MyConnectorAddressListIndex.add__F2];
                                this.mDataMng.GetFPGAInitData(pair.Value.RegAddr[1], ref data);
                                pair.Value.RegData[1] = data;
                                pair.Value.RegAddr[2] = this.mMyConnectorAddressList[(int)MyConnectorAddressListIndex.add__F4];
                                this.mDataMng.GetFPGAInitData(pair.Value.RegAddr[2], ref data);
                                pair.Value.RegData[2] = data;
                                pair.Value.RegAddr[3] = this.mMyConnectorAddressList[(int)MyConnectorAddressListIndex.add__F6];
                                this.mDataMng.GetFPGAInitData(pair.Value.RegAddr[3], ref data);
                                pair.Value.RegData[3] = data;
                                break;

                            // The constructor adds Event2 and Event3 input connectors only for
                            // 16-bit kinds. They use the second event block: indices 16 to 19 for
                            // Event2 and 20 to 23 for Event3.
                            case ConnectorLabel.Event2:
                                if (this.MyConnectorAddressList.Count <= 0x13) {
                                    break;
                                }
                                pair.Value.RegAddr[0] = this.mMyConnectorAddressList[(int)MyConnectorAddressListIndex.add__E8];
                                this.mDataMng.GetFPGAInitData(pair.Value.RegAddr[0], ref data);
                                pair.Value.RegData[0] = data;
                                pair.Value.RegAddr[1] = this.mMyConnectorAddressList[(int)MyConnectorAddressListIndex.add__EA];
                                this.mDataMng.GetFPGAInitData(pair.Value.RegAddr[1], ref data);
                                pair.Value.RegData[1] = data;
                                pair.Value.RegAddr[2] = this.mMyConnectorAddressList[(int)MyConnectorAddressListIndex.add__EC];
                                this.mDataMng.GetFPGAInitData(pair.Value.RegAddr[2], ref data);
                                pair.Value.RegData[2] = data;
                                pair.Value.RegAddr[3] = this.mMyConnectorAddressList[(int)MyConnectorAddressListIndex.add__EE];
                                this.mDataMng.GetFPGAInitData(pair.Value.RegAddr[3], ref data);
                                pair.Value.RegData[3] = data;
                                break;

                            case ConnectorLabel.Event3:
                                if (this.MyConnectorAddressList.Count <= 0x17) {
                                    break;
                                }
                                pair.Value.RegAddr[0] = this.mMyConnectorAddressList[(int)MyConnectorAddressListIndex.add__F0];
                                this.mDataMng.GetFPGAInitData(pair.Value.RegAddr[0], ref data);
                                pair.Value.RegData[0] = data;
                                pair.Value.RegAddr[1] = this.mMyConnectorAddressList[(int)MyConnectorAddressListIndex.add__F2];
                                this.mDataMng.GetFPGAInitData(pair.Value.RegAddr[1], ref data);
                                pair.Value.RegData[1] = data;
                                pair.Value.RegAddr[2] = this.mMyConnectorAddressList[(int)MyConnectorAddressListIndex.add__F4];
                                this.mDataMng.GetFPGAInitData(pair.Value.RegAddr[2], ref data);
                                pair.Value.RegData[2] = data;
                                pair.Value.RegAddr[3] = this.mMyConnectorAddressList[(int)MyConnectorAddressListIndex.add__F6];
                                this.mDataMng.GetFPGAInitData(pair.Value.RegAddr[3], ref data);
                                pair.Value.RegData[3] = data;
                                break;

                            // Labels with no case here, such as the absolute encoder, get all four
                            // addresses and values set to 0.
                            default:
                                pair.Value.RegAddr[0] = 0;
                                pair.Value.RegData[0] = 0;
                                pair.Value.RegAddr[1] = 0;
                                pair.Value.RegData[1] = 0;
                                pair.Value.RegAddr[2] = 0;
                                pair.Value.RegData[2] = 0;
                                pair.Value.RegAddr[3] = 0;
                                pair.Value.RegData[3] = 0;
                                break;
                        }
                        continue;
                    }
                    catch (Exception e) {
                        Logger.Warn(e.Message);
                        break;
                    }
                }
            }
            // MyAD indexes the eight-entry table, so it must be 0 to 7; for example AD 2 gives
            // 0x2C00.
            this.MyADAddress = this.CounterOffsetAddress[base.MyAD];
            // One select register per enum member (six in all), each at MyADAddress plus its
            // offset, with value 0 and the changed flag false. For AD 2, adrs_AD22 lands at
            // 0x2C22.
            this.mLatchCounterEventSelect = new UnitsDataInfo[Enum.GetValues(typeof(NowLatchCounterEventSelIndex)).Length];
            for (int i = 0; i < this.mLatchCounterEventSelect.Length; i++) {
                this.mLatchCounterEventSelect[i] = new UnitsDataInfo(UnitsDataKind.FPGA, (ushort)(this.MyADAddress + this.GetLatchCounterEventSelectAddAddress((NowLatchCounterEventSelIndex)i)), 0, false);
            }
            this.mDetail = new CounterDetailUC(this);
            this.ResumeLayout();
        }

        /// <summary>
        /// Disposes the detail diagram and empties the address list before the base handles
        /// destruction; mDetail is null afterwards.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e) {
            if (this.mDetail != null) {
                this.mDetail.Dispose();
                this.mDetail = null;
            }
            this.MyConnectorAddressList.Clear();
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Stores a reference to the unit's own select array, so later edits to those entries show
        /// in the record until GetUndoRedo gives the unit a new array. The base part of the record
        /// is filled by the UndoRedoInfo constructor.
        /// </summary>
        public void SetUndoRedo(UndoRedoInfo undoRedo) {
            undoRedo.mLatchCounterEventSelect = this.LatchCounterEventSelect;
            this.mDetail.SetUndoRedo(undoRedo.mDetail);
        }

        /// <summary>
        /// Restores base state first. It then copies the saved select entries into a new array
        /// sized from the record, so the unit takes the record's length. The detail diagram is
        /// restored last.
        /// </summary>
        public void GetUndoRedo(UndoRedoInfo undoRedo) {
            int i;
            base.GetUndoRedo(undoRedo.baseUndoRedo);
            this.mLatchCounterEventSelect = new UnitsDataInfo[undoRedo.mLatchCounterEventSelect.Length];
            for (i = 0; i < undoRedo.mLatchCounterEventSelect.Length; i++) {
                this.mLatchCounterEventSelect[i] = undoRedo.mLatchCounterEventSelect[i];
            }
            this.mDetail.GetUndoRedo(undoRedo.mDetail);
        }

        /// <summary>
        /// Resets the value and changed flag of every select register and keeps their addresses.
        /// </summary>
        public void InitLatchCounterEventSelect() {
            for (int i = 0; i < this.mLatchCounterEventSelect.Length; i++) {
                this.mLatchCounterEventSelect[i].value = 0;
                this.mLatchCounterEventSelect[i].changed = false;
            }
        }

        /// <summary>
        /// Returns -1 as soon as any Counter_Counter_Timer detail that casts to CounterTimer has
        /// PresetConnectorEnable false; otherwise it returns 0, including when the list is empty.
        /// Items of that kind that are not CounterTimer are ignored.
        /// </summary>
        public int ChkPastePossible() {
            foreach (KeyValuePair<string, UnitsBaseUC> pair in this.DetailDiagram.CounterDataMng.CounterDetailList) {
                if (pair.Value.MyCounterDetailKind == CounterUnitsKind.Counter_Counter_Timer) {
                    CounterTimer _timer = pair.Value as CounterTimer;
                    if ((_timer != null) && !_timer.PresetConnectorEnable) {
                        return -1;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns the unit's own array, not a copy.
        /// </summary>
        public UnitsDataInfo[] LatchCounterEventSelect =>
            this.mLatchCounterEventSelect;

        public CounterDetailUC DetailDiagram =>
            this.mDetail;

        /// <summary>
        /// The setter only stores the kind. Connectors and registers already built by the
        /// constructor are not rebuilt.
        /// </summary>
        public CounterKind MyCounterKind { get => this.mMyCounterKind; set => mMyCounterKind = value; }

        /// <summary>
        /// AD base taken from CounterOffsetAddress and set once in the constructor.
        /// </summary>
        public ushort MyADAddress { get; private set; }


        [Serializable]
        public class UndoRedoInfo {
            public UnitsBaseUC.UndoRedoInfo baseUndoRedo;
            public CounterKind mSubKind;
            public UnitsDataInfo[] mLatchCounterEventSelect;
            public CounterDetailUC.UndoRedoInfo mDetail;

            /// <summary>
            /// Captures base state and sub kind and starts with an empty detail record. The select
            /// registers and detail contents are filled when CounterUnit.SetUndoRedo is called with
            /// this record.
            /// </summary>
            public UndoRedoInfo(CounterUnit unit) {
                this.baseUndoRedo = new UnitsBaseUC.UndoRedoInfo(unit);
                unit.SetUndoRedo(this.baseUndoRedo);
                // The width is stored 40 less than recorded (for example 200 becomes 160), and
                // CreateUnit passes that reduced size to the constructor.
                this.baseUndoRedo.mSize = new Size(this.baseUndoRedo.mSize.Width - 40, this.baseUndoRedo.mSize.Height);
                this.mSubKind = unit.MyCounterKind;
                this.mDetail = new CounterDetailUC.UndoRedoInfo();
            }

            /// <summary>
            /// The new unit gets freshly computed connectors and registers. Saved select registers
            /// and detail are applied separately, by GetUndoRedo.
            /// </summary>
            public CounterUnit CreateUnit() =>
                new CounterUnit(this.baseUndoRedo.mKind, this.mSubKind, this.baseUndoRedo.mFirstAddress, this.baseUndoRedo.mAd, this.baseUndoRedo.mDefaultName, this.baseUndoRedo.mTitleName, this.baseUndoRedo.mLocation, this.baseUndoRedo.mSize);
        }

        /// <summary>
        /// Positions in MyConnectorAddressList, where each suffix is that entry's offset: add1__
        /// entries count from MyFirstAddress, add__ entries from the AD base.
        /// </summary>
        private enum MyConnectorAddressListIndex {
            add1__0 = 0,
            add1__2 = 1,
            add1__4 = 2,
            add1__6 = 3,
            add1__8 = 4,
            add1__A = 5,
            add1__C = 6,
            add1__E = 7,
            add__68 = 8,
            add__6A = 9,
            add__6C = 10,
            add__6E = 11,
            add__70 = 12,
            add__72 = 13,
            add__74 = 14,
            add__76 = 15,
            add__E8 = 16,
            add__EA = 17,
            add__EC = 18,
            add__EE = 19,
            add__F0 = 20,
            add__F2 = 21,
            add__F4 = 22,
            add__F6 = 23
        }

        /// <summary>
        /// Indexes both mLatchCounterEventSelectAddAddress and mLatchCounterEventSelect; each
        /// suffix is that register's offset from the AD base.
        /// </summary>
        public enum NowLatchCounterEventSelIndex {
            adrs_AD22 = 0,
            adrs_ADA2 = 1,
            adrs_AD12 = 2,
            adrs_AD18 = 3,
            adrs_AD14 = 4,
            adrs_AD1A = 5
        }
    }
}
