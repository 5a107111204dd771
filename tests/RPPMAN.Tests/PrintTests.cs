using System.Drawing;
using RPPMAN.Models;
using RPPMAN.Print;
using Xunit;

namespace RPPMAN.Tests
{
    public class PrintTests
    {
        // The e-お薬手帳 QR code: QRCode.cs calls qrcodelib.dll, which RPPMAN's config maps to
        // libqrencode; a text over 422 bytes is split into structured-append symbols of version 13
        // (69 modules), each drawn module by module.
        [Fact]
        public void QRCodeEncodesThroughLibqrencodeAndSplitsLongText()
        {
            var qrcode = new QRCode();
            qrcode.Encode(new string('1', 422) + "2");

            Assert.Equal(69, qrcode.Width);
            Assert.Equal(2, qrcode.Count);

            using (var bmp = new Bitmap(69, 69))
            using (var g = Graphics.FromImage(bmp))
            {
                qrcode.DrawTo(new GraphicsAdapter(g), 0, 0, 1, 1);
                // The top-left finder pattern: a dark corner module, a light ring inside it.
                Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(0, 0).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(1, 1).ToArgb());
            }
        }
    }
}
