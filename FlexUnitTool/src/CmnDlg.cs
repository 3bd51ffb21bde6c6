/*
 * Wraps the WinForms open and save file dialogs so that each call starts in a remembered folder
 * and checks the chosen name before the dialog may close. The constructor picks which MyConfig key
 * holds that folder. ShowOpenDialog and ShowSaveDialog attach OpenFileOk or SaveFileOk to the
 * dialog's FileOk event, show the dialog, and on OK store the chosen folder back under the same
 * key. The handlers may rewrite the dialog's FileName and append the extension taken from the
 * filter. They can also set Cancel, which keeps the dialog open after a message is shown.
 * CheckFilePathLength caps full paths at 250 characters.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.ComponentModel;

using log4net;

namespace FlexUnitTool
{
    /// <summary>
    /// クラス:ファイルオープンダイアログ
    /// </summary>
    internal class CmnDlg
    {
        /// <summary>
        /// メンバ変数
        /// </summary>
        /// <remarks>パス長さ上限値</remarks>
        private static readonly int MAX_FILE_PATH = 250;

        /// <summary>
        /// メンバ変数
        /// </summary>
        /// <remarks>ダイアログの種類の定義（共通系）</remarks>
        public static readonly int DIALOG_KIND_CMN = 0;//汎用系
        /// <summary>
        /// Passing this value to the int constructor switches the remembered folder to the
        /// user-library key; any other value behaves like the parameterless constructor.
        /// </summary>
        public static readonly int DIALOG_KIND_USERLIB = 1;//ユーザーライブラリ系

        /// <summary>
        /// ダイアログ初期ディレクトリ保存先のレジストリのキー名（共通系）
        /// </summary>
        private static readonly String KEY_NAME_CMN = "InitialDirectory";
        /// <summary>
        /// Used only by dialogs built with DIALOG_KIND_USERLIB; while the value stored under it is
        /// an empty string, the common key's folder is shown instead.
        /// </summary>
        private static readonly String KEY_NAME_USERLIB = "InitialDirectoryForUserLib";//ユーザーライブラリ系

        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// ファイル保存時の不正文字
        /// </summary>
        private static readonly string[] InvalidStr = { "%", "'", "/" };

        /// <summary>
        /// メンバ変数
        /// </summary>
        /// <remarks>ダイアログ初期ディレクトリ保存先のレジストリのキー名</remarks>
        private String key_name = KEY_NAME_CMN;

        /// <summary>
        /// メンバ変数
        /// </summary>
        /// <remarks>ダイアログ初期ディレクトリ</remarks>
        private String mDirectory = ""; // ダイアログ初期ディレクトリ

        /// <summary>
        /// メソッド
        /// </summary>
        /// <remarks>コンストラクタ</remarks>
        public CmnDlg()
        {
            // The folder read here becomes InitialDirectory for every dialog this object shows,
            // until an OK choice replaces it.
            mDirectory = MyConfig.GetString(key_name);
        }

        /// <summary>
        /// メソッド
        /// </summary>
        /// <remarks>コンストラクタ</remarks>
        /// <param name="dlgKind">ダイアログの処理種別</param>
        public CmnDlg(int dlgKind)
        {
            // Starts from the common folder; for the user-library kind both the folder and
            // key_name are switched, so later OK choices are stored under the user-library key
            // even when the folder itself came from the common key below.
            mDirectory = MyConfig.GetString(key_name);
            // ユーザーライブラリ系ダイアログの処理かどうか
            if (DIALOG_KIND_USERLIB == dlgKind) {
                // ユーザーライブラリ保存先を取得
                mDirectory = MyConfig.GetString(KEY_NAME_USERLIB);
                // ユーザーライブラリ保存先ファイルパスキー設定
                key_name = KEY_NAME_USERLIB;

                // ユーザーライブラリ保存先ファイルパスが設定されていないかどうか
                if (string.Empty == mDirectory) {
                    // 汎用系の保存先を使用する
                    mDirectory = MyConfig.GetString(KEY_NAME_CMN);
                }
            }
            
        }

        /// <summary>
        /// 保存ファイルパスチェック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveFileOk(object sender, CancelEventArgs e)
        {
            // Only a SaveFileDialog sender is checked; any other sender skips every test and the
            // dialog closes normally.
            SaveFileDialog targetfDialog = sender as SaveFileDialog;
            // Every failure inside is caught below, logged as a warning, shown as a message and
            // turned into e.Cancel = true, so the dialog stays open for another try instead of the
            // exception escaping.
            try
            {
                // The extension is the filter text from its last dot, e.g. a filter "Data|*.csv"
                // yields ".csv"; a filter with no dot makes Substring throw
                // ArgumentOutOfRangeException, which the ArgumentException handler catches.
                // Trailing dots are then cut from the typed name, e.g. "C:\d\report.." becomes
                // "C:\d\report".
                if (targetfDialog != null)
                {
                    // 拡張子
                    string exten = targetfDialog.Filter.Substring(targetfDialog.Filter.LastIndexOf('.'));
                    // '.'で終わっていればトリミング
                    targetfDialog.FileName = targetfDialog.FileNames[0].TrimEnd('.');
                    // ファイル名に不正な文字があればExceptionを発生させる
                    foreach(string inStr in InvalidStr){
                        // Directory separators are removed first so that only the listed
                        // characters count; any hit throws and ends in the invalid-path message.
                        if(targetfDialog.FileName.Replace(Path.DirectorySeparatorChar.ToString(), "").Contains(inStr)){
                            throw new ArgumentException();
                        }
                    }
                    // 入力されたファイル名を代入(拡張子は付属しない)
                    targetfDialog.FileName = System.IO.Path.GetFullPath(targetfDialog.FileName);    //絶対パスに

                    // ダイアログの拡張子指定誤り対応
                    if (targetfDialog.FileName.EndsWith(exten)) {
                        // Normalises a name typed with stray dots before the extension:
                        // "C:\d\report..csv" loses ".csv", is trimmed to "C:\d\report", and gets
                        // ".csv" back, giving "C:\d\report.csv".
                        targetfDialog.FileName = targetfDialog.FileName.Substring(0, targetfDialog.FileName.Length - exten.Length);
                        targetfDialog.FileName = targetfDialog.FileName.TrimEnd('.');
                        targetfDialog.FileName += exten;
                    }

                    // ファイル名を代入
                    string inputFileName = System.IO.Path.GetFileName(targetfDialog.FileName);
                    // A name that is empty or is only the extension, such as ".csv", is refused
                    // with a message naming the file kind. The kind is picked by extension and,
                    // for CSV, by text in the dialog title (input-data title tested first, logging
                    // title second); it stays empty when nothing matches.
                    if (string.IsNullOrEmpty(inputFileName) || inputFileName.Equals(exten))
                    {
                        string titleName = string.Empty;
                        if (ConstClass.SAVE_PROJECT_FILE_EXTENSION == exten)
                        {
                            titleName = Properties.Resources.SaveFileTypeNameProject; 
                        }
                        else if (Properties.Resources.SaveUserBlockFileExtention == exten)
                        {
                            titleName = Properties.Resources.SaveFileTypeNameUserBlock; 
                        }
                        else if (exten == Properties.Resources.SaveCSVFileExtention)
                        {
                            //ファイル主設定のタイトルの一部を判定してファイル種別を切替える
                            if (targetfDialog.Title.Contains(Properties.Resources.CsvSaveFileDlgTitle))
                            {
                                titleName = Properties.Resources.SaveFileTypeNameSimInputData;
                            }
                            else if (targetfDialog.Title.Contains(Properties.Resources.CsvSaveLoggingDlgTitle))
                            {
                                titleName = Properties.Resources.SaveFileTypeNameSimLoggingData;
                            }
                        }
                        MessageBox.Show(string.Format(Properties.Resources.InputEmptyFileNameError,titleName), ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // Cancel keeps the dialog open so the user can type another name; the
                        // return skips the remaining checks.
                        e.Cancel = true;
                        return;
                    }
                    else
                    {
                        // 拡張子が.projectでなければ付け加える(拡張子指定のみの場合もこのクラスのYesを押したらここに来る)
                        if (!(targetfDialog.FileName.EndsWith(exten)))
                        {
                            // Runs only when the name lacks the filter's extension. The branch is
                            // the first known extension that contains the filter's one, and that
                            // full known extension is appended to both the dialog's FileName and
                            // inputFileName. The length check and overwrite question below
                            // therefore see the final path.
                            if (ConstClass.SAVE_PROJECT_FILE_EXTENSION.Contains(exten))
                            {
                                targetfDialog.FileName += ConstClass.SAVE_PROJECT_FILE_EXTENSION;
                                inputFileName += ConstClass.SAVE_PROJECT_FILE_EXTENSION;
                            }
                            else if (Properties.Resources.SaveCSVFileExtention.Contains(exten))
                            {
                                targetfDialog.FileName += Properties.Resources.SaveCSVFileExtention;
                                inputFileName += Properties.Resources.SaveCSVFileExtention;
                            }
                            else if (Properties.Resources.SaveUserBlockFileExtention.Contains(exten))
                            {
                                targetfDialog.FileName += Properties.Resources.SaveUserBlockFileExtention;
                                inputFileName += Properties.Resources.SaveUserBlockFileExtention;
                            }
                        }

                        //ダイアログにダイアログボックスプロシージャがあるため、OKを押したらここに来る
                        //ファイルパスの長さが制限を超えていないかチェック
                        if (!CheckFilePathLength(targetfDialog.FileName, true))
                        {
                            // メッセージを表示　キャンセルする
                            e.Cancel = true;
                            return;
                        }

                        // OverwritePrompt is off in ShowSaveDialog, so the overwrite question is
                        // asked here against the final absolute path, with No as the default
                        // button.
                        DialogResult dResult;
                        //ダイアログで既存ファイル選択したらyes.noで聞かれる。yesなら上書き保存してダイアログを閉じる。
                        if (File.Exists(targetfDialog.FileName))
                        {
                            dResult = MessageBox.Show(Properties.Resources.FileOverWriteDlg, ConstClass.APPLICATION_NAME,
                                                                  MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation,
                                                                  MessageBoxDefaultButton.Button2);

                            // Anything but Yes cancels and leaves the dialog open; Yes lets it
                            // close, and ShowSaveDialog then reads the adjusted FileName.
                            if (dResult != DialogResult.Yes)
                            {
                                e.Cancel = true;
                                return;
                            }
                        }
                    }

                }
            }
            //ファイル名に不正な文字があれば
            catch (ArgumentException argex)
            {
                //ログを記録する
                Logger.Warn(argex.Message);
                // メッセージを表示　キャンセルする
                MessageBox.Show(Properties.Resources.InputFileSaveErrByInvalidPath, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Reached from the invalid-character check above and from argument errors raised
                // by Substring or GetFullPath.
                e.Cancel = true;
            }
            catch (NotSupportedException nsEx)
            {
                //ログを記録する
                Logger.Warn(nsEx.Message);
                // メッセージを表示　キャンセルする
                MessageBox.Show(Properties.Resources.InputFileSaveErrByInvalidPath, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Gets the same invalid-path message as an ArgumentException; only
                // PathTooLongException below gets the path-too-long text.
                e.Cancel = true;
            }
            catch (PathTooLongException pathEx)
            {
                //ログを記録する
                Logger.Warn(pathEx.Message);
                // メッセージを表示　キャンセルする
                MessageBox.Show(Properties.Resources.ProjectPathTooLong_ExceptMsg, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Raised by the runtime's own path limits, separate from the 250-character test in
                // CheckFilePathLength.
                e.Cancel = true;
            }
            catch(Exception except)
            {
                //ログを記録する
                Logger.Warn(except.Message);
                // メッセージを表示　キャンセルする
                MessageBox.Show(Properties.Resources.InputFileSaveErr, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Any other failure shows the generic save-error message but still keeps the
                // dialog open rather than closing it.
                e.Cancel = true;
            }
            return;
        }

        /// <summary>
        /// ファイルオープンチェック処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private void OpenFileOk(object sender, CancelEventArgs e)
        {
            // Mirrors SaveFileOk without the invalid-character and overwrite checks. Because
            // ShowOpenDialog sets CheckFileExists to false, this handler confirms that the file
            // exists.
            OpenFileDialog targetfDialog = sender as OpenFileDialog;

            // targetfDialogのnullチェック
            if (targetfDialog != null)
            {
                try
                {
                    // The extension is taken from the filter's last dot as in SaveFileOk.
                    // fileKindName collects the file-kind word used in the messages below.
                    string exten = targetfDialog.Filter.Substring(targetfDialog.Filter.LastIndexOf('.'));
                    string fileKindName = string.Empty;
                    // projectファイル以外がよびだされた時に拡張子が付属していなければ付属する処理をスルーしてしまう対応
                    if (!(targetfDialog.FileName.EndsWith(exten)))
                    {
                        // A missing extension is appended, choosing the first known extension that
                        // contains the filter's one. For CSV the kind name is also preset here;
                        // the message branches below may replace it.
                        if (ConstClass.SAVE_PROJECT_FILE_EXTENSION.Contains(exten))
                        {
                            targetfDialog.FileName += ConstClass.SAVE_PROJECT_FILE_EXTENSION;
                        }
                        else if (Properties.Resources.SaveCSVFileExtention.Contains(exten))
                        {
                            fileKindName = Properties.Resources.OpenFileTypeNameSimInputData;
                            targetfDialog.FileName += Properties.Resources.SaveCSVFileExtention;
                        }
                        else if (Properties.Resources.SaveUserBlockFileExtention.Contains(exten))
                        {
                            targetfDialog.FileName += Properties.Resources.SaveUserBlockFileExtention;
                        }
                    }


                    /*
                     * 拡張子以外にファイル名が入力されていなければ処理を中止する処理をこのクラスのOpenFileOkイベントに追加
                     * （任意ファイル名.拡張子 以外は処理を中断する）
                     */
                    string inputFileName = System.IO.Path.GetFileName(targetfDialog.FileName);
                    // A name that is empty or only the extension is refused. Here the project
                    // branch matches with Contains rather than equality, and a CSV kind name is
                    // set only when the title contains the CSV open title.
                    if (string.IsNullOrEmpty(inputFileName) || exten.Equals(inputFileName))
                    {
                        //ファイル名称の判定
                        if (ConstClass.SAVE_PROJECT_FILE_EXTENSION.Contains(exten))
                        {
                            fileKindName = Properties.Resources.SaveFileTypeNameProject; 
                        }
                        else if (Properties.Resources.SaveUserBlockFileExtention == exten)
                        {
                            fileKindName = Properties.Resources.SaveFileTypeNameUserBlock; 
                        }
                        else if (Properties.Resources.SaveCSVFileExtention.Contains(exten))
                        {
                            //ファイル主設定のタイトルの一部を判定してファイル種別を切替える
                            if (targetfDialog.Title.Contains(Properties.Resources.CsvOpenFileDlgTitle))
                            {
                                fileKindName = Properties.Resources.SaveFileTypeNameSimInputData;
                            }
                        }

                        MessageBox.Show(string.Format(Properties.Resources.InputEmptyFileNameError, fileKindName), ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        e.Cancel = true;
                        return;
                    }

                    //ダイアログにダイアログボックスプロシージャがあるため、OKを押したらここに来る
                    //ファイルパスの長さが制限を超えていないかチェック
                    if (!CheckFilePathLength(targetfDialog.FileName, true))
                    {
                        // メッセージを表示　キャンセルする
                        e.Cancel = true;
                        return;
                    }

                    //FileOpenダイアログで存在しないファイル指定するとメッセージが出る
                    if (!System.IO.File.Exists(targetfDialog.FileName))
                    {
                        // Missing files are reported with a kind name. For CSV the pattern-data
                        // title test runs after the input-data test, so a title matching both
                        // shows the pattern-data name.
                        if (ConstClass.SAVE_PROJECT_FILE_EXTENSION.Contains(exten))
                        {
                            fileKindName = Properties.Resources.OpenFileTypeNameProject; 
                        }
                        else if (Properties.Resources.SaveCSVFileExtention.Contains(exten))
                        {
                            //ファイル主設定のタイトルの一部を判定してファイル種別を切替える
                            if (targetfDialog.Title.Contains(Properties.Resources.CsvOpenFileDlgTitle))
                            {
                                fileKindName = Properties.Resources.OpenFileTypeNameSimInputData;
                            }
                            if (targetfDialog.Title.Contains(Properties.Resources.PatternOpenFileDlgTitle))
                            {
                                fileKindName = Properties.Resources.OpenFileTypeNamePatternData;
                            }
                        }
                        else if (Properties.Resources.SaveUserBlockFileExtention.Contains(exten))
                        {
                            fileKindName = Properties.Resources.OpenFileTypeNameUserBlock; 
                        }

                        // Cancelling keeps the dialog open so another file can be chosen.
                        MessageBox.Show(string.Format(Properties.Resources.FileOpenNotExistsText, fileKindName), ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        e.Cancel = true;
                        return;
                    }
                }
                // PathTooLongException対策
                // System.IO.File.Exists でファイルパスが260文字を超えるとExceptionが出る。それをキャッチ
                catch (PathTooLongException pathEx)
                {
                    //ログを記録する
                    Logger.Warn(pathEx.Message);
                    // メッセージを表示　キャンセルする
                    MessageBox.Show(Properties.Resources.ProjectPathTooLong_ExceptMsg, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    e.Cancel = true;
                }
                catch(Exception except)
                {
                    //ログを記録する
                    Logger.Warn(except.Message);
                    // メッセージを表示　キャンセルする
                    MessageBox.Show(Properties.Resources.InptFileOpenErr, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // Other failures, including a filter without a dot, show the generic
                    // open-error message and keep the dialog open.
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// ファイルオープンダイアログ処理
        /// </summary>
        /// <param name="title">タイトル</param>
        /// <param name="extension">（拡張子）</param>
        /// <param name="filename">（選択されたファイル名）</param>
        /// <returns></returns>
        public DialogResult ShowOpenDialog(String title, String extension, ref String filename)
        {
            DialogResult result = DialogResult.OK;

            // The FileOk handler is attached before ShowDialog so OpenFileOk can rewrite FileName
            // or cancel before a result comes back; it is detached again before the using block
            // disposes the dialog.
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                // ダイアログ生成
                dlg.FileOk += new CancelEventHandler(OpenFileOk);
                dlg.Title = title;                  // ダイアログタイトル
                dlg.Filter = extension;             // 追加
                dlg.AutoUpgradeEnabled = false;     // Windows標準スタイル使用
                dlg.InitialDirectory = mDirectory;  // 初期ディレクトリ
                // With this off, missing files reach OpenFileOk, which reports them with a
                // file-kind message and cancels.
                dlg.CheckFileExists = false;        // 存在しないファイル名であっても作成させる為にfalseにしておく

                //ファイル名
                dlg.FileName = "";
                // Cleared before showing, so a cancelled dialog hands back an empty string.
                filename = "";
                // ダイアログ表示
                result = dlg.ShowDialog();

                // OK 以外では保存しない。
                if (result == DialogResult.OK)
                {
                    // FileName already carries any extension OpenFileOk appended. Its folder
                    // becomes the next initial directory and is written back under key_name, where
                    // later CmnDlg objects of the same kind read it in their constructor.
                    filename = dlg.FileName;
                    // ディレクトリを保持
                    mDirectory = Path.GetDirectoryName(dlg.FileName);
                    // レジストリに保存
                    MyConfig.SetString(key_name, mDirectory);
                }
                dlg.FileOk -= new CancelEventHandler(OpenFileOk);
            }
            return result;
        }

        /// <summary>
        /// ファイル保存ダイアログ
        /// </summary>
        /// <param name="title">タイトル</param>
        /// <param name="extension">拡張子</param>
        /// <param name="filename">（選択されたファイル名）</param>
        /// <returns></returns>
        public DialogResult ShowSaveDialog(String title, String extension, String firstName, ref String filename)
        {
            DialogResult result;

            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                // ダイアログ生成
                dlg.FileOk += new CancelEventHandler(SaveFileOk);
                dlg.Title = title;
                // This and the settings below turn off the dialog's own overwrite, extension, name
                // and path handling. SaveFileOk does trimming, extension completion, character
                // checks and the overwrite question itself.
                dlg.OverwritePrompt = false;
                dlg.InitialDirectory = mDirectory;
                //アプリケーションが Windows Vista 上で実行されている場合に
                //Windows XP および Windows 2003 のスタイルのファイル ダイアログを使用します 
                dlg.AutoUpgradeEnabled = false;  
                // 拡張子ドットを自動追加しない
                dlg.AddExtension = false;
                // 複数の拡張子のサポートしない
                dlg.SupportMultiDottedExtensions = false;
                // ファイル名が妥当かどうか
                dlg.ValidateNames = false;
                // 存在しないパスがダイアログに渡されたときは、合図を送る
                dlg.CheckPathExists = false;
                //初期ファイル名を設定していた場合、入れなおす
                if (!string.IsNullOrEmpty(firstName))
                {
                    // Only the name part of a suggested path is shown, e.g. "C:\old\plan.prj"
                    // gives "plan.prj"; the folder still comes from mDirectory.
                    dlg.FileName = Path.GetFileName(firstName);
                }
                else
                {
                    dlg.FileName = "";
                }
                // Must contain a dot, since SaveFileOk takes the extension from the filter's last
                // one.
                dlg.Filter = extension;
                // ダイアログ表示
                result = dlg.ShowDialog();

                // OK以外では保存しない。
                if (result == DialogResult.OK)
                {
                    // Unlike ShowOpenDialog, filename is left as passed in when the user cancels.
                    // On OK it receives the absolute, extension-completed path built by
                    // SaveFileOk.
                    filename = dlg.FileName;
                    mDirectory = Path.GetDirectoryName(dlg.FileName);
                    MyConfig.SetString(key_name, mDirectory);
                }
                dlg.FileOk -= new CancelEventHandler(SaveFileOk);
            }
            return result;
        }
       
        /// <summary>
        /// ファイルパスの長さチェック
        /// （ファイルパスの長さが制限を超えていないかチェック）
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <param name="isMessage">メッセージを出力するかどうか</param>
        /// <returns></returns>
        public bool CheckFilePathLength(string path, bool isMessage)
        {
            //パスの長さが制限を超えていないかチェック
            if (path.Length > MAX_FILE_PATH)
            {
                // メッセージを表示
                if (isMessage)
                {
                    MessageBox.Show(Properties.Resources.ProjectPathTooLong, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                // The limit is inclusive: a 250-character path passes and 251 characters fail.
                // With isMessage false the caller gets only the result.
                return false;
            }
            return true;
        }
    }
}
