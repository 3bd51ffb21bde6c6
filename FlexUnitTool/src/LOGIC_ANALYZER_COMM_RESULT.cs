/*
 * Result codes for a communication call, with success fixed at zero.
 */
namespace FlexUnitTool
{
    public enum LOGIC_ANALYZER_COMM_RESULT
    {
        LOGIC_ANALYZER_COMM_RESULT_SUCCESS = 0,
        /// <summary>
        /// Takes the value one implicitly, since it follows success.
        /// </summary>
        LOGIC_ANALYZER_COMM_RESULT_ERROR,
    }
}
