/*
 * Holds fixed names for the four watch window areas. They are compile-time constants, so any code
 * that uses them carries the literal text, and changing a name means recompiling that code.
 */
namespace FlexUnitTool
{
    /// <summary>
    /// 列挙値の文字列表現
    /// </summary>
    public static class EnumToString
    {
        /// <summary>
        /// 監視ウィンドウの名称（監視データのウィンドウ名として保存される）
        /// </summary>
        public static class WatchWindowAreaEnumToString
        {
            public const string Watch1 = "Watch1";
            public const string Watch2 = "Watch2";
            public const string Watch3 = "Watch3";
            public const string Watch4 = "Watch4";
        }
    }
}
