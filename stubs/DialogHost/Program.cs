// Example host: does the host engineering tool's part for the 003-006 dialogs. It connects the communication
// stand-in to an in-memory temperature control module (R60TCRT4 at start I/O 0x0020, standard control, a
// K-type -200.0 to 400.0 ℃ range on every channel, an error and an alarm pending), then opens
// TempTurningDlg and PresetValueDlg as the host does.
using System;
using System.Windows.Forms;
using Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.PresetL;
using Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.TempTurning;
using Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.UnitToolCommonOperationController;

namespace DialogHost
{
    internal static class Program
    {
        private const uint UNIT_CODE = 0x60A2;

        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            TempControlModule module = new TempControlModule(UNIT_CODE, 0x0020, "R60TCRT4");
            UnitDB db = UnitDB.CreateDB(UNIT_CODE)();
            module[(int)db.ErrorCode] = 0x0001;
            module.SetX((int)OPERATION_TYPE.ERROR_FLAG, true);
            module[(int)db.AlarmCode] = 0x0010;
            module[(int)db.IntervalMode] = 1;
            for (int ch = 0; ch < 4; ch++)
            {
                module[(int)db.InputRange[ch]] = 38;
                module[(int)db.GetAddress("PV", ch)] = (ushort)(2480 + 25 * ch);
                module[(int)db.TargetValSet[ch]] = (ushort)(2500 + 25 * ch);
                module[(int)db.TargetValMonitor[ch]] = (ushort)(2500 + 25 * ch);
                module[(int)db.GetAddress("MV", ch)] = (ushort)(352 + 10 * ch);
                module[(int)db.GetAddress("Alarm1", ch)] = 3000;
                module[(int)db.AlarmMode1[ch]] = (ushort)ALARM.TYPE.ABSOLUTE_VALUE_HIGH_LIMIT;
                module[(int)db.ControlCycle[ch]] = 30;
            }
            TempControlModule.Current = module;

            using (TempTurningDlg dlg = new TempTurningDlg())
            {
                if (dlg.Initialize())
                {
                    dlg.ShowDialog();
                }
            }

            using (PresetLMgr mgr = new PresetLMgr(null, UNIT_CODE))
            using (PresetValueDlg dlg = new PresetValueDlg("CH1", (ushort)UNIT_CODE, 1234))
            {
                dlg.Initialize(mgr);
                if (dlg.ShowDialog() == DialogResult.OK && !dlg.IsError())
                {
                    Console.WriteLine("preset value: {0}", dlg.GetPresetValue());
                }
            }
        }
    }
}
