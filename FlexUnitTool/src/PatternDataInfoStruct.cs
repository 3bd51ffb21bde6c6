/*
 * Holds a 2-byte-packed pattern block of ten info words, ten count words and 8,192 data words,
 * which makes 16,424 bytes in all.
 */
using System;
using System.Runtime.InteropServices;

namespace FlexUnitTool
{
   [StructLayout(LayoutKind.Sequential, Pack = 2)]
   public struct PatternDataInfoStruct
   {
       [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
       public UInt16[] info;

       [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
       public UInt16[] count;

       [MarshalAs(UnmanagedType.ByValArray, SizeConst = (1024 * 8))]
       public UInt16[] data;
   }
}
