/*
 * Renders text as a QR code into a PNG data URL: QRCoder builds the module matrix, each dark
 * module is painted as a black rectangle on a white bitmap of the requested size, and the PNG
 * bytes are base64 encoded.
 */
using System;
using System.Drawing;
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
            using (var image = new Bitmap(width, height))
            using (var png = new MemoryStream())
            {
                // The matrix is square, so its row count serves as the module count on both axes.
                var modules = data.ModuleMatrix;
                var count = modules.Count;
                using (var g = Graphics.FromImage(image))
                {
                    // A new Bitmap starts transparent, so clearing to white first is what colours
                    // the light modules and the border.
                    g.Clear(Color.White);
                    for (var y = 0; y < count; y++)
                    {
                        for (var x = 0; x < count; x++)
                        {
                            if (!modules[y][x]) continue;
                            // Edges come from integer division, so the modules tile the image
                            // exactly even when the size is not a multiple of count. With width
                            // 100 and count 29, x=0 spans 0..3, x=1 spans 3..6, and x=28 spans
                            // 96..100, so module widths differ by a pixel.
                            int left = x * width / count, top = y * height / count;
                            g.FillRectangle(Brushes.Black, left, top, (x + 1) * width / count - left,
                                (y + 1) * height / count - top);
                        }
                    }
                }
                image.Save(png, ImageFormat.Png);
                return new DataURL(Convert.ToBase64String(png.ToArray()), "image/png");
            }
        }
    }
}
