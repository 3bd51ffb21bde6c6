/*
 * Reports whether an application mode is APP_MODE_IQ_R or APP_MODE_IQ_L; every other mode yields
 * false.
 */
namespace FlexUnitTool
{
    public static partial class CommonClass
    {
        /// <summary>
        /// 動作モードが新しいエンジニアリングツール（iQ-R / iQ-L）との連携かどうか
        /// </summary>
        public static bool IsGPPW3(ApplicationMode mode)
        {
            return (mode == ApplicationMode.APP_MODE_IQ_R) || (mode == ApplicationMode.APP_MODE_IQ_L);
        }
    }
}
