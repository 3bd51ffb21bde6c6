/*
 * Shows the user block files of the library folder as a flat list, lets the user copy a file into
 * that folder or delete one, and starts a copy drag of an entry onto the overall diagram. Each
 * change this class makes to the folder is followed by LoadLibrary, which rebuilds the list from
 * disk instead of editing nodes. Each node's Tag holds the file's full path. ReadLibFile reads
 * that path afresh whenever contents are needed, both for the drag and for
 * GetSelectNodeInfoForUserLib.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// 部品選択ウィンドウのユーザーライブラリ（登録したユーザーブロックファイルの一覧、全体図へドラッグして配置する）
    /// ライブラリはユーザデータフォルダの UserLibrary フォルダに置いたユーザーブロックファイル
    /// </summary>
    public class UserLibraryViewUC : UserControl
    {
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Sub-folder name that LibraryFolder appends to the base folder.
        /// </summary>
        private const string LIBRARY_FOLDER = "UserLibrary";

        /// <summary>
        /// Single-level list of library files; each node carries its file path in Tag.
        /// </summary>
        private readonly CustomTreeView mTreeView;

        /// <summary>
        /// メインフレーム
        /// </summary>
        public MainFrame ParentMainForm { get; set; }

        /// <summary>
        /// Builds the list and fills it at once. HideSelection is off so the selected entry stays
        /// highlighted without focus, and ItemDrag starts the drag to the diagram.
        /// </summary>
        public UserLibraryViewUC()
        {
            mTreeView = new CustomTreeView();
            mTreeView.Dock = DockStyle.Fill;
            mTreeView.HideSelection = false;
            mTreeView.ItemDrag += new ItemDragEventHandler(this.TreeView_ItemDrag);
            this.Controls.Add(mTreeView);

            // Nothing to reselect on the first load.
            LoadLibrary(null);
        }

        /// <summary>
        /// ライブラリフォルダ
        /// </summary>
        private static string LibraryFolder
        {
            get
            {
                // Environment variables in the UserDataPath setting are expanded, so a value such
                // as %LOCALAPPDATA% resolves to the per-user folder. An empty or missing setting
                // falls back to the executable's folder.
                string userData = ConfigurationManager.AppSettings["UserDataPath"];
                string baseFolder = string.IsNullOrEmpty(userData) ? Application.StartupPath : Environment.ExpandEnvironmentVariables(userData);
                return Path.Combine(baseFolder, LIBRARY_FOLDER);
            }
        }

        /// <summary>
        /// ライブラリのファイルを一覧にする
        /// </summary>
        private void LoadLibrary(string selectPath)
        {
            // BeginUpdate/EndUpdate suppress repainting while every node is removed and added
            // again.
            mTreeView.BeginUpdate();
            mTreeView.Nodes.Clear();
            string extension = Properties.Resources.SaveUserBlockFileExtention;
            // A missing folder just leaves the list empty; the folder is created only when a file
            // is first registered.
            if (Directory.Exists(LibraryFolder))
            {
                // Sorted by full path, which within one folder is file name order. The node shows
                // the name without its extension.
                foreach (string path in Directory.GetFiles(LibraryFolder, "*" + extension).OrderBy(p => p))
                {
                    TreeNode node = mTreeView.Nodes.Add(Path.GetFileNameWithoutExtension(path));
                    node.Tag = path;
                    // The path to reselect is matched ignoring case. RegistUserLib passes the
                    // copied file's path here, so the new entry ends up selected.
                    if (string.Equals(path, selectPath, StringComparison.OrdinalIgnoreCase))
                    {
                        mTreeView.SelectedNode = node;
                    }
                }
            }
            mTreeView.EndUpdate();
        }

        /// <summary>
        /// ユーザーブロックファイルを読み込む
        /// </summary>
        private static UserLibFile ReadLibFile(string path)
        {
            UserLibFile file = new UserLibFile();
            // A nonzero result from the XML read is taken as failure and gives null, which callers
            // treat as an unreadable file.
            if (0 != FileIOManage.ReadXmlSerialFile<UserLibFile>(path, ref file))
            {
                return null;
            }
            // The header is given the path the file was read from.
            file.header.filePath = path;
            return file;
        }

        /// <summary>
        /// ユーザーライブラリ登録：ユーザーブロックファイルを選んでライブラリに加える
        /// </summary>
        public void RegistUserLib()
        {
            CmnDlg dlg = new CmnDlg(CmnDlg.DIALOG_KIND_USERLIB);
            string path = string.Empty;
            if (DialogResult.OK != dlg.ShowOpenDialog(Properties.Resources.MenuEditRegistUserLibrary.TrimEnd('.'), Properties.Resources.UserBlockFileExtention, ref path))
            {
                return;
            }
            // The file is read only to check that it deserializes, so an unreadable file is
            // refused before anything is copied.
            if (ReadLibFile(path) == null)
            {
                MessageBox.Show(Properties.Resources.InptFileOpenErr, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // The library copy keeps the source file name, so two files with the same name from
            // different folders map to the same library file.
            string libPath = Path.Combine(LibraryFolder, Path.GetFileName(path));
            try
            {
                // Asks before replacing an existing library file, except when the chosen file
                // already is that library file. GetFullPath normalises both paths so that
                // differently written forms of one path compare equal.
                if (File.Exists(libPath) && !string.Equals(Path.GetFullPath(path), Path.GetFullPath(libPath), StringComparison.OrdinalIgnoreCase))
                {
                    if (DialogResult.Yes != MessageBox.Show(Properties.Resources.FileOverWriteDlg, ConstClass.APPLICATION_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        return;
                    }
                }
                // Creates the folder on first registration and does nothing if it already exists.
                Directory.CreateDirectory(LibraryFolder);
                // Copying a file onto itself would fail, so a file chosen from inside the library
                // folder is only listed again.
                if (!string.Equals(Path.GetFullPath(path), Path.GetFullPath(libPath), StringComparison.OrdinalIgnoreCase))
                {
                    File.Copy(path, libPath, true);
                }
            }
            catch (Exception ex)
            {
                // Failures to create the folder or copy the file are logged and reported, and the
                // list is left as it was.
                Logger.Warn(ex.Message);
                MessageBox.Show(Properties.Resources.InputFileSaveErr, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            LoadLibrary(libPath);
        }

        /// <summary>
        /// ユーザーライブラリ削除：選択中のユーザーブロックをライブラリから除く
        /// </summary>
        public void DeleteUserLib()
        {
            TreeNode node = mTreeView.SelectedNode;
            if (node == null)
            {
                return;
            }
            try
            {
                // Deletes without asking. A failure is only logged, and the reload from disk then
                // shows the entry again if its file is still there.
                File.Delete((string)node.Tag);
            }
            catch (Exception ex)
            {
                Logger.Warn(ex.Message);
            }
            LoadLibrary(null);
        }

        /// <summary>
        /// ライブラリ登録が可能か
        /// </summary>
        public bool GetLibRegistIconEnabled()
        {
            // Registering needs no selection, so it is always offered.
            return true;
        }

        /// <summary>
        /// ライブラリ削除が可能か（ユーザーブロックが選択されている）
        /// </summary>
        public bool GetLibDeleteIconEnabled()
        {
            return mTreeView.SelectedNode != null;
        }

        /// <summary>
        /// 選択中のユーザーブロックの内容
        /// </summary>
        public UserLibFile GetSelectNodeInfoForUserLib()
        {
            TreeNode node = mTreeView.SelectedNode;
            // Reads the file afresh from disk. No selection or an unreadable file gives an empty
            // UserLibFile instead of null, with header and data left null.
            UserLibFile file = (node == null) ? null : ReadLibFile((string)node.Tag);
            return file ?? new UserLibFile();
        }

        /// <summary>
        /// ライブラリ一覧にフォーカスを移す
        /// </summary>
        public void FocusUserLibTree()
        {
            mTreeView.Focus();
        }

        private void TreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode node = e.Item as TreeNode;
            // Only a left-button drag of a tree node starts a drop.
            if (node == null || e.Button != MouseButtons.Left)
            {
                return;
            }
            // Selects the dragged node so that the delete command and the selection info refer to
            // the block being dragged.
            mTreeView.SelectedNode = node;
            UserLibFile file = ReadLibFile((string)node.Tag);
            if (file == null)
            {
                return;
            }
            // The drop target receives the user library tag name, the entry name and the block's
            // unit kind, not the file path, and the drop is a copy.
            DragDropData data = new DragDropData(Properties.Resources.UnitWindowTagName_UserLib, node.Text, file.data.unitKind);
            mTreeView.DoDragDrop(new DataObject(data), DragDropEffects.Copy);
        }
    }
}
