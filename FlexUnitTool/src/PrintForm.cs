/*
 * Lets the user tick work-window tabs and prints each ticked tab as pages. Preview and print both
 * call CreatePages, which raises SelectIndexChangeRequest so the owner shows each ticked tab in
 * turn. It then asks the owner's GetPrintImage to append that tab's images to mPages, and finally
 * switches back to the tab that was selected when the form opened. The one PrintDocument then
 * walks mPages with mPageIndex: BeginPrint resets the index, and each PrintPage draws one entry
 * and advances it. The form owns the page streams and releases them on the next CreatePages or on
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Windows.Forms;
using log4net;

namespace FlexUnitTool
{
    /// <summary>
    /// 印刷画面
    /// 作業ウィンドウのタブから印刷するものを選び、メイン画面からそのイメージ(MainFrame.GetPrintImage)を集めて、
    /// 1イメージを1ページとして PrintDocument で印刷プレビュー/印刷する。
    /// </summary>
    public class PrintForm : Form
    {
        /// <summary>
        /// Used only to log the message of an exception thrown by preview or print.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 作業ウィンドウのタブ切り替え要求
        /// </summary>
        public delegate void SelectedIndexChange_EventHandler(object sender, EventArgs e, int index);
        /// <summary>
        /// Subscribers receive a work-window tab index; RequestSelectIndex raises it only for
        /// indices of 0 or more.
        /// </summary>
        public event SelectedIndexChange_EventHandler SelectIndexChangeRequest;

        private readonly MainFrame mOwner;
        /// <summary>
        /// Tab that CreatePages switches back to after visiting the ticked tabs. A negative value
        /// ticks the appended overall-diagram item instead and is never sent to the owner.
        /// </summary>
        private readonly int mSelectedIndex;
        /// <summary>
        /// Parallel to mTabList.Items and mTabIndexes, so one list index addresses all three. The
        /// constructor may append the overall-diagram name to it.
        /// </summary>
        private readonly List<string> mTabNames;
        /// <summary>一覧の項目ごとの作業ウィンドウのタブ番号(閉じている全体図は -1)</summary>
        private readonly List<int> mTabIndexes = new List<int>();
        private readonly PrintDocument mDocument = new PrintDocument();
        /// <summary>
        /// Pages in print order, filled by GetPrintImage through ref. DisposePages replaces the
        /// list rather than clearing it.
        /// </summary>
        private List<PrintImageInfo> mPages = new List<PrintImageInfo>();
        /// <summary>
        /// Next page to draw. BeginPrint resets it, so preview and real printing each start from
        /// the first page.
        /// </summary>
        private int mPageIndex;

        private Label mTabCaption;
        private CheckedListBox mTabList;
        private Button mPreviewButton;
        private Button mPrintButton;
        private Button mCloseButton;

        /// <param name="owner">メイン画面</param>
        /// <param name="selectedIndex">選択中の作業ウィンドウのタブ</param>
        public PrintForm(MainFrame owner, int selectedIndex)
        {
            mOwner = owner;
            mSelectedIndex = selectedIndex;
            mTabNames = owner.GetWorkWindowTabNames();
            InitializeComponent();
            this.Text = Properties.Resources.ToolMenuProjectPrint;
            for (int index = 0; index < mTabNames.Count; index++)
            {
                // Open tabs map one to one: list item i selects work-window tab i.
                mTabIndexes.Add(index);
                mTabList.Items.Add(mTabNames[index], index == selectedIndex);
            }
            // 全体図はタブを閉じていても印刷できる
            if (!mTabNames.Contains(Properties.Resources.AllCircuitTitleName))
            {
                // Appended last with tab index -1, so RequestSelectIndex skips it while
                // GetPrintImage still receives its name.
                mTabNames.Add(Properties.Resources.AllCircuitTitleName);
                mTabIndexes.Add(-1);
                mTabList.Items.Add(Properties.Resources.AllCircuitTitleName, selectedIndex < 0);
            }
            mDocument.DocumentName = ConstClass.APPLICATION_NAME;
            // Handlers are attached once here and serve both preview and print.
            mDocument.BeginPrint += new PrintEventHandler(this.Document_BeginPrint);
            mDocument.PrintPage += new PrintPageEventHandler(this.Document_PrintPage);
        }

        /// <summary>
        /// 印刷画面(プレビュー表示)に必要なメモリがあるか
        /// </summary>
        public bool CanShowDialog()
        {
            return MemoryClass.ChkFreeMemory(MemoryClass.EVENT.PRINT_FORM_PREVIEW_DISP, MemoryClass.MsgKind.NORMAL);
        }

        /// <summary>
        /// 印刷するページ：選ばれたタブごとに、そのタブを表示してイメージを集める
        /// </summary>
        private bool CreatePages()
        {
            // Releases the streams from a previous preview or print first, so pages are neither
            // leaked nor duplicated.
            DisposePages();
            foreach (int index in mTabList.CheckedIndices)
            {
                // The tab is switched before its images are requested, so the owner has that tab
                // shown when GetPrintImage runs.
                RequestSelectIndex(mTabIndexes[index]);
                mOwner.GetPrintImage(mTabNames[index], ref mPages);
            }
            RequestSelectIndex(mSelectedIndex);
            // Returns false, after telling the user, when nothing is ticked or the owner added no
            // images. This keeps PrintPage from ever indexing an empty list.
            if (0 == mPages.Count)
            {
                MessageBox.Show(this, Properties.Resources.Print_NotSelected_Msg, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }

        private void RequestSelectIndex(int index)
        {
            // The null check covers the case with no subscribers. Negative indices mark the closed
            // overall diagram, which has no tab to show.
            if ((SelectIndexChangeRequest != null) && (0 <= index))
            {
                SelectIndexChangeRequest(this, EventArgs.Empty, index);
            }
        }

        private void DisposePages()
        {
            foreach (PrintImageInfo page in mPages)
            {
                if (page.imgStream != null)
                {
                    page.imgStream.Dispose();
                }
            }
            // A new list is assigned rather than Clear, so the next GetPrintImage starts from an
            // empty list.
            mPages = new List<PrintImageInfo>();
        }

        private void Document_BeginPrint(object sender, PrintEventArgs e)
        {
            mPageIndex = 0;
        }

        /// <summary>
        /// 1ページ：上にヘッダ(タブ名)、その下に余白内に収まるよう縮小したイメージ
        /// </summary>
        private void Document_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Relies on CreatePages having returned true, so at least one page exists.
            PrintImageInfo page = mPages[mPageIndex];
            Rectangle bounds = e.MarginBounds;
            using (Font headerFont = new Font(this.Font.FontFamily, 10))
            {
                string header = page.strHeaderInfo ?? string.Empty;
                e.Graphics.DrawString(header, headerFont, Brushes.Black, bounds.Left, bounds.Top);
                // Header height plus a 4-unit gap, in the page units of e.Graphics; the image area
                // starts below it.
                int headerHeight = (int)Math.Ceiling(e.Graphics.MeasureString(header, headerFont).Height) + 4;
                bounds = new Rectangle(bounds.Left, bounds.Top + headerHeight, bounds.Width, bounds.Height - headerHeight);
            }

            page.imgStream.Position = 0;
            using (Image image = Image.FromStream(page.imgStream))
            {
                // Scales to fit without enlarging. For example, a 650×900 area and a 1300×900
                // image give min(1, min(0.5, 1.0)) = 0.5, so the image is drawn 650×450.
                float scale = Math.Min(1.0f, Math.Min((float)bounds.Width / image.Width, (float)bounds.Height / image.Height));
                e.Graphics.DrawImage(image, bounds.Left, bounds.Top, image.Width * scale, image.Height * scale);
            }

            mPageIndex++;
            // Printing stops once every collected page has been drawn once.
            e.HasMorePages = (mPageIndex < mPages.Count);
        }

        private void TabList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when no item is highlighted, so nothing is requested.
            if (0 <= mTabList.SelectedIndex)
            {
                RequestSelectIndex(mTabIndexes[mTabList.SelectedIndex]);
            }
        }

        private void PreviewButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (CreatePages())
                {
                    // Saved before previewing and restored afterwards, so a later Print sends to
                    // the printer.
                    PrintController controller = mDocument.PrintController;
                    using (PrintPreviewDialog preview = new PrintPreviewDialog())
                    {
                        preview.Document = mDocument;
                        preview.ShowDialog(this);
                    }
                    // Mono のプレビューは文書にプレビュー用のコントローラを残す(そのままでは印刷がプリンタに届かない)
                    mDocument.PrintController = controller;
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex.Message);
                MessageBox.Show(this, ex.Message, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void PrintButton_Click(object sender, EventArgs e)
        {
            // The memory check runs before the print dialog; on failure, nothing is shown or
            // printed.
            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.PRINT_FORM_PRINT, MemoryClass.MsgKind.NORMAL))
            {
                return;
            }
            try
            {
                using (PrintDialog dialog = new PrintDialog())
                {
                    dialog.Document = mDocument;
                    // Pages are collected only after OK, so cancelling the dialog leaves mPages
                    // and the owner's tabs untouched.
                    if ((DialogResult.OK == dialog.ShowDialog(this)) && CreatePages())
                    {
                        mDocument.Print();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex.Message);
                MessageBox.Show(this, ex.Message, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Releases the page streams and the document along with the form.
                DisposePages();
                mDocument.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mTabCaption = new Label();
            this.mTabList = new CheckedListBox();
            this.mPreviewButton = new Button();
            this.mPrintButton = new Button();
            this.mCloseButton = new Button();
            this.SuspendLayout();

            this.mTabCaption.Location = new Point(12, 9);
            this.mTabCaption.Size = new Size(300, 18);
            this.mTabCaption.Text = Properties.Resources.Print_Label_Windows;
            this.mTabList.Location = new Point(12, 30);
            this.mTabList.Size = new Size(300, 180);
            this.mTabList.CheckOnClick = true;
            this.mTabList.SelectedIndexChanged += new EventHandler(this.TabList_SelectedIndexChanged);

            this.mPreviewButton.Location = new Point(12, 222);
            this.mPreviewButton.Size = new Size(94, 25);
            this.mPreviewButton.Text = Properties.Resources.Print_Button_Preview;
            this.mPreviewButton.Click += new EventHandler(this.PreviewButton_Click);
            this.mPrintButton.Location = new Point(115, 222);
            this.mPrintButton.Size = new Size(94, 25);
            this.mPrintButton.Text = Properties.Resources.ToolMenuProjectPrint;
            this.mPrintButton.Click += new EventHandler(this.PrintButton_Click);
            this.mCloseButton.Location = new Point(218, 222);
            this.mCloseButton.Size = new Size(94, 25);
            this.mCloseButton.Text = Properties.Resources.DockButtonClose;
            this.mCloseButton.DialogResult = DialogResult.Cancel;

            this.ClientSize = new Size(324, 259);
            this.Controls.AddRange(new Control[] { this.mTabCaption, this.mTabList, this.mPreviewButton, this.mPrintButton, this.mCloseButton });
            this.CancelButton = this.mCloseButton;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
