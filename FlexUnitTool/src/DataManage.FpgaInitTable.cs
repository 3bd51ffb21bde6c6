/*
 * Fills the shared field mInitRegisterData with a default FPGA register table, keyed by 16-bit
 * register address with a 16-bit start value, for the input, output, analog and communication
 * register groups. CreateFPGAInitTable is the single method here: it drops any previous table,
 * allocates a new Dictionary, then adds every address with Dictionary.Add in a fixed sequence.
 * Because Add throws on a repeated key, the build also proves that no address appears twice. Any
 * exception is logged and the field is set to null. After the call the field holds either the
 * complete table or null, never a partial one.
 */
using System;
using System.Collections.Generic;

namespace FlexUnitTool {
    public partial class DataManage : IDisposable {
        /// <summary>
        /// Private, with no arguments and no return value; its only output is the state of
        /// mInitRegisterData. Every key and value is written as an int literal but converts
        /// implicitly to ushort because each constant lies in 0 to 0xFFFF; a literal above 0xFFFF
        /// would not compile against Dictionary&lt;ushort, ushort&gt;.Add. Calling it again
        /// rebuilds the table from scratch, so values changed in the previous table are not carried
        /// over.
        /// </summary>
        private void CreateFPGAInitTable() {
            // An earlier table is emptied before the reference is dropped. Clear acts on the
            // dictionary object itself, so any other variable still pointing at the old table sees
            // it become empty too, not just this field letting go of it.
            if (mInitRegisterData != null) {
                mInitRegisterData.Clear();
                // The null lasts only until the next statement assigns a new table, so once this
                // method returns the field is null only when the build below fails.
                mInitRegisterData = null;
            }

            // A new dictionary with default capacity that grows as entries are added. Keys are
            // unique, so each register address carries exactly one start value, and lookups by
            // address take constant time on average. The library does not define the enumeration
            // order of Dictionary, so code that needs addresses in ascending order must sort the
            // keys instead of relying on the order of the Add calls below.
            mInitRegisterData = new Dictionary<ushort, ushort>();

            // Everything from here to the last Add is one unit: the first exception skips all
            // remaining entries and jumps to the catch, which throws away what was built. The most
            // likely throw is ArgumentException from Add when an address is already in the table.
            // Adding or moving a register must therefore keep every key distinct across all
            // groups, not only within its own block.
            try {
                // Digital-input channels 1 to 8 each occupy a 0x10-wide window starting at 0x1000,
                // with five registers at offsets 0, 2, 4, 6 and 8. Channel n starts at 0x1000 + (n
                // - 1) * 0x10, so channel 3 starts at 0x1020 and its last register is 0x1028.
                // Offsets 0xA to 0xE of each window get no entry.
                mInitRegisterData.Add(0x1000, 0x00);//DI1_CFG
                mInitRegisterData.Add(0x1002, 0x00);//DI1_DB
                mInitRegisterData.Add(0x1004, 0x00);//DI1_EVCFG
                mInitRegisterData.Add(0x1006, 0x00);//DI1_RECTIME
                mInitRegisterData.Add(0x1008, 0x00);//DI1_FILTTIME

                // Channel 2 traced: 0x1000 + 1 * 0x10 = 0x1010, and its five registers are 0x1010
                // to 0x1018 in steps of 2, all starting at zero.
                mInitRegisterData.Add(0x1010, 0x00);//DI2_CFG
                mInitRegisterData.Add(0x1012, 0x00);//DI2_DB
                mInitRegisterData.Add(0x1014, 0x00);//DI2_EVCFG
                mInitRegisterData.Add(0x1016, 0x00);//DI2_RECTIME
                mInitRegisterData.Add(0x1018, 0x00);//DI2_FILTTIME

                mInitRegisterData.Add(0x1020, 0x00);//DI3_CFG
                mInitRegisterData.Add(0x1022, 0x00);//DI3_DB
                mInitRegisterData.Add(0x1024, 0x00);//DI3_EVCFG
                mInitRegisterData.Add(0x1026, 0x00);//DI3_RECTIME
                mInitRegisterData.Add(0x1028, 0x00);//DI3_FILTTIME

                mInitRegisterData.Add(0x1030, 0x00);//DI4_CFG
                mInitRegisterData.Add(0x1032, 0x00);//DI4_DB
                mInitRegisterData.Add(0x1034, 0x00);//DI4_EVCFG
                mInitRegisterData.Add(0x1036, 0x00);//DI4_RECTIME
                mInitRegisterData.Add(0x1038, 0x00);//DI4_FILTTIME

                mInitRegisterData.Add(0x1040, 0x00);//DI5_CFG
                mInitRegisterData.Add(0x1042, 0x00);//DI5_DB
                mInitRegisterData.Add(0x1044, 0x00);//DI5_EVCFG
                mInitRegisterData.Add(0x1046, 0x00);//DI5_RECTIME
                mInitRegisterData.Add(0x1048, 0x00);//DI5_FILTTIME

                mInitRegisterData.Add(0x1050, 0x00);//DI6_CFG
                mInitRegisterData.Add(0x1052, 0x00);//DI6_DB
                mInitRegisterData.Add(0x1054, 0x00);//DI6_EVCFG
                mInitRegisterData.Add(0x1056, 0x00);//DI6_RECTIME
                mInitRegisterData.Add(0x1058, 0x00);//DI6_FILTTIME

                mInitRegisterData.Add(0x1060, 0x00);//DI7_CFG
                mInitRegisterData.Add(0x1062, 0x00);//DI7_DB
                mInitRegisterData.Add(0x1064, 0x00);//DI7_EVCFG
                mInitRegisterData.Add(0x1066, 0x00);//DI7_RECTIME
                mInitRegisterData.Add(0x1068, 0x00);//DI7_FILTTIME

                // Channel 8 ends this first run at 0x1078. The next group starts at 0x1080 with no
                // gap, so the 0x10 stride runs unbroken up to 0x10C8.
                mInitRegisterData.Add(0x1070, 0x00);//DI8_CFG
                mInitRegisterData.Add(0x1072, 0x00);//DI8_DB
                mInitRegisterData.Add(0x1074, 0x00);//DI8_EVCFG
                mInitRegisterData.Add(0x1076, 0x00);//DI8_RECTIME
                mInitRegisterData.Add(0x1078, 0x00);//DI8_FILTTIME

                // The five groups from 0x1080 to 0x10C0 use the same five offsets and the same
                // 0x10 stride as channels 1 to 8, giving 13 windows in a row. The thirteenth
                // starts at 0x1000 + 12 * 0x10 = 0x10C0. Together the 13 windows add 65 entries,
                // all zero.
                mInitRegisterData.Add(0x1080, 0x00);//DI1_9_CFG
                mInitRegisterData.Add(0x1082, 0x00);//DI1_9_DB
                mInitRegisterData.Add(0x1084, 0x00);//DI1_9_EVCFG
                mInitRegisterData.Add(0x1086, 0x00);//DI1_9_RECTIME
                mInitRegisterData.Add(0x1088, 0x00);//DI1_9_FILTTIME

                mInitRegisterData.Add(0x1090, 0x00);//DI2_10_CFG
                mInitRegisterData.Add(0x1092, 0x00);//DI2_10_DB
                mInitRegisterData.Add(0x1094, 0x00);//DI2_10_EVCFG
                mInitRegisterData.Add(0x1096, 0x00);//DI2_10_RECTIME
                mInitRegisterData.Add(0x1098, 0x00);//DI2_10_FILTTIME

                mInitRegisterData.Add(0x10A0, 0x00);//DI3_11_CFG
                mInitRegisterData.Add(0x10A2, 0x00);//DI3_11_DB
                mInitRegisterData.Add(0x10A4, 0x00);//DI3_11_EVCFG
                mInitRegisterData.Add(0x10A6, 0x00);//DI3_11_RECTIME
                mInitRegisterData.Add(0x10A8, 0x00);//DI3_11_FILTTIME

                mInitRegisterData.Add(0x10B0, 0x00);//DI4_12_CFG
                mInitRegisterData.Add(0x10B2, 0x00);//DI4_12_DB
                mInitRegisterData.Add(0x10B4, 0x00);//DI4_12_EVCFG
                mInitRegisterData.Add(0x10B6, 0x00);//DI4_12_RECTIME
                mInitRegisterData.Add(0x10B8, 0x00);//DI4_12_FILTTIME

                mInitRegisterData.Add(0x10C0, 0x00);//DI5_13_CFG
                mInitRegisterData.Add(0x10C2, 0x00);//DI5_13_DB
                mInitRegisterData.Add(0x10C4, 0x00);//DI5_13_EVCFG
                mInitRegisterData.Add(0x10C6, 0x00);//DI5_13_RECTIME
                mInitRegisterData.Add(0x10C8, 0x00);//DI5_13_FILTTIME

                // A single register outside the 0x1000 to 0x10C8 run. Its address, 0x1E00, is used
                // by no other key in the table.
                mInitRegisterData.Add(0x1E00, 0x00);//DI_AP

                // Output channel 1 has 24 registers in three runs of eight, each run stepping by
                // 2: 0x1400 to 0x140E, then 0x2468 to 0x2476, then 0x24E8 to 0x24F6. The second
                // and third runs are 0x80 apart, and the first run fills offsets 0 to 0xE of a
                // 0x20-wide window.
                mInitRegisterData.Add(0x1400, 0x00);//DO1_CFG
                mInitRegisterData.Add(0x1402, 0x00);//DO1_STAT
                mInitRegisterData.Add(0x1404, 0x00);//DO1_OPTI
                mInitRegisterData.Add(0x1406, 0x00);//DO1_PWI
                mInitRegisterData.Add(0x1408, 0x00);//DO1_PWIOD
                mInitRegisterData.Add(0x140A, 0x00);//DO1_TSC
                mInitRegisterData.Add(0x140C, 0x00);//DO1_LOWF
                mInitRegisterData.Add(0x140E, 0x00);//DO1_HIGHF
                // These two runs lie inside the 0x2400 to 0x27FF range that the first
                // communication block further down also uses. That block's keys in this range stop
                // at 0x2456 and resume only at 0x24A0 to 0x24D6, so 0x2468 to 0x2476 and 0x24E8 to
                // 0x24F6 do not overlap it. Adding a communication register inside either run
                // would make Add throw.
                mInitRegisterData.Add(0x2468, 0x00);
                mInitRegisterData.Add(0x246A, 0x00);
                mInitRegisterData.Add(0x246C, 0x00);
                mInitRegisterData.Add(0x246E, 0x00);
                mInitRegisterData.Add(0x2470, 0x00);
                mInitRegisterData.Add(0x2472, 0x00);
                mInitRegisterData.Add(0x2474, 0x00);
                mInitRegisterData.Add(0x2476, 0x00);
                mInitRegisterData.Add(0x24E8, 0x00);
                mInitRegisterData.Add(0x24EA, 0x00);
                mInitRegisterData.Add(0x24EC, 0x00);
                mInitRegisterData.Add(0x24EE, 0x00);
                mInitRegisterData.Add(0x24F0, 0x00);
                mInitRegisterData.Add(0x24F2, 0x00);
                mInitRegisterData.Add(0x24F4, 0x00);
                mInitRegisterData.Add(0x24F6, 0x00);

                // Channel 2 repeats the layout with two different strides. The first run moves by
                // 0x20 (0x1400 to 0x1420), and the other two move by 0x400 (0x2468 to 0x2868,
                // 0x24E8 to 0x28E8). For channel n counted from 0, the runs start at 0x1400 + n *
                // 0x20, 0x2468 + n * 0x400 and 0x24E8 + n * 0x400.
                mInitRegisterData.Add(0x1420, 0x00);
                mInitRegisterData.Add(0x1422, 0x00);
                mInitRegisterData.Add(0x1424, 0x00);
                mInitRegisterData.Add(0x1426, 0x00);
                mInitRegisterData.Add(0x1428, 0x00);
                mInitRegisterData.Add(0x142A, 0x00);
                mInitRegisterData.Add(0x142C, 0x00);
                mInitRegisterData.Add(0x142E, 0x00);
                mInitRegisterData.Add(0x2868, 0x00);
                mInitRegisterData.Add(0x286A, 0x00);
                mInitRegisterData.Add(0x286C, 0x00);
                mInitRegisterData.Add(0x286E, 0x00);
                mInitRegisterData.Add(0x2870, 0x00);
                mInitRegisterData.Add(0x2872, 0x00);
                mInitRegisterData.Add(0x2874, 0x00);
                mInitRegisterData.Add(0x2876, 0x00);
                mInitRegisterData.Add(0x28E8, 0x00);
                mInitRegisterData.Add(0x28EA, 0x00);
                mInitRegisterData.Add(0x28EC, 0x00);
                mInitRegisterData.Add(0x28EE, 0x00);
                mInitRegisterData.Add(0x28F0, 0x00);
                mInitRegisterData.Add(0x28F2, 0x00);
                mInitRegisterData.Add(0x28F4, 0x00);
                mInitRegisterData.Add(0x28F6, 0x00);

                // Channel 3 traced through the formula with n = 2: 0x1400 + 0x40 = 0x1440, 0x2468
                // + 0x800 = 0x2C68, and 0x24E8 + 0x800 = 0x2CE8. These match the three runs below.
                mInitRegisterData.Add(0x1440, 0x00);
                mInitRegisterData.Add(0x1442, 0x00);
                mInitRegisterData.Add(0x1444, 0x00);
                mInitRegisterData.Add(0x1446, 0x00);
                mInitRegisterData.Add(0x1448, 0x00);
                mInitRegisterData.Add(0x144A, 0x00);
                mInitRegisterData.Add(0x144C, 0x00);
                mInitRegisterData.Add(0x144E, 0x00);
                mInitRegisterData.Add(0x2C68, 0x00);
                mInitRegisterData.Add(0x2C6A, 0x00);
                mInitRegisterData.Add(0x2C6C, 0x00);
                mInitRegisterData.Add(0x2C6E, 0x00);
                mInitRegisterData.Add(0x2C70, 0x00);
                mInitRegisterData.Add(0x2C72, 0x00);
                mInitRegisterData.Add(0x2C74, 0x00);
                mInitRegisterData.Add(0x2C76, 0x00);
                mInitRegisterData.Add(0x2CE8, 0x00);
                mInitRegisterData.Add(0x2CEA, 0x00);
                mInitRegisterData.Add(0x2CEC, 0x00);
                mInitRegisterData.Add(0x2CEE, 0x00);
                mInitRegisterData.Add(0x2CF0, 0x00);
                mInitRegisterData.Add(0x2CF2, 0x00);
                mInitRegisterData.Add(0x2CF4, 0x00);
                mInitRegisterData.Add(0x2CF6, 0x00);

                // Channel 4, n = 3: 0x1400 + 0x60 = 0x1460, 0x2468 + 0xC00 = 0x3068, and 0x24E8 +
                // 0xC00 = 0x30E8. Each 0x400-stride run falls inside the same 0x400 window as one
                // communication block, always at offsets 0x68 to 0x76 and 0xE8 to 0xF6.
                mInitRegisterData.Add(0x1460, 0x00);
                mInitRegisterData.Add(0x1462, 0x00);
                mInitRegisterData.Add(0x1464, 0x00);
                mInitRegisterData.Add(0x1466, 0x00);
                mInitRegisterData.Add(0x1468, 0x00);
                mInitRegisterData.Add(0x146A, 0x00);
                mInitRegisterData.Add(0x146C, 0x00);
                mInitRegisterData.Add(0x146E, 0x00);
                mInitRegisterData.Add(0x3068, 0x00);
                mInitRegisterData.Add(0x306A, 0x00);
                mInitRegisterData.Add(0x306C, 0x00);
                mInitRegisterData.Add(0x306E, 0x00);
                mInitRegisterData.Add(0x3070, 0x00);
                mInitRegisterData.Add(0x3072, 0x00);
                mInitRegisterData.Add(0x3074, 0x00);
                mInitRegisterData.Add(0x3076, 0x00);
                mInitRegisterData.Add(0x30E8, 0x00);
                mInitRegisterData.Add(0x30EA, 0x00);
                mInitRegisterData.Add(0x30EC, 0x00);
                mInitRegisterData.Add(0x30EE, 0x00);
                mInitRegisterData.Add(0x30F0, 0x00);
                mInitRegisterData.Add(0x30F2, 0x00);
                mInitRegisterData.Add(0x30F4, 0x00);
                mInitRegisterData.Add(0x30F6, 0x00);

                // Channel 5, n = 4: 0x1480, 0x3468 and 0x34E8. The first-run windows remain packed
                // back to back at 0x20 intervals with no gaps between channels.
                mInitRegisterData.Add(0x1480, 0x00);
                mInitRegisterData.Add(0x1482, 0x00);
                mInitRegisterData.Add(0x1484, 0x00);
                mInitRegisterData.Add(0x1486, 0x00);
                mInitRegisterData.Add(0x1488, 0x00);
                mInitRegisterData.Add(0x148A, 0x00);
                mInitRegisterData.Add(0x148C, 0x00);
                mInitRegisterData.Add(0x148E, 0x00);
                mInitRegisterData.Add(0x3468, 0x00);
                mInitRegisterData.Add(0x346A, 0x00);
                mInitRegisterData.Add(0x346C, 0x00);
                mInitRegisterData.Add(0x346E, 0x00);
                mInitRegisterData.Add(0x3470, 0x00);
                mInitRegisterData.Add(0x3472, 0x00);
                mInitRegisterData.Add(0x3474, 0x00);
                mInitRegisterData.Add(0x3476, 0x00);
                mInitRegisterData.Add(0x34E8, 0x00);
                mInitRegisterData.Add(0x34EA, 0x00);
                mInitRegisterData.Add(0x34EC, 0x00);
                mInitRegisterData.Add(0x34EE, 0x00);
                mInitRegisterData.Add(0x34F0, 0x00);
                mInitRegisterData.Add(0x34F2, 0x00);
                mInitRegisterData.Add(0x34F4, 0x00);
                mInitRegisterData.Add(0x34F6, 0x00);

                mInitRegisterData.Add(0x14A0, 0x00);
                mInitRegisterData.Add(0x14A2, 0x00);
                mInitRegisterData.Add(0x14A4, 0x00);
                mInitRegisterData.Add(0x14A6, 0x00);
                mInitRegisterData.Add(0x14A8, 0x00);
                mInitRegisterData.Add(0x14AA, 0x00);
                mInitRegisterData.Add(0x14AC, 0x00);
                mInitRegisterData.Add(0x14AE, 0x00);
                mInitRegisterData.Add(0x3868, 0x00);
                mInitRegisterData.Add(0x386A, 0x00);
                mInitRegisterData.Add(0x386C, 0x00);
                mInitRegisterData.Add(0x386E, 0x00);
                mInitRegisterData.Add(0x3870, 0x00);
                mInitRegisterData.Add(0x3872, 0x00);
                mInitRegisterData.Add(0x3874, 0x00);
                mInitRegisterData.Add(0x3876, 0x00);
                mInitRegisterData.Add(0x38E8, 0x00);
                mInitRegisterData.Add(0x38EA, 0x00);
                mInitRegisterData.Add(0x38EC, 0x00);
                mInitRegisterData.Add(0x38EE, 0x00);
                mInitRegisterData.Add(0x38F0, 0x00);
                mInitRegisterData.Add(0x38F2, 0x00);
                mInitRegisterData.Add(0x38F4, 0x00);
                mInitRegisterData.Add(0x38F6, 0x00);

                // Channel 7, n = 6: 0x1400 + 0xC0 = 0x14C0, 0x2468 + 0x1800 = 0x3C68, and 0x24E8 +
                // 0x1800 = 0x3CE8.
                mInitRegisterData.Add(0x14C0, 0x00);
                mInitRegisterData.Add(0x14C2, 0x00);
                mInitRegisterData.Add(0x14C4, 0x00);
                mInitRegisterData.Add(0x14C6, 0x00);
                mInitRegisterData.Add(0x14C8, 0x00);
                mInitRegisterData.Add(0x14CA, 0x00);
                mInitRegisterData.Add(0x14CC, 0x00);
                mInitRegisterData.Add(0x14CE, 0x00);
                mInitRegisterData.Add(0x3C68, 0x00);
                mInitRegisterData.Add(0x3C6A, 0x00);
                mInitRegisterData.Add(0x3C6C, 0x00);
                mInitRegisterData.Add(0x3C6E, 0x00);
                mInitRegisterData.Add(0x3C70, 0x00);
                mInitRegisterData.Add(0x3C72, 0x00);
                mInitRegisterData.Add(0x3C74, 0x00);
                mInitRegisterData.Add(0x3C76, 0x00);
                mInitRegisterData.Add(0x3CE8, 0x00);
                mInitRegisterData.Add(0x3CEA, 0x00);
                mInitRegisterData.Add(0x3CEC, 0x00);
                mInitRegisterData.Add(0x3CEE, 0x00);
                mInitRegisterData.Add(0x3CF0, 0x00);
                mInitRegisterData.Add(0x3CF2, 0x00);
                mInitRegisterData.Add(0x3CF4, 0x00);
                mInitRegisterData.Add(0x3CF6, 0x00);

                // Channel 8, n = 7: 0x14E0, 0x4068 and 0x40E8. This is the last channel whose
                // 0x400-stride runs share a window with a communication block, the one based at
                // 0x4000.
                mInitRegisterData.Add(0x14E0, 0x00);
                mInitRegisterData.Add(0x14E2, 0x00);
                mInitRegisterData.Add(0x14E4, 0x00);
                mInitRegisterData.Add(0x14E6, 0x00);
                mInitRegisterData.Add(0x14E8, 0x00);
                mInitRegisterData.Add(0x14EA, 0x00);
                mInitRegisterData.Add(0x14EC, 0x00);
                mInitRegisterData.Add(0x14EE, 0x00);
                mInitRegisterData.Add(0x4068, 0x00);
                mInitRegisterData.Add(0x406A, 0x00);
                mInitRegisterData.Add(0x406C, 0x00);
                mInitRegisterData.Add(0x406E, 0x00);
                mInitRegisterData.Add(0x4070, 0x00);
                mInitRegisterData.Add(0x4072, 0x00);
                mInitRegisterData.Add(0x4074, 0x00);
                mInitRegisterData.Add(0x4076, 0x00);
                mInitRegisterData.Add(0x40E8, 0x00);
                mInitRegisterData.Add(0x40EA, 0x00);
                mInitRegisterData.Add(0x40EC, 0x00);
                mInitRegisterData.Add(0x40EE, 0x00);
                mInitRegisterData.Add(0x40F0, 0x00);
                mInitRegisterData.Add(0x40F2, 0x00);
                mInitRegisterData.Add(0x40F4, 0x00);
                mInitRegisterData.Add(0x40F6, 0x00);

                // From channel 9 (n = 8) on, the 0x400-stride runs move above the last
                // communication window, which ends at 0x43FF. Here they start at 0x2468 + 0x2000 =
                // 0x4468 and 0x24E8 + 0x2000 = 0x44E8, where no other group places keys.
                mInitRegisterData.Add(0x1500, 0x00);
                mInitRegisterData.Add(0x1502, 0x00);
                mInitRegisterData.Add(0x1504, 0x00);
                mInitRegisterData.Add(0x1506, 0x00);
                mInitRegisterData.Add(0x1508, 0x00);
                mInitRegisterData.Add(0x150A, 0x00);
                mInitRegisterData.Add(0x150C, 0x00);
                mInitRegisterData.Add(0x150E, 0x00);
                mInitRegisterData.Add(0x4468, 0x00);
                mInitRegisterData.Add(0x446A, 0x00);
                mInitRegisterData.Add(0x446C, 0x00);
                mInitRegisterData.Add(0x446E, 0x00);
                mInitRegisterData.Add(0x4470, 0x00);
                mInitRegisterData.Add(0x4472, 0x00);
                mInitRegisterData.Add(0x4474, 0x00);
                mInitRegisterData.Add(0x4476, 0x00);
                mInitRegisterData.Add(0x44E8, 0x00);
                mInitRegisterData.Add(0x44EA, 0x00);
                mInitRegisterData.Add(0x44EC, 0x00);
                mInitRegisterData.Add(0x44EE, 0x00);
                mInitRegisterData.Add(0x44F0, 0x00);
                mInitRegisterData.Add(0x44F2, 0x00);
                mInitRegisterData.Add(0x44F4, 0x00);
                mInitRegisterData.Add(0x44F6, 0x00);

                mInitRegisterData.Add(0x1520, 0x00);
                mInitRegisterData.Add(0x1522, 0x00);
                mInitRegisterData.Add(0x1524, 0x00);
                mInitRegisterData.Add(0x1526, 0x00);
                mInitRegisterData.Add(0x1528, 0x00);
                mInitRegisterData.Add(0x152A, 0x00);
                mInitRegisterData.Add(0x152C, 0x00);
                mInitRegisterData.Add(0x152E, 0x00);
                mInitRegisterData.Add(0x4868, 0x00);
                mInitRegisterData.Add(0x486A, 0x00);
                mInitRegisterData.Add(0x486C, 0x00);
                mInitRegisterData.Add(0x486E, 0x00);
                mInitRegisterData.Add(0x4870, 0x00);
                mInitRegisterData.Add(0x4872, 0x00);
                mInitRegisterData.Add(0x4874, 0x00);
                mInitRegisterData.Add(0x4876, 0x00);
                mInitRegisterData.Add(0x48E8, 0x00);
                mInitRegisterData.Add(0x48EA, 0x00);
                mInitRegisterData.Add(0x48EC, 0x00);
                mInitRegisterData.Add(0x48EE, 0x00);
                mInitRegisterData.Add(0x48F0, 0x00);
                mInitRegisterData.Add(0x48F2, 0x00);
                mInitRegisterData.Add(0x48F4, 0x00);
                mInitRegisterData.Add(0x48F6, 0x00);

                mInitRegisterData.Add(0x1540, 0x00);
                mInitRegisterData.Add(0x1542, 0x00);
                mInitRegisterData.Add(0x1544, 0x00);
                mInitRegisterData.Add(0x1546, 0x00);
                mInitRegisterData.Add(0x1548, 0x00);
                mInitRegisterData.Add(0x154A, 0x00);
                mInitRegisterData.Add(0x154C, 0x00);
                mInitRegisterData.Add(0x154E, 0x00);
                mInitRegisterData.Add(0x4C68, 0x00);
                mInitRegisterData.Add(0x4C6A, 0x00);
                mInitRegisterData.Add(0x4C6C, 0x00);
                mInitRegisterData.Add(0x4C6E, 0x00);
                mInitRegisterData.Add(0x4C70, 0x00);
                mInitRegisterData.Add(0x4C72, 0x00);
                mInitRegisterData.Add(0x4C74, 0x00);
                mInitRegisterData.Add(0x4C76, 0x00);
                mInitRegisterData.Add(0x4CE8, 0x00);
                mInitRegisterData.Add(0x4CEA, 0x00);
                mInitRegisterData.Add(0x4CEC, 0x00);
                mInitRegisterData.Add(0x4CEE, 0x00);
                mInitRegisterData.Add(0x4CF0, 0x00);
                mInitRegisterData.Add(0x4CF2, 0x00);
                mInitRegisterData.Add(0x4CF4, 0x00);
                mInitRegisterData.Add(0x4CF6, 0x00);

                mInitRegisterData.Add(0x1560, 0x00);
                mInitRegisterData.Add(0x1562, 0x00);
                mInitRegisterData.Add(0x1564, 0x00);
                mInitRegisterData.Add(0x1566, 0x00);
                mInitRegisterData.Add(0x1568, 0x00);
                mInitRegisterData.Add(0x156A, 0x00);
                mInitRegisterData.Add(0x156C, 0x00);
                mInitRegisterData.Add(0x156E, 0x00);
                mInitRegisterData.Add(0x5068, 0x00);
                mInitRegisterData.Add(0x506A, 0x00);
                mInitRegisterData.Add(0x506C, 0x00);
                mInitRegisterData.Add(0x506E, 0x00);
                mInitRegisterData.Add(0x5070, 0x00);
                mInitRegisterData.Add(0x5072, 0x00);
                mInitRegisterData.Add(0x5074, 0x00);
                mInitRegisterData.Add(0x5076, 0x00);
                mInitRegisterData.Add(0x50E8, 0x00);
                mInitRegisterData.Add(0x50EA, 0x00);
                mInitRegisterData.Add(0x50EC, 0x00);
                mInitRegisterData.Add(0x50EE, 0x00);
                mInitRegisterData.Add(0x50F0, 0x00);
                mInitRegisterData.Add(0x50F2, 0x00);
                mInitRegisterData.Add(0x50F4, 0x00);
                mInitRegisterData.Add(0x50F6, 0x00);

                mInitRegisterData.Add(0x1580, 0x00);
                mInitRegisterData.Add(0x1582, 0x00);
                mInitRegisterData.Add(0x1584, 0x00);
                mInitRegisterData.Add(0x1586, 0x00);
                mInitRegisterData.Add(0x1588, 0x00);
                mInitRegisterData.Add(0x158A, 0x00);
                mInitRegisterData.Add(0x158C, 0x00);
                mInitRegisterData.Add(0x158E, 0x00);
                mInitRegisterData.Add(0x5468, 0x00);
                mInitRegisterData.Add(0x546A, 0x00);
                mInitRegisterData.Add(0x546C, 0x00);
                mInitRegisterData.Add(0x546E, 0x00);
                mInitRegisterData.Add(0x5470, 0x00);
                mInitRegisterData.Add(0x5472, 0x00);
                mInitRegisterData.Add(0x5474, 0x00);
                mInitRegisterData.Add(0x5476, 0x00);
                mInitRegisterData.Add(0x54E8, 0x00);
                mInitRegisterData.Add(0x54EA, 0x00);
                mInitRegisterData.Add(0x54EC, 0x00);
                mInitRegisterData.Add(0x54EE, 0x00);
                mInitRegisterData.Add(0x54F0, 0x00);
                mInitRegisterData.Add(0x54F2, 0x00);
                mInitRegisterData.Add(0x54F4, 0x00);
                mInitRegisterData.Add(0x54F6, 0x00);

                // Channel 14 (n = 13) is the last: 0x1400 + 13 * 0x20 = 0x15A0, 0x2468 + 13 *
                // 0x400 = 0x5868, and 0x24E8 + 13 * 0x400 = 0x58E8. Fourteen channels of 24
                // registers give the output group 336 entries.
                mInitRegisterData.Add(0x15A0, 0x00);
                mInitRegisterData.Add(0x15A2, 0x00);
                mInitRegisterData.Add(0x15A4, 0x00);
                mInitRegisterData.Add(0x15A6, 0x00);
                mInitRegisterData.Add(0x15A8, 0x00);
                mInitRegisterData.Add(0x15AA, 0x00);
                mInitRegisterData.Add(0x15AC, 0x00);
                mInitRegisterData.Add(0x15AE, 0x00);
                mInitRegisterData.Add(0x5868, 0x00);
                mInitRegisterData.Add(0x586A, 0x00);
                mInitRegisterData.Add(0x586C, 0x00);
                mInitRegisterData.Add(0x586E, 0x00);
                mInitRegisterData.Add(0x5870, 0x00);
                mInitRegisterData.Add(0x5872, 0x00);
                mInitRegisterData.Add(0x5874, 0x00);
                mInitRegisterData.Add(0x5876, 0x00);
                mInitRegisterData.Add(0x58E8, 0x00);
                mInitRegisterData.Add(0x58EA, 0x00);
                mInitRegisterData.Add(0x58EC, 0x00);
                mInitRegisterData.Add(0x58EE, 0x00);
                mInitRegisterData.Add(0x58F0, 0x00);
                mInitRegisterData.Add(0x58F2, 0x00);
                mInitRegisterData.Add(0x58F4, 0x00);
                mInitRegisterData.Add(0x58F6, 0x00);

                // Four registers: one at 0x8000 and three at 0x8030 to 0x8034 in steps of 2. No
                // other group places keys in the 0x8000 range.
                mInitRegisterData.Add(0x8000, 0x00);
                mInitRegisterData.Add(0x8030, 0x00);
                mInitRegisterData.Add(0x8032, 0x00);
                mInitRegisterData.Add(0x8034, 0x00);

                // One register per output channel, in the same 0x20-stride sequence as the
                // channels' first runs but at offset 0x10. Channel n (from 0) gets 0x1410 + n *
                // 0x20, so n = 13 gives 0x15B0. Offset 0x10 lies just past each channel's run of
                // offsets 0 to 0xE and before the next channel at +0x20, so these 14 keys cannot
                // collide with those runs.
                mInitRegisterData.Add(0x1410, 0x00);
                mInitRegisterData.Add(0x1430, 0x00);
                mInitRegisterData.Add(0x1450, 0x00);
                mInitRegisterData.Add(0x1470, 0x00);
                mInitRegisterData.Add(0x1490, 0x00);
                mInitRegisterData.Add(0x14B0, 0x00);
                mInitRegisterData.Add(0x14D0, 0x00);
                mInitRegisterData.Add(0x14F0, 0x00);
                mInitRegisterData.Add(0x1510, 0x00);
                mInitRegisterData.Add(0x1530, 0x00);
                mInitRegisterData.Add(0x1550, 0x00);
                mInitRegisterData.Add(0x1570, 0x00);
                mInitRegisterData.Add(0x1590, 0x00);
                mInitRegisterData.Add(0x15B0, 0x00);

                // Fourteen registers from 0x9000 to 0x90D0 with a stride of 0x10, entry n being
                // 0x9000 + n * 0x10. That is the same count as the output channels above.
                mInitRegisterData.Add(0x9000, 0x00);
                mInitRegisterData.Add(0x9010, 0x00);
                mInitRegisterData.Add(0x9020, 0x00);
                mInitRegisterData.Add(0x9030, 0x00);
                mInitRegisterData.Add(0x9040, 0x00);
                mInitRegisterData.Add(0x9050, 0x00);
                mInitRegisterData.Add(0x9060, 0x00);
                mInitRegisterData.Add(0x9070, 0x00);
                mInitRegisterData.Add(0x9080, 0x00);
                mInitRegisterData.Add(0x9090, 0x00);
                mInitRegisterData.Add(0x90A0, 0x00);
                mInitRegisterData.Add(0x90B0, 0x00);
                mInitRegisterData.Add(0x90C0, 0x00);
                mInitRegisterData.Add(0x90D0, 0x00);

                // Fourteen pairs, each at offsets 0 and 4 of a 0x10-wide window starting at
                // 0x1800. Pair n is 0x1800 + n * 0x10 and that address plus 4, so the last pair is
                // 0x18D0 and 0x18D4. That gives 28 entries; offsets 2 and 6 to 0xE of every window
                // get no entry.
                mInitRegisterData.Add(0x1800, 0x00);
                mInitRegisterData.Add(0x1804, 0x00);
                mInitRegisterData.Add(0x1810, 0x00);
                mInitRegisterData.Add(0x1814, 0x00);
                mInitRegisterData.Add(0x1820, 0x00);
                mInitRegisterData.Add(0x1824, 0x00);
                mInitRegisterData.Add(0x1830, 0x00);
                mInitRegisterData.Add(0x1834, 0x00);
                mInitRegisterData.Add(0x1840, 0x00);
                mInitRegisterData.Add(0x1844, 0x00);
                mInitRegisterData.Add(0x1850, 0x00);
                mInitRegisterData.Add(0x1854, 0x00);
                mInitRegisterData.Add(0x1860, 0x00);
                mInitRegisterData.Add(0x1864, 0x00);
                mInitRegisterData.Add(0x1870, 0x00);
                mInitRegisterData.Add(0x1874, 0x00);
                mInitRegisterData.Add(0x1880, 0x00);
                mInitRegisterData.Add(0x1884, 0x00);
                mInitRegisterData.Add(0x1890, 0x00);
                mInitRegisterData.Add(0x1894, 0x00);
                mInitRegisterData.Add(0x18A0, 0x00);
                mInitRegisterData.Add(0x18A4, 0x00);
                mInitRegisterData.Add(0x18B0, 0x00);
                mInitRegisterData.Add(0x18B4, 0x00);
                mInitRegisterData.Add(0x18C0, 0x00);
                mInitRegisterData.Add(0x18C4, 0x00);
                mInitRegisterData.Add(0x18D0, 0x00);
                mInitRegisterData.Add(0x18D4, 0x00);

                // Analog inputs use fourteen 0x10-wide windows from 0x1C00, each with three
                // registers at offsets 0, 2 and 4. Input n (from 1) starts at 0x1C00 + (n - 1) *
                // 0x10, so input 10 starts at 0x1C90. The group adds 42 entries, all starting at
                // zero.
                mInitRegisterData.Add(0x1C00, 0x00);//AI1_CTR
                mInitRegisterData.Add(0x1C02, 0x00);//AI1_VALUE
                mInitRegisterData.Add(0x1C04, 0x00);//AI1_LTHRES

                mInitRegisterData.Add(0x1C10, 0x00);//AI2_CTR
                mInitRegisterData.Add(0x1C12, 0x00);//AI2_VALUE
                mInitRegisterData.Add(0x1C14, 0x00);//AI2_LTHRES

                mInitRegisterData.Add(0x1C20, 0x00);//AI3_CTR
                mInitRegisterData.Add(0x1C22, 0x00);//AI3_VALUE
                mInitRegisterData.Add(0x1C24, 0x00);//AI3_LTHRES

                mInitRegisterData.Add(0x1C30, 0x00);//AI4_CTR
                mInitRegisterData.Add(0x1C32, 0x00);//AI4_VALUE
                mInitRegisterData.Add(0x1C34, 0x00);//AI4_LTHRES

                mInitRegisterData.Add(0x1C40, 0x00);//AI5_CTR
                mInitRegisterData.Add(0x1C42, 0x00);//AI5_VALUE
                mInitRegisterData.Add(0x1C44, 0x00);//AI5_LTHRES

                mInitRegisterData.Add(0x1C50, 0x00);//AI6_CTR
                mInitRegisterData.Add(0x1C52, 0x00);//AI6_VALUE
                mInitRegisterData.Add(0x1C54, 0x00);//AI6_LTHRES

                mInitRegisterData.Add(0x1C60, 0x00);//AI7_CTR
                mInitRegisterData.Add(0x1C62, 0x00);//AI7_VALUE
                mInitRegisterData.Add(0x1C64, 0x00);//AI7_LTHRES

                mInitRegisterData.Add(0x1C70, 0x00);//AI8_CTR
                mInitRegisterData.Add(0x1C72, 0x00);//AI8_VALUE
                mInitRegisterData.Add(0x1C74, 0x00);//AI8_LTHRES

                mInitRegisterData.Add(0x1C80, 0x00);//AI9_CTR
                mInitRegisterData.Add(0x1C82, 0x00);//AI9_VALUE
                mInitRegisterData.Add(0x1C84, 0x00);//AI9_LTHRES

                mInitRegisterData.Add(0x1C90, 0x00);//AI10_CTR
                mInitRegisterData.Add(0x1C92, 0x00);//AI10_VALUE
                mInitRegisterData.Add(0x1C94, 0x00);//AI10_LTHRES

                mInitRegisterData.Add(0x1CA0, 0x00);//AI11_CTR
                mInitRegisterData.Add(0x1CA2, 0x00);//AI11_VALUE
                mInitRegisterData.Add(0x1CA4, 0x00);//AI11_LTHRES

                mInitRegisterData.Add(0x1CB0, 0x00);//AI12_CTR
                mInitRegisterData.Add(0x1CB2, 0x00);//AI12_VALUE
                mInitRegisterData.Add(0x1CB4, 0x00);//AI12_LTHRES

                mInitRegisterData.Add(0x1CC0, 0x00);//AI13_CTR
                mInitRegisterData.Add(0x1CC2, 0x00);//AI13_VALUE
                mInitRegisterData.Add(0x1CC4, 0x00);//AI13_LTHRES

                // The last analog window, 0x1CD0 to 0x1CD4, is one 0x10 step after 0x1CC0. The
                // group therefore covers 0x1C00 to 0x1CD4 with no window skipped.
                mInitRegisterData.Add(0x1CD0, 0x00);//AI14_CTR
                mInitRegisterData.Add(0x1CD2, 0x00);//AI14_VALUE
                mInitRegisterData.Add(0x1CD4, 0x00);//AI14_LTHRES

                // These three keys lie below every other group, at 0x0116, 0x0130 and 0x0132.
                // 0x0116 is the only entry in the whole table whose start value is not zero;
                // 0x7FFF is 32767, which fits the ushort value type.
                mInitRegisterData.Add(0x0116, 0x7FFF);//AI_FREQ
                mInitRegisterData.Add(0x0130, 0x00);//AI_GAIN
                mInitRegisterData.Add(0x0132, 0x00);//AI_OFF

                // Four control registers two bytes apart, 0x2100 to 0x2106. They sit between the
                // analog input range, which ends at 0x1CD4, and the first communication block at
                // 0x2400.
                mInitRegisterData.Add(0x2100, 0x00);//AO1_CTL
                mInitRegisterData.Add(0x2102, 0x00);//AO2_CTL
                mInitRegisterData.Add(0x2104, 0x00);//AO3_CTL
                mInitRegisterData.Add(0x2106, 0x00);//AO4_CTL

                // First of eight blocks with one shared layout, each holding 94 registers spread
                // over three ranges: 44 keys in 0x2400 to 0x24D6, 16 keys in 0x2600 to 0x2622, and
                // a contiguous run of 34 at 0xA000 to 0xA042. Block k (from 0) shifts the first
                // two ranges by k * 0x400 and the third by k * 0x100, so block 1 uses 0x2800,
                // 0x2A00 and 0xA100. Entries are not added in address order, but the order is
                // identical in every block.
                mInitRegisterData.Add(0x2402, 0x00);
                mInitRegisterData.Add(0x2404, 0x00);
                mInitRegisterData.Add(0x2408, 0x00);
                mInitRegisterData.Add(0x240A, 0x00);
                mInitRegisterData.Add(0x240E, 0x00);
                mInitRegisterData.Add(0x2410, 0x00);
                mInitRegisterData.Add(0x2400, 0x00);
                mInitRegisterData.Add(0x2420, 0x00);
                mInitRegisterData.Add(0x261C, 0x00);
                mInitRegisterData.Add(0x2430, 0x00);
                mInitRegisterData.Add(0x2600, 0x00);
                mInitRegisterData.Add(0x2610, 0x00);
                mInitRegisterData.Add(0x2614, 0x00);
                mInitRegisterData.Add(0x2618, 0x00);
                mInitRegisterData.Add(0x2620, 0x00);
                // Several keys in the 0x2400 range come in pairs 0x80 apart: 0x2420 and 0x24A0,
                // 0x2422 and 0x24A2, 0x2430 and 0x24B0, 0x2432 and 0x24B2, 0x2436 to 0x243E and
                // 0x24B6 to 0x24BE, 0x2446 and 0x24C6, and 0x244A and 0x24CA. The upper partner of
                // each pair is added a few lines after the lower one.
                mInitRegisterData.Add(0x2422, 0x00);
                mInitRegisterData.Add(0x2432, 0x00);
                mInitRegisterData.Add(0x2436, 0x00);
                mInitRegisterData.Add(0x2438, 0x00);
                mInitRegisterData.Add(0x243A, 0x00);
                mInitRegisterData.Add(0x243C, 0x00);
                mInitRegisterData.Add(0x243E, 0x00);
                // 0x2412 and 0x2414 continue the run 0x2400 to 0x2410 from the top of the block.
                // 0x240C, 0x2416, 0x241C and 0x241E are never added, so the low part of this range
                // has gaps with no entry.
                mInitRegisterData.Add(0x2412, 0x00);
                mInitRegisterData.Add(0x2414, 0x00);
                mInitRegisterData.Add(0x24A0, 0x00);
                mInitRegisterData.Add(0x261E, 0x00);
                mInitRegisterData.Add(0x24B0, 0x00);
                mInitRegisterData.Add(0x2602, 0x00);
                mInitRegisterData.Add(0x2612, 0x00);
                mInitRegisterData.Add(0x2616, 0x00);
                mInitRegisterData.Add(0x261A, 0x00);
                mInitRegisterData.Add(0x2622, 0x00);
                mInitRegisterData.Add(0x24A2, 0x00);
                mInitRegisterData.Add(0x24B2, 0x00);
                mInitRegisterData.Add(0x24B6, 0x00);
                mInitRegisterData.Add(0x24B8, 0x00);
                mInitRegisterData.Add(0x24BA, 0x00);
                mInitRegisterData.Add(0x24BC, 0x00);
                mInitRegisterData.Add(0x24BE, 0x00);
                mInitRegisterData.Add(0x2418, 0x00);
                mInitRegisterData.Add(0x241A, 0x00);
                // The block's 0x2600 range holds 16 keys: 0x2600 and 0x2602, 0x2608 to 0x260E, and
                // 0x2610 to 0x2622 in steps of 2. 0x2604 and 0x2606 get no entry. These keys are
                // interleaved with the 0x24xx keys instead of being grouped together.
                mInitRegisterData.Add(0x2608, 0x00);
                mInitRegisterData.Add(0x2446, 0x00);
                mInitRegisterData.Add(0x260C, 0x00);
                mInitRegisterData.Add(0x244A, 0x00);
                mInitRegisterData.Add(0x260A, 0x00);
                mInitRegisterData.Add(0x24C6, 0x00);
                mInitRegisterData.Add(0x260E, 0x00);
                mInitRegisterData.Add(0x24CA, 0x00);
                // A contiguous run of 34 registers, 0xA000 to 0xA042 in steps of 2: (0x42 / 2) + 1
                // = 34. Later blocks place their runs at 0xA100, 0xA200 and so on, so each run
                // ends well inside its own 0x100 slot and the slots never touch.
                mInitRegisterData.Add(0xA000, 0x00);
                mInitRegisterData.Add(0xA002, 0x00);
                mInitRegisterData.Add(0xA004, 0x00);
                mInitRegisterData.Add(0xA006, 0x00);
                mInitRegisterData.Add(0xA008, 0x00);
                mInitRegisterData.Add(0xA00A, 0x00);
                mInitRegisterData.Add(0xA00C, 0x00);
                mInitRegisterData.Add(0xA00E, 0x00);
                mInitRegisterData.Add(0xA010, 0x00);
                mInitRegisterData.Add(0xA012, 0x00);
                mInitRegisterData.Add(0xA014, 0x00);
                mInitRegisterData.Add(0xA016, 0x00);
                mInitRegisterData.Add(0xA018, 0x00);
                mInitRegisterData.Add(0xA01A, 0x00);
                mInitRegisterData.Add(0xA01C, 0x00);
                mInitRegisterData.Add(0xA01E, 0x00);
                mInitRegisterData.Add(0xA020, 0x00);
                mInitRegisterData.Add(0xA022, 0x00);
                mInitRegisterData.Add(0xA024, 0x00);
                mInitRegisterData.Add(0xA026, 0x00);
                mInitRegisterData.Add(0xA028, 0x00);
                mInitRegisterData.Add(0xA02A, 0x00);
                mInitRegisterData.Add(0xA02C, 0x00);
                mInitRegisterData.Add(0xA02E, 0x00);
                mInitRegisterData.Add(0xA030, 0x00);
                mInitRegisterData.Add(0xA032, 0x00);
                mInitRegisterData.Add(0xA034, 0x00);
                mInitRegisterData.Add(0xA036, 0x00);
                mInitRegisterData.Add(0xA038, 0x00);
                mInitRegisterData.Add(0xA03A, 0x00);
                mInitRegisterData.Add(0xA03C, 0x00);
                mInitRegisterData.Add(0xA03E, 0x00);
                mInitRegisterData.Add(0xA040, 0x00);
                mInitRegisterData.Add(0xA042, 0x00);
                // Eleven more keys close the block: 0x244E, 0x2450, 0x244C, 0x2452 to 0x2456 and
                // 0x2406, plus the upper partners 0x24CE, 0x24D0, 0x24D4 and 0x24D6. 0x244C and
                // 0x2452 have no partner at +0x80, because 0x24CC and 0x24D2 are not added. The
                // block's highest key in this range is therefore 0x24D6, below output channel 1's
                // run at 0x24E8.
                mInitRegisterData.Add(0x244E, 0x00);
                mInitRegisterData.Add(0x2450, 0x00);
                mInitRegisterData.Add(0x24CE, 0x00);
                mInitRegisterData.Add(0x24D0, 0x00);
                mInitRegisterData.Add(0x2406, 0x00);
                mInitRegisterData.Add(0x244C, 0x00);
                mInitRegisterData.Add(0x2452, 0x00);
                mInitRegisterData.Add(0x2454, 0x00);
                mInitRegisterData.Add(0x2456, 0x00);
                mInitRegisterData.Add(0x24D4, 0x00);
                mInitRegisterData.Add(0x24D6, 0x00);

                // Block 1: every 0x24xx and 0x26xx key of block 0 plus 0x400, and every 0xA0xx key
                // plus 0x100, in the same order. For example, 0x261C becomes 0x2A1C and 0xA042
                // becomes 0xA142. This block's window, 0x2800 to 0x2BFF, also holds output channel
                // 2's runs at 0x2868 and 0x28E8, which stay clear of the keys here just as in
                // block 0.
                mInitRegisterData.Add(0x2802, 0x00);
                mInitRegisterData.Add(0x2804, 0x00);
                mInitRegisterData.Add(0x2808, 0x00);
                mInitRegisterData.Add(0x280A, 0x00);
                mInitRegisterData.Add(0x280E, 0x00);
                mInitRegisterData.Add(0x2810, 0x00);
                mInitRegisterData.Add(0x2800, 0x00);
                mInitRegisterData.Add(0x2820, 0x00);
                mInitRegisterData.Add(0x2A1C, 0x00);
                mInitRegisterData.Add(0x2830, 0x00);
                mInitRegisterData.Add(0x2A00, 0x00);
                mInitRegisterData.Add(0x2A10, 0x00);
                mInitRegisterData.Add(0x2A14, 0x00);
                mInitRegisterData.Add(0x2A18, 0x00);
                mInitRegisterData.Add(0x2A20, 0x00);
                mInitRegisterData.Add(0x2822, 0x00);
                mInitRegisterData.Add(0x2832, 0x00);
                mInitRegisterData.Add(0x2836, 0x00);
                mInitRegisterData.Add(0x2838, 0x00);
                mInitRegisterData.Add(0x283A, 0x00);
                mInitRegisterData.Add(0x283C, 0x00);
                mInitRegisterData.Add(0x283E, 0x00);
                mInitRegisterData.Add(0x2812, 0x00);
                mInitRegisterData.Add(0x2814, 0x00);
                mInitRegisterData.Add(0x28A0, 0x00);
                mInitRegisterData.Add(0x2A1E, 0x00);
                mInitRegisterData.Add(0x28B0, 0x00);
                mInitRegisterData.Add(0x2A02, 0x00);
                mInitRegisterData.Add(0x2A12, 0x00);
                mInitRegisterData.Add(0x2A16, 0x00);
                mInitRegisterData.Add(0x2A1A, 0x00);
                mInitRegisterData.Add(0x2A22, 0x00);
                mInitRegisterData.Add(0x28A2, 0x00);
                mInitRegisterData.Add(0x28B2, 0x00);
                mInitRegisterData.Add(0x28B6, 0x00);
                mInitRegisterData.Add(0x28B8, 0x00);
                mInitRegisterData.Add(0x28BA, 0x00);
                mInitRegisterData.Add(0x28BC, 0x00);
                mInitRegisterData.Add(0x28BE, 0x00);
                mInitRegisterData.Add(0x2818, 0x00);
                mInitRegisterData.Add(0x281A, 0x00);
                mInitRegisterData.Add(0x2A08, 0x00);
                mInitRegisterData.Add(0x2846, 0x00);
                mInitRegisterData.Add(0x2A0C, 0x00);
                mInitRegisterData.Add(0x284A, 0x00);
                mInitRegisterData.Add(0x2A0A, 0x00);
                mInitRegisterData.Add(0x28C6, 0x00);
                mInitRegisterData.Add(0x2A0E, 0x00);
                mInitRegisterData.Add(0x28CA, 0x00);
                // Block 1's run of 34 registers, 0xA100 to 0xA142, starts exactly 0x100 above
                // block 0's run.
                mInitRegisterData.Add(0xA100, 0x00);
                mInitRegisterData.Add(0xA102, 0x00);
                mInitRegisterData.Add(0xA104, 0x00);
                mInitRegisterData.Add(0xA106, 0x00);
                mInitRegisterData.Add(0xA108, 0x00);
                mInitRegisterData.Add(0xA10A, 0x00);
                mInitRegisterData.Add(0xA10C, 0x00);
                mInitRegisterData.Add(0xA10E, 0x00);
                mInitRegisterData.Add(0xA110, 0x00);
                mInitRegisterData.Add(0xA112, 0x00);
                mInitRegisterData.Add(0xA114, 0x00);
                mInitRegisterData.Add(0xA116, 0x00);
                mInitRegisterData.Add(0xA118, 0x00);
                mInitRegisterData.Add(0xA11A, 0x00);
                mInitRegisterData.Add(0xA11C, 0x00);
                mInitRegisterData.Add(0xA11E, 0x00);
                mInitRegisterData.Add(0xA120, 0x00);
                mInitRegisterData.Add(0xA122, 0x00);
                mInitRegisterData.Add(0xA124, 0x00);
                mInitRegisterData.Add(0xA126, 0x00);
                mInitRegisterData.Add(0xA128, 0x00);
                mInitRegisterData.Add(0xA12A, 0x00);
                mInitRegisterData.Add(0xA12C, 0x00);
                mInitRegisterData.Add(0xA12E, 0x00);
                mInitRegisterData.Add(0xA130, 0x00);
                mInitRegisterData.Add(0xA132, 0x00);
                mInitRegisterData.Add(0xA134, 0x00);
                mInitRegisterData.Add(0xA136, 0x00);
                mInitRegisterData.Add(0xA138, 0x00);
                mInitRegisterData.Add(0xA13A, 0x00);
                mInitRegisterData.Add(0xA13C, 0x00);
                mInitRegisterData.Add(0xA13E, 0x00);
                mInitRegisterData.Add(0xA140, 0x00);
                mInitRegisterData.Add(0xA142, 0x00);
                mInitRegisterData.Add(0x284E, 0x00);
                mInitRegisterData.Add(0x2850, 0x00);
                mInitRegisterData.Add(0x28CE, 0x00);
                mInitRegisterData.Add(0x28D0, 0x00);
                mInitRegisterData.Add(0x2806, 0x00);
                mInitRegisterData.Add(0x284C, 0x00);
                mInitRegisterData.Add(0x2852, 0x00);
                mInitRegisterData.Add(0x2854, 0x00);
                mInitRegisterData.Add(0x2856, 0x00);
                mInitRegisterData.Add(0x28D4, 0x00);
                mInitRegisterData.Add(0x28D6, 0x00);

                // Block 2, k = 2: 0x2400 + 0x800 = 0x2C00, 0x2600 + 0x800 = 0x2E00, and 0xA000 +
                // 0x200 = 0xA200. Output channel 3's runs at 0x2C68 and 0x2CE8 share this window
                // without colliding.
                mInitRegisterData.Add(0x2C02, 0x00);
                mInitRegisterData.Add(0x2C04, 0x00);
                mInitRegisterData.Add(0x2C08, 0x00);
                mInitRegisterData.Add(0x2C0A, 0x00);
                mInitRegisterData.Add(0x2C0E, 0x00);
                mInitRegisterData.Add(0x2C10, 0x00);
                mInitRegisterData.Add(0x2C00, 0x00);
                mInitRegisterData.Add(0x2C20, 0x00);
                mInitRegisterData.Add(0x2E1C, 0x00);
                mInitRegisterData.Add(0x2C30, 0x00);
                mInitRegisterData.Add(0x2E00, 0x00);
                mInitRegisterData.Add(0x2E10, 0x00);
                mInitRegisterData.Add(0x2E14, 0x00);
                mInitRegisterData.Add(0x2E18, 0x00);
                mInitRegisterData.Add(0x2E20, 0x00);
                mInitRegisterData.Add(0x2C22, 0x00);
                mInitRegisterData.Add(0x2C32, 0x00);
                mInitRegisterData.Add(0x2C36, 0x00);
                mInitRegisterData.Add(0x2C38, 0x00);
                mInitRegisterData.Add(0x2C3A, 0x00);
                mInitRegisterData.Add(0x2C3C, 0x00);
                mInitRegisterData.Add(0x2C3E, 0x00);
                mInitRegisterData.Add(0x2C12, 0x00);
                mInitRegisterData.Add(0x2C14, 0x00);
                mInitRegisterData.Add(0x2CA0, 0x00);
                mInitRegisterData.Add(0x2E1E, 0x00);
                mInitRegisterData.Add(0x2CB0, 0x00);
                mInitRegisterData.Add(0x2E02, 0x00);
                mInitRegisterData.Add(0x2E12, 0x00);
                mInitRegisterData.Add(0x2E16, 0x00);
                mInitRegisterData.Add(0x2E1A, 0x00);
                mInitRegisterData.Add(0x2E22, 0x00);
                mInitRegisterData.Add(0x2CA2, 0x00);
                mInitRegisterData.Add(0x2CB2, 0x00);
                mInitRegisterData.Add(0x2CB6, 0x00);
                mInitRegisterData.Add(0x2CB8, 0x00);
                mInitRegisterData.Add(0x2CBA, 0x00);
                mInitRegisterData.Add(0x2CBC, 0x00);
                mInitRegisterData.Add(0x2CBE, 0x00);
                mInitRegisterData.Add(0x2C18, 0x00);
                mInitRegisterData.Add(0x2C1A, 0x00);
                mInitRegisterData.Add(0x2E08, 0x00);
                mInitRegisterData.Add(0x2C46, 0x00);
                mInitRegisterData.Add(0x2E0C, 0x00);
                mInitRegisterData.Add(0x2C4A, 0x00);
                mInitRegisterData.Add(0x2E0A, 0x00);
                mInitRegisterData.Add(0x2CC6, 0x00);
                mInitRegisterData.Add(0x2E0E, 0x00);
                mInitRegisterData.Add(0x2CCA, 0x00);
                mInitRegisterData.Add(0xA200, 0x00);
                mInitRegisterData.Add(0xA202, 0x00);
                mInitRegisterData.Add(0xA204, 0x00);
                mInitRegisterData.Add(0xA206, 0x00);
                mInitRegisterData.Add(0xA208, 0x00);
                mInitRegisterData.Add(0xA20A, 0x00);
                mInitRegisterData.Add(0xA20C, 0x00);
                mInitRegisterData.Add(0xA20E, 0x00);
                mInitRegisterData.Add(0xA210, 0x00);
                mInitRegisterData.Add(0xA212, 0x00);
                mInitRegisterData.Add(0xA214, 0x00);
                mInitRegisterData.Add(0xA216, 0x00);
                mInitRegisterData.Add(0xA218, 0x00);
                mInitRegisterData.Add(0xA21A, 0x00);
                mInitRegisterData.Add(0xA21C, 0x00);
                mInitRegisterData.Add(0xA21E, 0x00);
                mInitRegisterData.Add(0xA220, 0x00);
                mInitRegisterData.Add(0xA222, 0x00);
                mInitRegisterData.Add(0xA224, 0x00);
                mInitRegisterData.Add(0xA226, 0x00);
                mInitRegisterData.Add(0xA228, 0x00);
                mInitRegisterData.Add(0xA22A, 0x00);
                mInitRegisterData.Add(0xA22C, 0x00);
                mInitRegisterData.Add(0xA22E, 0x00);
                mInitRegisterData.Add(0xA230, 0x00);
                mInitRegisterData.Add(0xA232, 0x00);
                mInitRegisterData.Add(0xA234, 0x00);
                mInitRegisterData.Add(0xA236, 0x00);
                mInitRegisterData.Add(0xA238, 0x00);
                mInitRegisterData.Add(0xA23A, 0x00);
                mInitRegisterData.Add(0xA23C, 0x00);
                mInitRegisterData.Add(0xA23E, 0x00);
                mInitRegisterData.Add(0xA240, 0x00);
                mInitRegisterData.Add(0xA242, 0x00);
                mInitRegisterData.Add(0x2C4E, 0x00);
                mInitRegisterData.Add(0x2C50, 0x00);
                mInitRegisterData.Add(0x2CCE, 0x00);
                mInitRegisterData.Add(0x2CD0, 0x00);
                mInitRegisterData.Add(0x2C06, 0x00);
                mInitRegisterData.Add(0x2C4C, 0x00);
                mInitRegisterData.Add(0x2C52, 0x00);
                mInitRegisterData.Add(0x2C54, 0x00);
                mInitRegisterData.Add(0x2C56, 0x00);
                mInitRegisterData.Add(0x2CD4, 0x00);
                mInitRegisterData.Add(0x2CD6, 0x00);

                // Block 3, k = 3: bases 0x3000 and 0x3200, with its run at 0xA300. Traced, 0x2436
                // + 0xC00 = 0x3036 and 0x24BE + 0xC00 = 0x30BE, so the 0x80 pairing carries over
                // unchanged.
                mInitRegisterData.Add(0x3002, 0x00);
                mInitRegisterData.Add(0x3004, 0x00);
                mInitRegisterData.Add(0x3008, 0x00);
                mInitRegisterData.Add(0x300A, 0x00);
                mInitRegisterData.Add(0x300E, 0x00);
                mInitRegisterData.Add(0x3010, 0x00);
                mInitRegisterData.Add(0x3000, 0x00);
                mInitRegisterData.Add(0x3020, 0x00);
                mInitRegisterData.Add(0x321C, 0x00);
                mInitRegisterData.Add(0x3030, 0x00);
                mInitRegisterData.Add(0x3200, 0x00);
                mInitRegisterData.Add(0x3210, 0x00);
                mInitRegisterData.Add(0x3214, 0x00);
                mInitRegisterData.Add(0x3218, 0x00);
                mInitRegisterData.Add(0x3220, 0x00);
                mInitRegisterData.Add(0x3022, 0x00);
                mInitRegisterData.Add(0x3032, 0x00);
                mInitRegisterData.Add(0x3036, 0x00);
                mInitRegisterData.Add(0x3038, 0x00);
                mInitRegisterData.Add(0x303A, 0x00);
                mInitRegisterData.Add(0x303C, 0x00);
                mInitRegisterData.Add(0x303E, 0x00);
                mInitRegisterData.Add(0x3012, 0x00);
                mInitRegisterData.Add(0x3014, 0x00);
                mInitRegisterData.Add(0x30A0, 0x00);
                mInitRegisterData.Add(0x321E, 0x00);
                mInitRegisterData.Add(0x30B0, 0x00);
                mInitRegisterData.Add(0x3202, 0x00);
                mInitRegisterData.Add(0x3212, 0x00);
                mInitRegisterData.Add(0x3216, 0x00);
                mInitRegisterData.Add(0x321A, 0x00);
                mInitRegisterData.Add(0x3222, 0x00);
                mInitRegisterData.Add(0x30A2, 0x00);
                mInitRegisterData.Add(0x30B2, 0x00);
                mInitRegisterData.Add(0x30B6, 0x00);
                mInitRegisterData.Add(0x30B8, 0x00);
                mInitRegisterData.Add(0x30BA, 0x00);
                mInitRegisterData.Add(0x30BC, 0x00);
                mInitRegisterData.Add(0x30BE, 0x00);
                mInitRegisterData.Add(0x3018, 0x00);
                mInitRegisterData.Add(0x301A, 0x00);
                mInitRegisterData.Add(0x3208, 0x00);
                mInitRegisterData.Add(0x3046, 0x00);
                mInitRegisterData.Add(0x320C, 0x00);
                mInitRegisterData.Add(0x304A, 0x00);
                mInitRegisterData.Add(0x320A, 0x00);
                mInitRegisterData.Add(0x30C6, 0x00);
                mInitRegisterData.Add(0x320E, 0x00);
                mInitRegisterData.Add(0x30CA, 0x00);
                mInitRegisterData.Add(0xA300, 0x00);
                mInitRegisterData.Add(0xA302, 0x00);
                mInitRegisterData.Add(0xA304, 0x00);
                mInitRegisterData.Add(0xA306, 0x00);
                mInitRegisterData.Add(0xA308, 0x00);
                mInitRegisterData.Add(0xA30A, 0x00);
                mInitRegisterData.Add(0xA30C, 0x00);
                mInitRegisterData.Add(0xA30E, 0x00);
                mInitRegisterData.Add(0xA310, 0x00);
                mInitRegisterData.Add(0xA312, 0x00);
                mInitRegisterData.Add(0xA314, 0x00);
                mInitRegisterData.Add(0xA316, 0x00);
                mInitRegisterData.Add(0xA318, 0x00);
                mInitRegisterData.Add(0xA31A, 0x00);
                mInitRegisterData.Add(0xA31C, 0x00);
                mInitRegisterData.Add(0xA31E, 0x00);
                mInitRegisterData.Add(0xA320, 0x00);
                mInitRegisterData.Add(0xA322, 0x00);
                mInitRegisterData.Add(0xA324, 0x00);
                mInitRegisterData.Add(0xA326, 0x00);
                mInitRegisterData.Add(0xA328, 0x00);
                mInitRegisterData.Add(0xA32A, 0x00);
                mInitRegisterData.Add(0xA32C, 0x00);
                mInitRegisterData.Add(0xA32E, 0x00);
                mInitRegisterData.Add(0xA330, 0x00);
                mInitRegisterData.Add(0xA332, 0x00);
                mInitRegisterData.Add(0xA334, 0x00);
                mInitRegisterData.Add(0xA336, 0x00);
                mInitRegisterData.Add(0xA338, 0x00);
                mInitRegisterData.Add(0xA33A, 0x00);
                mInitRegisterData.Add(0xA33C, 0x00);
                mInitRegisterData.Add(0xA33E, 0x00);
                mInitRegisterData.Add(0xA340, 0x00);
                mInitRegisterData.Add(0xA342, 0x00);
                mInitRegisterData.Add(0x304E, 0x00);
                mInitRegisterData.Add(0x3050, 0x00);
                mInitRegisterData.Add(0x30CE, 0x00);
                mInitRegisterData.Add(0x30D0, 0x00);
                mInitRegisterData.Add(0x3006, 0x00);
                mInitRegisterData.Add(0x304C, 0x00);
                mInitRegisterData.Add(0x3052, 0x00);
                mInitRegisterData.Add(0x3054, 0x00);
                mInitRegisterData.Add(0x3056, 0x00);
                mInitRegisterData.Add(0x30D4, 0x00);
                mInitRegisterData.Add(0x30D6, 0x00);

                // Block 4, k = 4: bases 0x3400 and 0x3600, with its run at 0xA400. Its window
                // 0x3400 to 0x37FF also holds output channel 5's runs at 0x3468 and 0x34E8.
                mInitRegisterData.Add(0x3402, 0x00);
                mInitRegisterData.Add(0x3404, 0x00);
                mInitRegisterData.Add(0x3408, 0x00);
                mInitRegisterData.Add(0x340A, 0x00);
                mInitRegisterData.Add(0x340E, 0x00);
                mInitRegisterData.Add(0x3410, 0x00);
                mInitRegisterData.Add(0x3400, 0x00);
                mInitRegisterData.Add(0x3420, 0x00);
                mInitRegisterData.Add(0x361C, 0x00);
                mInitRegisterData.Add(0x3430, 0x00);
                mInitRegisterData.Add(0x3600, 0x00);
                mInitRegisterData.Add(0x3610, 0x00);
                mInitRegisterData.Add(0x3614, 0x00);
                mInitRegisterData.Add(0x3618, 0x00);
                mInitRegisterData.Add(0x3620, 0x00);
                mInitRegisterData.Add(0x3422, 0x00);
                mInitRegisterData.Add(0x3432, 0x00);
                mInitRegisterData.Add(0x3436, 0x00);
                mInitRegisterData.Add(0x3438, 0x00);
                mInitRegisterData.Add(0x343A, 0x00);
                mInitRegisterData.Add(0x343C, 0x00);
                mInitRegisterData.Add(0x343E, 0x00);
                mInitRegisterData.Add(0x3412, 0x00);
                mInitRegisterData.Add(0x3414, 0x00);
                mInitRegisterData.Add(0x34A0, 0x00);
                mInitRegisterData.Add(0x361E, 0x00);
                mInitRegisterData.Add(0x34B0, 0x00);
                mInitRegisterData.Add(0x3602, 0x00);
                mInitRegisterData.Add(0x3612, 0x00);
                mInitRegisterData.Add(0x3616, 0x00);
                mInitRegisterData.Add(0x361A, 0x00);
                mInitRegisterData.Add(0x3622, 0x00);
                mInitRegisterData.Add(0x34A2, 0x00);
                mInitRegisterData.Add(0x34B2, 0x00);
                mInitRegisterData.Add(0x34B6, 0x00);
                mInitRegisterData.Add(0x34B8, 0x00);
                mInitRegisterData.Add(0x34BA, 0x00);
                mInitRegisterData.Add(0x34BC, 0x00);
                mInitRegisterData.Add(0x34BE, 0x00);
                mInitRegisterData.Add(0x3418, 0x00);
                mInitRegisterData.Add(0x341A, 0x00);
                mInitRegisterData.Add(0x3608, 0x00);
                mInitRegisterData.Add(0x3446, 0x00);
                mInitRegisterData.Add(0x360C, 0x00);
                mInitRegisterData.Add(0x344A, 0x00);
                mInitRegisterData.Add(0x360A, 0x00);
                mInitRegisterData.Add(0x34C6, 0x00);
                mInitRegisterData.Add(0x360E, 0x00);
                mInitRegisterData.Add(0x34CA, 0x00);
                mInitRegisterData.Add(0xA400, 0x00);
                mInitRegisterData.Add(0xA402, 0x00);
                mInitRegisterData.Add(0xA404, 0x00);
                mInitRegisterData.Add(0xA406, 0x00);
                mInitRegisterData.Add(0xA408, 0x00);
                mInitRegisterData.Add(0xA40A, 0x00);
                mInitRegisterData.Add(0xA40C, 0x00);
                mInitRegisterData.Add(0xA40E, 0x00);
                mInitRegisterData.Add(0xA410, 0x00);
                mInitRegisterData.Add(0xA412, 0x00);
                mInitRegisterData.Add(0xA414, 0x00);
                mInitRegisterData.Add(0xA416, 0x00);
                mInitRegisterData.Add(0xA418, 0x00);
                mInitRegisterData.Add(0xA41A, 0x00);
                mInitRegisterData.Add(0xA41C, 0x00);
                mInitRegisterData.Add(0xA41E, 0x00);
                mInitRegisterData.Add(0xA420, 0x00);
                mInitRegisterData.Add(0xA422, 0x00);
                mInitRegisterData.Add(0xA424, 0x00);
                mInitRegisterData.Add(0xA426, 0x00);
                mInitRegisterData.Add(0xA428, 0x00);
                mInitRegisterData.Add(0xA42A, 0x00);
                mInitRegisterData.Add(0xA42C, 0x00);
                mInitRegisterData.Add(0xA42E, 0x00);
                mInitRegisterData.Add(0xA430, 0x00);
                mInitRegisterData.Add(0xA432, 0x00);
                mInitRegisterData.Add(0xA434, 0x00);
                mInitRegisterData.Add(0xA436, 0x00);
                mInitRegisterData.Add(0xA438, 0x00);
                mInitRegisterData.Add(0xA43A, 0x00);
                mInitRegisterData.Add(0xA43C, 0x00);
                mInitRegisterData.Add(0xA43E, 0x00);
                mInitRegisterData.Add(0xA440, 0x00);
                mInitRegisterData.Add(0xA442, 0x00);
                mInitRegisterData.Add(0x344E, 0x00);
                mInitRegisterData.Add(0x3450, 0x00);
                mInitRegisterData.Add(0x34CE, 0x00);
                mInitRegisterData.Add(0x34D0, 0x00);
                mInitRegisterData.Add(0x3406, 0x00);
                mInitRegisterData.Add(0x344C, 0x00);
                mInitRegisterData.Add(0x3452, 0x00);
                mInitRegisterData.Add(0x3454, 0x00);
                mInitRegisterData.Add(0x3456, 0x00);
                mInitRegisterData.Add(0x34D4, 0x00);
                mInitRegisterData.Add(0x34D6, 0x00);

                // Block 5, k = 5: 0x2400 + 0x1400 = 0x3800, 0x2600 + 0x1400 = 0x3A00, and 0xA000 +
                // 0x500 = 0xA500. The same 94 offsets follow in the same order.
                mInitRegisterData.Add(0x3802, 0x00);
                mInitRegisterData.Add(0x3804, 0x00);
                mInitRegisterData.Add(0x3808, 0x00);
                mInitRegisterData.Add(0x380A, 0x00);
                mInitRegisterData.Add(0x380E, 0x00);
                mInitRegisterData.Add(0x3810, 0x00);
                mInitRegisterData.Add(0x3800, 0x00);
                mInitRegisterData.Add(0x3820, 0x00);
                mInitRegisterData.Add(0x3A1C, 0x00);
                mInitRegisterData.Add(0x3830, 0x00);
                mInitRegisterData.Add(0x3A00, 0x00);
                mInitRegisterData.Add(0x3A10, 0x00);
                mInitRegisterData.Add(0x3A14, 0x00);
                mInitRegisterData.Add(0x3A18, 0x00);
                mInitRegisterData.Add(0x3A20, 0x00);
                mInitRegisterData.Add(0x3822, 0x00);
                mInitRegisterData.Add(0x3832, 0x00);
                mInitRegisterData.Add(0x3836, 0x00);
                mInitRegisterData.Add(0x3838, 0x00);
                mInitRegisterData.Add(0x383A, 0x00);
                mInitRegisterData.Add(0x383C, 0x00);
                mInitRegisterData.Add(0x383E, 0x00);
                mInitRegisterData.Add(0x3812, 0x00);
                mInitRegisterData.Add(0x3814, 0x00);
                mInitRegisterData.Add(0x38A0, 0x00);
                mInitRegisterData.Add(0x3A1E, 0x00);
                mInitRegisterData.Add(0x38B0, 0x00);
                mInitRegisterData.Add(0x3A02, 0x00);
                mInitRegisterData.Add(0x3A12, 0x00);
                mInitRegisterData.Add(0x3A16, 0x00);
                mInitRegisterData.Add(0x3A1A, 0x00);
                mInitRegisterData.Add(0x3A22, 0x00);
                mInitRegisterData.Add(0x38A2, 0x00);
                mInitRegisterData.Add(0x38B2, 0x00);
                mInitRegisterData.Add(0x38B6, 0x00);
                mInitRegisterData.Add(0x38B8, 0x00);
                mInitRegisterData.Add(0x38BA, 0x00);
                mInitRegisterData.Add(0x38BC, 0x00);
                mInitRegisterData.Add(0x38BE, 0x00);
                mInitRegisterData.Add(0x3818, 0x00);
                mInitRegisterData.Add(0x381A, 0x00);
                mInitRegisterData.Add(0x3A08, 0x00);
                mInitRegisterData.Add(0x3846, 0x00);
                mInitRegisterData.Add(0x3A0C, 0x00);
                mInitRegisterData.Add(0x384A, 0x00);
                mInitRegisterData.Add(0x3A0A, 0x00);
                mInitRegisterData.Add(0x38C6, 0x00);
                mInitRegisterData.Add(0x3A0E, 0x00);
                mInitRegisterData.Add(0x38CA, 0x00);
                mInitRegisterData.Add(0xA500, 0x00);
                mInitRegisterData.Add(0xA502, 0x00);
                mInitRegisterData.Add(0xA504, 0x00);
                mInitRegisterData.Add(0xA506, 0x00);
                mInitRegisterData.Add(0xA508, 0x00);
                mInitRegisterData.Add(0xA50A, 0x00);
                mInitRegisterData.Add(0xA50C, 0x00);
                mInitRegisterData.Add(0xA50E, 0x00);
                mInitRegisterData.Add(0xA510, 0x00);
                mInitRegisterData.Add(0xA512, 0x00);
                mInitRegisterData.Add(0xA514, 0x00);
                mInitRegisterData.Add(0xA516, 0x00);
                mInitRegisterData.Add(0xA518, 0x00);
                mInitRegisterData.Add(0xA51A, 0x00);
                mInitRegisterData.Add(0xA51C, 0x00);
                mInitRegisterData.Add(0xA51E, 0x00);
                mInitRegisterData.Add(0xA520, 0x00);
                mInitRegisterData.Add(0xA522, 0x00);
                mInitRegisterData.Add(0xA524, 0x00);
                mInitRegisterData.Add(0xA526, 0x00);
                mInitRegisterData.Add(0xA528, 0x00);
                mInitRegisterData.Add(0xA52A, 0x00);
                mInitRegisterData.Add(0xA52C, 0x00);
                mInitRegisterData.Add(0xA52E, 0x00);
                mInitRegisterData.Add(0xA530, 0x00);
                mInitRegisterData.Add(0xA532, 0x00);
                mInitRegisterData.Add(0xA534, 0x00);
                mInitRegisterData.Add(0xA536, 0x00);
                mInitRegisterData.Add(0xA538, 0x00);
                mInitRegisterData.Add(0xA53A, 0x00);
                mInitRegisterData.Add(0xA53C, 0x00);
                mInitRegisterData.Add(0xA53E, 0x00);
                mInitRegisterData.Add(0xA540, 0x00);
                mInitRegisterData.Add(0xA542, 0x00);
                mInitRegisterData.Add(0x384E, 0x00);
                mInitRegisterData.Add(0x3850, 0x00);
                mInitRegisterData.Add(0x38CE, 0x00);
                mInitRegisterData.Add(0x38D0, 0x00);
                mInitRegisterData.Add(0x3806, 0x00);
                mInitRegisterData.Add(0x384C, 0x00);
                mInitRegisterData.Add(0x3852, 0x00);
                mInitRegisterData.Add(0x3854, 0x00);
                mInitRegisterData.Add(0x3856, 0x00);
                mInitRegisterData.Add(0x38D4, 0x00);
                mInitRegisterData.Add(0x38D6, 0x00);

                // Block 6, k = 6: bases 0x3C00 and 0x3E00, with its run at 0xA600. The highest key
                // in its 0x3E00 range is 0x3E22, still below the next block's base at 0x4000.
                mInitRegisterData.Add(0x3C02, 0x00);
                mInitRegisterData.Add(0x3C04, 0x00);
                mInitRegisterData.Add(0x3C08, 0x00);
                mInitRegisterData.Add(0x3C0A, 0x00);
                mInitRegisterData.Add(0x3C0E, 0x00);
                mInitRegisterData.Add(0x3C10, 0x00);
                mInitRegisterData.Add(0x3C00, 0x00);
                mInitRegisterData.Add(0x3C20, 0x00);
                mInitRegisterData.Add(0x3E1C, 0x00);
                mInitRegisterData.Add(0x3C30, 0x00);
                mInitRegisterData.Add(0x3E00, 0x00);
                mInitRegisterData.Add(0x3E10, 0x00);
                mInitRegisterData.Add(0x3E14, 0x00);
                mInitRegisterData.Add(0x3E18, 0x00);
                mInitRegisterData.Add(0x3E20, 0x00);
                mInitRegisterData.Add(0x3C22, 0x00);
                mInitRegisterData.Add(0x3C32, 0x00);
                mInitRegisterData.Add(0x3C36, 0x00);
                mInitRegisterData.Add(0x3C38, 0x00);
                mInitRegisterData.Add(0x3C3A, 0x00);
                mInitRegisterData.Add(0x3C3C, 0x00);
                mInitRegisterData.Add(0x3C3E, 0x00);
                mInitRegisterData.Add(0x3C12, 0x00);
                mInitRegisterData.Add(0x3C14, 0x00);
                mInitRegisterData.Add(0x3CA0, 0x00);
                mInitRegisterData.Add(0x3E1E, 0x00);
                mInitRegisterData.Add(0x3CB0, 0x00);
                mInitRegisterData.Add(0x3E02, 0x00);
                mInitRegisterData.Add(0x3E12, 0x00);
                mInitRegisterData.Add(0x3E16, 0x00);
                mInitRegisterData.Add(0x3E1A, 0x00);
                mInitRegisterData.Add(0x3E22, 0x00);
                mInitRegisterData.Add(0x3CA2, 0x00);
                mInitRegisterData.Add(0x3CB2, 0x00);
                mInitRegisterData.Add(0x3CB6, 0x00);
                mInitRegisterData.Add(0x3CB8, 0x00);
                mInitRegisterData.Add(0x3CBA, 0x00);
                mInitRegisterData.Add(0x3CBC, 0x00);
                mInitRegisterData.Add(0x3CBE, 0x00);
                mInitRegisterData.Add(0x3C18, 0x00);
                mInitRegisterData.Add(0x3C1A, 0x00);
                mInitRegisterData.Add(0x3E08, 0x00);
                mInitRegisterData.Add(0x3C46, 0x00);
                mInitRegisterData.Add(0x3E0C, 0x00);
                mInitRegisterData.Add(0x3C4A, 0x00);
                mInitRegisterData.Add(0x3E0A, 0x00);
                mInitRegisterData.Add(0x3CC6, 0x00);
                mInitRegisterData.Add(0x3E0E, 0x00);
                mInitRegisterData.Add(0x3CCA, 0x00);
                mInitRegisterData.Add(0xA600, 0x00);
                mInitRegisterData.Add(0xA602, 0x00);
                mInitRegisterData.Add(0xA604, 0x00);
                mInitRegisterData.Add(0xA606, 0x00);
                mInitRegisterData.Add(0xA608, 0x00);
                mInitRegisterData.Add(0xA60A, 0x00);
                mInitRegisterData.Add(0xA60C, 0x00);
                mInitRegisterData.Add(0xA60E, 0x00);
                mInitRegisterData.Add(0xA610, 0x00);
                mInitRegisterData.Add(0xA612, 0x00);
                mInitRegisterData.Add(0xA614, 0x00);
                mInitRegisterData.Add(0xA616, 0x00);
                mInitRegisterData.Add(0xA618, 0x00);
                mInitRegisterData.Add(0xA61A, 0x00);
                mInitRegisterData.Add(0xA61C, 0x00);
                mInitRegisterData.Add(0xA61E, 0x00);
                mInitRegisterData.Add(0xA620, 0x00);
                mInitRegisterData.Add(0xA622, 0x00);
                mInitRegisterData.Add(0xA624, 0x00);
                mInitRegisterData.Add(0xA626, 0x00);
                mInitRegisterData.Add(0xA628, 0x00);
                mInitRegisterData.Add(0xA62A, 0x00);
                mInitRegisterData.Add(0xA62C, 0x00);
                mInitRegisterData.Add(0xA62E, 0x00);
                mInitRegisterData.Add(0xA630, 0x00);
                mInitRegisterData.Add(0xA632, 0x00);
                mInitRegisterData.Add(0xA634, 0x00);
                mInitRegisterData.Add(0xA636, 0x00);
                mInitRegisterData.Add(0xA638, 0x00);
                mInitRegisterData.Add(0xA63A, 0x00);
                mInitRegisterData.Add(0xA63C, 0x00);
                mInitRegisterData.Add(0xA63E, 0x00);
                mInitRegisterData.Add(0xA640, 0x00);
                mInitRegisterData.Add(0xA642, 0x00);
                mInitRegisterData.Add(0x3C4E, 0x00);
                mInitRegisterData.Add(0x3C50, 0x00);
                mInitRegisterData.Add(0x3CCE, 0x00);
                mInitRegisterData.Add(0x3CD0, 0x00);
                mInitRegisterData.Add(0x3C06, 0x00);
                mInitRegisterData.Add(0x3C4C, 0x00);
                mInitRegisterData.Add(0x3C52, 0x00);
                mInitRegisterData.Add(0x3C54, 0x00);
                mInitRegisterData.Add(0x3C56, 0x00);
                mInitRegisterData.Add(0x3CD4, 0x00);
                mInitRegisterData.Add(0x3CD6, 0x00);

                // Block 7, the last: 0x2400 + 7 * 0x400 = 0x4000, 0x2600 + 0x1C00 = 0x4200, and
                // 0xA000 + 0x700 = 0xA700. Its run ends at 0xA742, the highest key in the whole
                // table. The eight blocks together add 8 * 94 = 752 entries.
                mInitRegisterData.Add(0x4002, 0x00);
                mInitRegisterData.Add(0x4004, 0x00);
                mInitRegisterData.Add(0x4008, 0x00);
                mInitRegisterData.Add(0x400A, 0x00);
                mInitRegisterData.Add(0x400E, 0x00);
                mInitRegisterData.Add(0x4010, 0x00);
                mInitRegisterData.Add(0x4000, 0x00);
                mInitRegisterData.Add(0x4020, 0x00);
                mInitRegisterData.Add(0x421C, 0x00);
                mInitRegisterData.Add(0x4030, 0x00);
                mInitRegisterData.Add(0x4200, 0x00);
                mInitRegisterData.Add(0x4210, 0x00);
                mInitRegisterData.Add(0x4214, 0x00);
                mInitRegisterData.Add(0x4218, 0x00);
                mInitRegisterData.Add(0x4220, 0x00);
                mInitRegisterData.Add(0x4022, 0x00);
                mInitRegisterData.Add(0x4032, 0x00);
                mInitRegisterData.Add(0x4036, 0x00);
                mInitRegisterData.Add(0x4038, 0x00);
                mInitRegisterData.Add(0x403A, 0x00);
                mInitRegisterData.Add(0x403C, 0x00);
                mInitRegisterData.Add(0x403E, 0x00);
                mInitRegisterData.Add(0x4012, 0x00);
                mInitRegisterData.Add(0x4014, 0x00);
                mInitRegisterData.Add(0x40A0, 0x00);
                mInitRegisterData.Add(0x421E, 0x00);
                mInitRegisterData.Add(0x40B0, 0x00);
                mInitRegisterData.Add(0x4202, 0x00);
                mInitRegisterData.Add(0x4212, 0x00);
                mInitRegisterData.Add(0x4216, 0x00);
                mInitRegisterData.Add(0x421A, 0x00);
                mInitRegisterData.Add(0x4222, 0x00);
                mInitRegisterData.Add(0x40A2, 0x00);
                mInitRegisterData.Add(0x40B2, 0x00);
                mInitRegisterData.Add(0x40B6, 0x00);
                mInitRegisterData.Add(0x40B8, 0x00);
                mInitRegisterData.Add(0x40BA, 0x00);
                mInitRegisterData.Add(0x40BC, 0x00);
                mInitRegisterData.Add(0x40BE, 0x00);
                mInitRegisterData.Add(0x4018, 0x00);
                mInitRegisterData.Add(0x401A, 0x00);
                mInitRegisterData.Add(0x4208, 0x00);
                mInitRegisterData.Add(0x4046, 0x00);
                mInitRegisterData.Add(0x420C, 0x00);
                mInitRegisterData.Add(0x404A, 0x00);
                mInitRegisterData.Add(0x420A, 0x00);
                mInitRegisterData.Add(0x40C6, 0x00);
                mInitRegisterData.Add(0x420E, 0x00);
                mInitRegisterData.Add(0x40CA, 0x00);
                mInitRegisterData.Add(0xA700, 0x00);
                mInitRegisterData.Add(0xA702, 0x00);
                mInitRegisterData.Add(0xA704, 0x00);
                mInitRegisterData.Add(0xA706, 0x00);
                mInitRegisterData.Add(0xA708, 0x00);
                mInitRegisterData.Add(0xA70A, 0x00);
                mInitRegisterData.Add(0xA70C, 0x00);
                mInitRegisterData.Add(0xA70E, 0x00);
                mInitRegisterData.Add(0xA710, 0x00);
                mInitRegisterData.Add(0xA712, 0x00);
                mInitRegisterData.Add(0xA714, 0x00);
                mInitRegisterData.Add(0xA716, 0x00);
                mInitRegisterData.Add(0xA718, 0x00);
                mInitRegisterData.Add(0xA71A, 0x00);
                mInitRegisterData.Add(0xA71C, 0x00);
                mInitRegisterData.Add(0xA71E, 0x00);
                mInitRegisterData.Add(0xA720, 0x00);
                mInitRegisterData.Add(0xA722, 0x00);
                mInitRegisterData.Add(0xA724, 0x00);
                mInitRegisterData.Add(0xA726, 0x00);
                mInitRegisterData.Add(0xA728, 0x00);
                mInitRegisterData.Add(0xA72A, 0x00);
                mInitRegisterData.Add(0xA72C, 0x00);
                mInitRegisterData.Add(0xA72E, 0x00);
                mInitRegisterData.Add(0xA730, 0x00);
                mInitRegisterData.Add(0xA732, 0x00);
                mInitRegisterData.Add(0xA734, 0x00);
                mInitRegisterData.Add(0xA736, 0x00);
                mInitRegisterData.Add(0xA738, 0x00);
                mInitRegisterData.Add(0xA73A, 0x00);
                mInitRegisterData.Add(0xA73C, 0x00);
                mInitRegisterData.Add(0xA73E, 0x00);
                mInitRegisterData.Add(0xA740, 0x00);
                mInitRegisterData.Add(0xA742, 0x00);
                // The closing keys of block 7 mirror the end of block 0 shifted by 0x1C00. For
                // example, 0x244E becomes 0x404E and 0x24D6 becomes 0x40D6.
                mInitRegisterData.Add(0x404E, 0x00);
                mInitRegisterData.Add(0x4050, 0x00);
                mInitRegisterData.Add(0x40CE, 0x00);
                mInitRegisterData.Add(0x40D0, 0x00);
                mInitRegisterData.Add(0x4006, 0x00);
                mInitRegisterData.Add(0x404C, 0x00);
                mInitRegisterData.Add(0x4052, 0x00);
                mInitRegisterData.Add(0x4054, 0x00);
                mInitRegisterData.Add(0x4056, 0x00);
                mInitRegisterData.Add(0x40D4, 0x00);
                mInitRegisterData.Add(0x40D6, 0x00);

                // A lone register at 0x0600, added after every other group. If it repeated an
                // earlier key, the throw would come only here, and the catch would still discard
                // every entry already added.
                mInitRegisterData.Add(0x0600, 0x00);
            } catch (Exception e) {
                // Only the exception message is passed to the log, and nothing is rethrown. The
                // caller gets no direct signal of failure; the visible effect is a null field.
                Logger.Error(e.Message);
                // The field was assigned before the try and nothing inside sets it to null, so at
                // this point it holds the partly filled table built up to the failing Add.
                // Clearing and nulling it makes the result all or nothing: a failed build never
                // leaves behind a table that lacks the registers after the point of failure.
                if (mInitRegisterData != null) {
                    mInitRegisterData.Clear();
                    mInitRegisterData = null;
                }
            }
        }
    }
}
