/*
 * Turns a counter's monitored count value into display text, and reads it differently for each
 * counter kind. UpdateLocal receives the monitor words and stores the formatted number in
 * currentValueStr, which CurrentValueStr returns. Setting CounterKindValue to a new kind raises
 * the change event. The handler subscribed in the constructor then writes the matching DataTypeStr
 * into Parent at index 3, so the data-type text follows the kind.
 */
using FlexUnitTool.Properties;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FlexUnitTool
{
    public class CountValueCN : Connector, ICounterKind
    {
        /// <summary>
        /// Selects both the reader that UpdateLocal uses and the text that DataTypeStr returns.
        /// </summary>
        private CounterKind counterKindValue;
        private EventHandler counterKindChanged;
        /// <summary>
        /// Passed to every count-value reader, whereas counterTimerIndex is passed only to the two
        /// 16-bit readers.
        /// </summary>
        private int counterIndex;
        private int counterTimerIndex;

        public CounterKind CounterKindValue
        {
            get
            {
                return counterKindValue;
            }
            set
            {
                // An equal value raises nothing, so assigning the same kind again leaves Parent
                // untouched.
                if (counterKindValue != value)
                {
                    counterKindValue = value;
                    // The constructor's own subscription keeps this delegate non-null unless that
                    // handler is removed, so the call reaches Update_CounterKindChanged.
                    counterKindChanged(this, new EventArgs());
                }
            }
        }

        public override string CurrentValueStr
        {
            get
            {
                return currentValueStr;
            }
        }

        public override string DataTypeStr
        {
            get
            {
                switch (counterKindValue)
                {
                    case CounterKind.CounterTimer16bit_signed:
                        return Resources.SignedWord;
                    case CounterKind.CounterTimer16bit_unsigned:
                        return Resources.UnsignedWord;
                    case CounterKind.CounterTimer32bit_signed:
                        return Resources.SignedDoubleWord;
                    case CounterKind.CounterTimer32bit_unsigned:
                        return Resources.UnsignedDoubleWord;
                    // Kinds other than the four listed give an empty data-type text.
                    default:
                        return string.Empty;
                }
            }
        }

        public event EventHandler OnCounterKindChanged
        {
            add { counterKindChanged = (EventHandler)Delegate.Combine(counterKindChanged, value); }
            remove { counterKindChanged = (EventHandler)Delegate.Remove(counterKindChanged, value); }
        }

        public CountValueCN(int counterIndex, int counterTimerIndex, CounterKind counterKindValue)
        {
            this.counterIndex = counterIndex;
            this.counterTimerIndex = counterTimerIndex;
            // Assigned to the field rather than the property, so construction raises no change
            // event and Parent is not updated here.
            this.counterKindValue = counterKindValue;
            OnCounterKindChanged += new EventHandler(Update_CounterKindChanged);
            IdName = "Count Value";
        }

        protected override void UpdateLocal(List<ushort> monitorData)
        {
            switch (counterKindValue)
            {
                case CounterKind.CounterTimer16bit_signed:
                    // The 16-bit kinds locate the value with both indexes, while the 32-bit kinds
                    // below use only counterIndex.
                    currentValueStr = AnalyzeMonitorData.GetDispDataCounter_CountValueFor16bitSigned(counterIndex, counterTimerIndex, monitorData).ToString();
                    break;
                case CounterKind.CounterTimer16bit_unsigned:
                    currentValueStr = AnalyzeMonitorData.GetDispDataCounter_CountValueFor16bitUnsigned(counterIndex, counterTimerIndex, monitorData).ToString();
                    break;
                case CounterKind.CounterTimer32bit_signed:
                    currentValueStr = AnalyzeMonitorData.GetDispDataCounter_CountValueFor32bitSigned(counterIndex, monitorData).ToString();
                    break;
                case CounterKind.CounterTimer32bit_unsigned:
                    currentValueStr = AnalyzeMonitorData.GetDispDataCounter_CountValueFor32bitUnsigned(counterIndex, monitorData).ToString();
                    break;
                // An unlisted kind leaves currentValueStr as it was, so CurrentValueStr keeps
                // showing the previous text.
                default:
                    break;
            }
        }

        public void Update_CounterKindChanged(object sender, EventArgs e)
        {
            Parent[3] = DataTypeStr;
        }
    }
}
