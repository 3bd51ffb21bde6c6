/*
 * Event arguments that carry one AddableWatchItemData, set at construction and replaceable
 * afterwards through Data.
 */
using System;

namespace FlexUnitTool
{
    public class AddWatchEventArgs : EventArgs 
    {
        private AddableWatchItemData data;


        public AddableWatchItemData Data { get { return data; } set { data = value; } }


        public AddWatchEventArgs(AddableWatchItemData data)
        { 
            this.data = data; 
        }
    }
}
