/*
 * Connector labels numbered upward from Input = 0, so each member's value is its position in the
 * list; for example, Output is 5.
 */
namespace FlexUnitTool
{
    /// <summary>
    /// コネクタ名
    /// </summary>
    public enum ConnectorLabel : int
    {
        Input = 0,
        Input0,
        Input1,
        InputA,
        InputB,
        Output,
        Output0,
        Output1,
        Latch,
        Latch0,
        Latch1,
        Event,
        Event0,
        Event1,
        Event2,
        Event3,
        Clock,
        Data,
        PRESET,
        CountValue,
        Set,
        Reset,
        AbsoluteEncoder,
        CamOutput,
        PGOutput,
        Interrupt,
    }
}
