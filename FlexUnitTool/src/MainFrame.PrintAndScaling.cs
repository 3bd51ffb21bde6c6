/*
 * Builds the main window's helper behavior: it captures settings screens into print-image lists,
 * edits and applies the zoom percentage, resizes circuit diagrams, creates, pastes and shows or
 * hides comment parts, and saves and restores the window and docking layout through the registry.
 * The capture methods share one pattern: prepare a screen, grab it as an image, copy it into an
 * ImageStream, dispose the image and append a PrintImageInfo to the caller's list. Zoom edits go
 * through three steps. EditScalingText starts an edit, CheckScalingText filters each keystroke,
 * and SetScalingText or CheckScalingItem applies the value through ScaleChangeActiveTabDisp.
 * Comment creation always records an undo entry first, then either adds a redo entry with the new
 * comment ID or erases the undo entry if nothing was created.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Serialization;
using WeifenLuo.WinFormsUI.Docking;

namespace FlexUnitTool
{
	public partial class MainFrame : System.Windows.Forms.Form
	{
		/// <summary>
		/// Captures the InputSignalEvent control held under CounterDetailUnitsDefaultName[3], once
		/// for each Button among its direct child controls, and labels each image with the tab
		/// name. CreateSelectBox is called on the same button both before and after SelectBox is
		/// captured.
		/// </summary>
		private void GetInputSignalEventPrintImage(string tabName, CounterDetailUC counterDetailUC, ref List<PrintImageInfo> prtInfo)
		{
			Image prtImg = null;
			PrintImageInfo info = new PrintImageInfo();

			string strPropertyName = ConstClass.CounterDetailUnitsDefaultName[3];
			InputSignalEvent inputEventUC = (InputSignalEvent)counterDetailUC.CounterDataMng.CounterDetailList[strPropertyName];
			foreach (Control ctrl in inputEventUC.Controls)
			{
				if (ctrl is Button)
				{
					Button targetBtn = (Button)ctrl;
					inputEventUC.CreateSelectBox(targetBtn);
					prtImg = null;
					prtImg = inputEventUC.SelectBox.GetCapture();
					info.imgStream = new ImageStream(prtImg);
					prtImg.Dispose();
					inputEventUC.CreateSelectBox(targetBtn);
					info.PrintKind = PrintKind.PrtInputSignalEvent;
					info.strHeaderInfo = tabName;
					prtInfo.Add(info);
				}
			}
		}

		/// <summary>
		/// Captures the LatchEvent control held under CounterDetailUnitsDefaultName[4], once for
		/// each Button child. It picks the 16-bit print kind when MyCounterSubKind is 0 or
		/// CounterTimer16bit_unsigned, and the 32-bit kind for any other sub kind.
		/// </summary>
		private void GetLatchEventPrintImage(string tabName, CounterDetailUC counterDetailUC, ref List<PrintImageInfo> prtInfo)
		{
			Image prtImg = null;
			PrintImageInfo info = new PrintImageInfo();

			string strPropertyName = ConstClass.CounterDetailUnitsDefaultName[4];
			LatchEvent inputEventUC = (LatchEvent)counterDetailUC.CounterDataMng.CounterDetailList[strPropertyName];
			foreach (Control ctrl in inputEventUC.Controls)
			{
				if (ctrl is Button)
				{
					Button targetBtn = (Button)ctrl;
					if (inputEventUC.MyCounterSubKind == 0 ||
						inputEventUC.MyCounterSubKind == CounterKind.CounterTimer16bit_unsigned)
					{
						info.PrintKind = PrintKind.PrtLatchEvent16;
					}
					else
					{
						info.PrintKind = PrintKind.PrtLatchEvent32;
					}

					inputEventUC.CreateSelectBox(targetBtn);
					prtImg = inputEventUC.LatchSelectBox.GetCapture();
					info.imgStream = new ImageStream(prtImg);
					prtImg.Dispose();

					info.strHeaderInfo = tabName;

					prtInfo.Add(info);

					inputEventUC.CreateSelectBox(targetBtn);
				}
			}
		}

		/// <summary>
		/// Selects units whose key contains UnitsDefaultName[6] and captures each one's
		/// DataFrameSetting screen. The header is the unit's zero-based position in enumeration
		/// order, so the first match gets "0", the second "1", and so on.
		/// </summary>
		private void GetSsiImage(ref List<PrintImageInfo> prtInfo)
		{
			Image prtImg = null;
			PrintImageInfo info = new PrintImageInfo();

			var ssiUnitList = from un in DataManage.GetInstance().UnitsList
							  where un.Key.Contains(ConstClass.UnitsDefaultName[6])
							  select un.Value;
			int ssiIndex = 0;
			foreach (SSIUnit unit in ssiUnitList)
			{
				Button targetBtn = unit.DataFrameSettingBtn;
				unit.CreateSelectBox(targetBtn);
				prtImg = null;
				prtImg = unit.DataFrameSetting.GetCapture();
				info.imgStream = new ImageStream(prtImg);
				prtImg.Dispose();
				unit.CreateSelectBox(targetBtn);
				info.PrintKind = PrintKind.PrtSsiEncoder;
				info.strHeaderInfo = ssiIndex.ToString();
				prtInfo.Add(info);
				ssiIndex++;
			}
		}

		/// <summary>
		/// Fills the singleton form with the current user address values first, then brings it to
		/// front and shows it so it is on screen when captured. It is hidden again right after the
		/// capture.
		/// </summary>
		private void GetOutImage(ref List<PrintImageInfo> prtInfo)
		{
			Image prtImg = null;
			PrintImageInfo info = new PrintImageInfo();

			UserAddressSetting formOutSetting = UserAddressSetting.GetInstance;
			formOutSetting.DispUserAddressSetValue();
			formOutSetting.BringToFront();
			formOutSetting.Show();
			prtImg = formOutSetting.GetCapture();
			info.imgStream = new ImageStream(prtImg);
			prtImg.Dispose();
			formOutSetting.Hide();
			info.PrintKind = PrintKind.PrtOutUserAddSet;
			info.strHeaderInfo = FlexUnitTool.Properties.Resources.AllCircuitTitleName;
			prtInfo.Add(info);
		}

		/// <summary>
		/// Called with false here before the edit starts, and with true in CheckScalingItem once a
		/// value is applied. The text at this point is saved as the value CheckScalingText and
		/// CheckScalingItem fall back to, and the whole text is selected so typing replaces it.
		/// </summary>
		private void EditScalingText()
		{
			SetScalingComboBoxPercentStr(false);
			m_PreInputScaleValue = ComboBox_ScalingComboBox.Text;
			ComboBox_ScalingComboBox.Focus();
			ComboBox_ScalingComboBox.SelectAll();
		}

		/// <summary>
		/// Runs as the user types. It keeps the text to at most three digits and moves the caret
		/// back by one position to cover the character just rejected.
		/// </summary>
		private void CheckScalingText()
		{
			string InputScale = ComboBox_ScalingComboBox.Text;
			int nSelectionStart = 0;

			// The caret is moved back one position, but never below 0.
			nSelectionStart = ComboBox_ScalingComboBox.SelectionStart - 1;
			if (0 > nSelectionStart)
			{
				nSelectionStart = 0;
			}

			// More than three characters, for example "1234": the last accepted value is restored
			// instead of truncating.
			if (3 < InputScale.Length)
			{
				SetScalingComboBoxValue(m_PreInputScaleValue);
				ComboBox_ScalingComboBox.SelectionStart = nSelectionStart;
				return;
			}

			// Strips every non-digit. For example, typing "a" after "12" gives "12a" with
			// SelectionStart 3; the text becomes "12" and the caret is set to 2.
			Regex regex = new Regex("[^0-9]", (RegexOptions.Singleline));
			string InputScaleValue = regex.Replace(InputScale, "");

			if (InputScaleValue != InputScale)
			{
				SetScalingComboBoxValue(InputScaleValue);
				ComboBox_ScalingComboBox.SelectionStart = nSelectionStart;
			}
			// The filtered value becomes the fallback for the next keystroke, even when nothing
			// was removed.
			m_PreInputScaleValue = InputScaleValue;
		}

		/// <summary>
		/// Applies a typed zoom. A trailing '%' is trimmed, the value is divided by 100 and rounded
		/// to two decimals, then passed through RoundValue with 1.5 and 0.3. For example,
		/// "123.456%" gives 1.23456, which rounds to 1.23.
		/// </summary>
		private void SetScalingText()
		{
			float scale = 0;
			bool valueChk = false;

			valueChk = float.TryParse(ComboBox_ScalingComboBox.Text.TrimEnd('%'), out scale);
			// Clearing ActiveControl ends the edit, and no scale change is made.
			if (false == valueChk)
			{
				// 数値変換出来なかった場合など、前の値に戻す
				ActiveControl = null;
				return;
			}

			// 拡大率はコンボのアイテムと同じように、小数点第３位で四捨五入したものとする
			float FloorScale = (float)Math.Round(scale / 100, 2);
			bool overFlg = false;
			FloorScale = CommonClass.RoundValue(1.5f, 0.3f, FloorScale, ref overFlg);
			// Combo box events are switched off while the message is shown and switched back on
			// afterwards. The value returned by RoundValue is applied either way.
			if (overFlg)
			{
				EnableScalingComboBoxEvent(false);
				MessageBox.Show(FlexUnitTool.Properties.Resources.ZoomOutOfRangeMsg, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
				EnableScalingComboBoxEvent(true);
			}
			SetScalingComboBoxValueFixed(FloorScale);
			ScaleChangeActiveTabDisp(FloorScale);
			ActiveControl = null;
		}

		/// <summary>
		/// Applies a zoom chosen from the drop-down list. It falls back to the saved text when the
		/// item can't be parsed or the combo box no longer has focus.
		/// </summary>
		private void CheckScalingItem()
		{
			float scale = 0;
			bool valueChk = false;

			if (null != ComboBox_ScalingComboBox.SelectedItem)
			{
				valueChk = float.TryParse(ComboBox_ScalingComboBox.SelectedItem.ToString().TrimEnd('%'), out scale);
			}
			if (false == valueChk || ActiveControl != ComboBox_ScalingComboBox)
			{
				// 数値変換出来なかった場合など、前の値に戻す
				SetScalingComboBoxValue(m_PreInputScaleValue);
				ActiveControl = null;
				return;
			}

			// 拡大率はコンボのアイテムと同じように、小数点第３位で四捨五入したものとする
			scale = (float)Math.Round(scale / 100, 2);
			SetScalingComboBoxPercentStr(true);
			ScaleChangeActiveTabDisp(scale);
			ActiveControl = null;
		}

		/// <summary>
		/// Resets the zoom redraw timer state. The timer is stopped only if it exists, but both the
		/// wait flag and the interval counter are always cleared.
		/// </summary>
		private void InitScaleTimerParam()
		{
			if (m_ScaleTimer != null)
			{
				m_ScaleTimer.Stop();
			}
			m_ScaleDrawWaitFlg = false;
			m_IntervalChgScale = 0;
		}

		/// <summary>
		/// Resizes one circuit diagram to afterScale. The new ScaleInfo is stored as the current
		/// display scale before the unchanged-scale check, so the stored info is refreshed even
		/// when nothing is redrawn.
		/// </summary>
		private void ScaleChange(CircuitBaseUC circuit, float afterScale, bool updateMapFg)
		{
			CustomPictureBox picBox = circuit.GetPictBox;
			CustomPanel panel = circuit.mUnitPanel;
			ScaleInfo chgScaleInfo = mDataMng.ChgScale(circuit.Parent.Text, afterScale);

			// 表示スケール情報更新
			mDataMng.SetNowDispScaleInfo(chgScaleInfo);

			// 変更倍率が前回倍率と同じ時は、処理しない
			if (!mDataMng.ChkChgScale(chgScaleInfo))
			{
				return;
			}

			// 更新日フラグの退避
			bool savedProjectEditFg = ProjectManage.GetInstance().IsProjectEdited;

			// ウィンドウ全体の更新処理抑止...
			BeginControlUpdate(circuit);

			// モニタ中の場合はモニタ解除
			if (AppState == MainFrame.ApplicationState.STATE_MONITOR_STARTING
				|| AppState == MainFrame.ApplicationState.STATE_MONITOR_STOPPING)
			{
				// Monitoring is stopped before resizing and re-entered afterwards. StartMonitor is
				// called again only in the STARTING state.
				circuit.FinishMonitorMode();
			}

			// ユニットの配置図表示位置を拡大倍率に対応した位置に更新
			panel.ChangeScale(chgScaleInfo.RoundNowScale);

			// サイズ変更
			picBox.Size = new System.Drawing.Size((int)(picBox.InitSize.Width * chgScaleInfo.nowScale), (int)(picBox.InitSize.Height * chgScaleInfo.nowScale));
			panel.Size = new System.Drawing.Size((int)(panel.InitSize.Width * chgScaleInfo.nowScale), (int)(panel.InitSize.Height * chgScaleInfo.nowScale));

			if (MainFrame.ApplicationState.STATE_MONITOR_STARTING == AppState ||
				MainFrame.ApplicationState.STATE_MONITOR_STOPPING == AppState)
			{
				// モニタモード中
				circuit.StartMonitorMode();
				if (MainFrame.ApplicationState.STATE_MONITOR_STARTING == AppState)
				{
					circuit.StartMonitor();
				}
			}

			// ウィンドウ全体の更新処理抑止解除...
			EndControlUpdate(circuit);

			// 表示先回路の再描画
			circuit.Refresh();

			// 更新日フラグの適用
			ProjectManage.GetInstance().IsProjectEdited = savedProjectEditFg;

			if (updateMapFg)
			{
				// イメージマップ更新
				UpdateImageMapByScroll();
			}

			// The combo box is synced to the scale actually applied, which may differ from what
			// the user entered.
			SetScalingComboBoxValueFixed(chgScaleInfo.nowScale);
		}

		/// <summary>
		/// While printing, the zoom menu items are left as they are. Otherwise they are enabled
		/// only when enableFg is true and at least one work window is visible.
		/// </summary>
		private void UpdateZoomToolBarEnable(bool enableFg)
		{
			if (mIsPrinting)
			{
				return;
			}
			if (enableFg)
			{
				if (0 >= mWindowManager.VisibleWorkWindowList.Count)
				{
					dispMenuItem_ZoomIn.Enabled = false;
					dispMenuItem_ZoomOut.Enabled = false;
					dispMenuItem_Scaling.Enabled = false;
				}
				else
				{
					dispMenuItem_ZoomIn.Enabled = true;
					dispMenuItem_ZoomOut.Enabled = true;
					dispMenuItem_Scaling.Enabled = true;
				}
			}
			else
			{
				dispMenuItem_ZoomIn.Enabled = false;
				dispMenuItem_ZoomOut.Enabled = false;
				dispMenuItem_Scaling.Enabled = false;
			}
		}

		/// <summary>
		/// Copies the menu items' enabled state onto the matching toolbar commands and the combo
		/// box. It must run after the menu items are updated.
		/// </summary>
		private void UpdateZoomMenuIconCtrl()
		{
			c1Command_ZoomIn.Enabled = dispMenuItem_ZoomIn.Enabled;
			c1Command_ZoomOut.Enabled = dispMenuItem_ZoomOut.Enabled;
			ComboBox_ScalingComboBox.Enabled = dispMenuItem_Scaling.Enabled;
		}

		/// <summary>
		/// Adds an empty comment at the clicked point and puts it in input mode. The undo entry is
		/// made before creation, so if creation fails the entry is erased rather than left empty.
		/// </summary>
		private void AddComment(System.Drawing.Point point)
		{
			bool addUndo = setUndo("", 0, "", 0);

			CommentPartsUC CommentUC = CreateCommentForNowDispTab(point);
			if (CommentUC != null)
			{
				ProjectManage.GetInstance().IsProjectEdited = true;
				ActiveControl = null;
				CommentUC.UpdateCommentState(ConstClass.CommentState.INPUT);
			}
			if (addUndo)
			{
				if (CommentUC != null)
				{
					UpdateAllMenuAndToolberEnabled(true);
					// The redo entry records the new comment's ID, linking the undo step to this
					// comment.
					setRedo("", 0, "", CommentUC.CommentID);
					UpdateAllMenuAndToolberEnabled(false);
				}
				else
				{
					eraseUndo();
				}
			}
		}

		/// <summary>
		/// Pastes the copied comment's unscaled size and text at the point. Nothing happens when
		/// nothing was copied or no tab unit is shown.
		/// </summary>
		private void PasteComment(System.Drawing.Point point)
		{
			if (mDataMng.CommentCopyData.copyPart != null)
			{
				UserControl targetUnit = GetDispTabUnitUC();
				if (targetUnit == null)
				{
					return;
				}
				bool addUndo = setUndo("", 0, "", 0);
				CommentPartsUC commentPart = CreateComment(targetUnit, point, mDataMng.CommentCopyData.copyPart.InitSize, mDataMng.CommentCopyData.copyPart.Text);
				if (commentPart == null)
				{
					if (addUndo)
					{
						eraseUndo();
					}
					return;
				}
				commentPart.ParentKind = mDataMng.GetFormKind(targetUnit);

				// After a cut, the copy data is cleared, so a cut comment can be pasted only once,
				// while a copied one can be pasted repeatedly.
				if (COPY_MODE.CUT == mDataMng.CommentCopyData.copyMode)
				{
					mDataMng.InitCommentCopyData();
				}

				ProjectManage.GetInstance().IsProjectEdited = true;
				if (addUndo)
				{
					setRedo("", 0, "", commentPart.CommentID);
				}
			}
		}

		/// <summary>
		/// Recreates each comment in partsList on baseUC at its InitLocation scaled by that
		/// control's current scale. For example, (100,40) at scale 1.5 becomes (150,60). The
		/// project is marked edited only if at least one comment was created.
		/// </summary>
		private void CreateComment(UserControl baseUC, List<CommentPartsUC> partsList)
		{
			bool bRet = false;
			CommentPartsUC commentPart = null;
			System.Drawing.Point point = new System.Drawing.Point();

			double scale = mDataMng.GetNowScale(baseUC);

			foreach (CommentPartsUC prev in partsList)
			{
				point.X = (int)(prev.InitLocation.X * scale);
				point.Y = (int)(prev.InitLocation.Y * scale);
				commentPart = CreateComment(baseUC, point, prev.InitSize, prev.Text);
				if (commentPart != null)
				{
					bRet = true;
				}
			}

			if (bRet)
			{
				ProjectManage.GetInstance().IsProjectEdited = true;
			}
		}

		/// <summary>
		/// コメントパーツの生成
		///  ウィンドウの中央に生成
		/// </summary>
		/// <returns></returns>
		private CommentPartsUC CreateCommentForWindowCenter()
		{
			UserControl ownerUC = GetDispTabUnitUC();

			if (ownerUC == null)
			{
				// TAPがない場合は終了
				return null;
			}
			// For example, on a 600x400 control scrolled so DisplayRectangle.X is -200, at scale
			// 1.0: left = 200 + 300 - 75 = 425, and with Y at 0, top = 200 - 40 = 160. This
			// centres the comment in the visible area rather than in the whole scrolled surface.
			int half_X = ownerUC.Size.Width / 2;
			int half_Y = ownerUC.Size.Height / 2;

			// 中心座標から150,80の半分を引く
			double nowScale = mDataMng.NowDispScaleInfo(
											mWindowManager.ActiveWorkWindow).RoundNowScale;
			int moveRect_X = (int)(150 * nowScale / 2);
			int moveRect_Y = (int)(80 * nowScale / 2);

			int left_X = ownerUC.DisplayRectangle.X * (-1) + half_X - moveRect_X;
			int top_Y = ownerUC.DisplayRectangle.Y * (-1) + half_Y - moveRect_Y;

			System.Drawing.Point comPoint = new System.Drawing.Point(left_X, top_Y);
			// The size passed is the unscaled 150x80; only the offset above uses the current
			// scale.
			System.Drawing.Size size = new System.Drawing.Size(150, 80);

			return CreateComment(ownerUC, comPoint, size, "");
		}

		/// <summary>
		/// コメントパーツの生成
		///  クリックした場所に生成
		/// </summary>
		/// <returns></returns>
		private CommentPartsUC CreateCommentForNowDispTab(System.Drawing.Point point)
		{
			// ownerUC is passed on even when no tab unit is shown.
			UserControl ownerUC = GetDispTabUnitUC();
			System.Drawing.Size size = new System.Drawing.Size(150, 80);

			return CreateComment(ownerUC, point, size, "");
		}

		private void AddCommentEvent(System.Windows.Forms.UserControl targetControl, CommentPartsUC part)
		{
			// 空欄をクリックしたら全ユニットを非選択にする
			if (targetControl is AllCircuitUC)
			{
				AllCircuitUC allUC = (AllCircuitUC)targetControl;
				// The handler is removed before it is added, so calling this more than once still
				// leaves exactly one subscription. Other control types get no handler.
				part.AllUnselectNotify -= allUC.UnselectedAllNotify;
				part.AllUnselectNotify += allUC.UnselectedAllNotify;
			}
			else if (targetControl is CounterDetailUC)
			{
				// カウンタ詳細は、入力コネクタが複数あるため特別関数を使う
				CounterDetailUC counterDetailUC = (CounterDetailUC)targetControl;
				part.AllUnselectNotify -= counterDetailUC.UnselectedAllAndConnecterNotify;
				part.AllUnselectNotify += counterDetailUC.UnselectedAllAndConnecterNotify;
			}
		}

		/// <summary>
		/// 指定されたフラグでコメントを表示/非表示にする
		/// </summary>
		/// <param name="visibleFg"></param>
		private void UpdateCommentVisible(bool visibleFg)
		{
			// Layout is suspended on the form and on every visible tab unit before any comment
			// changes. This stops each visibility change from triggering its own layout pass.
			this.SuspendLayout();
			foreach (WindowManager.IManagedWindow managed in mWindowManager.VisibleWorkWindowList)
			{
				Control targetControl = GetDispTabUnitUC(managed.Text);
				if (targetControl != null)
				{
					targetControl.SuspendLayout();
				}
			}

			if (mDataMng.CommentPartsList != null)
			{
				// コメント更新
				for (int i = mDataMng.CommentPartsList.Count - 1; i >= 0; i--)
				{
					mDataMng.CommentPartsList[i].SuspendLayout();
					mDataMng.CommentPartsList[i].Visible = visibleFg;
				}
				for (int i = mDataMng.CommentPartsList.Count - 1; i >= 0; i--)
				{
					mDataMng.CommentPartsList[i].ResumeLayout();
				}
			}
			foreach (WindowManager.IManagedWindow managed in mWindowManager.VisibleWorkWindowList)
			{
				Control targetControl = GetDispTabUnitUC(managed.Text);
				if (targetControl != null)
				{
					// Each tab unit is refreshed before its layout resumes, and the form resumes
					// last.
					targetControl.Refresh();
					targetControl.ResumeLayout();
				}
			}
			this.ResumeLayout();
		}

		/// <summary>
		/// 編集データのコメントチェック
		/// </summary>
		/// <returns>true:エラー無し、false:エラーあり</returns>
		private bool ChkEditingDataForComment()
		{
			// With no comments there is nothing to check, so the method succeeds.
			if (mDataMng.CommentPartsList == null ||
				mDataMng.CommentPartsList.Count == 0)
			{
				return true;
			}

			bool bRet = false;
			// コメント数チェック
			bRet = CommentPartsUC.CheckCommentCount(0, 0, false);
			if (!bRet)
			{
				return false;
			}
			// コメント表示サイズチェック
			bRet = CommentPartsUC.CheckCommentSize(0, 0, false);
			if (!bRet)
			{
				return false;
			}
			// 文字列最大数チェック
			bRet = CommentPartsUC.CheckCommentStrCountAll(false);
			if (!bRet)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 起動時に前回起動時の終了状態にウィンドウを持っていく
		/// レジストリ(保存位置、ウィンドウサイズ、ウィンドウの状態)
		/// </summary>
		/// <returns></returns>
		private bool SetParameterInfoFromRegistryToAPL()
		{
			try
			{
				this.SuspendLayout();
				bool bRet = false;
				RegistryOperation registryProc = new RegistryOperation();

				int showWinState = 0;
				Point mainFormPnt = new System.Drawing.Point(0, 0);
				Size mainFormSiz = new Size(0, 0);
				bRet = registryProc.GetWindowReg(ref showWinState, ref mainFormPnt, ref mainFormSiz);
				if (!bRet)
				{
					throw new Exception();
				}

				Point stdCordinatePnt = new Point(0, 0);
				Size standardCordinateSize = new Size(0, 0);

				// Builds the bounding box of all screens. The origin starts at (0,0) and only
				// moves negative, and the size is the largest right and bottom edge. For example,
				// a monitor at (-1920,0,1920,1080) plus a primary at (0,0,1920,1080) gives origin
				// (-1920,0) and extent 1920x1080.
				foreach (Screen screen in Screen.AllScreens)
				{
					if (stdCordinatePnt.X > screen.Bounds.X)
					{
						stdCordinatePnt.X = screen.Bounds.X;
					}
					if (stdCordinatePnt.Y > screen.Bounds.Y)
					{
						stdCordinatePnt.Y = screen.Bounds.Y;
					}
					if (standardCordinateSize.Width < (screen.Bounds.X + screen.Bounds.Width))
					{
						standardCordinateSize.Width = screen.Bounds.X + screen.Bounds.Width;
					}
					if (standardCordinateSize.Height < (screen.Bounds.Y + screen.Bounds.Height))
					{
						standardCordinateSize.Height = screen.Bounds.Y + screen.Bounds.Height;
					}
				}
				// Only the saved top-left corner is tested. With the screens above, a saved
				// location of (2500,100) is beyond the extent, so the window is placed at (0,0).
				if (stdCordinatePnt.X > mainFormPnt.X
					|| stdCordinatePnt.Y > mainFormPnt.Y
					|| standardCordinateSize.Width < mainFormPnt.X
					|| standardCordinateSize.Height < mainFormPnt.Y)
				{
					this.Location = new Point(0, 0);
				}
				else
				{
					this.Location = mainFormPnt;
				}
				this.Size = mainFormSiz;

				// Codes: 0 is maximized, 1 is minimized, anything else is normal. These are the
				// same codes SetParameterInfoFromAPLToRegistry writes.
				if (0 == showWinState)
				{
					this.WindowState = FormWindowState.Maximized;
				}
				else if (1 == showWinState)
				{
					this.WindowState = FormWindowState.Minimized;
				}
				else
				{
					this.WindowState = FormWindowState.Normal;
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				this.ResumeLayout(false);
			}
			// A failed registry read throws into the empty catch, leaving the form untouched. The
			// method returns true in every case.
			return true;
		}

		/// <summary>
		/// 終了時のウィンドウの状態をレジストリに記録する関数
		/// レジストリ(保存位置、ウィンドウサイズ、ウィンドウの状態)
		/// </summary>
		/// <returns></returns>
		private bool SetParameterInfoFromAPLToRegistry()
		{
			bool bRet = false;
			RegistryOperation registryProc = new RegistryOperation();

			int showWinState = 0;
			bool WinStateChgFlg = true;
			// WinStateChgFlg is false only for the normal state. The location and size are saved
			// in all three states.
			if (FormWindowState.Maximized == this.WindowState)
			{
				showWinState = 0;
			}
			else if (FormWindowState.Minimized == this.WindowState)
			{
				showWinState = 1;
			}
			else
			{
				showWinState = 2;
				WinStateChgFlg = false;
			}
			bRet = registryProc.SetWindowReg(showWinState, this.Location, this.Size, WinStateChgFlg);
			if (!bRet)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// ドッキング情報復元
		/// </summary>
		/// <param name="deserializeDockContent"></param>
		/// <returns></returns>
		private bool LoadDockingInfoFromRegistry(
										WeifenLuo.WinFormsUI.Docking.DeserializeDockContent deserializeDockContent)
		{
			// ==========
			// レジストリ取得処理
			RegistryOperation registryProc = new RegistryOperation();

			RegistryOperation.DockPanelStruct dockPanelInfo = new RegistryOperation.DockPanelStruct();
			// Reads the panel, content, pane, dock window and float window records in turn. The
			// layout is touched only after all five reads succeed; any failed read returns false
			// first.
			if (!registryProc.GetDockingWindowReg(this.dockingArea.Name, ref dockPanelInfo))
			{
				return false;
			}

			RegistryOperation.ContentStruct[] contentInfo = null;
			if (!registryProc.GetDockingWindowReg(this.dockingArea.Name, ref contentInfo))
			{
				return false;
			}

			RegistryOperation.PaneStruct[] paneInfo = null;
			if (!registryProc.GetDockingWindowReg(this.dockingArea.Name, ref paneInfo))
			{
				return false;
			}

			RegistryOperation.DockWindowStruct[] dockWinInfo = null;
			if (!registryProc.GetDockingWindowReg(this.dockingArea.Name, ref dockWinInfo))
			{
				return false;
			}

			RegistryOperation.FloatWindowStruct[] floatWinInfo = null;
			if (!registryProc.GetDockingWindowReg(this.dockingArea.Name, ref floatWinInfo))
			{
				return false;
			}
			// ==========

			// ==========
			// ドッキング情報復元処理
			this.dockingArea.SuspendLayout(true);

			try
			{
				// ドッキング情報を読み込む
				dockingArea.DockLeftPortion = Convert.ToDouble(dockPanelInfo.DockLeftPortion);
				dockingArea.DockRightPortion = Convert.ToDouble(dockPanelInfo.DockRightPortion);
				dockingArea.DockTopPortion = Convert.ToDouble(dockPanelInfo.DockTopPortion);
				dockingArea.DockBottomPortion = Convert.ToDouble(dockPanelInfo.DockBottomPortion);

				// コンテンツ情報読み込み
				for (int i = 0; i < contentInfo.Length; i++)
				{
					// Each content is rebuilt from its persist string and starts hidden. A null
					// result aborts the whole restore through the catch.
					IDockContent content = deserializeDockContent(contentInfo[i].PersistString);
					if (content == null)
					{
						throw new Exception();
					}
					content.DockHandler.DockPanel = this.dockingArea;
					content.DockHandler.AutoHidePortion = Convert.ToDouble(contentInfo[i].AutoHidePortion);
					content.DockHandler.IsHidden = true;
					content.DockHandler.IsFloat = Convert.ToBoolean(contentInfo[i].IsFloat);
				}

				// ペイン情報読み込み
				for (int i = 0; i < paneInfo.Length; i++)
				{
					DockPane pane = null;
					// The first content in each record creates the pane with its stored dock
					// state, and later contents join it as float or panel pane. Panes are created
					// in record order, so Panes[i] corresponds to paneInfo[i] from here on.
					for (int j = 0; j < paneInfo[i].IndexContent.Length; j++)
					{
						IDockContent content = this.dockingArea.Contents[paneInfo[i].IndexContent[j]];
						if (j == 0)
						{
							pane = this.dockingArea.Theme.Extender.DockPaneFactory.CreateDockPane(
													content, (DockState)paneInfo[i].DockState, false);
						}
						else if (paneInfo[i].DockState == (int)DockState.Float)
						{
							content.DockHandler.FloatPane = pane;
						}
						else
						{
							content.DockHandler.PanelPane = pane;
						}
					}
				}

				// ウインドウ情報読み込み
				for (int i = 0; i < dockWinInfo.Length; i++)
				{
					for (int j = 0; j < dockWinInfo[i].NestedPanes.Length; j++)
					{
						// Each nested pane is docked after its stored previous pane. An index of
						// -1 means the window's default previous pane.
						DockWindow dockWin = this.dockingArea.DockWindows[(DockState)dockWinInfo[i].DockState];
						int paneId = dockWinInfo[i].NestedPanes[j].IndexPane;
						DockPane pane = this.dockingArea.Panes[paneId];
						int beforePaneId = dockWinInfo[i].NestedPanes[j].IndexPrevPane;
						DockPane prevPane = (beforePaneId == -1)
												? dockWin.NestedPanes.GetDefaultPreviousPane(pane) : this.dockingArea.Panes[beforePaneId];
						DockAlignment alignment = (DockAlignment)dockWinInfo[i].NestedPanes[j].Alignment;
						double proportion = Convert.ToDouble(dockWinInfo[i].NestedPanes[j].Proportion);
						pane.DockTo(dockWin, prevPane, alignment, proportion);

						// 下で行っているZオーダー変更処理で使うためにZOrderIndexを設定する
						if (paneInfo[paneId].DockState == (int)dockWin.DockState)
						{
							paneInfo[paneId].ZOrderIndex = dockWinInfo[i].ZOrderIndex;
						}
					}
				}

				// フローティングウインドウ情報読み込み
				RectangleConverter converter = new RectangleConverter();
				for (int i = 0; i < floatWinInfo.Length; i++)
				{
					FloatWindow floatWin = null;
					for (int j = 0; j < floatWinInfo[i].NestedPanes.Length; j++)
					{
						int paneId = floatWinInfo[i].NestedPanes[j].IndexPane;
						DockPane pane = this.dockingArea.Panes[paneId];
						if (j == 0)
						{
							// The first pane of each float window creates the window at its
							// bounds, parsed with the invariant culture. Later panes are docked
							// into it, and -1 means no previous pane.
							Rectangle bounds = (Rectangle)converter.ConvertFromInvariantString(floatWinInfo[i].Bounds);
							floatWin = this.dockingArea.Theme.Extender.FloatWindowFactory.CreateFloatWindow(
																				this.dockingArea, pane, bounds);
						}
						else
						{
							int beforePaneId = floatWinInfo[i].NestedPanes[j].IndexPrevPane;
							DockPane prevPane = (beforePaneId == -1) ? null : this.dockingArea.Panes[beforePaneId];
							DockAlignment alignment = (DockAlignment)floatWinInfo[i].NestedPanes[j].Alignment;
							double proportion = Convert.ToDouble(floatWinInfo[i].NestedPanes[j].Proportion);
							pane.DockTo(floatWin, prevPane, alignment, proportion);
						}

						// 下で行っているZオーダー変更処理で使うためにZOrderIndexを設定する
						if (paneInfo[paneId].DockState == (int)floatWin.DockState)
						{
							paneInfo[paneId].ZOrderIndex = floatWinInfo[i].ZOrderIndex;
						}
					}
				}

				// コンテンツ読み込み2
				// ペイン情報の取得
				int[] contentOrders = null;
				if (contentInfo.Length > 0)
				{
					// コンテンツID
					contentOrders = new int[contentInfo.Length];
					for (int id = 0; id < contentInfo.Length; id++)
					{
						contentOrders[id] = id;
					}
					// 前面のコンテンツ順にソートする
					for (int i = 0; i < contentInfo.Length - 1; i++)
					{
						for (int j = i + 1; j < contentInfo.Length; j++)
						{
							DockPane paneWork = this.dockingArea.Contents[contentOrders[i]].DockHandler.Pane;
							int zorderWork = (paneWork == null)
												? 0 : paneInfo[this.dockingArea.Panes.IndexOf(paneWork)].ZOrderIndex;
							DockPane tmpPane = this.dockingArea.Contents[contentOrders[j]].DockHandler.Pane;
							int tmpZOrder = (tmpPane == null)
												? 0 : paneInfo[this.dockingArea.Panes.IndexOf(tmpPane)].ZOrderIndex;
							if (zorderWork > tmpZOrder)
							{
								int saveID = contentOrders[i];
								contentOrders[i] = contentOrders[j];
								contentOrders[j] = saveID;
							}
						}
					}
				}

				// DockStateがDockableの表示状態を復元する
				for (int i = 0; i < contentInfo.Length; i++)
				{
					IDockContent content = this.dockingArea.Contents[contentOrders[i]];
					if (content.DockHandler.Pane != null && content.DockHandler.Pane.DockState != DockState.Document)
					{
						content.DockHandler.IsHidden = System.Convert.ToBoolean(contentInfo[contentOrders[i]].IsHidden);
					}
				}

				// DockStateがDocumentの表示状態を復元する
				for (int i = 0; i < contentInfo.Length; i++)
				{
					IDockContent content = this.dockingArea.Contents[contentOrders[i]];
					if (content.DockHandler.Pane != null && content.DockHandler.Pane.DockState == DockState.Document)
					{
						content.DockHandler.IsHidden = System.Convert.ToBoolean(contentInfo[contentOrders[i]].IsHidden);
					}
				}

				// 最前面のZオーダーから順にウインドウを前面に移動させる（ドキュメントウインドウは関係ないので対象外）
				int beforeZOrder = int.MaxValue;
				for (int i = 0; i < dockWinInfo.Length; i++)
				{
					int maxZOrder = -1;
					int maxIndex = -1;
					// Each pass picks the largest ZOrderIndex below the previous pick, so windows
					// are brought to front in descending order. The window with the smallest index
					// ends up frontmost.
					for (int j = 0; j < dockWinInfo.Length; j++)
					{
						if (dockWinInfo[j].ZOrderIndex > maxZOrder && dockWinInfo[j].ZOrderIndex < beforeZOrder)
						{
							maxZOrder = dockWinInfo[j].ZOrderIndex;
							maxIndex = j;
						}
					}
					this.dockingArea.DockWindows[(DockState)dockWinInfo[maxIndex].DockState].BringToFront();
					beforeZOrder = maxZOrder;
				}

				// 最前面のDockStateがDockableのコンテンツを前面に移動させる
				for (int i = 0; i < paneInfo.Length; i++)
				{
					// Pane indexes match paneInfo indexes because of the creation order above. An
					// active content of -1 means none.
					this.dockingArea.Panes[i].ActiveContent = (paneInfo[i].IndexActiveContent == -1)
																		? null : this.dockingArea.Contents[paneInfo[i].IndexActiveContent];
				}
				if (dockPanelInfo.IndexActiveDocumentPane >= 0
					&& this.dockingArea.Panes.Count > dockPanelInfo.IndexActiveDocumentPane)
				{
					this.dockingArea.Panes[dockPanelInfo.IndexActiveDocumentPane].Activate();
				}
				// The active pane is activated after the active document pane, so it ends up with
				// the focus.
				if (dockPanelInfo.IndexActivePane >= 0 && this.dockingArea.Panes.Count > dockPanelInfo.IndexActivePane)
				{
					this.dockingArea.Panes[dockPanelInfo.IndexActivePane].Activate();
				}

				// コンテンツ再読み込みが上手くいっているかのチェック
				int addWindowCount = this.dockingArea.Contents.Count(p => (DockState.Document != p.DockHandler.DockState));
				if (mWindowManager.DockingWindowList.Count != addWindowCount)
				{
					throw new Exception();
				}
				// ==========
			}
			catch (System.Exception)
			{
				return false;
			}
			finally
			{
				// Layout resumes whether the restore succeeded or failed.
				this.dockingArea.ResumeLayout(true, true);
			}

			return true;
		}

	}
}
