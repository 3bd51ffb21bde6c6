/*
 * Abstract base for rows that show a live value from monitor data in a grid column. Update lets
 * the subclass decode its value through UpdateLocal, then writes CurrentValueStr into column 1 of
 * Parent when Parent exists. InitializeCurrentValueStr resets that text to the no-value
 * placeholder in the same way. Subclasses set currentValue and currentValueStr.
 */
using System;
using System.Collections.Generic;
using FlexUnitTool.Properties;

namespace FlexUnitTool
{
    /// <summary>
    /// コネクタ(ウォッチの値を持つ行)のスーパークラス
    /// </summary>
    public abstract class Connector : CustomUserData
    {
        /// <summary>
        /// 現在値の列
        /// </summary>
        private const int CURRENT_VALUE_COL = 1;

        /// <summary>
        /// 現在値(ビット)
        /// </summary>
        protected bool currentValue;

        /// <summary>
        /// 現在値の表示文字列
        /// </summary>
        protected string currentValueStr = Resources.WatchNoValue;

        /// <summary>
        /// 現在値(ビット)
        /// </summary>
        public bool CurrentValue
        {
            get { return currentValue; }
            set { currentValue = value; }
        }

        /// <summary>
        /// グリッド上表示の現在値の文字列
        /// </summary>
        public override string CurrentValueStr
        {
            get { return currentValueStr; }
        }

        /// <summary>
        /// モニタデータから現在値を更新し、行に表示する
        /// </summary>
        /// <param name="monitorData">モニタ取得データ</param>
        public void Update(List<ushort> monitorData)
        {
            // UpdateLocal runs first, so the column shows the value it just produced. With no
            // Parent, the value is updated but nothing is shown.
            UpdateLocal(monitorData);
            if (Parent != null)
            {
                Parent[CURRENT_VALUE_COL] = CurrentValueStr;
            }
        }

        /// <summary>
        /// 現在値の表示を初期状態(値なし)に戻す
        /// </summary>
        public void InitializeCurrentValueStr()
        {
            // Resets only the text; currentValue keeps its last bit.
            currentValueStr = Resources.WatchNoValue;
            if (Parent != null)
            {
                Parent[CURRENT_VALUE_COL] = currentValueStr;
            }
        }

        /// <summary>
        /// 現在値(ビット)をON/OFFの文字列にする
        /// </summary>
        protected string ConvertBoolToOnOff()
        {
            // Formats whatever bit currentValue holds at call time.
            return currentValue ? Resources.MonitorDataOn : Resources.MonitorDataOff;
        }

        /// <summary>
        /// モニタ取得データから現在値を取り出す
        /// </summary>
        /// <param name="monitorData">モニタ取得データ</param>
        protected abstract void UpdateLocal(List<ushort> monitorData);
    }
}
