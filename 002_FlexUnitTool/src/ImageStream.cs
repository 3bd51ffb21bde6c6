using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace FlexUnitTool
{
    /// <summary>
    /// 印刷用イメージの保持（元イメージを破棄できるようにPNGの写しで持つ）
    /// </summary>
    public class ImageStream
    {
        private readonly byte[] mImageData;

        public ImageStream(Image image)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                mImageData = stream.ToArray();
            }
        }

        /// <summary>
        /// 保持しているイメージを取り出す（呼出し元で破棄する）
        /// </summary>
        public Image GetImage()
        {
            using (MemoryStream stream = new MemoryStream(mImageData))
            {
                return new Bitmap(Image.FromStream(stream));
            }
        }
    }
}
