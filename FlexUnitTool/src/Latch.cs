/*
 * Builds a unit with one output connector whose label is hidden, all within the constructor. The
 * connector's x position is Width - 20, so it is read after the base constructor has set up the
 * control. With a width of 120, for example, the connector lands at (100,5). Handle destruction
 * only hands off to the base.
 */
using System;
using System.Drawing;

namespace FlexUnitTool
{
    /// <summary>
    /// ラッチ部品クラス
    /// </summary>
    public class Latch:UnitsBaseUC
    {
        /// <summary>
        /// ログ出力
        /// </summary>
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region <<<-------- メソッド -------->>>
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="kind">部品区分(メーカー名|カテゴリ名|部品名)</param>
        /// <param name="address">アドレス(オフセット値)</param>
        /// <param name="ad">AD値</param>
        /// <param name="defName">定義名</param>
        /// <param name="p">部品の配置位置</param>
        /// <param name="sz">部品のサイズ</param>
        public Latch(CounterUnitsKind kind, ushort address, int ad, string defName, string title, Point p, Size sz)
            : base(kind, address, ad, defName, title, p, sz, false)
        {
            this.SuspendLayout();

            // This is added before the lookup below so that GetConnector can find it by Output
            // type and label. ColorNo002 is used for both colour entries.
            AddConnector(ConnectorUC.ConnectorKind.OUTPUT, ConnectorUC.ConnectorType.Output, ConnectorLabel.Output.ToString(), Properties.Resources.Output,
                         new Point(this.Width - 20, 5), new Color[] { ConnectorUC.ColorNo002, ConnectorUC.ColorNo002 });
            ConnectorUC connector = GetConnector(ConnectorUC.ConnectorType.Output, ConnectorLabel.Output.ToString());
            if (connector != null)
            {
                connector.LabelVisible = false;
            }

            this.ResumeLayout();
        }
        /// <summary>
        /// ハンドルが破棄された時に呼ばれる処理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
        }
        #endregion
    }
}
