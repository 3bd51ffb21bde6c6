/*
 * Reads and writes appSettings entries in a per-user configuration file. GetMyConfig finds that
 * file in the folder named by the application's UserDataPath setting, after expanding environment
 * variables. If the file is not there yet, it is first copied from the application folder. Every
 * accessor opens the file again on each call. Failures are logged rather than thrown, so readers
 * fall back to an empty string or -1, and SetString does nothing.
 */
using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using log4net;
using FlexUnitTool.Properties;

namespace FlexUnitTool
{
    class MyConfig
    {
        private static readonly string MyConfigName = Resources.MyConfigName;
        public static String KEY_OPEN_FILE_HISTORY_MAX = "OpenFileHistoryMax";
        /// <summary>
        /// D2 pads the index to two digits, so index 3 gives "OpenFileHistory03".
        /// </summary>
        private const String OPEN_FILE_HISTORY_FORMAT = "OpenFileHistory{0:D2}";

        public static string HelpPdfFolder 
        {
            get 
            {
                string ret = "";
                try
                {
                   // If no configuration file can be found, cnf is null. The exception this causes
                   // is caught below, and the property still returns an empty string.
                   Configuration cnf = GetMyConfig();
                   KeyValueConfigurationElement ele = cnf.AppSettings.Settings[Resources.HelpPdfFolder];
                   if (ele != null)
                   {
                       ret = ele.Value.ToString();
                   }
                }
                catch (System.Exception ex)
                {
                    Logger.Warn(ex.Message);
                }
                return ret; 
            }
        }

        public static int GetInt(string key)
        {
            // The result is -1 when the file or key is missing, the value is not an integer, or an
            // exception occurs. A stored -1 therefore looks the same as any of these failures.
            int ret = -1;
            string value = "";
            try
            {
                Configuration cnf = GetMyConfig();
                if (cnf != null)
                {
                    KeyValueConfigurationElement ele = cnf.AppSettings.Settings[key];
                    if (ele != null)
                    {
                        value = ele.Value.ToString();
                        bool result = int.TryParse(value, out ret);

                        // TryParse leaves ret at 0 on failure. For example, "abc" would give 0, so
                        // ret is reset to keep -1 as the only failure value.
                        if (!result) { ret = -1; }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.Warn(ex.Message);
            }
            return ret;
        }

        public static string GetString(string key)
        {
            string ret = "";
            try
            {
                Configuration cnf = GetMyConfig();
                if (cnf != null)
                {
                    KeyValueConfigurationElement ele = cnf.AppSettings.Settings[key];
                    if (ele != null)
                    {
                        ret = ele.Value.ToString();
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex.Message);
            }
            return ret;
        }

        public static void SetString(string key, string value)
        {
            try
            {
                // When no configuration file exists, nothing is written and nothing is logged.
                Configuration cnf = GetMyConfig();
                if (cnf != null)
                {
                    // キーの存在チェック。
                    if (cnf.AppSettings.Settings[key] == null)
                    {
                        // キーを追加。
                        cnf.AppSettings.Settings.Add(key, value);
                    }
                    // 既存のキーがあれば、バリューを更新
                    else
                    {
                        // バリューを更新。
                        cnf.AppSettings.Settings[key].Value = value;
                    }

                    // 設定ファイルを更新。
                    cnf.Save();
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }


        public static System.Configuration.Configuration GetMyConfig()
        {
            // The folder comes from the executable's own configuration, not from the mapped file
            // this method opens.
            string myDocPath = Environment.ExpandEnvironmentVariables(ConfigurationManager.AppSettings["UserDataPath"]);
            string myConfigDir = myDocPath;
            // The folder and file name are joined by plain concatenation. Any path separator must
            // therefore already be part of one of the two strings.
            string myConfigFileName = myConfigDir + MyConfigName;

            // Applicationフォルダの抽出
            if (!File.Exists(myConfigFileName))
            {
                string appPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string appConfigFileName = appPath + MyConfigName;
                if (!File.Exists(appConfigFileName))
                {
                    // Null is returned only when neither the user copy nor the application copy
                    // exists.
                    return null;
                }
                else if (!Directory.Exists(myConfigDir))
                {
                    // The folder is created before copying, because File.Copy needs the
                    // destination directory to exist.
                    Directory.CreateDirectory(myConfigDir);
                }
               
                // The copy happens only the first time; later calls find and open the user copy
                // directly.
                File.Copy(appConfigFileName, myConfigFileName);

            }


            ExeConfigurationFileMap filemap = new ExeConfigurationFileMap();
            filemap.ExeConfigFilename = myConfigFileName;
            // ConfigurationUserLevel.None opens exactly the mapped file, and Save writes changes
            // back to that same file.
            Configuration config = ConfigurationManager.OpenMappedExeConfiguration(
               filemap, ConfigurationUserLevel.None);

            return config;
            }

        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    }
}
