using System.Collections.Generic;

namespace FlexUnitTool
{
    /// <summary>
    /// モニタデータ(システム領域 0x880～0x8BF の 0x40 ワード)を表示用の値に変換するクラス
    /// </summary>
    /// <remarks>
    /// モニタデータの配置
    ///   ワード0            : 外部入力 IN 0～IN B (ビット n = IN n)
    ///   ワード1            : 外部出力 OUT 0～OUT 7 (ビット0～7)、差動出力 OUT 0_DIF～OUT 5_DIF (ビット8～13)
    ///   ワード2            : カウンタ出力 (ビット k = カウンタ k)
    ///   ワード3 + k*3      : カウンタ k の状態 (カウンタ・タイマ j はビット j*8 から UP, DOWN, PRESET, RUN, STOP)
    ///   ワード4 + k*3 + j  : カウンタ k のカウンタ・タイマ j の現在値 (32bit時は j=0 が下位、j=1 が上位)
    /// </remarks>
    public static class AnalyzeMonitorData
    {
        private const int InputWord = 0;
        private const int OutputWord = 1;
        private const int CounterOutputWord = 2;
        private const int CounterTopWord = 3;
        private const int CounterWordCount = 3;
        private const int CounterTimerBitCount = 8;

        /// <summary>状態ビット:UP</summary>
        public const int StatusUp = 0;
        /// <summary>状態ビット:DOWN</summary>
        public const int StatusDown = 1;
        /// <summary>状態ビット:PRESET</summary>
        public const int StatusPreset = 2;
        /// <summary>状態ビット:RUN</summary>
        public const int StatusRun = 3;
        /// <summary>状態ビット:STOP</summary>
        public const int StatusStop = 4;

        /// <summary>
        /// 全体図の外部入力の状態を取得
        /// </summary>
        /// <param name="monitorData">モニタデータ</param>
        /// <param name="inputIndex">入力番号(IN n の n)</param>
        public static bool GetDispDataAllCircuitForInput(List<ushort> monitorData, int inputIndex)
        {
            return GetBit(monitorData, InputWord, inputIndex);
        }

        /// <summary>
        /// 全体図の外部出力の状態を取得
        /// </summary>
        /// <param name="monitorData">モニタデータ</param>
        /// <param name="outputIndex">出力番号(OUT 0～7、差動出力は 8 + n)</param>
        public static bool GetDispDataAllCircuitForOutput(List<ushort> monitorData, int outputIndex)
        {
            return GetBit(monitorData, OutputWord, outputIndex);
        }

        /// <summary>
        /// カウンタ出力の状態を取得
        /// </summary>
        public static bool GetDispDataCounterOutput(int counterIndex, List<ushort> monitorData)
        {
            return GetBit(monitorData, CounterOutputWord, counterIndex);
        }

        /// <summary>
        /// カウンタ・タイマの状態ビットを取得
        /// </summary>
        /// <param name="counterIndex">カウンタ番号</param>
        /// <param name="counterTimerIndex">カウンタ・タイマ番号</param>
        /// <param name="monitorData">モニタデータ</param>
        /// <param name="bit">状態ビット(StatusUp 等)</param>
        public static bool GetDispDataCounter(int counterIndex, int counterTimerIndex, List<ushort> monitorData, int bit)
        {
            return GetBit(monitorData, CounterTopWord + (counterIndex * CounterWordCount), (counterTimerIndex * CounterTimerBitCount) + bit);
        }

        public static short GetDispDataCounter_CountValueFor16bitSigned(int counterIndex, int counterTimerIndex, List<ushort> monitorData)
        {
            return unchecked((short)GetCountWord(monitorData, counterIndex, counterTimerIndex));
        }

        public static ushort GetDispDataCounter_CountValueFor16bitUnsigned(int counterIndex, int counterTimerIndex, List<ushort> monitorData)
        {
            return GetCountWord(monitorData, counterIndex, counterTimerIndex);
        }

        public static int GetDispDataCounter_CountValueFor32bitSigned(int counterIndex, List<ushort> monitorData)
        {
            return unchecked((int)GetDispDataCounter_CountValueFor32bitUnsigned(counterIndex, monitorData));
        }

        public static uint GetDispDataCounter_CountValueFor32bitUnsigned(int counterIndex, List<ushort> monitorData)
        {
            return ((uint)GetCountWord(monitorData, counterIndex, 1) << 16) | GetCountWord(monitorData, counterIndex, 0);
        }

        private static ushort GetCountWord(List<ushort> monitorData, int counterIndex, int counterTimerIndex)
        {
            int word = CounterTopWord + (counterIndex * CounterWordCount) + 1 + counterTimerIndex;
            if ((monitorData == null) || (word < 0) || (word >= monitorData.Count))
            {
                return 0;
            }
            return monitorData[word];
        }

        private static bool GetBit(List<ushort> monitorData, int word, int bit)
        {
            if ((monitorData == null) || (word < 0) || (word >= monitorData.Count) || (bit < 0) || (bit >= 16))
            {
                return false;
            }
            return (monitorData[word] & (1 << bit)) != 0;
        }
    }
}
