/*
 * Shows and closes a single borderless startup window holding the application name and a version
 * line. ShowSplash creates the window once and keeps it in a static field, so repeat calls while
 * it exists do nothing. Refresh right after Show paints it at once, before the message loop runs.
 * CloseSplash closes, disposes and clears the field, so a later ShowSplash builds a new window.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// 起動時のスプラッシュ画面
    /// </summary>
    public class SplashForm : Form
    {
        private static SplashForm mForm;

        /// <summary>
        /// 表示中のスプラッシュ画面
        /// </summary>
        public static Form Form
        {
            get { return mForm; }
        }

        /// <summary>
        /// スプラッシュ画面を表示する
        /// </summary>
        public static void ShowSplash()
        {
            if (mForm != null)
            {
                return;
            }
            mForm = new SplashForm();
            mForm.Show();
            mForm.Refresh();
        }

        /// <summary>
        /// スプラッシュ画面を閉じる
        /// </summary>
        public static void CloseSplash()
        {
            if (mForm == null)
            {
                return;
            }
            mForm.Close();
            mForm.Dispose();
            mForm = null;
        }

        /// <summary>
        /// Private, so the only way to get an instance is ShowSplash, which keeps the
        /// single-instance rule.
        /// </summary>
        private SplashForm()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ShowInTaskbar = false;
            this.Size = new Size(400, 160);
            this.BackColor = ConstClass.ColorTypeR.TOOL_BACKGROUND;

            Label title = new Label();
            title.Text = ConstClass.APPLICATION_NAME + "\n" + string.Format(Properties.Resources.Version_Format, Assembly.GetExecutingAssembly().GetName().Version.ToString(3));
            title.TextAlign = ContentAlignment.MiddleCenter;
            title.Dock = DockStyle.Fill;
            title.Font = new Font(SystemFonts.DefaultFont.FontFamily, 12f);
            this.Controls.Add(title);
        }
    }
}
