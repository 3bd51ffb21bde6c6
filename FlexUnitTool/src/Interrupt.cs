/*
 * Builds an interrupt unit control with one input connector whose label is hidden. The unit's
 * first address and its FPGA initial value are registered as the unit's data. The constructor then
 * walks the connectors: for OUTPUT-kind connectors whose key has "Input" after the first '_', it
 * loads that address and initial value into the first register slot, and it zeroes other split
 * keys. When the handle is destroyed, the address list is cleared.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using log4net;
using System.Reflection;

namespace FlexUnitTool
{
    /// <summary>
    /// インタラブトクラス
    /// </summary>
    public class Interrupt : UnitsBaseUC
    {

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="kind">カンタムユニットの種類</param>
        /// <param name="address">先頭アドレス</param>
        /// <param name="ad">用途：setupＸＭＬ　レジスタの先頭アドレス</param>
        /// <param name="defName">コントロール名</param>
        /// <param name="title">タイトル</param>
        /// <param name="p">コントロールの左上の座標</param>
        /// <param name="sz">コントロールのサイズ</param>
        public Interrupt(CounterUnitsKind kind, ushort address, int ad, string defName, string title, Point p, Size sz)
            : base(kind, address, ad, defName, title, p, sz, false)
        {
            SuspendLayout();

            //「コネクタの数」と「インタラブトコネクターの追加順（コントロールの追加は0～）」に注意して追加する
            AddConnector(ConnectorUC.ConnectorKind.INPUT, ConnectorUC.ConnectorType.Input, ConnectorLabel.Input.ToString(), FlexUnitTool.Properties.Resources.Input, new Point(0, 5), new Color[] { ConnectorUC.ColorNo010, ConnectorUC.ColorNo010 });


            // GetConnector can return null, so the label is hidden only when the connector was
            // found.
            ConnectorUC conn = GetConnector(ConnectorUC.ConnectorType.Input, ConnectorLabel.Input.ToString());
            if (conn != null)
            {
                conn.LabelVisible = false;
            }
            
            ushort initValue = 0;
            // Index 0 of mMyConnectorAddressList is read just below and in the connector loop, so
            // the first address must be added before either use.
            mMyConnectorAddressList.Add(this.MyFirstAddress);
            initValue = 0;
            // initValue is passed by ref and starts at 0, so it stays 0 unless GetFPGAInitData
            // writes it.
            mDataMng.GetFPGAInitData(mMyConnectorAddressList[0], ref initValue);
            UnitsDataInfo dataInfo = new UnitsDataInfo(UnitsDataKind.FPGA, mMyConnectorAddressList[0], initValue, false);
            base.UnitData.Add(dataInfo);

            //ロジアナから接続可のコネクタの場合、強制的に接続する
            string[] strArray;
            foreach (KeyValuePair<string, ConnectorUC> kvPair in this.Connector)
            {
                if (kvPair.Value.ConnectKind == FlexUnitTool.ConnectorUC.ConnectorKind.OUTPUT)
                {
                    // Only the second segment after splitting on '_' is compared. For example,
                    // "x_Input" splits to ["x","Input"] and matches, while a key with no '_' gives
                    // one element and is skipped untouched.
                    strArray = kvPair.Key.Split('_');
                    if (strArray.Length > 1)
                    {
                        if (strArray[1].Equals(ConnectorLabel.Input.ToString()))
                        {
                            if (mMyConnectorAddressList.Count > 0)
                            {
                                kvPair.Value.RegAddr[0] = mMyConnectorAddressList[0];
                                initValue = 0;
                                mDataMng.GetFPGAInitData(kvPair.Value.RegAddr[0], ref initValue);
                                kvPair.Value.RegData[0] = initValue;
                            }
                        }
                        else
                        {
                            // Output connectors whose second segment is anything other than Input
                            // get their first address and data slots cleared to zero.
                            kvPair.Value.RegAddr[0] = 0;
                            kvPair.Value.RegData[0] = 0;
                        }
                    }
                }
            }

            ResumeLayout();

        }

        /// <summary>
        /// ハンドルの破棄時に発生します。
        /// </summary>
        /// <param name="e">イベントデータを格納しているEventArgs。</param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The list is emptied before the base handler runs, dropping the address added in the
            // constructor.
            mMyConnectorAddressList.Clear();

            base.OnHandleDestroyed(e);
        }

        #region ログ
        /// <summary>デフォルトのロガー</summary>
        private static readonly ILog Logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        #endregion
    }
}
