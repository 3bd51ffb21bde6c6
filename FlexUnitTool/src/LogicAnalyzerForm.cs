/*
 * Dialog for the logic analyzer. Trigger settings live in DataManage's m_stLogiAnaDataView:
 * SetView loads them into the inputs, and GetView reads the inputs back into a fresh struct.
 * StoreView writes the settings back and marks the project edited only when they differ; it runs
 * before a write and on closing. Each button calls LogicAnalyzerMng with a three-word result
 * array, and CheckResult reports any failure. A 500 ms timer shows the status from OnShown until
 * closing. Logged words are drawn as 16 one-bit channels under a horizontal scroll bar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// ロジックアナライザ画面
    /// トリガ設定(プロジェクトに保存される DataManage.m_stLogiAnaDataView)の編集とユニットへの書込み/読出し、
    /// 開始/停止、状態の周期表示、ロギングデータの読出しと波形表示を行う。
    /// </summary>
    public class LogicAnalyzerForm : Form
    {
        /// <summary>状態の読出し周期(ms)</summary>
        private const int STATUS_TIMER = 500;
        /// <summary>波形の1サンプルの幅(ピクセル)</summary>
        private const int SAMPLE_WIDTH = 4;
        /// <summary>
        /// One channel per bit of a ushort sample, so 16 rows of 16 pixels make up the 256-pixel
        /// wave panel.
        /// </summary>
        private const int CHANNEL_COUNT = 16;
        private const int CHANNEL_HEIGHT = 16;
        private const int CHANNEL_LABEL_WIDTH = 32;

        private readonly LogicAnalyzerMng mLogicAnalyzer;
        /// <summary>
        /// Starts empty, so a paint before any read draws only the channel labels.
        /// </summary>
        private ushort[] mLoggerData = new ushort[0];

        private NumberInput mTrigaKind;
        private CheckBox mTrigaOnOff;
        private NumberInput mBlockNo;
        private NumberInput mEventSignalNo;
        private NumberInput mSamplingInterval;
        private NumberInput mSamplingPoints;
        private NumberInput mBeforeTrigaPoints;
        private NumberInput mAfterTrigaPoints;
        private CheckBox mAutoTriga;
        private Button mWriteButton;
        private Button mReadButton;
        private Button mStartButton;
        private Button mStopButton;
        private Button mLoggerButton;
        private Button mCloseButton;
        private Label mStatusLabel;
        private Panel mWavePanel;
        private HScrollBar mWaveScroll;
        private Timer mStatusTimer;

        /// <param name="logicAnalyzer">ユニットとのやり取りを行う管理クラス</param>
        public LogicAnalyzerForm(LogicAnalyzerMng logicAnalyzer)
        {
            mLogicAnalyzer = logicAnalyzer;
            InitializeComponent();
            this.Text = Properties.Resources.LogicAnalyzer_FormTitle;
            SetView(DataManage.GetInstance().m_stLogiAnaDataView);
        }

        /// <summary>
        /// 画面の設定
        /// </summary>
        private ST_LOGIANA_DATA_VIEW GetView()
        {
            ST_LOGIANA_DATA_VIEW view = new ST_LOGIANA_DATA_VIEW();
            // The casts fit because CreateNumber capped each input at ushort.MaxValue or
            // uint.MaxValue to match its field.
            view.TrigaKind = (LOGIC_ANALYZER_TRIGA_KIND)mTrigaKind.InputValue;
            view.bTrigaOnOff = mTrigaOnOff.Checked;
            view.BlockNo = (uint)mBlockNo.InputValue;
            view.EventSignalNo = (uint)mEventSignalNo.InputValue;
            view.SamplingInterval = (LOGIC_ANALYZER_SAMPLING_INTERVAL)mSamplingInterval.InputValue;
            view.uiSamplingPoints = (uint)mSamplingPoints.InputValue;
            view.BeforeTrigaPoints = (uint)mBeforeTrigaPoints.InputValue;
            view.AfterTrigaPoints = (uint)mAfterTrigaPoints.InputValue;
            view.bAutoTriga = mAutoTriga.Checked;
            return view;
        }

        private void SetView(ST_LOGIANA_DATA_VIEW view)
        {
            mTrigaKind.Value = (ushort)view.TrigaKind;
            mTrigaOnOff.Checked = view.bTrigaOnOff;
            mBlockNo.Value = view.BlockNo;
            mEventSignalNo.Value = view.EventSignalNo;
            mSamplingInterval.Value = (ushort)view.SamplingInterval;
            mSamplingPoints.Value = view.uiSamplingPoints;
            mBeforeTrigaPoints.Value = view.BeforeTrigaPoints;
            mAfterTrigaPoints.Value = view.AfterTrigaPoints;
            mAutoTriga.Checked = view.bAutoTriga;
        }

        /// <summary>
        /// 画面の設定をプロジェクトに反映する(変わっていれば編集済みにする)
        /// </summary>
        private void StoreView()
        {
            ST_LOGIANA_DATA_VIEW view = GetView();
            DataManage dataMng = DataManage.GetInstance();
            // Equal settings leave the project flag alone, so closing without changes does not
            // mark the project edited.
            if (!view.Equals(dataMng.m_stLogiAnaDataView))
            {
                dataMng.m_stLogiAnaDataView = view;
                ProjectManage.GetInstance().IsProjectEdited = true;
            }
        }

        private bool CheckResult(LOGIC_ANALYZER_COMM_RESULT result, uint[] res)
        {
            // Any result other than success shows the error for res through DataTransClass and
            // returns false. Callers use that bool to skip applying data.
            if (LOGIC_ANALYZER_COMM_RESULT.LOGIC_ANALYZER_COMM_RESULT_SUCCESS != result)
            {
                DataTransClass.ProcessingResultProc(this, res);
                return false;
            }
            return true;
        }

        private void WriteButton_Click(object sender, EventArgs e)
        {
            bool writeToFlash;
            using (LogicAnalyzerCheckDlg dlg = new LogicAnalyzerCheckDlg())
            {
                dlg.Initialize();
                // Any answer other than Yes cancels before the settings are stored or sent.
                if (DialogResult.Yes != dlg.ShowDialog(this))
                {
                    return;
                }
                writeToFlash = dlg.GetWriteToFlash();
            }
            // The settings are stored first, so the project keeps the edits even if the write
            // fails.
            StoreView();
            uint[] res = new uint[3];
            Cursor.Current = Cursors.WaitCursor;
            LOGIC_ANALYZER_COMM_RESULT result = mLogicAnalyzer.WriteTrigaData(GetView(), writeToFlash, res);
            Cursor.Current = Cursors.Default;
            CheckResult(result, res);
        }

        private void ReadButton_Click(object sender, EventArgs e)
        {
            uint[] res = new uint[3];
            ST_LOGIANA_DATA_VIEW view = GetView();
            Cursor.Current = Cursors.WaitCursor;
            // view is seeded with the current inputs and filled by the read. The inputs change
            // only on success, and the read values reach the project only when StoreView runs
            // later.
            LOGIC_ANALYZER_COMM_RESULT result = mLogicAnalyzer.ReadTrigaData(ref view, res);
            Cursor.Current = Cursors.Default;
            if (CheckResult(result, res))
            {
                SetView(view);
            }
        }

        private void StartButton_Click(object sender, EventArgs e)
        {
            uint[] res = new uint[3];
            Cursor.Current = Cursors.WaitCursor;
            LOGIC_ANALYZER_COMM_RESULT result = mLogicAnalyzer.StartTriga(res);
            Cursor.Current = Cursors.Default;
            CheckResult(result, res);
            // The status is refreshed right away instead of waiting up to one timer period,
            // whether or not the command succeeded.
            UpdateStatus();
        }

        private void StopButton_Click(object sender, EventArgs e)
        {
            uint[] res = new uint[3];
            Cursor.Current = Cursors.WaitCursor;
            LOGIC_ANALYZER_COMM_RESULT result = mLogicAnalyzer.StopTriga(res);
            Cursor.Current = Cursors.Default;
            CheckResult(result, res);
            UpdateStatus();
        }

        private void LoggerButton_Click(object sender, EventArgs e)
        {
            uint[] res = new uint[3];
            ushort[] data = null;
            Cursor.Current = Cursors.WaitCursor;
            LOGIC_ANALYZER_COMM_RESULT result = mLogicAnalyzer.GetLoggerData(ref data, res);
            Cursor.Current = Cursors.Default;
            if (CheckResult(result, res))
            {
                mLoggerData = data;
                // Example: 1000 samples give a Maximum of 999. With the 666-pixel panel,
                // LargeChange is (666 - 32) / 4 = 158. A scroll bar stops at Maximum - LargeChange
                // + 1, so the last page shows samples 842 to 999.
                mWaveScroll.Value = 0;
                mWaveScroll.Maximum = Math.Max(0, data.Length - 1);
                mWaveScroll.LargeChange = Math.Max(1, (mWavePanel.Width - CHANNEL_LABEL_WIDTH) / SAMPLE_WIDTH);
                mWavePanel.Invalidate();
            }
        }

        /// <summary>
        /// 状態を読み出して表示する
        /// </summary>
        private void UpdateStatus()
        {
            int status = mLogicAnalyzer.GetTrigaStatus();
            // A negative status is shown as a dash. Otherwise 0 shows the stopped text and any
            // other value shows the running text, followed by the value in four hex digits; for
            // example, 18 gives (0012).
            if (status < 0)
            {
                mStatusLabel.Text = "-";
            }
            else
            {
                mStatusLabel.Text = string.Format("{0} ({1:X4})", (0 == status) ? Properties.Resources.LogicAnalyzer_Status_Stopped : Properties.Resources.LogicAnalyzer_Status_Running, status);
            }
        }

        private void StatusTimer_Tick(object sender, EventArgs e)
        {
            UpdateStatus();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            UpdateStatus();
            mStatusTimer.Start();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The timer stops first so that no tick queries the unit while the form closes. Edits
            // are then stored even if they were never written.
            mStatusTimer.Stop();
            StoreView();
            base.OnFormClosing(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer was created without a container, so it is disposed here.
                mStatusTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 波形：ワードの各ビットを1チャンネルとして、スクロール位置のサンプルから描く
        /// </summary>
        private void WavePanel_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            int first = mWaveScroll.Value;
            // count is the number of samples left after the scroll position, capped at the visible
            // width. With no data, both values are 0 and only the labels are drawn.
            int count = Math.Min(mLoggerData.Length - first, (mWavePanel.Width - CHANNEL_LABEL_WIDTH) / SAMPLE_WIDTH);
            for (int ch = 0; ch < CHANNEL_COUNT; ch++)
            {
                int top = ch * CHANNEL_HEIGHT;
                g.DrawString("b" + ch, this.Font, Brushes.Black, 2, top + 1);
                for (int i = 0; i < count; i++)
                {
                    int x = CHANNEL_LABEL_WIDTH + (i * SAMPLE_WIDTH);
                    // Example: sample 0x0004 on channel 2 gives (4 >> 2) & 1 = 1, drawn high at
                    // top + 3. A low bit is drawn at top + 13.
                    int high = (mLoggerData[first + i] >> ch) & 1;
                    int y = top + ((0 != high) ? 3 : CHANNEL_HEIGHT - 3);
                    g.DrawLine(Pens.Green, x, y, x + SAMPLE_WIDTH, y);
                    // A vertical edge is drawn at a sample's right end only when the next visible
                    // sample has the other level.
                    if ((i + 1 < count) && (high != ((mLoggerData[first + i + 1] >> ch) & 1)))
                    {
                        g.DrawLine(Pens.Green, x + SAMPLE_WIDTH, top + 3, x + SAMPLE_WIDTH, top + CHANNEL_HEIGHT - 3);
                    }
                }
            }
        }

        private void WaveScroll_Scroll(object sender, ScrollEventArgs e)
        {
            mWavePanel.Invalidate();
        }

        private static NumberInput CreateNumber(decimal maximum)
        {
            NumberInput number = new NumberInput();
            number.Minimum = 0;
            number.Maximum = maximum;
            number.Size = new Size(110, 20);
            return number;
        }

        /// <summary>
        /// Builds the layout in code: nine caption/input rows 27 pixels apart, six buttons at y
        /// 262, and the 256-pixel wave panel at y 298 with its scroll bar below, for a client
        /// height of 582 pixels. The close button has no Click handler; it is the CancelButton and
        /// has DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.mTrigaKind = CreateNumber(ushort.MaxValue);
            this.mTrigaOnOff = new CheckBox();
            this.mBlockNo = CreateNumber(uint.MaxValue);
            this.mEventSignalNo = CreateNumber(uint.MaxValue);
            this.mSamplingInterval = CreateNumber(ushort.MaxValue);
            this.mSamplingPoints = CreateNumber(uint.MaxValue);
            this.mBeforeTrigaPoints = CreateNumber(uint.MaxValue);
            this.mAfterTrigaPoints = CreateNumber(uint.MaxValue);
            this.mAutoTriga = new CheckBox();
            this.mWriteButton = new Button();
            this.mReadButton = new Button();
            this.mStartButton = new Button();
            this.mStopButton = new Button();
            this.mLoggerButton = new Button();
            this.mCloseButton = new Button();
            this.mStatusLabel = new Label();
            this.mWavePanel = new Panel();
            this.mWaveScroll = new HScrollBar();
            this.mStatusTimer = new Timer();
            this.SuspendLayout();

            // 設定項目：ラベルと入力を縦に並べる
            Control[] inputs = {
                this.mTrigaKind, this.mTrigaOnOff, this.mBlockNo, this.mEventSignalNo, this.mSamplingInterval,
                this.mSamplingPoints, this.mBeforeTrigaPoints, this.mAfterTrigaPoints, this.mAutoTriga };
            string[] captions = {
                Properties.Resources.LogicAnalyzer_Label_TrigaKind, Properties.Resources.LogicAnalyzer_Label_TrigaOnOff,
                Properties.Resources.LogicAnalyzer_Label_BlockNo, Properties.Resources.LogicAnalyzer_Label_EventSignalNo,
                Properties.Resources.LogicAnalyzer_Label_SamplingInterval, Properties.Resources.LogicAnalyzer_Label_SamplingPoints,
                Properties.Resources.LogicAnalyzer_Label_BeforeTrigaPoints, Properties.Resources.LogicAnalyzer_Label_AfterTrigaPoints,
                Properties.Resources.LogicAnalyzer_Label_AutoTriga };
            for (int i = 0; i < inputs.Length; i++)
            {
                Label caption = new Label();
                caption.Location = new Point(12, 14 + (i * 27));
                caption.Size = new Size(140, 20);
                caption.Text = captions[i];
                inputs[i].Location = new Point(155, 12 + (i * 27));
                this.Controls.Add(caption);
                this.Controls.Add(inputs[i]);
            }

            Button[] buttons = { this.mWriteButton, this.mReadButton, this.mStartButton, this.mStopButton, this.mLoggerButton, this.mCloseButton };
            string[] texts = {
                Properties.Resources.LogicAnalyzer_Button_Write, Properties.Resources.LogicAnalyzer_Button_Read,
                Properties.Resources.LogicAnalyzer_Button_Start, Properties.Resources.LogicAnalyzer_Button_Stop,
                Properties.Resources.LogicAnalyzer_Button_LoggingData, Properties.Resources.DockButtonClose };
            EventHandler[] handlers = { this.WriteButton_Click, this.ReadButton_Click, this.StartButton_Click, this.StopButton_Click, this.LoggerButton_Click, null };
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Location = new Point(12 + (i * 112), 262);
                buttons[i].Size = new Size(106, 25);
                buttons[i].Text = texts[i];
                if (handlers[i] != null)
                {
                    buttons[i].Click += handlers[i];
                }
                this.Controls.Add(buttons[i]);
            }
            this.mCloseButton.DialogResult = DialogResult.Cancel;

            Label statusCaption = new Label();
            statusCaption.Location = new Point(290, 14);
            statusCaption.Size = new Size(60, 20);
            statusCaption.Text = Properties.Resources.statusStrip1Text;
            this.mStatusLabel.Location = new Point(355, 12);
            this.mStatusLabel.Size = new Size(150, 20);
            this.mStatusLabel.BorderStyle = BorderStyle.Fixed3D;
            this.Controls.Add(statusCaption);
            this.Controls.Add(this.mStatusLabel);

            this.mWavePanel.Location = new Point(12, 298);
            this.mWavePanel.Size = new Size(666, CHANNEL_COUNT * CHANNEL_HEIGHT);
            this.mWavePanel.BackColor = Color.White;
            this.mWavePanel.BorderStyle = BorderStyle.FixedSingle;
            this.mWavePanel.Paint += new PaintEventHandler(this.WavePanel_Paint);
            this.mWaveScroll.Location = new Point(12, 298 + (CHANNEL_COUNT * CHANNEL_HEIGHT));
            this.mWaveScroll.Size = new Size(666, 17);
            this.mWaveScroll.Maximum = 0;
            this.mWaveScroll.Scroll += new ScrollEventHandler(this.WaveScroll_Scroll);
            this.Controls.Add(this.mWavePanel);
            this.Controls.Add(this.mWaveScroll);

            this.mStatusTimer.Interval = STATUS_TIMER;
            this.mStatusTimer.Tick += new EventHandler(this.StatusTimer_Tick);

            this.ClientSize = new Size(690, 326 + (CHANNEL_COUNT * CHANNEL_HEIGHT));
            this.CancelButton = this.mCloseButton;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
