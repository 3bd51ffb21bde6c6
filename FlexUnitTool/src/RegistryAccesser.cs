/*
 * Gives subclasses protected helpers that read and write values under the current-user or
 * local-machine hive. GetRegString and GetRegBinary both go through GetRegValue, which opens the
 * key read-only with OpenRegPath, reads one value and closes the key again. A missing path, a
 * missing value or any exception all collapse into RESULT_OPEN_ERR. SetRegString creates the path
 * when it is absent and closes the key in a finally block. Exceptions are only logged as warnings
 * and are never rethrown to the caller.
 */
using System;
using System.Reflection;
using Microsoft.Win32;

using log4net;

namespace FlexUnitTool
{
    /// <summary>
    /// レジストリ操作結果
    /// </summary>
    public enum REGISTRY_OPE_RESULT : int
    {
        RESULT_SUCCESS = 0,
        RESULT_OPEN_ERR,
    }

    /// <summary>
    /// レジストリのオープンモード
    /// </summary>
    public enum REGISTRY_OPE_OPEN_MODE : int
    {
        MODE_READ = 0,
        MODE_WRITE,
    }

    /// <summary>
    /// レジストリのルートキー種別
    /// </summary>
    public enum REGISTRY_OPE_REG_KIND : int
    {
        /// <summary>
        /// GetRootKey maps every value other than KIND_LOCAL_MACHINE to the current-user hive.
        /// </summary>
        KIND_CURRENT_USER = 0,
        KIND_LOCAL_MACHINE,
    }

    /// <summary>
    /// レジストリアクセスの基本クラス
    /// </summary>
    class RegistryAccesser
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// レジストリパスを開く
        /// </summary>
        /// <param name="kind">ルートキー種別</param>
        /// <param name="szRegPath">ルートキーからのパス</param>
        /// <param name="regKey">開いたキー（失敗時はnull）</param>
        /// <param name="openMode">読込/書込</param>
        /// <returns>true:オープン成功</returns>
        protected bool OpenRegPath(REGISTRY_OPE_REG_KIND kind, string szRegPath, ref RegistryKey regKey, REGISTRY_OPE_OPEN_MODE openMode)
        {
            regKey = null;
            try
            {
                // OpenSubKey returns null for a path that does not exist, so a missing path gives
                // false without throwing. Write access is requested only for MODE_WRITE.
                regKey = GetRootKey(kind).OpenSubKey(szRegPath, openMode == REGISTRY_OPE_OPEN_MODE.MODE_WRITE);
            }
            catch (Exception e)
            {
                Logger.Warn(e.Message);
                regKey = null;
            }
            return (regKey != null);
        }

        /// <summary>
        /// レジストリパスを閉じる
        /// </summary>
        /// <param name="regKey">開いているキー</param>
        protected void CloseRegPath(RegistryKey regKey)
        {
            // The null check lets callers close unconditionally, even after a failed open or a
            // failed create.
            if (regKey != null)
            {
                regKey.Close();
            }
        }

        /// <summary>
        /// 文字列値の取得
        /// </summary>
        protected REGISTRY_OPE_RESULT GetRegString(REGISTRY_OPE_REG_KIND kind, string szRegPath, string szRegKeyName, ref string szVal)
        {
            object val = GetRegValue(kind, szRegPath, szRegKeyName);
            // A missing path and a missing value both arrive here as null and share one error
            // code. On failure szVal keeps whatever value the caller passed in.
            if (val == null)
            {
                return REGISTRY_OPE_RESULT.RESULT_OPEN_ERR;
            }
            // ToString also accepts non-string values, so a DWORD holding 5 comes back as "5".
            szVal = val.ToString();
            return REGISTRY_OPE_RESULT.RESULT_SUCCESS;
        }

        /// <summary>
        /// バイナリ値の取得
        /// </summary>
        protected REGISTRY_OPE_RESULT GetRegBinary(REGISTRY_OPE_REG_KIND kind, string szRegPath, string szRegKeyName, ref byte[] bVal)
        {
            // The "as" cast turns any value that is not binary, such as a string, into null, so it
            // counts as a failure.
            byte[] val = GetRegValue(kind, szRegPath, szRegKeyName) as byte[];
            if (val == null)
            {
                return REGISTRY_OPE_RESULT.RESULT_OPEN_ERR;
            }
            bVal = val;
            return REGISTRY_OPE_RESULT.RESULT_SUCCESS;
        }

        /// <summary>
        /// 文字列値の設定（パスが無ければ作成する）
        /// </summary>
        protected REGISTRY_OPE_RESULT SetRegString(REGISTRY_OPE_REG_KIND kind, string szRegPath, string szRegKeyName, string szVal)
        {
            REGISTRY_OPE_RESULT retVal = REGISTRY_OPE_RESULT.RESULT_SUCCESS;
            RegistryKey regKey = null;
            try
            {
                // CreateSubKey opens the path with write access and creates any missing levels on
                // the way.
                regKey = GetRootKey(kind).CreateSubKey(szRegPath);
                // A null value is stored as an empty string, and the value is always written as a
                // string (REG_SZ).
                regKey.SetValue(szRegKeyName, (szVal != null) ? szVal : "", RegistryValueKind.String);
            }
            catch (Exception e)
            {
                Logger.Warn(e.Message);
                retVal = REGISTRY_OPE_RESULT.RESULT_OPEN_ERR;
            }
            finally
            {
                // This also runs when CreateSubKey threw, in which case regKey is still null.
                CloseRegPath(regKey);
            }
            return retVal;
        }

        /// <summary>
        /// Returns the raw value or null. Null covers a failed open, a value name that is not
        /// present and an exception while reading.
        /// </summary>
        private object GetRegValue(REGISTRY_OPE_REG_KIND kind, string szRegPath, string szRegKeyName)
        {
            object val = null;
            RegistryKey regKey = null;
            if (OpenRegPath(kind, szRegPath, ref regKey, REGISTRY_OPE_OPEN_MODE.MODE_READ))
            {
                try
                {
                    val = regKey.GetValue(szRegKeyName);
                }
                catch (Exception e)
                {
                    Logger.Warn(e.Message);
                }
                finally
                {
                    CloseRegPath(regKey);
                }
            }
            return val;
        }

        private static RegistryKey GetRootKey(REGISTRY_OPE_REG_KIND kind)
        {
            // Maps the enum to the matching predefined root key.
            return (kind == REGISTRY_OPE_REG_KIND.KIND_LOCAL_MACHINE) ? Registry.LocalMachine : Registry.CurrentUser;
        }
    }
}
