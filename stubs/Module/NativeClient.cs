/*
 * Stand-in for the native client layer under GalleRex.Elvivia.CDZClientlib: the unmanaged types
 * CDZClient, CDZClientManager and STOBJECTID that the library holds pointers to, and Module1 (its
 * native functions). The real layer reaches the module through the PLC CPU; this one hands every
 * access to the simulated module mounted at the I/O number (Stubs.Module.SimulatedModule).
 * Functions return 1 for OK and 0 for failure, as the library expects of them.
 */
using Stubs.Module;

/// <summary>Engineering-tool project handle; the stand-in opens no project.</summary>
public struct STOBJECTID
{
}

/// <summary>Engineering-tool platform; the stand-in has none to attach to.</summary>
public struct CDZClientManager
{
}

/// <summary>The connection to the PLC and the modules on its base.</summary>
public unsafe struct CDZClient
{
    /// <summary>Reads lDataSize words of the module's system area into lpwData.</summary>
    public static int GetSystemArea(int lIONumber, int lAddress, int lDataSize, ushort* lpwData)
    {
        SimulatedModule module = SimulatedModule.At(lIONumber);
        return (null == module) ? 0 : module.ReadSystemArea(lAddress, lDataSize, lpwData);
    }

    /// <summary>Writes lDataSize words to the module's system area; state 1 at 0x800 runs the command.</summary>
    public static int SetSystemArea(int lIONumber, int lAddress, int lDataSize, ushort* lpwData)
    {
        SimulatedModule module = SimulatedModule.At(lIONumber);
        return (null == module) ? 0 : module.WriteSystemArea(lAddress, lDataSize, lpwData);
    }

    /// <summary>Random read of lCount buffer-memory words.</summary>
    public static int GetBufferMemory(int lIONumber, int lCount, int* lplAddress, ushort* lpwData)
    {
        SimulatedModule module = SimulatedModule.At(lIONumber);
        return (null == module) ? 0 : module.ReadBufferMemory(lCount, lplAddress, lpwData);
    }

    /// <summary>
    /// Reads lCount CPU bit devices from szDevice on (e.g. "X120"); the inputs X(io)0.. are the
    /// module's signals to the CPU.
    /// </summary>
    public static int GetDevice(string szDevice, int lCount, uint* lpulData)
    {
        int first;
        if ((null == szDevice) || !szDevice.StartsWith("X") ||
            !int.TryParse(szDevice.Substring(1), System.Globalization.NumberStyles.HexNumber, null, out first))
        {
            return 0;
        }
        SimulatedModule module = SimulatedModule.At(first & ~0xf);
        return (null == module) ? 0 : module.ReadInputs(first & 0xf, lCount, lpulData);
    }
}

/// <summary>Native functions of the client layer.</summary>
public static unsafe class Module1
{
    /// <summary>
    /// Gives the extended PLC series of a PLC type through the platform. The stand-in has no
    /// engineering-tool platform to ask, so it always fails (0).
    /// </summary>
    public static int arf(CDZClientManager* lpManager, int lPlcTypeID, int* lplPlcSeriesExType)
    {
        return 0;
    }
}
