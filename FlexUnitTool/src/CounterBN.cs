/*
 * Holds a counter kind for a grid row and pushes each change of it down the tree. The setter
 * raises OnCounterKindChanged only when the value really differs. The handler wired in the
 * constructor then writes the kind's text into column 4 of the parent row and copies the kind into
 * every CounterTimerBN child and into one CountValueCN below each of them.
 */
using System;
using System.Windows.Forms;
using FlexUnitTool.ExtensionMethods;

namespace FlexUnitTool
{
    public class CounterBN : Block, ICounterKind
    {
        CounterKind counterKind;
        public CounterKind CounterKindValue
        {
            get
            { return counterKind; }
            set
            {
                if (counterKind != value)
                {
                    counterKind = value;
                    OnCounterKindChanged(this, new EventArgs());
                }
            }
        }

        public string Comment { get { return counterKind.ConvertToStirng(); } }

        public event EventHandler OnCounterKindChanged;
        public CounterBN(int index)
        {
            OnCounterKindChanged += Update_CounterKindChanged;
            // The index is formatted in hexadecimal, so index 10 gives "Counter_A" and index 16
            // gives "Counter_10".
            IdName = "Counter_" + index.ToString("X"); ;
        }
        private void Update_CounterKindChanged(object sender, EventArgs e)
        {
            Parent[4] = Comment;
            foreach(var c1Node in Parent.Node.Nodes)
            {
                CounterTimerBN counterTimer = c1Node.Row.UserData as CounterTimerBN;
                if (counterTimer != null)
                {
                    counterTimer.CounterKindValue = counterKind;
                    foreach (var c2Node in c1Node.Nodes)
                    {
                        CountValueCN countValue = c2Node.Row.UserData as CountValueCN;
                        if (countValue != null)
                        {
                            countValue.CounterKindValue = counterKind;
                            // Only the first CountValueCN under each timer node is updated; any
                            // later ones keep their previous kind.
                            break;
                        }
                    }
                }
            }
        }
    }
}
