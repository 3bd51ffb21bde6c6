/*
 * Defines the sequence-logging dialog, which delegates all device work to a SeqLogController
 * created for the given I/O number. When shown, it first checks unit support, then starts the
 * controller's periodic monitor, and closes itself if either step fails. Each UpdateForm event
 * rewrites the status and interval labels from the controller's stSeqLogData. The Start and Stop
 * buttons run LoggingStartStopBefore before issuing the request. Closing stops the monitor only if
 * it was started, and the controller's CloseForm event closes the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FlexUnitTool.Utility;

namespace FlexUnitTool
{
    /// <summary>
    /// シーケンスロギング画面
    /// 開始/停止を SeqLogController に依頼し、その周期モニタ(UpdateForm)で状態とロギング間隔を表示する。
    /// </summary>
    public class SeqLoggingForm : Form
    {
        private readonly SeqLogController mController;
        /// <summary>
        /// True only after StartMonitor succeeds, so that closing stops a monitor that is actually
        /// running.
        /// </summary>
        private bool mMonitorStarted;

        private Label mStatusCaption;
        private Label mStatusLabel;
        private Label mIntervalCaption;
        private Label mIntervalLabel;
        private Label mSetIntervalCaption;
        private NumberInput mIntervalInput;
        private Button mStartButton;
        private Button mStopButton;
        private Button mCloseButton;

        /// <param name="ioNumber">先頭I/O番号</param>
        public SeqLoggingForm(int ioNumber)
        {
            InitializeComponent();
            // Strips the menu's ampersand and ellipsis from the caption, so a text like "Seq
            // &Log..." becomes "Seq Log".
            this.Text = Properties.Resources.MenuDebugSeqLog.Replace("&", "").Replace("...", "");

            mController = new SeqLogController(ioNumber);
            mController.UpdateForm += new EventHandler(this.Controller_UpdateForm);
            mController.CloseForm += new EventHandler(this.Controller_CloseForm);
        }

        /// <summary>
        /// 表示中の状態(ConstClass.SeqLogMonitorRunStatus)：状態ワードの b12～b15
        /// </summary>
        public ConstClass.SeqLogMonitorRunStatus RunStatus
        {
            // Takes bits 12 to 15 of the status word. For example, 0x2345 shifted right by 12 and
            // masked with 0xF gives 2.
            get { return (ConstClass.SeqLogMonitorRunStatus)((mController.stSeqLogData.SeqLogStatus >> 12) & 0x000f); }
        }

        /// <summary>
        /// 表示時：ユニットのサポートを確認し、状態のモニタを開始する
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // If the check fails the form closes before any monitor is started, so OnFormClosed
            // has nothing to stop.
            if (!mController.CheckSeqLog(SeqLogController.FORM_SEQ_LOGGING, this))
            {
                this.Close();
                return;
            }
            mMonitorStarted = mController.StartMonitor();
            if (!mMonitorStarted)
            {
                // Reports a generic error result, then closes the form.
                DataTransClass.ProcessingResultProc(this, new uint[] { (uint)EN_SD_FUNCRET.en_FUNCRET_ERROR, GalleRex.Elvivia.CDZClientlib.Error, 0 });
                this.Close();
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (mMonitorStarted)
            {
                // The flag is cleared before StopMonitor, so a second close path cannot stop the
                // monitor twice.
                mMonitorStarted = false;
                mController.StopMonitor();
            }
            base.OnFormClosed(e);
        }

        private void Controller_UpdateForm(object sender, EventArgs e)
        {
            // Any status other than eRUN or ePOUSE is shown as stopped.
            switch (RunStatus)
            {
                case ConstClass.SeqLogMonitorRunStatus.eRUN:
                    mStatusLabel.Text = Properties.Resources.SeqLogging_Status_Running;
                    break;
                case ConstClass.SeqLogMonitorRunStatus.ePOUSE:
                    mStatusLabel.Text = Properties.Resources.SeqLogging_Status_Paused;
                    break;
                default:
                    mStatusLabel.Text = Properties.Resources.SeqLogging_Status_Stopped;
                    break;
            }
            // Shows the interval currently held by the controller, not the value typed into the
            // input box.
            mIntervalLabel.Text = mController.stSeqLogData.SeqLogInterval.ToString();
        }

        private void Controller_CloseForm(object sender, EventArgs e)
        {
            this.Close();
        }

        private void StartButton_Click(object sender, EventArgs e)
        {
            if (mController.LoggingStartStopBefore(SeqLogController.START_SEQ_LOGGING, this))
            {
                // The input box limits the value to 1 through 65535, so the int cast carries that
                // range.
                mController.StartSeqLogging(this, (int)mIntervalInput.InputValue);
            }
        }

        private void StopButton_Click(object sender, EventArgs e)
        {
            if (mController.LoggingStartStopBefore(SeqLogController.STOP_SEQ_LOGGING, this))
            {
                mController.StopSeqLogging(this);
            }
        }

        private void InitializeComponent()
        {
            this.mStatusCaption = new Label();
            this.mStatusLabel = new Label();
            this.mIntervalCaption = new Label();
            this.mIntervalLabel = new Label();
            this.mSetIntervalCaption = new Label();
            this.mIntervalInput = new NumberInput();
            this.mStartButton = new Button();
            this.mStopButton = new Button();
            this.mCloseButton = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.mIntervalInput)).BeginInit();
            this.SuspendLayout();

            this.mStatusCaption.Location = new Point(12, 15);
            this.mStatusCaption.Size = new Size(130, 20);
            this.mStatusCaption.Text = Properties.Resources.SeqLogging_Label_Status;
            this.mStatusLabel.Location = new Point(150, 15);
            this.mStatusLabel.Size = new Size(150, 20);
            this.mStatusLabel.BorderStyle = BorderStyle.Fixed3D;

            this.mIntervalCaption.Location = new Point(12, 43);
            this.mIntervalCaption.Size = new Size(130, 20);
            this.mIntervalCaption.Text = Properties.Resources.SeqLogging_Label_Interval;
            this.mIntervalLabel.Location = new Point(150, 43);
            this.mIntervalLabel.Size = new Size(150, 20);
            this.mIntervalLabel.BorderStyle = BorderStyle.Fixed3D;

            this.mSetIntervalCaption.Location = new Point(12, 80);
            this.mSetIntervalCaption.Size = new Size(130, 20);
            this.mSetIntervalCaption.Text = Properties.Resources.SeqLogging_Label_SetInterval;
            this.mIntervalInput.Location = new Point(150, 78);
            this.mIntervalInput.Size = new Size(150, 20);
            this.mIntervalInput.Minimum = 1;
            this.mIntervalInput.Maximum = ushort.MaxValue;
            this.mIntervalInput.Value = 1;

            this.mStartButton.Location = new Point(12, 115);
            this.mStartButton.Size = new Size(90, 25);
            this.mStartButton.Text = Properties.Resources.SeqLogging_Button_Start;
            this.mStartButton.Click += new EventHandler(this.StartButton_Click);
            this.mStopButton.Location = new Point(111, 115);
            this.mStopButton.Size = new Size(90, 25);
            this.mStopButton.Text = Properties.Resources.SeqLogging_Button_Stop;
            this.mStopButton.Click += new EventHandler(this.StopButton_Click);
            this.mCloseButton.Location = new Point(210, 115);
            this.mCloseButton.Size = new Size(90, 25);
            this.mCloseButton.Text = Properties.Resources.DockButtonClose;
            this.mCloseButton.DialogResult = DialogResult.Cancel;

            this.ClientSize = new Size(314, 152);
            this.Controls.AddRange(new Control[] {
                this.mStatusCaption, this.mStatusLabel, this.mIntervalCaption, this.mIntervalLabel,
                this.mSetIntervalCaption, this.mIntervalInput, this.mStartButton, this.mStopButton, this.mCloseButton });
            this.CancelButton = this.mCloseButton;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.mIntervalInput)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
