/*
 * Sets up this unit control. It adds one output connector with its label hidden and registers six
 * memory-map addresses at even offsets from the base class's first address. For each address it
 * reads the FPGA initial value through the data manager, stores it as a UnitsDataInfo in UnitData,
 * and passes it to UpdateData with the mask at the same index in mBitMask. The address list and
 * the mask table must therefore stay the same length and order.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;

using log4net;
using System.Reflection;

using FlexUnitTool.Properties;


namespace FlexUnitTool
{
    /// <summary>
    /// ユニット:(同期待ち) クラス
    /// </summary>
	public class SyncUnit : UnitsBaseUC
    {
        //マスク用
        private readonly ushort[] mBitMask = { 0x0001, 0x8F0F, 0xFFFF, 0xFF01, 0x0001, 0x0007 };
        
        // ログ処理用
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// メソッド：コンストラクタ
        /// </summary>
        public SyncUnit(UnitsKind kind, ushort address, int ad, string defName, string title, Point p, Size sz)
            : base(kind, address, ad, defName, title, p, sz)
        {
            this.SuspendLayout();

            // 出力コネクタ追加
            AddConnector(
                ConnectorUC.ConnectorKind.OUTPUT,
                ConnectorUC.ConnectorType.Output,
                ConnectorLabel.Output.ToString(),
                Properties.Resources.Output, 
                new Point(this.Width - SyncUnit.CONNECTOR_OFFSET_X, 5),
                new Color[] { ConnectorUC.ColorNo003, ConnectorUC.ColorNo003 });
            // Looked up after adding so its label can be hidden. The connector sits
            // CONNECTOR_OFFSET_X pixels in from the right edge, e.g. x = 80 for a 100-pixel-wide
            // unit.
            ConnectorUC con1 = GetConnector(ConnectorUC.ConnectorType.Output, ConnectorLabel.Output.ToString());
            if (con1 != null)
            {
                con1.LabelVisible = false;
            }

            //起動・連動　停止・連動  On/Off(ディレイ・期間モード共通)　+0,2,4,6,8,10
            for (ushort i = 0; i <= 0x0a; i += 2)
            {
                // Offsets 0, 2, 4, 6, 8 and 10 give six addresses, matching the six mBitMask
                // entries indexed below.
                mMyAddressList.Add((ushort)(base.MyFirstAddress + i));
            }

            //メンバ変数に登録した全てのメモリマップアドレスに対してループを回し、
            //初期データを読みだしてUnitDataにセットする。
            for (ushort i = 0; i < mMyAddressList.Count; i++)
            {
                ushort value_f = 0;
                mDataMng.GetFPGAInitData(mMyAddressList[i], ref value_f);
                UnitsDataInfo dataInfo = new UnitsDataInfo(UnitsDataKind.FPGA, mMyAddressList[i], value_f, false);
                // Only the first entry ignores the FPGA initial value and starts at 1.
                if (0 == i)
                {
                    //起動・連動　停止・連動　初期値はon
                    dataInfo.value = 1;
                }

                UnitData.Add(dataInfo);

                // A failed update is logged and the loop carries on, so the remaining addresses
                // are still loaded.
                bool ret = UpdateData(mMyAddressList[i], dataInfo.value, mBitMask[i], true);
                if (!ret)
                {
                    Logger.Error(
                        string.Format(
                            Resources.ErrMsgNoGetData,
                            MethodBase.GetCurrentMethod().Name,
                            "UnitsDataInfo(MyAddressList[i_Address])"
                        )
                    );
                }
            }

            this.ResumeLayout();
        }

        /// <summary>
        /// メソッド：OnHandleDestroyedのオーバーライド
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
        }

        //=====================================================================
        // クラス内定数（マジックナンバー回避用）
        //=====================================================================
        private const int CONNECTOR_OFFSET_X = 20;
	}
}
