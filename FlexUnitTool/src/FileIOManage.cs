/*
 * Static helpers that save an object as UTF-8 XML through XmlSerializer and load it back. They
 * return 0 on success, and on any exception they log its message and return -1.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace FlexUnitTool
{
    /// <summary>
    /// ファイル入出力
    /// </summary>
    public class FileIOManage : IDisposable
    {
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 読取専用ファイルか
        /// </summary>
        public static bool IsReadOnly(string path)
        {
            // True only when the ReadOnly bit is set in the file's attributes. A missing path
            // throws an exception instead of returning false.
            return (File.GetAttributes(path) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
        }

        /// <summary>
        /// XMLシリアライズしてファイルに書き込む
        /// </summary>
        /// <returns>0:成功 -1:失敗</returns>
        public static int WriteXmlSerialFile<T>(string path, T data)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                // Passing append as false truncates or creates the file before serialization
                // starts, so a failure inside Serialize leaves a partly written file.
                using (StreamWriter writer = new StreamWriter(path, false, System.Text.Encoding.UTF8))
                {
                    serializer.Serialize(writer, data);
                }
                return 0;
            }
            catch (Exception ex)
            {
                Logger.Warn(ex.Message);
                return -1;
            }
        }

        /// <summary>
        /// XMLシリアライズされたファイルを読み込む
        /// </summary>
        /// <returns>0:成功 -1:失敗</returns>
        public static int ReadXmlSerialFile<T>(string path, ref T data)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                using (StreamReader reader = new StreamReader(path, System.Text.Encoding.UTF8))
                {
                    // data is assigned only after Deserialize succeeds, so on any failure the
                    // caller's value stays as it was.
                    data = (T)serializer.Deserialize(reader);
                }
                return 0;
            }
            catch (Exception ex)
            {
                Logger.Warn(ex.Message);
                return -1;
            }
        }

        public void Dispose()
        {
        }
    }
}
