/*
 * Builds user-visible labels by mapping counter kinds, unit kinds, counter sub-unit kinds and
 * measurement units to localized strings from Resources. The overloads that take an index pass it
 * to String.Format with a format resource. The overloads without an index return fixed text for
 * the kinds that need no number. The two numeric overloads format a value and append a unit suffix
 * from GetUnitText. Each method is a standalone switch, so they share no state and can be called
 * in any order.
 */
using FlexUnitTool.Properties;
using System;

namespace FlexUnitTool
{
    public static class DisplayTextUtility
    {
        /// <summary>
        /// Picks a counter format for the kind and substitutes index, so a 16-bit signed kind with
        /// index 2 gives Counter_16bitSigned_Format with 2 filled in. A kind not listed leaves
        /// format null, and String.Format then throws ArgumentNullException.
        /// </summary>
        public static string CreateCounterDisplayText(CounterKind counterKind, int index)
        {
            string retStr = null;
            string format = null;

            switch (counterKind)
            {
                case CounterKind.CounterTimer16bit_signed:
                    format = Resources.Counter_16bitSigned_Format;
                    break;
                case CounterKind.CounterTimer16bit_unsigned:
                    format = Resources.Counter_16bitUnsigned_Format;
                    break;
                case CounterKind.CounterTimer32bit_signed:
                    format = Resources.Counter_32bitSigned_Format;
                    break;
                case CounterKind.CounterTimer32bit_unsigned:
                    format = Resources.Counter_32bitUnsigned_Format;
                    break;
            }
            retStr = String.Format(format, index);

            return retStr;
        }

        /// <summary>
        /// Uses the same kind mapping without a number, but an unlisted kind returns null rather
        /// than an empty string.
        /// </summary>
        public static string CreateCounterDisplayText(CounterKind counterKind)
        {
            string retStr = null;

            switch (counterKind)
            {
                case CounterKind.CounterTimer16bit_signed:
                    retStr = Resources.Counter_16bitSigned;
                    break;
                case CounterKind.CounterTimer16bit_unsigned:
                    retStr = Resources.Counter_16bitUnsigned;
                    break;
                case CounterKind.CounterTimer32bit_signed:
                    retStr = Resources.Counter_32bitSigned;
                    break;
                case CounterKind.CounterTimer32bit_unsigned:
                    retStr = Resources.Counter_32bitUnsigned;
                    break;
            }

            return retStr;
        }

        /// <summary>
        /// Counter-timer variant of the indexed counter text, using the CounterTimer_ format
        /// resources. An unlisted kind again leaves format null when it reaches String.Format.
        /// </summary>
        public static string CreateCounterTimerDisplayText(CounterKind counterKind, int index)
        {
            string retStr = null;
            string format = null;

            switch (counterKind)
            {
                case CounterKind.CounterTimer16bit_signed:
                    format = Resources.CounterTimer_16bitSigned_Format;
                    break;
                case CounterKind.CounterTimer16bit_unsigned:
                    format = Resources.CounterTimer_16bitUnsigned_Format;
                    break;
                case CounterKind.CounterTimer32bit_signed:
                    format = Resources.CounterTimer_32bitSigned_Format;
                    break;
                case CounterKind.CounterTimer32bit_unsigned:
                    format = Resources.CounterTimer_32bitUnsigned_Format;
                    break;
            }
            retStr = String.Format(format, index);

            return retStr;
        }

        /// <summary>
        /// OUTPUT and OUT share the DC output format, and OUTPUT_DIF and OUT_DIF share the DIF
        /// format. DataFrameSetting, Parallel, UserAddressSetting and SYNC return fixed text and
        /// ignore index. Any kind not listed gives an empty string.
        /// </summary>
        public static string CreateDisplayText(UnitsKind unitsKind, int index)
        {
            string retStr = null;

            switch (unitsKind)
            {
                case UnitsKind.Counter:
                    retStr = String.Format(Resources.Counter_Format, index);
                    break;
                case UnitsKind.DataFrameSetting:
                    retStr = Resources.DataFrameSetting;
                    break;
                case UnitsKind.IN:
                    retStr = String.Format(Resources.IN_Format, index);
                    break;
                case UnitsKind.Logic_Operation:
                    retStr = String.Format(Resources.LogicOperation_Format, index);
                    break;
                case UnitsKind.OUTPUT:
                case UnitsKind.OUT:
                    retStr = String.Format(Resources.OUT_DC_Format, index);
                    break;
                case UnitsKind.OUTPUT_DIF:
                case UnitsKind.OUT_DIF:
                    retStr = String.Format(Resources.OUT_DIF_Format, index);
                    break;
                case UnitsKind.Parallel:
                    retStr = Resources.ParallelEncoder;
                    break;
                case UnitsKind.SI:
                    retStr = String.Format(Resources.SI_Format, index);
                    break;
                // Uses the numbered SSI format here, while the index-free overload returns the
                // plain SSIEncoder text.
                case UnitsKind.SSI:
                    retStr = String.Format(Resources.SSIEncoder_Format, index);
                    break;
                case UnitsKind.UserAddressSetting:
                    retStr = Resources.UserAddressDefaultText;
                    break;
                case UnitsKind.Y:
                    retStr = String.Format(Resources.Y_Format, index);
                    break;
                case UnitsKind.SYNC:
                    retStr = Resources.SYNC;
                    break;
                default:
                    retStr = "";
                    break;
            }

            return retStr;
        }

        /// <summary>
        /// The first eight cases only choose a format, and they break to the String.Format after
        /// the switch. The six cam, event and pattern-generator cases return fixed text at once and
        /// ignore index. Unknown kinds return an empty string and never reach String.Format.
        /// </summary>
        public static string CreateDisplayText(CounterUnitsKind unitsKind, int index)
        {
            string retStr = null;
            string format = null;

            switch (unitsKind)
            {
                case CounterUnitsKind.Counter_Counter_Timer:
                    format = Resources.CounterTimer_Format;
                    break;

                case CounterUnitsKind.Counter_Compare:
                    format = Resources.Compare_Format;
                    break;

                case CounterUnitsKind.Counter_Event:
                    format = Resources.Event_Format;
                    break;

                case CounterUnitsKind.Counter_Input:
                    format = Resources.Input_Format;
                    break;

                case CounterUnitsKind.Counter_Latch:
                    format = Resources.Latch_Format;
                    break;

                // Shares Event_Format with Counter_Event, so both kinds give identical text for
                // the same index.
                case CounterUnitsKind.Counter_OtherCounterEvent:
                    format = Resources.Event_Format;
                    break;

                case CounterUnitsKind.Counter_Output:
                    format = Resources.Output_Format;
                    break;

                case CounterUnitsKind.Counter_Set_Reset:
                    format = Resources.SetReset_Format;
                    break;
                case CounterUnitsKind.Counter_CamOutput:
                    retStr = Resources.CamOutput;
                    return retStr;
                case CounterUnitsKind.Counter_Cam_Switch:
                    retStr = Resources.CamSwitch;
                    return retStr;
                case CounterUnitsKind.Counter_InputSignalEvent:
                    retStr = Resources.InputSignalEvent;
                    return retStr;
                case CounterUnitsKind.Counter_LatchEvent:
                    retStr = Resources.LatchEvent;
                    return retStr;
                case CounterUnitsKind.Counter_PatternGenerator:
                    retStr = Resources.PatternGenerator;
                    return retStr;
                case CounterUnitsKind.Counter_PGOutput:
                    retStr = Resources.PatternGeneratorOutput;
                    return retStr;
                default:
                    return "";
            }
            retStr = String.Format(format, index);

            return retStr;
        }

        /// <summary>
        /// Gives labels only for the unit kinds that have fixed text. Every other kind, including
        /// numbered ones such as IN or Counter, gives an empty string.
        /// </summary>
        public static string CreateDisplayText(UnitsKind unitsKind)
        {
            string retStr = null;

            switch (unitsKind)
            {
                case UnitsKind.DataFrameSetting:
                    retStr = Resources.DataFrameSetting;
                    break;
                case UnitsKind.Parallel:
                    retStr = Resources.ParallelEncoder;
                    break;
                case UnitsKind.SSI:
                    retStr = Resources.SSIEncoder;
                    break;
                case UnitsKind.UserAddressSetting:
                    retStr = Resources.UserAddressDefaultText;
                    break;
                case UnitsKind.SYNC:
                    retStr = Resources.SYNC;
                    break;
                default:
                    retStr = "";
                    break;
            }

            return retStr;
        }

        /// <summary>
        /// Covers the same six sub-unit kinds that the indexed overload returns as fixed text, and
        /// every other kind gives an empty string.
        /// </summary>
        public static string CreateDisplayText(CounterUnitsKind unitsKind)
        {
            string retStr = null;

            switch (unitsKind)
            {
                case CounterUnitsKind.Counter_CamOutput:
                    retStr = Resources.CamOutput;
                    break;
                case CounterUnitsKind.Counter_Cam_Switch:
                    retStr = Resources.CamSwitch;
                    break;
                case CounterUnitsKind.Counter_InputSignalEvent:
                    retStr = Resources.InputSignalEvent;
                    break;
                case CounterUnitsKind.Counter_LatchEvent:
                    retStr = Resources.LatchEvent;
                    break;
                case CounterUnitsKind.Counter_PatternGenerator:
                    retStr = Resources.PatternGenerator;
                    break;
                case CounterUnitsKind.Counter_PGOutput:
                    retStr = Resources.PatternGeneratorOutput;
                    break;
                default:
                    retStr = "";
                    break;
            }

            return retStr;
        }

        //period => "1.0ms"
        public static string CreateDisplayText(Unit unit, float value)
        {
            string retStr = null;
            string unitText = null;

            unitText = GetUnitText(unit);
            // The "0.0" format rounds to exactly one decimal place in the current culture's
            // notation. For example, 0.96f with MilliSecond gives "1.0" followed by the
            // MilliSecond resource text.
            retStr = value.ToString("0.0") + unitText;

            return retStr;
        }

        //cycle  => "1000kHz"
        public static string CreateDisplayText(Unit unit, int value)
        {
            string retStr = null;
            string unitText = null;

            unitText = GetUnitText(unit);
            // The default integer format adds no group separators, so 1000 with KiloHerz gives
            // "1000" followed by the KiloHerz resource text.
            retStr = value.ToString() + unitText;

            return retStr;
        }

        private static string GetUnitText(Unit unit)
        {
            string unitText = null;

            switch (unit)
            {
                case Unit.Bit:
                    unitText = Resources.BitUnit;
                    break;
                case Unit.KiloHerz:
                    unitText = Resources.KiloHerz;
                    break;
                case Unit.MegaHerz:
                    unitText = Resources.MegaHerz;
                    break;
                case Unit.KiloPulsePerSecond:
                    unitText = Resources.KiloPulsePerSecond;
                    break;
                case Unit.MicroSecond:
                    unitText = Resources.MicroSecond;
                    break;
                case Unit.MilliSecond:
                    unitText = Resources.MilliSecond;
                    break;
                case Unit.NanoSecond:
                    unitText = Resources.NanoSecond;
                    break;
                // Every named Unit member is handled above, so only a value cast from an undefined
                // integer reaches here, and it gets no suffix.
                default:
                    unitText = "";
                    break;
            }

            return unitText;
        }

        /// <summary>
        /// Declaration order fixes the underlying values, from NanoSecond at 0 to Bit at 6, so
        /// reordering changes what integer casts map to.
        /// </summary>
        public enum Unit
        {
            NanoSecond,
            MicroSecond,
            MilliSecond,
            KiloHerz,
            MegaHerz,
            KiloPulsePerSecond,
            Bit
        }
    }
}
