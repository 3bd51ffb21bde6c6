/*
 * Decides whether a project file version or a connected unit's version can be used, and whether a
 * given function may be read or written against it. Two static tables drive it: project file
 * versions with a reader version, and unit versions with a write format. Each row carries a 32-bit
 * mask built from a bool pattern, where bit n means the function whose FunctionId value is n is
 * supported. Public checks look a version up, require its compatible flag, then test the mask bit.
 * Unit checks also run per-function handlers that inspect shared project data from
 * DataManage.GetInstance(), UserAddressSetting.GetInstance and checkArg to see whether a function
 * is actually in use, with FAILED as the default outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FlexUnitTool
{
    /// <summary>
    /// Every member is static and the tables are only read after their initializers build them, so
    /// the checks keep no mutable state of their own; the changing input comes from checkArg and
    /// the project singletons.
    /// </summary>
    internal class VersionManage
    {
        /// <summary>
        /// Values for the compatible flag in the tables; an entry set to OFF can still be found by
        /// lookup but fails every check made against it.
        /// </summary>
        private const bool ON = true;
        private const bool OFF = false;

        /// <summary>
        /// Read-side hook that receives the read context and returns false to refuse; stored either
        /// per unit version or per function.
        /// </summary>
        private delegate bool UnitReadCheckHandler(ST_UnitReadCheckArg checkArg);
        /// <summary>
        /// Write-side hook that receives the write context and returns false to refuse; the
        /// per-function ones scan the current project for use of that function.
        /// </summary>
        private delegate bool UnitWriteCheckHandler(ST_UnitWriteCheckArg checkArg);
        
        /// <summary>
        /// One 32-entry pattern per project file version, in the same order as ProjVerInfoList;
        /// element i becomes bit i of that version's mask. It must stay above ProjVerInfoList
        /// because static initializers run in textual order and the list reads these arrays. Worked
        /// masks: row 1 sets bits 0 and 1, giving 0x3; row 2 adds bits 5–8, giving 0x1E3; row 3
        /// adds 10 and 11, giving 0xDE3; row 0 is all false, giving 0.
        /// </summary>
        private static readonly bool[][] ProjectFileCheckFuncBitPattern = new bool[][] { 
            new bool[32],   // dummy
            
            new bool[32] { 
                true,      // bit0
                true,      // bit1
                false,      // bit2
                false,      // bit3
                false,      // bit4
                false,      // bit5
                false,      // bit6
                false,      // bit7
                false,      // bit8
                false,      // bit9
                false,      // bit10
                false,      // bit11
                false,      // bit12
                false,      // bit13
                false,      // bit14
                false,      // bit15
                false,      // bit16
                false,      // bit17
                false,      // bit18
                false,      // bit19
                false,      // bit20
                false,      // bit21
                false,      // bit22
                false,      // bit23
                false,      // bit24
                false,      // bit25
                false,      // bit26
                false,      // bit27
                false,      // bit28
                false,      // bit29
                false,      // bit30
                false       // bit31

            },
            new bool[32] {
                true,      // bit0
                true,      // bit1
                false,      // bit2
                false,      // bit3
                false,      // bit4
                true,      // bit5
                true,      // bit6
                true,      // bit7
                true,      // bit8
                false,      // bit9
                false,      // bit10
                false,      // bit11
                false,      // bit12
                false,      // bit13
                false,      // bit14
                false,      // bit15
                false,      // bit16
                false,      // bit17
                false,      // bit18
                false,      // bit19
                false,      // bit20
                false,      // bit21
                false,      // bit22
                false,      // bit23
                false,      // bit24
                false,      // bit25
                false,      // bit26
                false,      // bit27
                false,      // bit28
                false,      // bit29
                false,      // bit30
                false       // bit31

            },
            new bool[32] {
                true,      // bit0
                true,      // bit1
                false,      // bit2
                false,      // bit3
                false,      // bit4
                true,      // bit5
                true,      // bit6
                true,      // bit7
                true,      // bit8
                false,      // bit9
                true,      // bit10
                true,      // bit11
                false,      // bit12
                false,      // bit13
                false,      // bit14
                false,      // bit15
                false,      // bit16
                false,      // bit17
                false,      // bit18
                false,      // bit19
                false,      // bit20
                false,      // bit21
                false,      // bit22
                false,      // bit23
                false,      // bit24
                false,      // bit25
                false,      // bit26
                false,      // bit27
                false,      // bit28
                false,      // bit29
                false,      // bit30
                false       // bit31

            },
        };

        /// <summary>
        /// Known project file versions, oldest first; ProjectFileVersion returns the last entry, so
        /// a new version must be appended at the end. Lookups need an exact upper/lower match, so a
        /// file at an unlisted version fails even if it is newer. Versions 1.1–1.3 map to reader
        /// Version10 and 1.4 to Version20.
        /// </summary>
        private static readonly List<ProjectFileVersionInfo> ProjVerInfoList = new List<ProjectFileVersionInfo>() {
            new ProjectFileVersionInfo(new ST_ProjectFileVersion(1, 1), BuildSupportFuncBit(VersionManage.ProjectFileCheckFuncBitPattern[0]), VersionManage.ON, ProjectFileReaderVersion.Version10),  // dummy
            new ProjectFileVersionInfo(new ST_ProjectFileVersion(1, 2), BuildSupportFuncBit(VersionManage.ProjectFileCheckFuncBitPattern[1]), VersionManage.ON, ProjectFileReaderVersion.Version10),
            new ProjectFileVersionInfo(new ST_ProjectFileVersion(1, 3), BuildSupportFuncBit(VersionManage.ProjectFileCheckFuncBitPattern[2]), VersionManage.ON, ProjectFileReaderVersion.Version10),
            new ProjectFileVersionInfo(new ST_ProjectFileVersion(1, 4), BuildSupportFuncBit(VersionManage.ProjectFileCheckFuncBitPattern[3]), VersionManage.ON, ProjectFileReaderVersion.Version20),
        };

        /// <summary>
        /// Function patterns per unit version, row i feeding FPGAVerInfoList entry i, and declared
        /// above that list for the same textual-order reason. Row 0 sets bits 0–4 and 6–8 (0x1DF);
        /// row 1 adds bit 9 (0x3DF). Bit 5 is clear in both rows, so a function with FunctionId
        /// value 5 never passes the unit mask test.
        /// </summary>
        private static readonly bool[][] UnitCheckFuncBitPattern = new bool[][] { 
            new bool[32] {             // fw 2.2e
                true,      // bit0
                true,      // bit1
                true,      // bit2
                true,      // bit3
                true,      // bit4
                false,      // bit5
                true,      // bit6
                true,      // bit7
                true,      // bit8
                false,      // bit9
                false,      // bit10
                false,      // bit11
                false,      // bit12
                false,      // bit13
                false,      // bit14
                false,      // bit15
                false,      // bit16
                false,      // bit17
                false,      // bit18
                false,      // bit19
                false,      // bit20
                false,      // bit21
                false,      // bit22
                false,      // bit23
                false,      // bit24
                false,      // bit25
                false,      // bit26
                false,      // bit27
                false,      // bit28
                false,      // bit29
                false,      // bit30
                false       // bit31

            },
            new bool[32] {            // fw 2.3e
                true,      // bit0
                true,      // bit1
                true,      // bit2
                true,      // bit3
                true,      // bit4
                false,      // bit5
                true,      // bit6
                true,      // bit7
                true,      // bit8
                true,      // bit9
                false,      // bit10
                false,      // bit11
                false,      // bit12
                false,      // bit13
                false,      // bit14
                false,      // bit15
                false,      // bit16
                false,      // bit17
                false,      // bit18
                false,      // bit19
                false,      // bit20
                false,      // bit21
                false,      // bit22
                false,      // bit23
                false,      // bit24
                false,      // bit25
                false,      // bit26
                false,      // bit27
                false,      // bit28
                false,      // bit29
                false,      // bit30
                false       // bit31

            },
        };

        /// <summary>
        /// Known unit versions, oldest first; FindFPGAVersionInfo falls back to the last entry for
        /// newer units, so order matters. Both entries give the IQ_R write format, use
        /// CheckParamBlock as their read hook and have no write hook, so whole-unit write checks
        /// depend only on the per-function handlers.
        /// </summary>
        private static readonly List<FPGAVersionInfo> FPGAVerInfoList = new List<FPGAVersionInfo>() {
            new FPGAVersionInfo(
                new ST_UnitVersion(2, 2), // 2.2e
                BuildSupportFuncBit(VersionManage.UnitCheckFuncBitPattern[0]),
                VersionManage.ON,
                UnitWriteFormatVersion.IQ_R,
                new UnitReadCheckHandler(CheckParamBlock),
                null
            ),
            new FPGAVersionInfo(
                new ST_UnitVersion(2, 3) ,  // fw 2.3e
                BuildSupportFuncBit(VersionManage.UnitCheckFuncBitPattern[1]),
                VersionManage.ON,
                UnitWriteFormatVersion.IQ_R,
                new UnitReadCheckHandler(CheckParamBlock),
                null
            ),
        };

        /// <summary>
        /// Per-function hooks. The compatible handlers run for functions the unit's mask lacks and
        /// return false when the project uses that function; the plain handlers run in the
        /// id-specific overloads when the bit is set. A function missing here makes the id-specific
        /// read and write checks fail, while CheckUnitVersion still passes on the bit alone.
        /// CommentData is the only entry with a read hook, placed in the plain readCheckHandler
        /// slot.
        /// </summary>
        private static readonly List<UnitFunctionInfo> UnitFunctionInfoList = new List<UnitFunctionInfo>() {
            new UnitFunctionInfo(
                FunctionId.SsiEncoder, 
                null,
                null,
                null, 
                new UnitWriteCheckHandler(IsOldVersionPossible_SSI)
            ),
            new UnitFunctionInfo(
                FunctionId.Compare,
                null,
                null,
                null, 
                new UnitWriteCheckHandler(IsOldVersionPossible_Compare)
            ),
            new UnitFunctionInfo(
                FunctionId.UserAddress,
                null,
                null,
                null, 
                new UnitWriteCheckHandler(IsOldVersionPossible_Output)
            ),
            new UnitFunctionInfo(
                FunctionId.LatchConn,
                null,
                null,
                null, 
                new UnitWriteCheckHandler(IsOldVersionPossible_LatchConnect)
            ),
            new UnitFunctionInfo(
                FunctionId.UnitSync,
                null,
                null,
                null, 
                new UnitWriteCheckHandler(IsOldVersionPossible_Sync)
            ),
            new UnitFunctionInfo(
                FunctionId.PatternData, 
                null,
                null,
                null, 
                new UnitWriteCheckHandler(IsOldVersionPossible_PatternGenerator)
            ),
            new UnitFunctionInfo(
                FunctionId.CommentData,
                new UnitReadCheckHandler(IsUnitReadPossible_CommentParts),
                null,
                null, 
                new UnitWriteCheckHandler(IsOldVersionPossible_CommentParts)
            ),
        };

        /// <summary>
        /// Newest project file version, taken as the last ProjVerInfoList entry, currently 1.4.
        /// </summary>
        public static ST_ProjectFileVersion ProjectFileVersion()
        {
            return ProjVerInfoList.Last().version;
        }

        /// <param name="version">ProjectFileversion</param>
        public static VersionCheckResult CheckProjectFileVersion(ST_ProjectFileVersion version, ref ProjectFileReaderVersion readerVersion)
        {
            VersionCheckResult retVal = VersionCheckResult.FAILED;

            // Reset first so the caller sees Version10 even when the result is FAILED; the result
            // should be checked before the reader version is trusted.
            readerVersion = ProjectFileReaderVersion.Version10;

            // Exact match on both parts; Find gives null when nothing matches, e.g. 1.5 or 2.0,
            // which leads straight to FAILED.
            ProjectFileVersionInfo result = ProjVerInfoList.Find(x => version.upper == x.version.upper && version.lower == x.version.lower);
            if (null != result)
            {
                // An entry found but flagged OFF still fails and leaves readerVersion at
                // Version10.
                if (result.compatible)
                {
                    readerVersion = result.readerVersion;
                    retVal = VersionCheckResult.SUCCESS;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Shorthand for callers that only need the verdict: builds the version from its two parts
        /// and discards the reader version.
        /// </summary>
        public static VersionCheckResult CheckVersion(short upperVer, short lowerVer)
        {
            ProjectFileReaderVersion    ver = ProjectFileReaderVersion.Version10;   // dummy
            return CheckProjectFileVersion(new ST_ProjectFileVersion(upperVer, lowerVer), ref ver);
        }

        /// <param name="id">FunctionId</param>
        /// <param name="version">ProjectFileversion</param>
        public static VersionCheckResult CheckProjectFileVersion(FunctionId id, ST_ProjectFileVersion version)
        {
            // Values outside the enum are rejected with ArgumentException naming id before they
            // are used as a shift count.
            if (Enum.IsDefined(typeof(FunctionId), id) == false)
            {
                throw new ArgumentException("", "id");
            }

            VersionCheckResult retVal = VersionCheckResult.FAILED;

            ProjectFileVersionInfo result = ProjVerInfoList.Find(x => version.upper == x.version.upper && version.lower == x.version.lower);
            if (null != result)
            {
                // Bit position is the enum's numeric value. Example: for 1.2 (mask 0x3) a value of
                // 5 gives 32, and 0x3 & 32 is 0, so FAILED; for 1.3 (0x1E3) the same test is
                // nonzero, so SUCCESS. Values from 32 to 63 hit no bit of the widened 32-bit mask
                // and fail.
                long        check = (1L << (int)id);
                if (result.compatible && 0 != ((long)result.supportFunc & check))
                {
                    retVal = VersionCheckResult.SUCCESS;
                }
            }

            return retVal;
        }

        /// <param name="version">version</param>
        public static VersionCheckResult CheckReadUnitVersion(ST_UnitVersion version, ST_UnitReadCheckArg checkArg)
        {
            // Whole-unit read check: the unit version must be known and compatible, its own read
            // hook must pass, and then each function the unit does not support may refuse through
            // its compatibleReadCheckHandler.
            VersionCheckResult retVal = VersionCheckResult.FAILED;

            FPGAVersionInfo    fpgaInfo = FindFPGAVersionInfo(version);
            if (null != fpgaInfo)
            {
                if (fpgaInfo.compatible)
                {
                    bool checkRetVal = true;
                    if (null != fpgaInfo.readCheckHandler)
                    {
                        // CheckParamBlock is the hook for both listed versions and accepts every
                        // argument.
                        checkRetVal = fpgaInfo.readCheckHandler(checkArg);
                    }

                    if (checkRetVal)
                    {
                        foreach (UnitFunctionInfo info in UnitFunctionInfoList)
                        {
                            // Walks every listed function; only those whose bit is clear in the
                            // unit mask are tested, since supported ones need no compatibility
                            // check.
                            long    check = 1L << (int)info.id;
                            if (0 == ((long)fpgaInfo.supportFuncBit & check))
                            {
                                // A null handler means the unsupported function is no obstacle to
                                // reading.
                                if (null != info.compatibleReadCheckHandler)
                                {
                                    if (false == info.compatibleReadCheckHandler(checkArg))
                                    {
                                        checkRetVal = false;
                                        // First refusal ends the scan; the remaining functions are
                                        // not checked.
                                        break;
                                    }
                                }
                            }
                        }

                        if (checkRetVal)
                        {
                            retVal = VersionCheckResult.SUCCESS;
                        }
                    }
                }
            }

            return retVal;
        }

        /// <param name="version">version</param>
        public static VersionCheckResult CheckReadUnitVersion(FunctionId id, ST_UnitVersion version, ST_UnitReadCheckArg checkArg)
        {
            // Single-function read check: version known and compatible, the function's bit set,
            // the function listed, and its readCheckHandler passing when present.
            VersionCheckResult retVal = VersionCheckResult.FAILED;

            FPGAVersionInfo fpgaInfo = FindFPGAVersionInfo(version);
            if (null != fpgaInfo)
            {
                if (fpgaInfo.compatible)
                {
                    long    check = (1L << (int)id);
                    if (0 != ((long)fpgaInfo.supportFuncBit & check))
                    {
                        // Lookup by id; an id whose bit is set but that has no list entry still
                        // gives FAILED.
                        UnitFunctionInfo funcInfo = UnitFunctionInfoList.Find(x => id == x.id);
                        if (null != funcInfo)
                        {
                            if (null == funcInfo.readCheckHandler)
                            {
                                retVal = VersionCheckResult.SUCCESS;
                            }
                            else
                            {
                                // For CommentData this is IsUnitReadPossible_CommentParts, so it
                                // passes only when checkArg.transMode is UnitRead.
                                if (funcInfo.readCheckHandler(checkArg))
                                {
                                    retVal = VersionCheckResult.SUCCESS;
                                }
                            }
                        }
                    }
                }
            }

            return retVal;
        }

        /// <param name="version">version</param>
        public static VersionCheckResult CheckWriteUnitVersion(ST_UnitVersion version, ST_UnitWriteCheckArg checkArg)
        {
            // Whole-unit write check with the same shape as the read one: after the version
            // lookup, every function missing from the unit's mask runs its
            // compatibleWriteCheckHandler against the current project. Example: for a unit matched
            // to the entry built from row 0 (0x1DF), bit 9 is clear, so a listed function with
            // that value must have its handler return true for the write to go ahead.
            VersionCheckResult retVal = VersionCheckResult.FAILED;

            FPGAVersionInfo fpgaInfo = FindFPGAVersionInfo(version);
            if (null != fpgaInfo)
            {
                if (fpgaInfo.compatible)
                {
                    bool checkRetVal = true;
                    // Both listed versions leave this hook null, so checkRetVal stays true at this
                    // step.
                    if (null != fpgaInfo.writeCheckHandler)
                    {
                        checkRetVal = fpgaInfo.writeCheckHandler(checkArg);
                    }

                    if (checkRetVal)
                    {
                        foreach (UnitFunctionInfo info in UnitFunctionInfoList)
                        {
                            long    check = 1L << (int)info.id;
                            // Only functions absent from the mask are vetted; each listed entry
                            // supplies a compatible write handler for this purpose.
                            if (0 == ((long)fpgaInfo.supportFuncBit & check))
                            {
                                if (null != info.compatibleWriteCheckHandler)
                                {
                                    if (false == info.compatibleWriteCheckHandler(checkArg))
                                    {
                                        checkRetVal = false;
                                        // Stops at the first function the project uses that the
                                        // unit cannot take.
                                        break;
                                    }
                                }
                            }
                        }

                        if (checkRetVal)
                        {
                            retVal = VersionCheckResult.SUCCESS;
                        }
                    }
                }
            }

            return retVal;
        }

        /// <param name="version">version</param>
        public static VersionCheckResult CheckWriteUnitVersion(FunctionId id, ST_UnitVersion version, ST_UnitWriteCheckArg checkArg)
        {
            // Single-function write check: requires the bit and a list entry, then the function's
            // writeCheckHandler if one is set, a null handler counting as success.
            VersionCheckResult retVal = VersionCheckResult.FAILED;

            FPGAVersionInfo fpgaInfo = FindFPGAVersionInfo(version);
            if (null != fpgaInfo)
            {
                if (fpgaInfo.compatible)
                {
                    long    check = (1L << (int)id);
                    if (0 != ((long)fpgaInfo.supportFuncBit & check))
                    {
                        UnitFunctionInfo funcInfo = UnitFunctionInfoList.Find(x => id == x.id);
                        if (null != funcInfo)
                        {
                            if (null == funcInfo.writeCheckHandler)
                            {
                                retVal = VersionCheckResult.SUCCESS;
                            }
                            else
                            {
                                if (funcInfo.writeCheckHandler(checkArg))
                                {
                                    retVal = VersionCheckResult.SUCCESS;
                                }
                            }
                        }
                    }
                }
            }

            return retVal;
        }

        /// <param name="version">version</param>
        public static VersionCheckResult CheckUnitVersion(FunctionId id, ST_UnitVersion version)
        {
            // Bit-only check: unlike the id-specific read and write checks it needs no
            // UnitFunctionInfoList entry and runs no handler.
            VersionCheckResult retVal = VersionCheckResult.FAILED;

            FPGAVersionInfo    fpgaInfo = FindFPGAVersionInfo(version);
            if (null != fpgaInfo)
            {
                if (fpgaInfo.compatible)
                {
                    long    check = (1L << (int)id);
                    if (0 != ((long)fpgaInfo.supportFuncBit & check))
                    {
                        retVal = VersionCheckResult.SUCCESS;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Gives the write format for a known, compatible unit version; both listed entries give
        /// IQ_R.
        /// </summary>
        public static VersionCheckResult GetUnitWriteFormatVersion(ST_UnitVersion version, ref UnitWriteFormatVersion writeFormatVersion)
        {
            VersionCheckResult retVal = VersionCheckResult.FAILED;
            // Set to None up front so a FAILED result never leaves an earlier format in the
            // caller's variable.
            writeFormatVersion = UnitWriteFormatVersion.None;

            FPGAVersionInfo fpgaInfo = FindFPGAVersionInfo(version);
            if (null != fpgaInfo)
            {
                if (fpgaInfo.compatible)
                {
                    writeFormatVersion = fpgaInfo.writeFormatVersion;
                    retVal = VersionCheckResult.SUCCESS;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Packs a bool pattern into a mask, element i becoming bit i; the patterns are 32 long, so
        /// they fill the whole uint. Example: {true, true, false, false, false, true, rest false}
        /// gives 1 | 2 | 32 = 0x23.
        /// </summary>
        private static uint BuildSupportFuncBit(bool[] supportFunc)
        {
            uint    supportFuncBit = 0;

            for (int i = 0; i < supportFunc.Length; i++)
            {
                // Convert.ToUInt32 turns true into 1 and false into 0 before the shift.
                supportFuncBit |= Convert.ToUInt32(supportFunc[i]) << i;
            }

            return supportFuncBit;
        }

        /// <summary>
        /// Exact fpga/fw match first; failing that, the last entry stands in for units whose fpga
        /// and fw are each at least its own, so newer units are treated as the newest known. The
        /// test is per field, not lexicographic: a version equal in one field and higher in the
        /// other falls back, but one higher in one field and lower in the other gets null, and each
        /// caller then returns FAILED.
        /// </summary>
        private static FPGAVersionInfo FindFPGAVersionInfo(ST_UnitVersion version)
        {
            FPGAVersionInfo result = FPGAVerInfoList.Find(x => version.fpga == x.version.fpga && version.fw == x.version.fw);
            if (null == result)
            {
                FPGAVersionInfo back = FPGAVerInfoList.Last();
                if (version.fpga >= back.version.fpga && version.fw >= back.version.fw)
                {
                    result = back;
                }
            }
            return result;
        }

        /// <summary>
        /// Unit-wide read hook for both listed versions; it returns true whatever the argument.
        /// </summary>
        private static bool CheckParamBlock(ST_UnitReadCheckArg checkArg)
        {
            return true;
        }

        /// <summary>
        /// Reads of comment data pass only when the transfer mode is UnitRead; every other mode
        /// refuses.
        /// </summary>
        private static bool IsUnitReadPossible_CommentParts(ST_UnitReadCheckArg checkArg)
        {
            bool    retVal = false;

            if (TransMode.UnitRead == checkArg.transMode)
            {
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Write check for the SSI function: the project may go to a unit without it only if no
        /// unit exists under either of the first two SSI default keys.
        /// </summary>
        private static bool IsOldVersionPossible_SSI(ST_UnitWriteCheckArg checkArg)
        {
            bool    retVal = true;

            for (int i = 0; i < 2; i++)
            {
                // Key is the SSI default name plus the index as an uppercase hex digit, giving the
                // suffixes 0 and 1.
                string  key = ConstClass.UnitsDefaultName[(int)ConstClass.UnitKind.SSI] + Convert.ToString(i, 16).ToUpper();

                // A null result means no unit is stored under that key.
                UnitsBaseUC ssi = DataManage.GetInstance().GetUnitData(key, false);
                if (null != ssi)
                {
                    retVal = false;
                    break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Write check for the compare function: fails as soon as any comparator found in counter
        /// units 0–7 uses the HIGH_OR_EQUAL condition.
        /// </summary>
        private static bool IsOldVersionPossible_Compare(ST_UnitWriteCheckArg checkArg)
        {
            bool    retVal = true;

            for (int i = 0; i < 8; i++)
            {
                string  key = ConstClass.UnitsDefaultName[(int)ConstClass.UnitKind.CounterUnit] + Convert.ToString(i, 16).ToUpper();

                UnitsBaseUC unit = DataManage.GetInstance().GetUnitData(key, false);
                if (null != unit)
                {
                    // The cast expects whatever is stored under a counter default key to be a
                    // CounterUnit; any other type there throws InvalidCastException.
                    CounterUnit counter = (CounterUnit)unit;

                    // Number of counters comes from the unit's counter kind through
                    // CounterKindCounterNum.
                    for (int j = 0; j < ConstClass.CounterKindCounterNum[(int)counter.DetailDiagram.ParentCounterUnit.MyCounterKind]; j++)
                    {
                        for (int k = 0; k < counter.DetailDiagram.CounterDataMng.UnitSetMax((int)ConstClass.UnitKind.Comparator_Selector_412_16bit); k++)
                        {
                            // Detail key comes from the comparator default-name format filled with
                            // the counter index.
                            string  uniqueKey = string.Format(ConstClass.CounterDetailUnitsDefaultName[(int)ConstClass.UnitKind.Comparator_Selector_412_16bit], j);

                            Compare2 compare2 = (Compare2)counter.DetailDiagram.CounterDataMng.GetUnitData(uniqueKey, uniqueKey, false);
                            if (null != compare2)
                            {
                                if ((int)Compare2.Condition.HIGH_OR_EQUAL == compare2.CompareInfo.condition)
                                {
                                    retVal = false;

                                    // break leaves only the k loop, so k, j and i are pushed to
                                    // their limits to make the j and i loop tests fail and end the
                                    // whole scan.
                                    k = counter.DetailDiagram.CounterDataMng.UnitSetMax((int)ConstClass.UnitKind.Comparator_Selector_412_16bit);
                                    j = ConstClass.CounterKindCounterNum[(int)counter.DetailDiagram.ParentCounterUnit.MyCounterKind];
                                    i = 8;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Write check for the user-address function: any nonzero value in the three
        /// UserAddressData areas means it is in use.
        /// </summary>
        private static bool IsOldVersionPossible_Output(ST_UnitWriteCheckArg checkArg)
        {
            bool retVal = true;

            UserAddressSetting setting = UserAddressSetting.GetInstance;

            for (int area = 0; area < 3; area++)
            {
                foreach (UserAddressInfo info in setting.UserAddressData[area])
                {
                    if (info.Value != 0)
                    {
                        retVal = false;
                        // Setting area to 3 makes the outer test fail once break leaves the inner
                        // foreach.
                        area = 3;
                        break;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Write check for latch connections: fails when any counter timer's Latch connector holds
        /// nonzero data at one of four fixed register addresses.
        /// </summary>
        private static bool IsOldVersionPossible_LatchConnect(ST_UnitWriteCheckArg checkArg)
        {
            // Only these addresses are examined; data at other latch registers is ignored.
            UInt16[] targetLatchAdd = { 0x2100, 0x2102, 0x2104, 0x2106 };
            bool retVal = true;

            try
            {
                for (int i = 0; i < 8; i++)
                {
                    string key = ConstClass.UnitsDefaultName[(int)ConstClass.UnitKind.CounterUnit] + Convert.ToString(i, 16).ToUpper();

                    UnitsBaseUC unit = DataManage.GetInstance().GetUnitData(key, false);
                    if (null != unit)
                    {
                        CounterUnit counter = (CounterUnit)unit;

                        for (int j = 0; j < ConstClass.CounterKindCounterNum[(int)counter.DetailDiagram.ParentCounterUnit.MyCounterKind]; j++)
                        {
                            // Timer key uses the name format for the counter's kind filled with
                            // the timer index.
                            string uniqueKey = String.Format(ConstClass.CounterTimerKindName[(int)counter.DetailDiagram.ParentCounterUnit.MyCounterKind], j);

                            CounterTimer ct = (CounterTimer)counter.DetailDiagram.CounterDataMng.GetUnitData(uniqueKey, uniqueKey, false);
                            if (null != ct)
                            {
                                ConnectorUC connector = ct.GetConnector(ConnectorUC.ConnectorType.Latch, ConnectorLabel.Latch.ToString());
                                if (null != connector)
                                {
                                    foreach (UInt16 addr in targetLatchAdd)
                                    {
                                        for (int k = 0; k < connector.RegAddr.Length; k++)
                                        {
                                            // RegData is read at the index where RegAddr matched,
                                            // so the two arrays are treated as parallel.
                                            if (true == connector.RegAddr[k].Equals(addr))
                                            {
                                                if (0 != connector.RegData[k])
                                                {
                                                    retVal = false;
                                                    // Throwing leaves all the nested loops at once; the
                                                    // catch below absorbs it with retVal already false.
                                                    throw new Exception("Improper");
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }

            // Any other exception raised during the scan is absorbed by the same catch, so the
            // result is whatever retVal held, true unless a nonzero latch register was found
            // first.
            return retVal;
        }

        /// <summary>
        /// Write check for unit sync: fails if any connection line starts at a connector owned by a
        /// SyncUnit, or if any OutUnit has its delay-time unit set to Sync.
        /// </summary>
        private static bool IsOldVersionPossible_Sync(ST_UnitWriteCheckArg checkArg)
        {
            bool retVal = true;

            // Connection lines come from checkArg.allCircuit, while units come from the DataManage
            // instance.
            List<ConnectLineInfo>   list = checkArg.allCircuit.GetConnectLine.ConnectLines;
            for (int i = 0; i < list.Count; i++)
            {
                if ((list[i].startPosConnect.Parent as SyncUnit) != null)
                {
                    retVal = false;
                    break;
                }
            }

            // Early return skips the unit scan once a sync line has been found.
            if (retVal == false)
            {
                return retVal;
            }

            Dictionary<string, UnitsBaseUC> unitList = DataManage.GetInstance().UnitsList;
            foreach (KeyValuePair<string, UnitsBaseUC> p in unitList)
            {
                OutUnit Unit = p.Value as OutUnit;
                if (Unit != null)
                {
                    // Combo selection is compared with the Sync member of OutputDelayUnit cast to
                    // short.
                    if (Unit.DelayTimeUnitCmbBoxSelect == (short)ConstClass.OutputDelayUnit.Sync)
                    {
                        retVal = false;
                        break;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Write check for the pattern generator: it only applies when the project has a
        /// CounterTimer16bit_unsigned counter unit. Then any line from a PGOutput connector, or any
        /// PatternGenerator with nonzero PatternNo inside those counters, fails it. Without such a
        /// counter the result is true even if PG lines exist.
        /// </summary>
        private static bool IsOldVersionPossible_PatternGenerator(ST_UnitWriteCheckArg checkArg)
        {
            bool retVal = true;

            // Counter Timer 16bit unsigned
            IEnumerable<UnitsBaseUC>    units = from p in DataManage.GetInstance().UnitsList.Values
                                                where (p as CounterUnit) != null
                                                   && CounterKind.CounterTimer16bit_unsigned == ((CounterUnit)p).MyCounterKind
                                                select p;
            // The query is deferred, so Count() runs it here and the foreach below runs it again
            // over the current UnitsList.
            if (0 < units.Count())
            {
                // Looks at lines across the whole circuit, not only those of the matching
                // counters.
                bool isConnectPG = checkArg.allCircuit.GetConnectLine.ConnectLines.Any(p => ConnectorUC.ConnectorType.PGOutput == p.startPosConnect.ConnectType);
                if (true == isConnectPG)
                {
                    retVal = false;
                }
                else
                {
                    foreach (CounterUnit counter in units)
                    {
                        Dictionary<string, UnitsBaseUC>.ValueCollection list = counter.DetailDiagram.CounterDataMng.CounterDetailList.Values;
                        // PatternNo 0 counts as no pattern selected.
                        bool isPGSelected = list.Any(p => ((p as PatternGenerator) != null) && (0 != ((PatternGenerator)p).PatternNo));
                        if (true == isPGSelected)
                        {
                            retVal = false;
                            break;
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Write check for comment parts: only a UnitWriteFlash_FPGA transfer is refused, and only
        /// when CommentPartsList has entries; all other modes pass.
        /// </summary>
        private static bool IsOldVersionPossible_CommentParts(ST_UnitWriteCheckArg checkArg)
        {
            bool    retVal = true;

            if (TransMode.UnitWriteFlash_FPGA == checkArg.transMode)
            {
                if (0 < DataManage.GetInstance().CommentPartsList.Count)
                {
                    retVal = false;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Row of ProjVerInfoList: version key, function mask built from its bit pattern,
        /// compatibility flag and the reader version to use for files at that version.
        /// </summary>
        private class ProjectFileVersionInfo
        {
            public ST_ProjectFileVersion version;
            public uint supportFunc;
            /// <summary>
            /// When false the version is found but every check on it fails.
            /// </summary>
            public bool compatible;
            public ProjectFileReaderVersion readerVersion;

            public ProjectFileVersionInfo(ST_ProjectFileVersion version, uint supportFunc, bool compatible, ProjectFileReaderVersion readerVersion)
            {
                this.version = version;
                this.supportFunc = supportFunc;
                this.compatible = compatible;
                this.readerVersion = readerVersion;
            }
        }

        /// <summary>
        /// Row of FPGAVerInfoList: version key, function mask, compatibility flag, write format and
        /// optional unit-wide read and write hooks, where null means no extra check.
        /// </summary>
        private class FPGAVersionInfo
        {
            public ST_UnitVersion version;
            public uint supportFuncBit;
            public bool compatible;
            public UnitWriteFormatVersion writeFormatVersion;
            public UnitReadCheckHandler readCheckHandler;
            public UnitWriteCheckHandler writeCheckHandler;

            public FPGAVersionInfo(ST_UnitVersion version, uint supportFuncBit, bool compatible, UnitWriteFormatVersion writeFormatVersion, UnitReadCheckHandler readCheckHandler, UnitWriteCheckHandler writeCheckHandler)
            {
                this.version = version;
                this.supportFuncBit = supportFuncBit;
                this.compatible = compatible;
                this.writeFormatVersion = writeFormatVersion;
                this.readCheckHandler = readCheckHandler;
                this.writeCheckHandler = writeCheckHandler;
            }
        }

        /// <summary>
        /// Row of UnitFunctionInfoList: the plain hooks run in the id-specific overloads when the
        /// unit supports the function; the compatible hooks run in the whole-unit overloads when it
        /// does not. Any hook may be null, which counts as passing.
        /// </summary>
        private class UnitFunctionInfo
        {
            public FunctionId id;
            public UnitReadCheckHandler readCheckHandler;
            public UnitReadCheckHandler compatibleReadCheckHandler;
            public UnitWriteCheckHandler writeCheckHandler;
            public UnitWriteCheckHandler compatibleWriteCheckHandler;

            public UnitFunctionInfo(FunctionId id, UnitReadCheckHandler readCheckHandler, UnitReadCheckHandler compatibleReadCheckHandler, UnitWriteCheckHandler writeCheckHandler, UnitWriteCheckHandler compatibleWriteCheckHandler)
            {
                this.id = id;
                this.readCheckHandler = readCheckHandler;
                this.compatibleReadCheckHandler = compatibleReadCheckHandler;
                this.writeCheckHandler = writeCheckHandler;
                this.compatibleWriteCheckHandler = compatibleWriteCheckHandler;
            }
        }
    }
}
