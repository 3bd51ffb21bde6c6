using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// バージョン情報画面
    /// </summary>
    public class VersionForm : Form
    {
        public VersionForm()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            string copyright = string.Empty;
            object[] attrs = assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
            if (attrs.Length > 0)
            {
                copyright = ((AssemblyCopyrightAttribute)attrs[0]).Copyright;
            }

            this.Text = Properties.Resources.MenuHelpVersionInfo.TrimEnd('.');
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(360, 130);
            this.Icon = Properties.ResourcesImage.GD2MainFrm_R;

            Label info = new Label();
            info.Name = "versionLabel";
            info.Location = new Point(12, 12);
            info.Size = new Size(336, 70);
            info.Text = ConstClass.APPLICATION_NAME + "\n"
                      + string.Format(Properties.Resources.Version_Format, assembly.GetName().Version.ToString(3)) + "\n"
                      + copyright;
            this.Controls.Add(info);

            Button ok = new Button();
            ok.Text = Properties.Resources.OK;
            ok.DialogResult = DialogResult.OK;
            ok.Location = new Point(273, 95);
            this.Controls.Add(ok);
            // OK is both the accept and the cancel button, so Enter and Esc both close the dialog
            // with OK.
            this.AcceptButton = ok;
            this.CancelButton = ok;
        }
    }
}
