/*
 * Holds the user's language settings read from an XML file: a User/Culture element naming the
 * chosen culture, plus CultureItem elements that each have Name, Lang and ResourceId children.
 * Instance creates one shared object on first use and loads the file. SetLanguage then picks a
 * language from the loaded list, the stored culture or the operating system, and applies it to the
 * current thread's UI culture. SetCulture changes only memory until WriteUserSetting copies the
 * Culture value into the loaded document and saves it under the configured user-data folder.
 */
using System;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using System.Configuration;
using System.Threading;
using System.Globalization;

namespace FlexUnitTool
{
    /// <summary>
    /// ユーザ設定情報
    /// </summary>
    public class UserSetting
    {
        /*----------------------------------------------------------------------*/
        /* フィールド変数								                        */
        /*----------------------------------------------------------------------*/
        // インスタンス
        private static UserSetting m_Instance = null;
        // ファイル名
        private string USER_XML_FILE_NAME = "user.xml";
        // ルートノード
        private string CULTURE_ROOT = "User";
        // 各ノード
        private string SELECT_CULTURE = "Culture";
        /// <summary>
        /// Child element names read from each CultureItem; an item missing any of the three makes
        /// ReadUserSetting fail.
        /// </summary>
        private string CULTUREINFO_ITEM = "CultureItem";
        private string CULTUREINFO_ITEM_NAME = "Name";
        private string CULTUREINFO_ITEM_LANG = "Lang";
        private string CULTUREINFO_ITEM_RESOURCEID = "ResourceId";

        // XMLドキュメント
        private XmlDocument m_xmlDoc = new XmlDocument() { XmlResolver = null };

        // ユーザ設定情報
        private UserSettingInfo m_UserSettingItem = new UserSettingInfo();

        /*----------------------------------------------------------------------*/
        /* クラス								                                */
        /*----------------------------------------------------------------------*/
        // CultureInfo情報用クラス
        public class CultureItem
        {
            // CultureInfo管理名称
            public string Name;
            // 言語
            public string Lang;
            // リソースファイルの物理ファイル名にリネームしていたため、追加。あえてLang(PGでの論理名)と分けている。
            public string ResourceId;
        }

        // ユーザ設定情報用クラス
        public class UserSettingInfo
        {
            // 使用CultureInfo 
            public string Culture;
            // 使用CultureInfo (直前）
            public string OldCulture;
            // CultureInfoリスト
            public CultureItem[] CultureInfo;
        }

        /*----------------------------------------------------------------------*/
        /* プロパティ								                            */
        /*----------------------------------------------------------------------*/
        /// <summary>
        /// ユーザ設定情報
        /// </summary>
        public static UserSetting Instance
        {
            get
            {
                // m_Instance is assigned before ReadUserSetting runs. If reading throws, the
                // exception reaches the first caller, and later calls get the same partly loaded
                // instance without reading again.
                if (m_Instance == null)
                {
                    m_Instance = new UserSetting();
                    m_Instance.ReadUserSetting();
                }
                return m_Instance;
            }
        }
        /*----------------------------------------------------------------------*/
        /* メソッド								                                */
        /*----------------------------------------------------------------------*/
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UserSetting()
        {
        }

        /// <summary>
        /// 言語設定
        /// </summary>
        /// <param name="CultureStr"></param>
        public static void SetLanguage(string CultureStr)
        {
            // Lang stays empty until a match is found, which the empty checks below rely on.
            // LangArr starts empty so the catch loop can still run when reading the settings
            // failed.
            string Lang="";
            string[] LangArr = new string[] { };

            try
            {
                // ユーザ設定XMLに書かれている言語リストを取得
                LangArr = Instance.GetLang() ?? new string[] { };
                // 引数が指定された場合は、その値を優先する
                if (!string.IsNullOrEmpty(CultureStr))
                {
                    // 指定された文字から言語を選択。
                    foreach (string setLang in LangArr)
                    {
                        // Uses exact, case-sensitive comparison against the Lang values, e.g.
                        // "ja-JP" does not match "ja-jp".
                        if (CultureStr == setLang)
                        {
                            Lang = setLang;
                            break;
                        }
                    }
                    if (string.Empty == Lang)
                    {
                        // An unknown requested culture is handled like a read failure, so control
                        // moves to the operating-system fallback.
                        throw new Exception();
                    }

                }
                // 引数が指定されない場合は、ユーザ設定XMLの情報を優先する
                else
                {
                    // ユーザ設定XMLに書かれている言語を取得
                    Lang = Instance.GetCulture();
                }
            }
            catch
            {
                // エラー処理
                // EXEの実効場所に書かれているXMLデータが書き込めなかった場合
                // OS標準の言語を取得
                string cultureName = Thread.CurrentThread.CurrentUICulture.TextInfo.CultureName;
                // The system UI culture is used only if it is in the list. With the list {"ja-JP",
                // "en-US"} and a system culture of "de-DE", nothing matches and Lang becomes
                // "en-US".
                foreach (string setLang in LangArr)
                {
                    if (cultureName == setLang)
                    {
                        Lang = setLang;
                        break;
                    }
                }
                if (string.Empty == Lang)
                {
                    // １つも一致するものがなければ、英語文化「en-US」
                    Lang = "en-US";
                }
            }
            finally
            {
                // ロケール設定
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(Lang, true);
             
                // Runs on every path, so the culture just applied is recorded as OldCulture. A
                // name the CultureInfo constructor rejects makes it throw out of SetLanguage.
                Instance.SetOldCulture(Lang);
            }
        }

        /// <summary>
        /// 使用言語リスト取得
        /// </summary>
        /// <returns></returns>
        public string[] GetLang()
        {
            // ユーザ設定情報「Culture info」が無い場合、Null
            if (m_UserSettingItem == null || m_UserSettingItem.CultureInfo == null)
                return null;

            // ユーザ設定情報「Culture info」の全項目数分ループさせて使用言語リスト作成
            string[] ret = new string[m_UserSettingItem.CultureInfo.Length];
            // Entries keep document order, so the results of GetLang and GetResourceId line up by
            // index.
            for (int i = 0; i < m_UserSettingItem.CultureInfo.Length; i++)
                ret[i] = m_UserSettingItem.CultureInfo[i].Lang;

            return ret;
        }

        /// <summary>
        /// リソースファイルのファイル名リスト取得
        /// </summary>
        /// <returns></returns>
        public string[] GetResourceId()
        {
            // ユーザ設定情報「Culture info」が無い場合、Null
            if (m_UserSettingItem == null || m_UserSettingItem.CultureInfo == null)
                return null;

            // ユーザ設定情報「Culture info」の全項目数分ループさせて使用言語リスト作成
            string[] ret = new string[m_UserSettingItem.CultureInfo.Length];
            for (int i = 0; i < m_UserSettingItem.CultureInfo.Length; i++)
                ret[i] = m_UserSettingItem.CultureInfo[i].ResourceId;

            return ret;
        }
        
        /// <summary>
        /// 使用言語取得
        /// </summary>
        /// <returns></returns>
        public string GetCulture()
        {
            // Holds the Culture element's text or the last SetCulture value; it is null until a
            // read has set it.
            return m_UserSettingItem.Culture;
        }

        /// <summary>
        /// 古い使用言語取得
        /// </summary>
        /// <returns></returns>
        public string GetOldCulture()
        {
            // Loaded from the same Culture element as Culture, then replaced by SetLanguage with
            // the culture actually applied.
            return m_UserSettingItem.OldCulture;
        }

        /// <summary>
        /// 使用言語設定
        /// </summary>
        /// <param name="CultureStr"></param>
        public void SetCulture(string CultureStr)
        {
            // Only the in-memory value changes; WriteUserSetting must run to store it.
            m_UserSettingItem.Culture = CultureStr;

        }

        /// <summary>
        /// 古い使用言語設定
        /// </summary>
        /// <param name="CultureStr"></param>
        public void SetOldCulture(string CultureStr)
        {
            m_UserSettingItem.OldCulture = CultureStr;

        }

        /// <summary>
        /// ユーザ設定情報を読み込む
        /// </summary>
        public void ReadUserSetting()
        {
            try
            {
                // パスを展開しておく。
                string exeUserDataPath = Environment.ExpandEnvironmentVariables(ConfigurationManager.AppSettings["UserDataPath"]) + "\\" + USER_XML_FILE_NAME;
                if (!File.Exists(exeUserDataPath))
                {
                    exeUserDataPath = Path.GetDirectoryName(Application.ExecutablePath) + "\\" + USER_XML_FILE_NAME;
                }

                //XmlDocumentクラスのLoadメソッドでは、XmlTextReaderクラスが自動的に解決する外部参照を回避する
                //XMLの仕様上、外部参照を回避できない場合の下記方法を採用する
                using (StreamReader sr = new StreamReader(exeUserDataPath))
                {
                    // Loading through an XmlReader whose resolver is null keeps external
                    // references in the file from being resolved.
                    using (XmlReader reader = XmlReader.Create(sr, new XmlReaderSettings() { XmlResolver = null }))
                    {
                        // XMLファイルの読み込み
                        m_xmlDoc.Load(reader);
                    }
                }


                // Cultureノードの値を取得
                XmlNode node = m_xmlDoc.SelectSingleNode(CULTURE_ROOT + "/" + SELECT_CULTURE);
                // 使用CultureInfo
                m_UserSettingItem.Culture = node.InnerText;
                // 古い使用CultureInfo
                m_UserSettingItem.OldCulture = node.InnerText;

                // CultureInfo情報を取得
                XmlNodeList nl = m_xmlDoc.GetElementsByTagName(this.CULTUREINFO_ITEM);
                // CultureInfo情報用配列のサイズを決める
                m_UserSettingItem.CultureInfo = new CultureItem[nl.Count];

                // GetElementsByTagName finds CultureItem elements at any depth. A missing Culture
                // element or a missing child makes the InnerText access throw
                // NullReferenceException, which the catch below passes on to the caller unchanged.
                for (int nodePos = 0; nodePos < nl.Count; nodePos++)
                {
                    m_UserSettingItem.CultureInfo[nodePos] = new CultureItem();
                    m_UserSettingItem.CultureInfo[nodePos].Name = nl[nodePos].SelectSingleNode(CULTUREINFO_ITEM_NAME).InnerText;
                    m_UserSettingItem.CultureInfo[nodePos].Lang = nl[nodePos].SelectSingleNode(CULTUREINFO_ITEM_LANG).InnerText;
                    m_UserSettingItem.CultureInfo[nodePos].ResourceId = nl[nodePos].SelectSingleNode(CULTUREINFO_ITEM_RESOURCEID).InnerText;
                }
            }
            catch
            {
                //ユーザ設定ファイルが無い・もしくは読み込めない場合は、キャッチした後、
                //上位層で処理を行う。
                throw;
            }
        }

        /// <summary>
        /// Writes only the Culture element's text; the CultureItem list and any other content are
        /// saved as loaded. The file is always saved to the UserDataPath location, even when
        /// ReadUserSetting found it beside the executable.
        /// </summary>
        public void WriteUserSetting()
        {
            // Cultureノードの値を取得
            try
            {
                if (m_xmlDoc == null)
                {
                    ReadUserSetting();
                }
                // Needs a document that contains a User/Culture element; without one, node is
                // null, the assignment throws, and the exception is passed on to the caller.
                XmlNode node = m_xmlDoc.SelectSingleNode(CULTURE_ROOT + "/" + SELECT_CULTURE);
                // 使用CultureInfo
                node.InnerText = m_UserSettingItem.Culture;
                m_xmlDoc.Save(Environment.ExpandEnvironmentVariables(ConfigurationManager.AppSettings["UserDataPath"]) +  "\\" + USER_XML_FILE_NAME);
            }
            catch
            {
                //ユーザ設定ファイルが無い・もしくは読み込めない場合は、キャッチした後、
                //上位層で処理を行う。
                throw;
            }
        }
    }
}
