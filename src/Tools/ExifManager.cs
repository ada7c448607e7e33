/*
 * Opens an image file through System.Drawing and holds it until Dispose. It exposes the image size
 * and looks up property items by tag id, decoding their values as ASCII with trailing NUL bytes
 * removed.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;

namespace calvaLio.Tools
{
    /// <summary>
    /// 读取图片尺寸与EXIF属性（文本）
    /// </summary>
    public class ExifManager : IDisposable
    {
        private Image image;

        public ExifManager(string path)
        {
            // Backslashes become the platform separator; Image.FromFile keeps the file open until
            // the image is disposed.
            image = Image.FromFile(path.Replace('\\', Path.DirectorySeparatorChar));
        }

        public int Width { get { return image.Width; } }

        public int Height { get { return image.Height; } }

        /// <summary>
        /// 属性tag的文本值，没有时为null
        /// </summary>
        public string GetPropertyString(int tag)
        {
            System.Drawing.Imaging.PropertyItem item = image.PropertyItems.FirstOrDefault(p => p.Id == tag);
            return item == null ? null : Encoding.ASCII.GetString(item.Value).TrimEnd('\0');
        }

        public void Dispose()
        {
            image.Dispose();
        }
    }
}
