/*
 * Maps a REGPATH value to a registry path prefix: value 0 gives SOFTWARE\, value 1 gives the
 * Wow6432Node prefix, and any other value throws IndexOutOfRangeException.
 */
using System.Windows.Forms;

namespace FlexUnitTool
{
    public static class REGPATH_Ext
    {
        public static string ObtainStatus(this REGPATH value)
        {
            string[] s = new string[] 
            {
                @"SOFTWARE\",
                @"SOFTWARE\Wow6432Node\"
            };
             return s[(int)value];
        }
    }
}
