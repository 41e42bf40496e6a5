using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using QRCoder;

namespace WELSAVIO.Base.Util
{
    public class QrCodeUtil
    {
        /// <summary>
        /// The content as a QR code (error correction level M, with its quiet border), drawn as a
        /// width x height PNG image, as a data URL.
        /// </summary>
        public static DataURL GenerateQRCodeDataURL(string content, int width, int height)
        {
            using (var generator = new QRCodeGenerator())
            using (var data = generator.CreateQrCode(content, QRCodeGenerator.ECCLevel.M))
            using (var modules = new QRCode(data).GetGraphic(1))
            using (var image = new Bitmap(width, height))
            using (var png = new MemoryStream())
            {
                using (var g = Graphics.FromImage(image))
                {
                    g.InterpolationMode = InterpolationMode.NearestNeighbor;
                    g.PixelOffsetMode = PixelOffsetMode.Half;
                    g.DrawImage(modules, 0, 0, width, height);
                }
                image.Save(png, ImageFormat.Png);
                return new DataURL(Convert.ToBase64String(png.ToArray()), "image/png");
            }
        }
    }
}
