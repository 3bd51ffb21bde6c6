/*
 * Manager of the preset-value tool: hands the preset dialog the host's font, culture and texts, tells
 * whether the module the tool was opened for is still mounted, and closes the tool's own dialog.
 */
using System;
using System.Windows.Forms;
using Mileria.GXW3.Resource.StringTable.Managed;
using Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.UnitToolCommonOperationController;

namespace Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.PresetL
{
    public class PresetLMgr : IDisposable
    {
        private readonly StringTable m_stringTable;
        private readonly UnitToolCommonOperationControllerProxy m_controller = new UnitToolCommonOperationControllerProxy();
        private readonly uint m_unitCode;
        private readonly Form m_parentDlg;

        /// <param name="parentDlg">the tool's own dialog (may be null)</param>
        /// <param name="unitCode">unit code of the module the tool was opened for</param>
        public PresetLMgr(Form parentDlg, uint unitCode)
        {
            m_parentDlg = parentDlg;
            m_unitCode = unitCode;
            m_stringTable = StringTable.CreateStringTable(this);
        }

        public string GetFontName()
        {
            return m_stringTable.GetFontName();
        }

        public string GetCulture()
        {
            return m_stringTable.GetCulture();
        }

        public string GetString(GXW3StringID id)
        {
            return m_stringTable.GetString(id);
        }

        /// <summary>ユニット装着確認（接続先のユニットコードが開いた時と同じか）</summary>
        public bool UnitEquipCheck()
        {
            int errCode = 0;
            return m_controller.Initialize() && m_controller.SetInitialParameter(ref errCode)
                && m_controller.GetProperCode() == m_unitCode;
        }

        /// <summary>親ダイアログを閉じる</summary>
        public void ParentDlgClose()
        {
            if (m_parentDlg != null)
            {
                m_parentDlg.Close();
            }
        }

        public void Dispose()
        {
            m_controller.Dispose();
            m_stringTable.Dispose();
        }
    }
}
