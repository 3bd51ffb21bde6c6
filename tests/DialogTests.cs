// Jobs of the 004 and 006 dialogs, run through their own code against the host stand-ins and the
// in-memory temperature control module (stubs/GXW3).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using C1.Win.C1FlexGrid;
using Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.PresetL;
using Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.TempTurning;
using Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.UnitToolCommonOperationController;
using FlexUnitTool.Tests;
using Xunit;

/// <summary>
/// Shares the MainFrame collection so these tests do not run alongside DiagramTests; both use
/// process-wide state such as the static TempControlModule.Current.
/// </summary>
[Collection("MainFrame")]
public class DialogTests : UiTest
{
    /// <summary>
    /// The unit code builds both the UnitDB address table and the module; rows 2 and 6 of the
    /// monitor grid hold CH1's PV and SV in column 2.
    /// </summary>
    private const uint UNIT_CODE = 0x60A2;
    private const int MON_ROW_CH1_PV = 2;
    private const int MON_ROW_CH1_SV = 6;

    private static TempControlModule NewModule(UnitDB db)
    {
        // Builds an in-memory module and seeds four channels at the addresses UnitDB gives: PV
        // 2480 + ch, so CH1 reads 2480, target 2500, plus input range and alarm mode values.
        var module = new TempControlModule(UNIT_CODE, 0x0020, "R60TCRT4");
        for (int ch = 0; ch < 4; ch++)
        {
            module[(int)db.InputRange[ch]] = 38;
            module[(int)db.GetAddress("PV", ch)] = (ushort)(2480 + ch);
            module[(int)db.TargetValSet[ch]] = 2500;
            module[(int)db.AlarmMode1[ch]] = 1;
        }
        // The module becomes TempControlModule.Current and is returned, so the test reads the same
        // module that the dialog writes.
        return TempControlModule.Current = module;
    }

    /// <summary>Runs body on the UI thread; message boxes it opens are answered with their first button.</summary>
    private static int RunUi(Action body)
    {
        // Counts the message boxes pressed; tests assert how many prompts appeared.
        int answered = 0;
        UiThread.Run(body, form =>
        {
            if (UiThread.IsMessageBox(form))
            {
                answered++;
                UiThread.Press(form);
            }
        });
        return answered;
    }

    private static T Field<T>(object owner, string name)
    {
        // Searches only non-public instance fields; for a public field name GetField returns null
        // and the call throws.
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    private static void Call(object owner, string name, params object[] args)
    {
        // Only non-public instance methods are searched, and a name with several overloads throws
        // AmbiguousMatchException.
        owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
    }

    private static TempTurningDlg OpenDialog()
    {
        // Initialize must succeed before Show; DoEvents then lets the first queued messages run.
        var dlg = new TempTurningDlg();
        Assert.True(dlg.Initialize());
        dlg.Show();
        Application.DoEvents();
        return dlg;
    }

    [Fact]
    public void MonitorGridShowsTheModuleValues()
    {
        UnitDB db = UnitDB.CreateDB(UNIT_CODE)();
        TempControlModule module = NewModule(db);
        // CH1 PV is overwritten before the dialog opens; the grid shows tenths, so 1234 reads
        // "123.4℃" and the target 2500 reads "250.0℃".
        module[(int)db.GetAddress("PV", 0)] = 1234;
        module[(int)db.GetAddress("Alarm1", 0)] = 3000;
        short alarmVal = 0;
        RunUi(() =>
        {
            using (TempTurningDlg dlg = OpenDialog())
            {
                Assert.Equal("123.4℃", dlg.m_c1FlexGrid_MonStatus[MON_ROW_CH1_PV, 2]);
                Assert.Equal("250.0℃", dlg.m_c1FlexGrid_MonStatus[MON_ROW_CH1_SV, 2]);
                // The alarm value comes out through ref and is checked after the UI thread ends;
                // the 3000 written to Alarm1 of channel 0 must come back for arguments 1, 1.
                Assert.True(Field<TempTurningHandller>(dlg, "m_handller").GetAlarmVal(1, 1, ref alarmVal));
                dlg.Close();
            }
        });
        Assert.Equal(3000, alarmVal);
    }

    [Fact]
    public void GridEditReachesTheModule()
    {
        UnitDB db = UnitDB.CreateDB(UNIT_CODE)();
        TempControlModule module = NewModule(db);
        RunUi(() =>
        {
            using (TempTurningDlg dlg = OpenDialog())
            {
                // Each cell text is written, then AfterEdit is invoked by hand as the grid would
                // after an edit; "321.5℃" must be stored in tenths as 3215.
                dlg.m_c1FlexGrid_MonStatus[MON_ROW_CH1_SV, 2] = "321.5℃";
                Call(dlg, "m_c1FlexGrid_MonStatus_AfterEdit", dlg.m_c1FlexGrid_MonStatus, new RowColEventArgs(MON_ROW_CH1_SV, 2));
                dlg.m_c1FlexGrid_ControlOrder[3, 2] = "ON";
                Call(dlg, "m_c1FlexGrid_ControlOrder_AfterEdit", dlg.m_c1FlexGrid_ControlOrder, new RowColEventArgs(3, 2));
                dlg.Close();
            }
        });
        Assert.Equal(3215, module[(int)db.TargetValSet[0]]);
        Assert.True(module.GetY(0x4 + 1));
    }

    [Fact]
    public void ControlCommandIsChosenFromItsList()
    {
        TempControlModule module = NewModule(UnitDB.CreateDB(UNIT_CODE)());
        RunUi(() =>
        {
            using (TempTurningDlg dlg = OpenDialog())
            {
                C1FlexGrid grid = dlg.m_c1FlexGrid_ControlOrder;
                // F2 on row 2, column 1 opens the cell editor, which must be a ComboBox wider than
                // its column.
                grid.Select(2, 1);
                Call(grid, "OnKeyDown", new KeyEventArgs(Keys.F2));
                ComboBox list = Assert.IsType<ComboBox>(grid.Editor);
                Assert.True(list.Width > grid.Cols[1].Width);
                list.SelectedItem = "Operation mode";
                // Moving the selection to row 3 ends the edit and commits "Operation mode", after
                // which output Y 0x1 must be set.
                grid.Select(3, 1);
                dlg.Close();
            }
        });
        Assert.True(module.GetY(0x1));
    }

    [Fact]
    public void ErrorClearRunsTheResetHandshake()
    {
        UnitDB db = UnitDB.CreateDB(UNIT_CODE)();
        TempControlModule module = NewModule(db);
        // Error code 1 and the error flag X bit are raised before the dialog opens.
        module[(int)db.ErrorCode] = 0x0001;
        module.SetX((int)OPERATION_TYPE.ERROR_FLAG, true);
        string label = null;
        int answered = RunUi(() =>
        {
            using (TempTurningDlg dlg = OpenDialog())
            {
                Field<Button>(dlg, "m_button_ErrorClear").PerformClick();
                // One monitor tick is run by hand so the error label is refreshed after the clear.
                Call(dlg, "m_timer_Monitor_Tick", null, EventArgs.Empty);
                label = Field<Label>(dlg, "m_label_ErrorCode").Text;
                dlg.Close();
            }
        });
        // The clear must raise exactly two message boxes; afterwards the error code is 0, the
        // reset command output is off again and the label reads "None".
        Assert.Equal(2, answered);
        Assert.Equal(0, module[(int)db.ErrorCode]);
        Assert.False(module.GetY((int)OPERATION_TYPE.ERROR_RESET_COMMAND - 0x10));
        Assert.Equal("None", label);
    }

    [Fact]
    public void TraceStartsAndStops()
    {
        NewModule(UnitDB.CreateDB(UNIT_CODE)());
        RunUi(() =>
        {
            using (TempTurningDlg dlg = OpenDialog())
            {
                var handller = Field<TempTurningHandller>(dlg, "m_handller");
                Button button = Field<Button>(dlg, "m_button_ProtStatus");
                Chart chart = Field<Chart>(dlg, "m_chart_BufferMemory");
                // The first click starts the trace and the second stops it; in between, CH1's
                // series holds one point with the seeded PV 2480 as 248.0, compared to 3 decimals.
                button.PerformClick();
                Assert.True(handller.GetProtStatus());
                Series pv = chart.Series.Single(s => s.Name == "CH1Measured value");
                Assert.Equal(248.0, pv.Points.Single().YValues[0], 3);
                button.PerformClick();
                Assert.False(handller.GetProtStatus());
                Assert.Equal("Trace stopped", Field<Label>(dlg, "m_label_ProtStatus").Text);
                dlg.Close();
            }
        });
    }

    [Fact]
    public void CsvSaveThenOpenGivesTheSameTrace()
    {
        UnitDB db = UnitDB.CreateDB(UNIT_CODE)();
        TempControlModule module = NewModule(db);
        string path = Path.Combine(Path.GetTempPath(), "DialogTests.csv");
        Series[] saved = null, opened = null;
        int answered = RunUi(() =>
        {
            using (TempTurningDlg dlg = OpenDialog())
            {
                Field<Button>(dlg, "m_button_ProtStatus").PerformClick();
                // A sleep over one second separates the first sample from the second, taken after
                // PV changes to 2600, so the trace reads 248.0 then 260.0.
                Thread.Sleep(1100);
                module[(int)db.GetAddress("PV", 0)] = 2600;
                Call(dlg, "m_timer_Monitor_Tick", null, EventArgs.Empty);
                Call(dlg, "m_timer_Prot_Tick", null, EventArgs.Empty);
                Field<Button>(dlg, "m_button_ProtStatus").PerformClick();
                dlg.WriteCsvData(path);
                // The series after the first two are taken from the saved and the reopened chart
                // and compared.
                saved = Field<Chart>(dlg, "m_chart_BufferMemory").Series.Skip(2).ToArray();
                dlg.Close();
            }
            using (TempTurningDlg dlg = OpenDialog())
            {
                dlg.ReadCsvData(path);
                opened = Field<Chart>(dlg, "m_chart_BufferMemory").Series.Skip(2).ToArray();
                dlg.Close();
            }
        });
        // Saving and opening must not raise any message box.
        Assert.Equal(0, answered);
        Assert.Equal(saved.Select(s => s.Name), opened.Select(s => s.Name));
        Assert.Equal(new[] { 248.0, 260.0 }, saved.First(s => s.Name == "CH1Measured value").Points.Select(p => p.YValues[0]));
        for (int i = 0; i < saved.Length; i++)
        {
            Assert.Equal(saved[i].Points.Select(p => p.YValues[0]), opened[i].Points.Select(p => p.YValues[0]));
            // The X values are scaled by 86400, seconds per day, and must agree within one second
            // after the CSV round trip.
            Assert.All(saved[i].Points.Zip(opened[i].Points, (a, b) => Math.Abs(a.XValue - b.XValue) * 86400), d => Assert.True(d < 1));
        }
    }

    [Fact]
    public void PresetValueIsAcceptedInRangeAndRefusedOutOfRange()
    {
        NewModule(UnitDB.CreateDB(UNIT_CODE)());
        long inRange = 0, outOfRange = 0;
        bool inRangeError = true, outOfRangeError = false;
        int answered = RunUi(() =>
        {
            // int.MinValue as text, then one past int.MaxValue; each gets a new PresetLMgr and a
            // new CH1 dialog.
            foreach (string text in new[] { "-2147483648", "2147483648" })
            {
                using (var mgr = new PresetLMgr(null, UNIT_CODE))
                using (var dlg = new PresetValueDlg("CH1", (ushort)UNIT_CODE, 0))
                {
                    dlg.Initialize(mgr);
                    dlg.Show();
                    Field<TextBox>(dlg, "m_textBox_PresetValue").Text = text;
                    Field<Button>(dlg, "m_btn_PresetChange").PerformClick();
                    // A leading "-" tells which case the read-back belongs to.
                    if (text.StartsWith("-")) { inRange = dlg.GetPresetValue(); inRangeError = dlg.IsError(); }
                    else { outOfRange = dlg.GetPresetValue(); outOfRangeError = dlg.IsError(); }
                }
            }
        });
        // -2147483648 is accepted without error; 2147483648 is refused with value 0, the error set
        // and one message box over both runs.
        Assert.Equal(-2147483648L, inRange);
        Assert.False(inRangeError);
        Assert.Equal(0, outOfRange);
        Assert.True(outOfRangeError);
        Assert.Equal(1, answered);
    }
}
