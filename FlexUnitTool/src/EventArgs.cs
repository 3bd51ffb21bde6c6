/*
 * Holds data carriers that are passed between parts of the tool. RegistDlgInputData bundles grids
 * keyed by string, nested per-key counter information and a watch state, all given to its
 * constructor and exposed read-only. MonitorEventArgs carries raw monitor words.
 * MonitorErrorEventArgs carries a three-element communication result plus a flag for the unit
 * being in operation.
 */
using C1.Win.C1FlexGrid;
using System;
using System.Collections.Generic;

namespace FlexUnitTool
{
    public class RegistDlgInputData
    {
        private Dictionary<string, C1FlexGrid> gridDic;
        private Dictionary<string, Dictionary<string, CounterInfo>> counterInfoDicDic;
        private WatchState watchState;

        public Dictionary<string, C1FlexGrid> GridDic
        {
            get
            {
                return gridDic;
            }
        }

        public Dictionary<string, Dictionary<string, CounterInfo>> CounterInfoDicDic
        {
            get
            {
                return counterInfoDicDic;
            }
        }

        public WatchState WatchStateValue
        {
            get
            {
                return watchState;
            }
        }

        public RegistDlgInputData(Dictionary<string, C1FlexGrid> gridDic, Dictionary<string, Dictionary<string, CounterInfo>> counterInfoDicDic, WatchState watchState)
        {
            // The dictionaries are stored by reference, so later changes to them are visible
            // through the getters.
            this.gridDic = gridDic;
            this.counterInfoDicDic = counterInfoDicDic;
            this.watchState = watchState;
        }
        /// <summary>
        /// Because this constructor is private, callers must supply all three values through the
        /// public constructor.
        /// </summary>
        private RegistDlgInputData()
        { }

    }

    public class MonitorEventArgs : EventArgs
    {
        public ushort[] monitorData;
    }

    public class MonitorErrorEventArgs : EventArgs
    {
        public uint[] commRes = new uint[3];
        public bool unitInOperationFlg;

        public MonitorErrorEventArgs(uint[] res, bool unitOpeFlg = false)
        {
            // Copies into the fixed three-element array. A shorter res leaves the trailing
            // elements zero, and a longer one makes CopyTo throw ArgumentException.
            res.CopyTo(commRes, 0);
            unitInOperationFlg = unitOpeFlg;
        }
    }
}
