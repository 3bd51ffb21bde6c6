/*
 * Implements the simulation dialog, where each button sends one request to the unit through
 * Execute. Execute runs a ClientCall delegate against the DZClientManager client and reports any
 * failure. Writing first turns the input grid's hex rows into a zero-padded word array. Reading
 * fetches the logger words into mLoggerData, which the virtual-mode logger grid then displays cell
 * by cell through CellValueNeeded.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using log4net;

namespace FlexUnitTool
{
    /// <summary>
    /// シミュレーション設定画面
    /// 入力データをユニットへ設定し(SetSimulateSetting)、シミュレーションを実行し(RunSimulate)、
    /// ユニットのロギングデータを読み出して(GetLoggerData)表示する。
    /// </summary>
    public class SimulationSettingForm : Form
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>シミュレーション設定のワード数(システムエリア 0x1900～)</summary>
        public const int SIM_SETTING_SIZE = 0x1100;
        /// <summary>ロギングデータのワード数</summary>
        public const int LOGGER_DATA_SIZE = 0x20000;
        /// <summary>入力データ表の初期行数</summary>
        private const int INPUT_ROWS = 16;

        private readonly int mIONumber;
        /// <summary>
        /// Stays empty until the first successful read, so the logger grid shows nothing before
        /// then.
        /// </summary>
        private ushort[] mLoggerData = new ushort[0];

        private Label mInputCaption;
        private DataGridView mInputGrid;
        private Label mLoggerCaption;
        private DataGridView mLoggerGrid;
        private Button mWriteButton;
        private Button mRunButton;
        private Button mReadButton;
        private Button mCloseButton;

        /// <param name="ioNumber">先頭I/O番号</param>
        public SimulationSettingForm(int ioNumber)
        {
            mIONumber = ioNumber;
            InitializeComponent();
            this.Text = Properties.Resources.DebugMenuSimulation.Replace("&", "").Replace("...", "");
            for (int row = 0; row < INPUT_ROWS; row++)
            {
                // Starts with 16 rows of "0000". Each added row also fires RowsAdded, which
                // numbers the row headers.
                mInputGrid.Rows.Add("0000");
            }
        }

        /// <summary>
        /// 入力データ(16進)：表の行順、空欄は0。ユニットへは SIM_SETTING_SIZE ワードで送る(残りは0)
        /// </summary>
        private ushort[] GetInputData()
        {
            // Allocates 0x1100 = 4352 zero-filled words, so every word without a row is sent as 0.
            ushort[] data = new ushort[SIM_SETTING_SIZE];
            int index = 0;
            foreach (DataGridViewRow row in mInputGrid.Rows)
            {
                // Skips the grid's new-row placeholder and any rows beyond the array's capacity.
                if (row.IsNewRow || (index >= data.Length))
                {
                    continue;
                }
                string text = Convert.ToString(row.Cells[0].Value);
                ushort value = 0;
                // A blank cell stays 0. Otherwise the text is parsed as hex: "1A2F" gives 0x1A2F,
                // while "10000" (above FFFF) and "0x10" (a prefix that HexNumber does not accept)
                // both fail.
                if (!string.IsNullOrWhiteSpace(text)
                    && !ushort.TryParse(text.Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
                {
                    MessageBox.Show(this, string.Format(Properties.Resources.InputRangeErr, ushort.MinValue.ToString("X4"), ushort.MaxValue.ToString("X4")), ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    mInputGrid.CurrentCell = row.Cells[0];
                    // Selects the bad cell, and the null return stops WriteSetting before anything
                    // is sent.
                    return null;
                }
                data[index++] = value;
            }
            return data;
        }

        /// <summary>
        /// 入力データをユニットへ設定する
        /// </summary>
        public bool WriteSetting()
        {
            ushort[] data = GetInputData();
            if (data == null)
            {
                return false;
            }
            // The lambda captures the data array built above and passes the communication result
            // back by ref.
            return Execute((GalleRex.Elvivia.IDZClientLibProxy client, ref int com) => client.SetSimulateSetting(mIONumber, data, ref com));
        }

        /// <summary>
        /// シミュレーションを実行する
        /// </summary>
        public bool RunSimulation()
        {
            return Execute((GalleRex.Elvivia.IDZClientLibProxy client, ref int com) => client.RunSimulate(mIONumber, ref com));
        }

        /// <summary>
        /// ロギングデータを読み出して表示する
        /// </summary>
        public bool ReadLoggerData()
        {
            // Preallocates 0x20000 = 131072 words and passes the array by ref, so the client call
            // may replace it.
            ushort[] data = new ushort[LOGGER_DATA_SIZE];
            if (!Execute((GalleRex.Elvivia.IDZClientLibProxy client, ref int com) => client.GetLoggerData(mIONumber, ref data, ref com)))
            {
                return false;
            }
            // Replaced only after a successful call, so a failed read keeps the previous data on
            // screen.
            mLoggerData = data;
            // In virtual mode, RowCount only sets how many rows are shown, and the cells are
            // fetched lazily.
            mLoggerGrid.RowCount = data.Length;
            mLoggerGrid.Invalidate();
            return true;
        }

        /// <summary>
        /// The call returns the library status and passes the communication result back by ref.
        /// Execute checks both.
        /// </summary>
        private delegate uint ClientCall(GalleRex.Elvivia.IDZClientLibProxy client, ref int comResult);

        /// <summary>
        /// ユニットへの要求を1つ実行し、失敗なら結果を表示する
        /// </summary>
        private bool Execute(ClientCall call)
        {
            // These defaults are what gets reported when no client manager is available.
            uint[] res = new uint[] { (uint)EN_SD_FUNCRET.en_FUNCRET_ERROR, GalleRex.Elvivia.CDZClientlib.Error, 0 };
            DZClientManager manager = DZClientManager.GetInstance(ApplicationMode.APP_MODE_NONE);
            if (manager != null)
            {
                int comResult = 0;
                Cursor.Current = Cursors.WaitCursor;
                uint ret = call(manager.Client, ref comResult);
                Cursor.Current = Cursors.Default;
                res[1] = ret;
                res[2] = (uint)comResult;
                // Success requires both the library status to be Success and the communication
                // result to be 0.
                if ((GalleRex.Elvivia.CDZClientlib.Success == ret) && (0 == comResult))
                {
                    return true;
                }
            }
            // Logs the I/O number and the communication result as four-digit hex and the library
            // status in decimal.
            Logger.Warn(string.Format("Simulation request failed. IO={0,0:X4}, ret={1}, com={2,0:X4}", mIONumber, res[1], res[2]));
            DataTransClass.ProcessingResultProc(this, res);
            return false;
        }

        private void InputGrid_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Renumbers every row header from 0 after each addition, so the headers follow the
            // grid's order.
            for (int row = 0; row < mInputGrid.Rows.Count; row++)
            {
                mInputGrid.Rows[row].HeaderCell.Value = row.ToString();
            }
        }

        private void LoggerGrid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // The guard covers the case where a row is requested that has no data behind it.
            if (e.RowIndex < mLoggerData.Length)
            {
                // Column 0 shows the row index in decimal and column 1 shows the word as
                // four-digit hex. For example, 171 is shown as "00AB".
                e.Value = (0 == e.ColumnIndex) ? e.RowIndex.ToString() : mLoggerData[e.RowIndex].ToString("X4");
            }
        }

        private void WriteButton_Click(object sender, EventArgs e)
        {
            WriteSetting();
        }

        private void RunButton_Click(object sender, EventArgs e)
        {
            RunSimulation();
        }

        private void ReadButton_Click(object sender, EventArgs e)
        {
            ReadLoggerData();
        }

        private void InitializeComponent()
        {
            this.mInputCaption = new Label();
            this.mInputGrid = new DataGridView();
            this.mLoggerCaption = new Label();
            this.mLoggerGrid = new DataGridView();
            this.mWriteButton = new Button();
            this.mRunButton = new Button();
            this.mReadButton = new Button();
            this.mCloseButton = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.mInputGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mLoggerGrid)).BeginInit();
            this.SuspendLayout();

            this.mInputCaption.Location = new Point(12, 9);
            this.mInputCaption.Size = new Size(220, 18);
            this.mInputCaption.Text = Properties.Resources.SimulationSetting_Label_Input;
            this.mInputGrid.Location = new Point(12, 30);
            this.mInputGrid.Size = new Size(220, 320);
            this.mInputGrid.AllowUserToAddRows = true;
            this.mInputGrid.RowHeadersWidth = 70;
            this.mInputGrid.Columns.Add("Data", Properties.Resources.Data);
            this.mInputGrid.Columns[0].Width = 100;
            this.mInputGrid.RowsAdded += new DataGridViewRowsAddedEventHandler(this.InputGrid_RowsAdded);

            this.mLoggerCaption.Location = new Point(250, 9);
            this.mLoggerCaption.Size = new Size(220, 18);
            this.mLoggerCaption.Text = Properties.Resources.SimulationSetting_Label_Logger;
            this.mLoggerGrid.Location = new Point(250, 30);
            this.mLoggerGrid.Size = new Size(220, 320);
            this.mLoggerGrid.VirtualMode = true;
            this.mLoggerGrid.ReadOnly = true;
            this.mLoggerGrid.AllowUserToAddRows = false;
            this.mLoggerGrid.AllowUserToDeleteRows = false;
            this.mLoggerGrid.RowHeadersVisible = false;
            this.mLoggerGrid.Columns.Add("No", Properties.Resources.SimulationSetting_Column_No);
            this.mLoggerGrid.Columns.Add("Data", Properties.Resources.Data);
            this.mLoggerGrid.Columns[0].Width = 70;
            this.mLoggerGrid.Columns[1].Width = 100;
            this.mLoggerGrid.CellValueNeeded += new DataGridViewCellValueEventHandler(this.LoggerGrid_CellValueNeeded);

            this.mWriteButton.Location = new Point(12, 362);
            this.mWriteButton.Size = new Size(105, 25);
            this.mWriteButton.Text = Properties.Resources.SimulationSetting_Button_Write;
            this.mWriteButton.Click += new EventHandler(this.WriteButton_Click);
            this.mRunButton.Location = new Point(127, 362);
            this.mRunButton.Size = new Size(105, 25);
            this.mRunButton.Text = Properties.Resources.SimulationSetting_Button_Run;
            this.mRunButton.Click += new EventHandler(this.RunButton_Click);
            this.mReadButton.Location = new Point(250, 362);
            this.mReadButton.Size = new Size(105, 25);
            this.mReadButton.Text = Properties.Resources.SimulationSetting_Button_LoggingData;
            this.mReadButton.Click += new EventHandler(this.ReadButton_Click);
            this.mCloseButton.Location = new Point(365, 362);
            this.mCloseButton.Size = new Size(105, 25);
            this.mCloseButton.Text = Properties.Resources.DockButtonClose;
            this.mCloseButton.DialogResult = DialogResult.Cancel;

            this.ClientSize = new Size(484, 399);
            this.Controls.AddRange(new Control[] {
                this.mInputCaption, this.mInputGrid, this.mLoggerCaption, this.mLoggerGrid,
                this.mWriteButton, this.mRunButton, this.mReadButton, this.mCloseButton });
            this.CancelButton = this.mCloseButton;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.mInputGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mLoggerGrid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
