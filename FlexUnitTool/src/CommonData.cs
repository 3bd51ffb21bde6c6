/*
 * Holds the latest block of monitor words in one process-wide instance, so one thread can replace
 * it while display code reads it. A write copies up to MonitorDataSize words into a fresh
 * zero-filled array and swaps it in under a lock. A read returns a clone taken under the same
 * lock, so readers never see a half-written block and cannot alter the stored one.
 */
using System.Collections.Generic;

namespace FlexUnitTool
{
    /// <summary>
    /// 画面間で共有するデータ(モニタ取得データ)を保持するクラス
    /// </summary>
    public class CommonData
    {
        /// <summary>
        /// モニタデータのワード数(システム領域 0x880～0x8BF)
        /// </summary>
        public const int MonitorDataSize = 0x40;

        /// <summary>
        /// Created eagerly by the static initializer. The constructor is private, so GetInstance
        /// always returns this one object.
        /// </summary>
        private static readonly CommonData mInstance = new CommonData();

        private readonly object mLock = new object();
        /// <summary>
        /// This array is always MonitorDataSize words long. The setter replaces the reference
        /// rather than writing into the array.
        /// </summary>
        private ushort[] mMonitorData = new ushort[MonitorDataSize];

        private CommonData()
        {
        }

        public static CommonData GetInstance()
        {
            return mInstance;
        }

        /// <summary>
        /// 最新のモニタデータ(モニタスレッドが更新し、ウォッチ・モニタ表示が参照する)
        /// </summary>
        public IEnumerable<ushort> MonitorData
        {
            get
            {
                lock (mLock)
                {
                    // The clone is a snapshot that callers may keep or change without touching the
                    // stored block.
                    return (ushort[])mMonitorData.Clone();
                }
            }
            set
            {
                // A short input leaves the remaining words at zero, a longer one is cut at
                // MonitorDataSize, and null stores a block of zeros. Example: 10 words in gives
                // those 10 followed by 54 zeros.
                ushort[] data = new ushort[MonitorDataSize];
                if (value != null)
                {
                    int index = 0;
                    foreach (ushort word in value)
                    {
                        if (index >= MonitorDataSize)
                        {
                            break;
                        }
                        data[index++] = word;
                    }
                }
                // Only the reference swap is locked. The copy above is built outside the lock, so
                // enumerating the caller's sequence does not hold up readers.
                lock (mLock)
                {
                    mMonitorData = data;
                }
            }
        }
    }
}
