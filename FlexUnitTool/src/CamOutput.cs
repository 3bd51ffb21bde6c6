/*
 * Builds a circuit-editor unit with one input connector at the left edge, placed at (0,5) with
 * ColorNo008 for both colour entries, and hides that connector's label. All the work happens in
 * the constructor between SuspendLayout and ResumeLayout. The position, size, address and names go
 * to the base class, and handle destruction only hands off to the base.
 */
using System;
using System.Drawing;

namespace FlexUnitTool
{
    /// <summary>
    /// カムの出力部品クラス
    /// </summary>
    public class CamOutput : UnitsBaseUC
    {
        /// <summary>
        /// ログ出力
        /// </summary>
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region <<<-------- コンストラクタ・デストラクタ -------->>>

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="counterKind">部品区分(メーカー名|カテゴリ名|部品名)</param>
        /// <param name="address">アドレス(オフセット値)</param>
        /// <param name="ad">AD値</param>
        /// <param name="defName">定義名</param>
        /// <param name="p">部品の配置位置</param>
        /// <param name="sz">部品のサイズ</param>
        public CamOutput(CounterUnitsKind counterKind, ushort address, int ad, string defName, string title, Point p, Size sz)
            : base(counterKind, address, ad, defName, title, p, sz, false)
        {
            // Layout is suspended so that adding the connector and changing its label cause one
            // layout pass at ResumeLayout instead of one per change.
            this.SuspendLayout();

            // コネクタは便宜上入力扱いにするので、ラベルは表示しない
            AddConnector(ConnectorUC.ConnectorKind.INPUT, ConnectorUC.ConnectorType.Input, ConnectorLabel.Input.ToString(),
                         Properties.Resources.Input, new Point(0, 5), new Color[] { ConnectorUC.ColorNo008, ConnectorUC.ColorNo008 });
            // The connector is looked up again by type and label name. If the lookup returns null,
            // the label keeps its default visibility and construction carries on.
            ConnectorUC connector = GetConnector(ConnectorUC.ConnectorType.Input, ConnectorLabel.Input.ToString());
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
