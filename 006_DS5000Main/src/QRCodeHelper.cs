/*
 * Turns text into a QR code image for WPF. QRCoder builds the code and draws a GDI+ bitmap, which
 * is re-encoded through a memory stream into a BitmapImage.
 */
namespace DS5000Main
{
    using QRCoder;
    using System;
    using System.Drawing;
    using System.Windows.Media.Imaging;
    using System.IO;

    public class QRCodeHelper
    {
        public static BitmapImage GenerateQRCode(string text)
        {
            var qrGen = new QRCodeGenerator();
            // ECC level Q lets the code still be read with about a quarter of it damaged, at the
            // cost of a larger symbol.
            var qrCode = qrGen.CreateQrCode(text, QRCodeGenerator.ECCLevel.Q);

            // QRCodeオブジェクトからBitmap画像として書き出し
            var qrCodeImage = new QRCode(qrCode);
            // Each module is drawn 20 pixels wide, so image size grows with the module count.
            Bitmap qrCodeBmp = qrCodeImage.GetGraphic(20);
            return Convert(qrCodeBmp);
        }

        private static BitmapImage Convert(Bitmap bmp)
        {
            MemoryStream memo = new MemoryStream();
            bmp.Save(memo, System.Drawing.Imaging.ImageFormat.Bmp);

            var bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            // Save leaves the stream positioned at its end, so it must be rewound before the
            // decoder reads it.
            memo.Seek(0, SeekOrigin.Begin);
            bitmapImage.StreamSource = memo;
            bitmapImage.EndInit();
            return bitmapImage;
        }
    }
}
