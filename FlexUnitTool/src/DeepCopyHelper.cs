/*
 * Makes a deep copy of an object graph. It serializes the object with BinaryFormatter into a
 * memory stream and reads it back, so every type it reaches must be serializable. A null input
 * returns default(T) at once.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace FlexUnitTool
{
    /// <summary>
    /// シリアライズ可能なオブジェクトの複製
    /// </summary>
    public static class DeepCopyHelper
    {
        public static T DeepCopy<T>(T target)
        {
            if (target == null)
            {
                return default(T);
            }

            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, target);
                // Rewinds to the start, because after Serialize the position is at the end and
                // Deserialize reads from there.
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}
