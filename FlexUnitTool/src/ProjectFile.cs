/*
 * Reads and writes structs as their marshalled byte image, and reads a data-contract object stored
 * as binary XML in a block of known size. ReadFrom and WriteTo mirror each other: both size the
 * data with Marshal.SizeOf(T), so a struct written by one reads back with the other.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

namespace FlexUnitTool
{
    /// <summary>
    /// プロジェクトファイルのバイナリ入出力
    /// </summary>
    public static class ProjectFile
    {
        /// <summary>
        /// 構造体をそのメモリ配置のまま読み込む
        /// </summary>
        public static T ReadFrom<T>(BinaryReader reader) where T : struct
        {
            // This is the marshalled size set by T's layout attributes, not its managed size.
            int size = Marshal.SizeOf(typeof(T));
            byte[] data = reader.ReadBytes(size);
            // A short read at the end of the stream throws instead of yielding a partly filled
            // struct.
            if (data.Length != size)
            {
                throw new EndOfStreamException();
            }

            // Pinned so the address stays valid during PtrToStructure; the handle is freed in
            // finally even if that call throws.
            GCHandle handle = GCHandle.Alloc(data, GCHandleType.Pinned);
            try
            {
                return (T)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(T));
            }
            finally
            {
                handle.Free();
            }
        }

        /// <summary>
        /// 構造体をそのメモリ配置のまま書き込む
        /// </summary>
        public static void WriteTo<T>(BinaryWriter writer, T data) where T : struct
        {
            int size = Marshal.SizeOf(typeof(T));
            byte[] buffer = new byte[size];
            IntPtr ptr = Marshal.AllocHGlobal(size);
            try
            {
                // false because the freshly allocated block holds no earlier structure to release.
                Marshal.StructureToPtr(data, ptr, false);
                Marshal.Copy(ptr, buffer, 0, size);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
            writer.Write(buffer);
        }

        /// <summary>
        /// バイナリXMLで保存されたオブジェクトをブロックサイズ分読み込む
        /// </summary>
        public static T ReadObjectFrom<T>(BinaryReader reader, ST_BlockInfo blockInfo) where T : class
        {
            // Consumes exactly blockSize bytes, so the reader is left at the start of the next
            // block.
            byte[] data = reader.ReadBytes((int)blockInfo.blockSize);
            using (MemoryStream stream = new MemoryStream(data))
            using (XmlDictionaryReader xmlReader = XmlDictionaryReader.CreateBinaryReader(stream, XmlDictionaryReaderQuotas.Max))
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(T));
                return (T)serializer.ReadObject(xmlReader);
            }
        }
    }
}
