/*
 * Declares the device calls the program makes on one module, each addressed by its I/O number
 * (lIONumber), so callers work against this interface rather than a concrete client. Because it
 * extends IDisposable, whoever holds an instance must dispose it once the calls are finished.
 */
namespace GalleRex.Elvivia
{
    using System;

    /// <summary>
    /// The module's device operations as the program calls them, whichever client library
    /// (CDZClientlib, or CDZClientLibTypeRProxy over it) stands behind. Return values and
    /// lComResult follow CDZClientlib: 0 Success, 1 Error, 2 OutOfRange.
    /// </summary>
    public interface IDZClientLibProxy : IDisposable
    {
        /// <summary>
        /// Unlike every other member, takes no I/O number, so it is not tied to a single module.
        /// </summary>
        uint Detach();
        uint IsSettingPassword(int lIONumber, ref int bPasswordFlg, ref int lComResult);
        /// <summary>
        /// Array results are passed by ref, so the implementation may put a different array in the
        /// caller's variable; read the variable after the call rather than an array reference taken
        /// before it.
        /// </summary>
        uint GetUnitInfo(int lIONumber, ref ushort[] wGetData);
        /// <summary>
        /// Overload that sends a second data array; the one below sends a single array.
        /// </summary>
        uint SetDataForFPGA(int lIONumber, int lTarget, ushort[] wSetData, ushort[] wSetData2, ref int lComResult);
        uint SetDataForFPGA(int lIONumber, int lTarget, ushort[] wSetData, ref int lComResult);
        uint SetDataAddressingForSystemArea(int lIONumber, int lWriteAddress, ushort[] wSetData);
        uint GetDataAddressingForSystemArea(int lIONumber, int lReadAddress, ref ushort[] wGetData);
        uint StartFPGA(int lIONumber, ref int lComResult);
        uint StopFPGA(int lIONumber, ref int lComResult);
        /// <summary>
        /// Like the other state queries, gives its value through a ref int with no lComResult, so
        /// only the return value reports failure.
        /// </summary>
        uint GetStateFPGA(int lIONumber, ref int bOperatingState);
        uint SetSimulateSetting(int lIONumber, ushort[] wSetData, ref int lComResult);
        uint RunSimulate(int lIONumber, ref int lComResult);
        uint GetMonitorData(int lIONumber, ref ushort[] wMonitorData);
        uint GetLoggerData(int lIONumber, ref ushort[] wLoggerData, ref int lComResult);
        uint GetCommentData(int lIONumber, ref ushort[] wCommentData, ref int lComResult);
        uint SetCommentData(int lIONumber, ushort[] wCommentData, ref int lComResult);
        uint SetTrigaData(int lIONumber, ushort[] wSetData, ref int lComResult);
        uint GetTrigaData(int lIONumber, ref ushort[] wGetData, ref int lComResult);
        uint StartTriga(int lIONumber, ref int lComResult);
        uint StopTriga(int lIONumber, ref int lComResult);
        uint DeleteTrigaData(int lIONumber, ushort[] wFlashRomFlg, ref int lComResult);
        uint StartContinuousLogging(int lIONumber, int lLoggingTime, ref int lComResult);
        uint StopContinuousLogging(int lIONumber, ref int lComResult);
        uint GetStateContinuousLogging(int lIONumber, ref int lOperatingState);
        uint GetContinuousLoggingInterval(int lIONumber, ref int lLoggingInterval);
        uint GetSettingCounterKind(int lIONumber, ref ushort[] usCounterKindArray, ref int lComResult);
        uint GetTrigaStatus(int lIONumber, ref int lTrigaStatus);
    }
}
