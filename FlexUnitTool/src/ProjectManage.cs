/*
 * Keeps the single shared record of which project file is open, whether it was edited and whether
 * it was opened read-only, and moves project data between that binary file and the caller's
 * structures. ReadProjectFile validates the header with CheckProjectVersion, then reads either a
 * block-structured file (ReadProjectDataVersion20) or an older file whose sections are found only
 * by file length (ReadProjectDataVersion10); both begin with ReadCommonProjectData.
 * WriteProjectFile always writes the block layout through WriteProjectData. Between a successful
 * open or save and the next save or Clear, fs holds the file so other programs can read it but not
 * write it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

namespace FlexUnitTool
{
    public class ProjectManage
    {
        /// <summary>
        /// Created when the type is first used, so GetInstance normally returns this object without
        /// creating one.
        /// </summary>
        static ProjectManage _Instance = new ProjectManage();        
        static readonly log4net.ILog Logger =
                        log4net.LogManager.GetLogger(
                            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Empty until a file is opened with the read-only check or saved; IsProjectSaved and
        /// LockProjectFile test it for emptiness.
        /// </summary>
        string _EditFileName = "";
        bool _IsProjectEdited;
        /// <summary>
        /// Set from the read-only prompt in ReadProjectFile; while true, LockProjectFile takes no
        /// lock, and a successful WriteProjectFile clears it.
        /// </summary>
        bool _IsProjectReadOnly;

        public string EditFileName { get { return _EditFileName; } }
        public bool IsProjectSaved { get { return !string.IsNullOrEmpty(_EditFileName); } }
        public bool IsProjectEdited
        {
            get { return _IsProjectEdited; }
            set
            {
                //verification mode, never update edit flag
                if (!DataManage.VerifyFlag)
                {
                    // While DataManage.VerifyFlag is set, assignments through this property are
                    // ignored; Clear, ReadProjectFile and WriteProjectFile write the field
                    // directly and are not affected.
                    _IsProjectEdited = value;
                }
            }
        }
        public bool IsProjectReadOnly { get { return _IsProjectReadOnly; } }

        /// <summary>
        /// Read handle opened with FileShare.Read, which lets other processes read the project file
        /// but makes any open asking for write access fail; null when no lock is held.
        /// </summary>
        private System.IO.FileStream fs = null;

        /// <summary>
        /// Taken from the serialized settings of the last file opened with the read-only check;
        /// null after Clear, and left unchanged when an opened file has no serialized settings
        /// block.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; private set; }
        public ExtensionDataObject WatchExtensionData { get; private set; }

        #region Singleton
        private ProjectManage()
        {
        }
        /// <summary>
        /// Returns the shared instance, creating a new one only if the static field is null.
        /// </summary>
        public static ProjectManage GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new ProjectManage();
            }
            return _Instance;
        }
        #endregion

        /// <summary>
        /// Drops the file lock first, then resets every piece of per-project state, including both
        /// extension data properties.
        /// </summary>
        public void Clear()
        {
            this.ReleaseProjectFile();
            _EditFileName = "";
            _IsProjectEdited = false;
            _IsProjectReadOnly = false;
            this.ExtensionData = null;
            this.WatchExtensionData = null;

        }

        /// <summary>
        /// Reads filename into the out parameters and returns false instead of throwing on failure.
        /// Every out value first gets a default, so sections the file lacks come back as these
        /// defaults. Only with CHECK_READONLY.CHECK does a successful read become the current
        /// project: the name is stored, the edited flag cleared and the file locked; otherwise the
        /// instance state is left as it was.
        /// </summary>
        public bool ReadProjectFile(string filename,
                                    CHECK_READONLY chkReadOnly,
                                    out PrjFileStruct_OverAll prjData,
                                    out WindowInfo windowData,
                                    out SsiEncoderInfo ssiData,
                                    out CompareInfo compareData,
                                    out PatternDataInfo patternData,
                                    out StartIoDataInfo startIoData,
                                    out LogicAnalyzerDataInfo logiAnaData,
                                    out CommentInfo commentData,
                                    out SerializableData serializableData)
        {
            prjData = new PrjFileStruct_OverAll();
            windowData = new WindowInfo();
            ssiData = new SsiEncoderInfo();
            compareData = new CompareInfo();
            patternData = new PatternDataInfo();
            // Sized here because a read that finds no pattern section keeps this default; the
            // sizes match those WriteProjectData allocates.
            patternData.pattern.info = new UInt16[10];
            patternData.pattern.count = new UInt16[10];
            patternData.pattern.data = new UInt16[8192];
            startIoData = new StartIoDataInfo();
            logiAnaData = new LogicAnalyzerDataInfo();
            commentData = new CommentInfo();
            serializableData = null;

            // Starts from the current flag, so a read without the check writes the same value back
            // and leaves the read-only state unchanged.
            bool isReadOnly = _IsProjectReadOnly;
            bool retVal = false;
            // A missing file is only logged; unlike the failures caught below, no message box is
            // shown.
            if (!System.IO.File.Exists(filename))
            {
                Logger.Warn(string.Format("ProjectFile Not Exists!(FileName={0})", filename));
                return false;
            }

            try
            {
                if (CHECK_READONLY.CHECK == chkReadOnly)
                {
                    // Process in the case of a Read Only.
                    if (FileIOManage.IsReadOnly(filename))
                    {
                        Logger.Warn(string.Format("ProjectFile ReadOnly!(FileName={0})", filename));
                        // Any answer other than Yes aborts the open with false; Yes continues in
                        // read-only mode, so LockProjectFile will not lock the file.
                        if (DialogResult.Yes
                            != MessageBox.Show(Properties.Resources.InputFileReadOnlyErr
                                               , ConstClass.APPLICATION_NAME
                                               , MessageBoxButtons.YesNo
                                               , MessageBoxIcon.Warning))
                        {
                            return false; // Decided not to install.
                        }
                        else
                        {
                            isReadOnly = true;
                        }
                    }
                    else
                    {
                        isReadOnly = false;
                    }
                }

                // Throws when the header sizes or version do not match; the catch below turns that
                // into a message box and a false result.
                ProjectFileReaderVersion ver = CheckProjectVersion(filename);
                switch (ver)
                {
                    case ProjectFileReaderVersion.Version20:
                        // Only this layout can fill serializableData; a Version10 file leaves it
                        // null.
                        ReadProjectDataVersion20(filename
                                                , ref prjData
                                                , ref windowData
                                                , ref ssiData
                                                , ref compareData
                                                , ref patternData
                                                , ref startIoData
                                                , ref logiAnaData
                                                , ref commentData
                                                , out serializableData);
                        break;
                    case ProjectFileReaderVersion.Version10:
                        // The older layout has no window or serialized settings, so windowData
                        // keeps its default.
                        ReadProjectDataVersion10(filename
                                                , ref prjData
                                                , ref ssiData
                                                , ref compareData
                                                , ref patternData
                                                , ref startIoData
                                                , ref logiAnaData
                                                , ref commentData);
                        break;
                    default:
                        // Unreachable
                        throw new Exception(Properties.Resources.InptFileOpenErr);
                }

                // Determine writability again if this function is called by OpenFile.
                _IsProjectReadOnly = isReadOnly;
                if (CHECK_READONLY.CHECK == chkReadOnly)
                {
                    _IsProjectEdited = false;
                    _EditFileName = filename;

                    // Called after the read has closed its own streams; skipped inside
                    // LockProjectFile when the file was opened read-only.
                    LockProjectFile();

                    // Without a serialized block, ExtensionData and WatchExtensionData keep their
                    // values from before this call.
                    if (serializableData != null)
                    {
                        this.ExtensionData = serializableData.ExtensionData;
                        if (serializableData.WatchData != null)
                        {
                            this.WatchExtensionData = serializableData.WatchData.ExtensionData;
                        }
                    }
                }
                retVal = true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                // The version mismatch is recognised only by comparing the exception text with the
                // resource string CheckProjectVersion throws; every other failure, including a
                // header size mismatch, gets the generic open error.
                if (ex.Message.Equals(Properties.Resources.VersionDifferentMsg))
                {
                    MessageBox.Show(Properties.Resources.VersionMissmatchErrMsg,
                                     ConstClass.APPLICATION_NAME,
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(Properties.Resources.InptFileOpenErr,
                                     ConstClass.APPLICATION_NAME,
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.Information);
                }

                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Saves data as filename and makes it the current, writable, unedited project; on failure
        /// it only logs the error and returns false.
        /// </summary>
        public bool WriteProjectFile(string filename, SerializableData data)
        {
            bool retVal = false;
            // This step is necessary because it is impossible
            // to create a File(FileOpenException) so long as FileStream is unreleased.
            ReleaseProjectFile();
            try
            {
                // If this throws, the assignments below are skipped, so the previous name and
                // flags remain while the lock released above is not taken again.
                WriteProjectData(filename, data);
                _IsProjectReadOnly = false;
                _IsProjectEdited = false;
                _EditFileName = filename;
                retVal = true;

                LockProjectFile();
            }
            catch (Exception e)
            {
                Logger.Warn(e.Message);
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Requires a non-empty name and a writable project; when either condition fails, fs is
        /// left as it is.
        /// </summary>
        void LockProjectFile()
        {
            // Until save, it cannot open with an editing program.
            if (!string.IsNullOrEmpty(_EditFileName)
                && (!_IsProjectReadOnly))
            {
                fs = new System.IO.FileStream(_EditFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            }
        }

        /// <summary>
        /// Does nothing when no lock is held; afterwards fs is null so LockProjectFile can open a
        /// new handle.
        /// </summary>
        void ReleaseProjectFile()
        {
            if (fs != null)
            {
                fs.Close();
                fs.Dispose();
                fs = null;
            }
        }

        /// <summary>
        /// Reads the header at the start of the file and returns which reader layout to use. The
        /// stored sizes must match what WriteProjectData writes for its fixed arrays; for example
        /// interruptInfoSize must be 2 × 14 = 28 bytes, and yInfoSize a 4-byte count plus 16
        /// PrjYInfo entries. userAdrsInfoSize may be anything from 0 up to 4 plus 100 entries,
        /// since the writer counts only used addresses. The size check runs before the version
        /// result is examined, so a file failing both reports the length error.
        /// </summary>
        ProjectFileReaderVersion CheckProjectVersion(string filename)
        {
            ProjectFileReaderVersion type = ProjectFileReaderVersion.Version10;

            using (var reader = new BinaryReader(File.OpenRead(filename)))
            {
                PrjHeader head = ProjectFile.ReadFrom<PrjHeader>(reader);
                VersionCheckResult ver = VersionManage.CheckProjectFileVersion(new ST_ProjectFileVersion(head.upVer, head.lowVer), ref type);

                //Ver.1.0 & Ver2.0 Use new 
                if ((head.regsterAreaSize != 44544)
                    || (head.userAdrsInfoSize < 0)
                    || (head.userAdrsInfoSize >
                        (Marshal.SizeOf(typeof(Int32)) + Marshal.SizeOf(typeof(PrjUserAddress)) * 100))
                    || (head.yInfoSize != (Marshal.SizeOf(typeof(Int32)) + Marshal.SizeOf(typeof(PrjYInfo)) * 16))
                    || (head.interruptInfoSize != (Marshal.SizeOf(typeof(UInt16)) * 14))
                    || (head.exInfoSize != (Marshal.SizeOf(typeof(PrjExInfo)) * 25)))
                {
                    throw new Exception(Properties.Resources.ProjectFile_DataLengthFailed);
                }


                // A version mismatch throws with exactly this resource text, which ReadProjectFile
                // matches to choose its message.
                if (ver != VersionCheckResult.OK)
                {
                    throw new Exception(Properties.Resources.VersionDifferentMsg);
                }
            }

            return type;
        }

        /// <summary>
        /// Reads the common data, then a sequence of blocks, each starting with an ST_BlockInfo
        /// header giving its FunctionId and size in bytes. Known blocks are read by type-specific
        /// readers that must consume exactly that size, because the next header is read from
        /// wherever the reader stops. Blocks the current version rejects and unknown IDs are
        /// skipped by seeking over their size. A later block with the same ID replaces an earlier
        /// one.
        /// </summary>
        private void ReadProjectDataVersion20(string filename,
                                     ref PrjFileStruct_OverAll prjData,
                                     ref WindowInfo windowData,
                                     ref SsiEncoderInfo ssiData,
                                     ref CompareInfo compareData,
                                     ref PatternDataInfo patternData,
                                     ref StartIoDataInfo startIoData,
                                     ref LogicAnalyzerDataInfo logiAnaData,
                                     ref CommentInfo commentData,
                                     out SerializableData serializableData)
        {
            using (var sw = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (var reader = new BinaryReader(sw))
            {
                serializableData = null;

                // Read common information such as Registry and UserAddress
                ReadCommonProjectData(filename, reader, ref prjData);

                bool endBlockFound = false;

                var verCurrent = VersionManage.ProjectFileVersion();
                while (reader.BaseStream.Length > reader.BaseStream.Position)
                {
                    ST_BlockInfo blockInfo = ProjectFile.ReadFrom<ST_BlockInfo>(reader);
                    if ((uint)FunctionId.MaxValue == blockInfo.blockInfoId)
                    {
                        endBlockFound = true;
                        // The writer gives the end block a size of 0, so this moves to the end of
                        // the stream and ignores any bytes after the end block.
                        reader.BaseStream.Seek(blockInfo.blockSize, SeekOrigin.End);
                        break;
                    }

                    // verify 
                    VersionCheckResult ret = VersionManage.CheckProjectFileVersion((FunctionId)blockInfo.blockInfoId, verCurrent);
                    if (ret != VersionCheckResult.OK)
                    {
                        reader.BaseStream.Seek((long)blockInfo.blockSize, SeekOrigin.Current);
                        continue;
                    }

                    switch ((FunctionId)blockInfo.blockInfoId)
                    {
                        case FunctionId.WindowData:
                            windowData = WindowManager.GetInstance().ReadWindowDataFromBinary(reader);
                            break;

                        case FunctionId.SsiEncoder:
                            ssiData = ProjectFile.ReadFrom<SsiEncoderInfo>(reader);
                            break;

                        case FunctionId.Compare:
                            compareData = ProjectFile.ReadFrom<CompareInfo>(reader);
                            break;

                        case FunctionId.PatternData:
                            patternData = ProjectFile.ReadFrom<PatternDataInfo>(reader);
                            break;

                        case FunctionId.IONumber:
                            startIoData = ProjectFile.ReadFrom<StartIoDataInfo>(reader);
                            break;

                        case FunctionId.LogicAnalyzer:
                            logiAnaData = ProjectFile.ReadFrom<LogicAnalyzerDataInfo>(reader);
                            break;

                        case FunctionId.CommentData:
                            commentData = DataManage.GetInstance().GetCommentDataFromBinary(reader);
                            break;

                        case FunctionId.SerializableData:
                            // This block's length depends on the serialized content, as
                            // WriteProjectData shows, so the reader is handed the header that
                            // carries it.
                            serializableData = ProjectFile.ReadObjectFrom<SerializableData>(reader, blockInfo);
                            break;

                        // Nothing
                        default:
                            reader.BaseStream.Seek((long)blockInfo.blockSize, SeekOrigin.Current);
                            break;
                    }
                }

                // Running out of data before the end block is treated as an unreadable file, even
                // when every block read so far was valid.
                if (false == endBlockFound)
                {
                    throw new System.IO.IOException(Properties.Resources.InptFileOpenErr);
                }
            }
        }

        /// <summary>
        /// Reads the older layout, which has no block headers: after the common data the sections
        /// follow in fixed order and size, and each is read only when the file is long enough to
        /// hold it and everything before it. Sections not reached keep the caller's defaults. For
        /// example, a file holding exactly the common data, the security part and the SSI settings
        /// yields SSI data, while compare, pattern, start number, logic analyzer and comment data
        /// stay default.
        /// </summary>
        private void ReadProjectDataVersion10(string filename
                                            , ref PrjFileStruct_OverAll prjData
                                            , ref SsiEncoderInfo ssiData
                                            , ref CompareInfo compareData
                                            , ref PatternDataInfo patternData
                                            , ref StartIoDataInfo startIoData
                                            , ref LogicAnalyzerDataInfo logiAnaData
                                            , ref CommentInfo commentData)
        {
            using (var reader = new BinaryReader(File.OpenRead(filename)))
            {
                // Read common information such as Registry and UserAddress
                ReadCommonProjectData(filename, reader, ref prjData);

                // Summed with the other sizes below to give the end offset of each section,
                // compared against the file length from FileInfo.
                int prjFileStructSize = Marshal.SizeOf(typeof(PrjFileStruct));
                System.IO.FileInfo info
                        = new System.IO.FileInfo(filename);
                int idInfoSize = Marshal.SizeOf(typeof(PrjAddInfoSecurity));
                int ssiSize = Marshal.SizeOf(typeof(SsiEncoderInfo));
                int compareSize = Marshal.SizeOf(typeof(CompareInfo));

                // Read the SSIEncoder settings.
                if (info.Length >= prjFileStructSize + idInfoSize + ssiSize)
                {
                    ssiData = ProjectFile.ReadFrom<SsiEncoderInfo>(reader);

                    // Read the compare setting.
                    if (info.Length >= prjFileStructSize + idInfoSize + ssiSize + compareSize)
                    {
                        compareData = ProjectFile.ReadFrom<CompareInfo>(reader);

                        // Read the pattern setting.
                        int patternSize = Marshal.SizeOf(typeof(PatternDataInfo));
                        if (info.Length >= prjFileStructSize + idInfoSize + ssiSize + compareSize + patternSize)
                        {
                            patternData = ProjectFile.ReadFrom<PatternDataInfo>(reader);
                        }

                        // Read the start number setting.
                        int startIoSize = Marshal.SizeOf(typeof(StartIoDataInfo));
                        // These checks are not nested, but each threshold includes every earlier
                        // section, so a section is read only if all sections before it were.
                        if (info.Length >= prjFileStructSize + idInfoSize + ssiSize + compareSize + patternSize + startIoSize)
                        {
                            startIoData = ProjectFile.ReadFrom<StartIoDataInfo>(reader);
                        }

                        // Read the Logic Analyzer setting.
                        int logiAnaSize = Marshal.SizeOf(typeof(LogicAnalyzerDataInfo));
                        if (info.Length >= prjFileStructSize + idInfoSize + ssiSize + compareSize + patternSize + startIoSize + logiAnaSize)
                        {
                            logiAnaData = ProjectFile.ReadFrom<LogicAnalyzerDataInfo>(reader);
                        }

                        // Read the comment data.
                        if (info.Length > prjFileStructSize + idInfoSize + ssiSize + compareSize + patternSize + startIoSize + logiAnaSize)
                        {
                            // Needs at least one byte past the logic analyzer section, because
                            // comment data has no fixed size.
                            commentData = DataManage.GetInstance().GetCommentDataFromBinary(reader);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Reads the PrjFileStruct every layout starts with, then the security part after it. Any
        /// length beyond PrjFileStruct must hold a whole PrjAddInfoSecurity or the file is rejected
        /// as too small; since the whole file length is compared, later sections count toward this
        /// test. A file of exactly PrjFileStruct's size gets a default security part with ID 0 and
        /// both enable bytes 0.
        /// </summary>
        private void ReadCommonProjectData(string filename, System.IO.BinaryReader reader, ref PrjFileStruct_OverAll prjData)
        {
            prjData.prjData = ProjectFile.ReadFrom<PrjFileStruct>(reader);
            int prjFileStructOverAllSize = Marshal.SizeOf(typeof(PrjFileStruct_OverAll));
            int prjFileStructSize = Marshal.SizeOf(typeof(PrjFileStruct));

            System.IO.FileInfo info = new System.IO.FileInfo(filename);

            if (info.Length > prjFileStructSize)
            {
                long idInfoSize = info.Length - prjFileStructSize;

                if (idInfoSize >= Marshal.SizeOf(typeof(PrjAddInfoSecurity)))
                {
                    prjData.addInfoSecurity = ProjectFile.ReadFrom<PrjAddInfoSecurity>(reader);
                }
                else
                {
                    throw new System.Exception(Properties.Resources.ProjectFile_SmallInSizeMsg);
                }
            }
            else
            {
                // Project file of version difference
                prjData.addInfoSecurity = new PrjAddInfoSecurity();
                prjData.addInfoSecurity.addId = 0;       // Identification number.
                prjData.addInfoSecurity.enable = new byte[2]
                {
                    (byte)0,
                    (byte)0
                };
                prjData.addInfoSecurity.filler = 0;
            }

        }

        /// <summary>
        /// Writes the whole project in the block layout: header and common data, then one block per
        /// FunctionId the current version accepts, then an end block of size 0. writer and
        /// xmlWriter both write into sw, so positions taken from sw cover output from either once
        /// it is flushed.
        /// </summary>
        private void WriteProjectData(string filename, SerializableData data)
        {
            using (var sw = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.None))
            using (var writer = new BinaryWriter(sw))
            using (var xmlWriter = XmlDictionaryWriter.CreateBinaryWriter(sw))
            {
                PrjFileStruct_OverAll prjData = new PrjFileStruct_OverAll();
                // These lengths are what CheckProjectVersion expects from the stored header sizes:
                // 44544 register bytes, up to 100 user addresses, 16 Y entries, 14 interrupts and
                // 25 exInfo entries.
                prjData.prjData.fpgaData = new byte[44544];
                prjData.prjData.userAdrs = new PrjUserAddress[100];
                prjData.prjData.Y_Info = new PrjYInfo[16];
                prjData.prjData.interrupt = new UInt16[14];
                prjData.prjData.exInfo = new PrjExInfo[25];

                // Add for ID
                prjData.addInfoSecurity.addId = 1;       // Identification number.
                // The first enable byte holds the ASCII character '1' or '0', not the number; the
                // second stays 0. addId 1 sets this apart from the default ID 0 that
                // ReadCommonProjectData builds for files without a security part.
                prjData.addInfoSecurity.enable = new byte[2];
                // Login Security can use?1.0.0.1
                if (DataManage.GetInstance().SecurityEnable)
                {
                    prjData.addInfoSecurity.enable[0] = (byte)'1';
                }
                else
                {
                    prjData.addInfoSecurity.enable[0] = (byte)'0';
                }
                prjData.addInfoSecurity.enable[1] = (byte)0;
                prjData.addInfoSecurity.filler = 0;

                // Get data by Project file format.
                bool bGetData = DataManage.GetInstance().GetData4ProjectFormat(ref prjData.prjData);

                if (bGetData)
                {
                    // Information on size
                    ST_ProjectFileVersion ver = VersionManage.ProjectFileVersion();

                    prjData.prjData.head.upVer = ver.upper;
                    prjData.prjData.head.lowVer = ver.lower;
                    prjData.prjData.head.regsterAreaSize = prjData.prjData.fpgaData.Length;
                    // Counts only userAdrsNum entries, not the 100 allocated, so 3 used addresses
                    // give 4 + 3 × the PrjUserAddress size; CheckProjectVersion accepts any value
                    // up to the 100-entry maximum.
                    prjData.prjData.head.userAdrsInfoSize = Marshal.SizeOf(typeof(Int32))
                                                            + Marshal.SizeOf(typeof(PrjUserAddress)) * (int)prjData.prjData.userAdrsNum;
                    prjData.prjData.head.yInfoSize = Marshal.SizeOf(typeof(Int32))
                                                            + Marshal.SizeOf(typeof(PrjYInfo)) * prjData.prjData.Y_Info.Length;
                    prjData.prjData.head.interruptInfoSize = Marshal.SizeOf(typeof(UInt16))
                                                            * prjData.prjData.interrupt.Length;
                    prjData.prjData.head.exInfoSize = Marshal.SizeOf(typeof(PrjExInfo))
                                                            * prjData.prjData.exInfo.Length;

                    ProjectFile.WriteTo<PrjFileStruct_OverAll>(writer, prjData);

                    Int32 setteingCountNum = 0;
                    // Each section is written only when the current version accepts its
                    // FunctionId, the same check ReadProjectDataVersion20 applies when reading;
                    // setteingCountNum affects only the window block's size.
                    if (VersionManage.CheckProjectFileVersion(FunctionId.WindowData, ver) == VersionCheckResult.OK)
                    {
                        WindowInfo window = new WindowInfo();
                        setteingCountNum = WindowManager.GetInstance().GetData4ProjectFormat_Window(ref window);
                        // The size is a 2-byte count plus one WindowInfoData per setting, so 3
                        // settings give 2 + 3 × the WindowInfoData size.
                        ProjectFile.WriteTo<ST_BlockInfo>(writer, new ST_BlockInfo(FunctionId.WindowData
                                                                                         , (uint)(Marshal.SizeOf(typeof(UInt16))
                                                                                                + Marshal.SizeOf(typeof(WindowInfoData)) * setteingCountNum)
                                                                                          )
                                                                                    );
                        WindowManager.GetInstance().WriteWindowDataToBinary(writer, window);
                    }

                    if (VersionManage.CheckProjectFileVersion(FunctionId.SsiEncoder, ver) == VersionCheckResult.OK)
                    {
                        SsiEncoderInfo ssi = new SsiEncoderInfo();
                        // Arrays are allocated before filling so every entry exists when the block
                        // is written at the fixed Marshal size its header declares.
                        ssi.ssi = new SsiEncoderInfoStruct[2];
                        for (int i = 0; i < 2; i++)
                        {
                            ssi.ssi[i].filler = new UInt16[13];
                        }
                        setteingCountNum = DataManage.GetInstance().GetData4ProjectFormat_SSI(ref ssi);

                        ProjectFile.WriteTo<ST_BlockInfo>(writer, new ST_BlockInfo(FunctionId.SsiEncoder
                                                                                         , (uint)(Marshal.SizeOf(typeof(SsiEncoderInfo))))
                                                                                    );
                        ProjectFile.WriteTo<SsiEncoderInfo>(writer, ssi);
                    }

                    if (VersionManage.CheckProjectFileVersion(FunctionId.Compare, ver) == VersionCheckResult.OK)
                    {
                        CompareInfo compare = new CompareInfo();
                        compare.compare = new CompareInfoStruct[16];
                        setteingCountNum = DataManage.GetInstance().GetData4ProjectFormat_Compare(ref compare);

                        ProjectFile.WriteTo<ST_BlockInfo>(writer, new ST_BlockInfo(FunctionId.Compare
                                                                                         , (uint)(Marshal.SizeOf(typeof(CompareInfo))))
                                                                                    );
                        ProjectFile.WriteTo<CompareInfo>(writer, compare);
                    }

                    if (VersionManage.CheckProjectFileVersion(FunctionId.PatternData, ver) == VersionCheckResult.OK)
                    {
                        PatternDataInfo patternData = new PatternDataInfo();
                        patternData.pattern.info = new UInt16[10];
                        patternData.pattern.count = new UInt16[10];
                        patternData.pattern.data = new UInt16[8192];
                        setteingCountNum = DataManage.GetInstance().GetData4ProjectFormat_PatternData(ref patternData);

                        ProjectFile.WriteTo<ST_BlockInfo>(writer, new ST_BlockInfo(FunctionId.PatternData
                                                                                        , (uint)(Marshal.SizeOf(typeof(PatternDataInfo))))
                                                                                    );
                        ProjectFile.WriteTo<PatternDataInfo>(writer, patternData);
                    }

                    if (VersionManage.CheckProjectFileVersion(FunctionId.IONumber, ver) == VersionCheckResult.OK)
                    {
                        StartIoDataInfo ioData = new StartIoDataInfo();
                        string stStart = DataManage.GetInstance().StartupArgs[0];
                        // The first startup argument is parsed as hexadecimal, so "1A" gives 26;
                        // text that is not hexadecimal or exceeds FFFF throws, and
                        // WriteProjectFile then returns false.
                        ioData.StartIoNumber = System.Convert.ToUInt16(stStart, 16);

                        ProjectFile.WriteTo<ST_BlockInfo>(writer, new ST_BlockInfo(FunctionId.IONumber
                                                                                         , (uint)(Marshal.SizeOf(typeof(StartIoDataInfo))))
                                                                                    );
                        DataManage.GetInstance().WriteStartIoDataToBinary(writer, ioData);
                    }

                    if (VersionManage.CheckProjectFileVersion(FunctionId.LogicAnalyzer, ver) == VersionCheckResult.OK)
                    {
                        LogicAnalyzerDataInfo logiAna = new LogicAnalyzerDataInfo();
                        DataManage.GetInstance().GetLogicAnalyzer_ForProjectFormat(out logiAna);

                        ProjectFile.WriteTo<ST_BlockInfo>(writer, new ST_BlockInfo(FunctionId.LogicAnalyzer
                                                                                        , (uint)(Marshal.SizeOf(typeof(LogicAnalyzerDataInfo))))
                                                                                  );
                        DataManage.GetInstance().WriteLogicAnalyzerDataToBinary(writer, logiAna);
                    }

                    if (VersionManage.CheckProjectFileVersion(FunctionId.CommentData, ver) == VersionCheckResult.OK)
                    {
                        CommentInfo commentData = new CommentInfo();
                        commentData.commentList = new List<CommentInfoData>();
                        DataManage.GetInstance().GetData4ProjectFormat_Comment(out commentData);

                        // The size comes from the comment header's allByteLength instead of a
                        // Marshal size, because the comment list varies in length.
                        ProjectFile.WriteTo<ST_BlockInfo>(writer, new ST_BlockInfo(FunctionId.CommentData
                                                                                        , commentData.header.allByteLength)
                                                                                  );
                        DataManage.GetInstance().WriteComentDataToBinary(writer, commentData);
                    }

                    if (VersionManage.CheckProjectFileVersion(FunctionId.SerializableData, ver) == VersionCheckResult.OK)
                    {
                        // Save settings dialog status
                        long fpStart = sw.Position;
                        // Dummy
                        ProjectFile.WriteTo<ST_BlockInfo>(writer, new ST_BlockInfo(FunctionId.SerializableData, 0));
                        // A placeholder header is written first so its length can be measured and
                        // the header rewritten in place once the payload length is known.
                        long length_BlockInfo = sw.Position - fpStart;

                        var Serializer = new DataContractSerializer(typeof(SerializableData));
                        Serializer.WriteObject(xmlWriter, data);
                        xmlWriter.Flush();

                        // information of block
                        long length_Buffer = sw.Position - fpStart - length_BlockInfo;
                        // With the placeholder at P, a header of h bytes and the stream at Q after
                        // flushing, the payload length is Q − P − h; the header is rewritten at P.
                        sw.Seek(fpStart, SeekOrigin.Begin);
                        ProjectFile.WriteTo<ST_BlockInfo>(writer
                                                        , new ST_BlockInfo(FunctionId.SerializableData, (uint)length_Buffer)
                                                        );

                        // After the rewrite the stream stands just past the header, so skipping
                        // the payload returns to Q, where the end block is written.
                        sw.Seek(length_Buffer, SeekOrigin.Current);
                    }

                    // information of FunctionID.MaxValue
                    ProjectFile.WriteTo<ST_BlockInfo>(writer, new ST_BlockInfo(FunctionId.MaxValue, 0));
                }
                else
                {
                    // WriteProjectFile catches this, logs it and returns false.
                    throw new System.IO.IOException("Project data could not be obtained.");
                }
            }
        }
    }
}
