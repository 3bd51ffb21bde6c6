/*
 * A UnitsBaseUC panel with two labelled drop-down lists that choose off or on for a rise and a
 * fall latch event. The btnKind argument picks the B texts (value 1) or the A texts (any other
 * value). When a selection changes, the handler registers an undo step on the main frame and
 * raises LatchEventComboBoxChanged. It then refreshes the list's stored last value and registers
 * redo. When the handle is destroyed, the panel unhooks and disposes each list.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using log4net;
namespace FlexUnitTool
{
	// チェックボタン（ディセーブル用）
	public class LatchCheckBox : UnitsBaseUC
	{
		private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private const int POS_X = 15; //基礎座標X
		private const int START_POS = 40; //基礎座標Ｙ
		private const int OFFSET_VAL = 35; //一列あたりの段差

		private const string COMBOBOX_NAME = "LatchEvent_CheckBox"; //コンボボックス名
		private const int COMBOBOX_SIZE_X = 85; //コンボボックス幅
		private const int DISTANCE_FROM_LABEL = 80; //ラベルからの距離最大値

		private const int COMBOBOX_NAME_DEFAULT_VALUE = 0; //ドロップダウンリストの初期値


		public LatchCheckBox(CounterUnitsKind kind, ushort address, int ad, string defName,
                                        string title, Point p, Size sz, int btnKind)
			: base(kind, address, ad, defName, title, p, sz, true)
		{
			// This must be set before InitComponent, because it picks which label texts are
			// created.
			mBtnKind = btnKind;

			InitComponent();

			SetStyle(ControlStyles.SupportsTransparentBackColor, false);

			this.BackColor = SystemColors.GradientInactiveCaption;


			SetSelectBoxLocationInfo(p);
		}

		/// <summary>イベントハンドラの削除</summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			if (mComboBox != null)
			{
				for (int i = 0; i < mComboBox.Length; i++)
				{
					mComboBox[i].SelectedIndexChanged -= LatchEventCheckbox_SelectedIndexChanged;
					mComboBox[i].Dispose();
				}
			}

			base.OnHandleDestroyed(e);
		}

		public delegate void LatchCheckBox_ComboBox_Changed_EventHandler(object sender, EventArgs e);

		public event LatchCheckBox_ComboBox_Changed_EventHandler LatchEventComboBoxChanged;

		/// <summary>画像の描画</summary>
		private void Checkbox_Paint(object sender, PaintEventArgs e)
		{
			// Draws a one-pixel black border around the control's full client area.
			var pen = new Pen(Color.Black, 1F);
			e.Graphics.DrawRectangle(pen, 0, 0, (Width - 1), (Height - 1));
			pen.Dispose();
		}

		/// <summary>選択状態が変更になったとき発生するイベント</summary>
		private void LatchEventCheckbox_SelectedIndexChanged(object sender, EventArgs e)
		{
			var ctr = sender as CustumComboBox;
			var undoReg = false;
			var mf = WindowManager.GetInstance().MainFrame;
			var changed = ctr.IsValueChanged();
			if (ctr != null)
			{
				// Undo is registered only for a real change on a parented control, and undoReg
				// later gates the matching redo.
				if (changed)
				{
					undoReg = (Parent != null && mf.setUndo("", 0, "", 0));
				}
			}

			// Subscribers run after the undo step and before UpdateLastVal.
			if (LatchEventComboBoxChanged != null)
			{
				// イベントの発生
				LatchEventComboBoxChanged(sender, e);
			}

			if (changed)
			{
				// Resets the baseline so the next change compares against this value.
				ctr.UpdateLastVal();
				if (undoReg)
					mf.setRedo("", 0, "", 0);
			}
		}

		public void SetComboBoxSelectedIndex(int index, int value)
		{
			// An index at or beyond the array length is ignored.
			if (mComboBox.Length > index)
			{
				mComboBox[index].SelectedIndex = value;
			}
		}

		/// <summary>初期化</summary>
		private void InitComponent()
		{
			SuspendLayout();

			// Index 0 is the off text and index 1 the on text, so the default value 0 selects off.
			var lanePresenceItems = new[] { Properties.Resources.MonitorDataOff, Properties.Resources.MonitorDataOn };



			mComboBox = new ComboBox[2];

			var positionCount = 0;

			if (mBtnKind == 1)
			{
				CreateLabel(string.Format(Properties.Resources.RiseFallHighLowSingle_Format, 0, Properties.Resources.BRise),
					POS_X, START_POS + OFFSET_VAL * positionCount);
				positionCount++;

				CreateLabel(string.Format(Properties.Resources.RiseFallHighLowSingle_Format, 1, Properties.Resources.BFall),
					POS_X, START_POS + OFFSET_VAL * positionCount);
			}
			else
			{
				CreateLabel(string.Format(Properties.Resources.RiseFallHighLowSingle_Format, 0, Properties.Resources.ARise),
					POS_X, START_POS + OFFSET_VAL * positionCount);
				positionCount++;

				CreateLabel(string.Format(Properties.Resources.RiseFallHighLowSingle_Format, 1, Properties.Resources.AFall),
					POS_X, START_POS + OFFSET_VAL * positionCount);
			}

			// ドロップダウンリストはラベルの右に置く(収まらなければ小窓を広げる)
			var comboPosX = POS_X + DISTANCE_FROM_LABEL;
			for (var cnt = 0; cnt < mComboBox.Length; cnt++)
			{
				// Example: the default is 15+80=95; a label measuring 100 pixels gives
				// 15+100+5=120, so the lists sit at x=120.
				comboPosX = Math.Max(comboPosX, POS_X + TextRenderer.MeasureText(GetLabelName(cnt), Font).Width + 5);
			}
			// With comboPosX 120, the panel is widened to at least 120+85+15=220 pixels.
			Width = Math.Max(Width, comboPosX + COMBOBOX_SIZE_X + POS_X);
			// The size is captured after widening, so scaling starts from the enlarged size.
			InitSize = Size;

			for (var cnt = 0; cnt < mComboBox.Length; cnt++)
			{
				// Lists sit at y=36 and y=71, each 4 pixels above its label row at 40 and 75.
				mComboBox[cnt] = CreateCustumComboBox(this, GetLabelName(cnt), lanePresenceItems,
					COMBOBOX_NAME_DEFAULT_VALUE,
					comboPosX, 36 + OFFSET_VAL * cnt);
				if (mComboBox[cnt] != null)
				{
					mComboBox[cnt].Size = new Size(COMBOBOX_SIZE_X, 18);
					mComboBox[cnt].SelectedIndexChanged += LatchEventCheckbox_SelectedIndexChanged;

					Controls.Add(mComboBox[cnt]);
				}
			}

			// Passing false resumes without forcing an immediate layout pass.
			ResumeLayout(false);
		}

		public ComboBox[] ComboBox
		{
			get { return mComboBox; }
		}

		/// <summary>
		/// ドロップダウンリストの各フィールドを初期化
		/// </summary>
		private void ComboBoxInit()
		{
			// Sets every list back to its first item, which is off.
			for (var cnt = 0; cnt < mComboBox.Length; cnt++)
			{
				mComboBox[cnt].SelectedIndex = 0;
			}
		}

		private ComboBox[] mComboBox;

		private int mBtnKind;

		public int BtnKind
		{
			get { return mBtnKind; }
		}
	}
}
