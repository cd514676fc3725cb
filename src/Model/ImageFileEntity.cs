/*
 * Holds a snapshot of one loaded bitmap: display name, source path, pixel size, horizontal DPI and
 * pixel format. SetImageProperties copies the values in, and the get-only properties read them.
 * Until that call the strings are null and the numbers zero.
 */
using System.Windows.Media.Imaging;
using System.Windows.Media;

namespace PictureWindow.Model
{
    class ImageFileEntity
    {
        public ImageFileEntity()
        {
        }

        private string _fileName;
        private string _filePath;
        private double _width;
        private double _height;
        private double _dpi;
        private PixelFormat _pixelFormat;

        /// <summary>
        /// Precondition: image.UriSource is set, since every line reads it.
        /// </summary>
        public void SetImageProperties(BitmapImage image)
        {
            if (image.UriSource.Segments != null && 1 < image.UriSource.Segments.Length)
            {
                _fileName = image.UriSource.Segments[image.UriSource.Segments.Length - 1];
                //デコードする（これしないとファイル名にスペースが含まれているものが%20で表示される）
                _fileName = System.Uri.UnescapeDataString(_fileName);
            }
            else
                _fileName = image.UriSource.OriginalString;

            // Unlike the name, the path keeps the URI text exactly as given.
            _filePath = image.UriSource.OriginalString;
            // PixelWidth and PixelHeight are pixel counts, not device-independent units.
            _width = image.PixelWidth;
            _height = image.PixelHeight;
            // Only the horizontal DPI is kept.
            _dpi = image.DpiX;
            _pixelFormat = image.Format;
        }

        public string FileName
        {
            get { return _fileName; }
        }
        public string FilePath
        {
            get { return _filePath; }
        }
        public double Width
        {
            get { return _width; }
        }
        public double Height
        {
            get { return _height; }
        }
        public double Dpi
        {
            get { return _dpi; }
        }
        public string PixelFormat
        {
            get { return _pixelFormat.ToString(); }
        }
    }
}
