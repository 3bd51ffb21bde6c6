/*
 * Keeps a PNG copy of an image in memory, rewound to the start, so the source image can be
 * disposed afterwards.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace FlexUnitTool
{
    /// <summary>
    /// 印刷用イメージの写し（元イメージを破棄できるようにPNGで持つストリーム）
    /// </summary>
    public class ImageStream : MemoryStream
    {
        public ImageStream(Image image)
        {
            image.Save(this, ImageFormat.Png);
            Position = 0;
        }
    }
}
