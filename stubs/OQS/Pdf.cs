using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace OQS
{
	/// <summary>
	/// 1ページのPDFを書く。文字は埋め込まない日本語フォント(HeiseiKakuGo-W5、UniJIS-UCS2-H)で、
	/// 1行ずつ上から並べる
	/// </summary>
	static class Pdf
	{
		public static byte[] Write(IEnumerable<string> lines)
		{
			var content = new StringBuilder("BT /F1 11 Tf 50 790 Td 16 TL\n");
			foreach (var line in lines)
			{
				content.Append('<');
				foreach (var b in Encoding.BigEndianUnicode.GetBytes(line))
				{
					content.Append(b.ToString("X2", CultureInfo.InvariantCulture));
				}
				content.Append("> Tj T*\n");
			}
			content.Append("ET");

			var objects = new[]
			{
				"<< /Type /Catalog /Pages 2 0 R >>",
				"<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
				"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 7 0 R >>",
				"<< /Type /Font /Subtype /Type0 /BaseFont /HeiseiKakuGo-W5 /Encoding /UniJIS-UCS2-H /DescendantFonts [5 0 R] >>",
				"<< /Type /Font /Subtype /CIDFontType0 /BaseFont /HeiseiKakuGo-W5 /CIDSystemInfo << /Registry (Adobe) /Ordering (Japan1) /Supplement 2 >> /FontDescriptor 6 0 R /DW 1000 /W [1 95 500] >>",
				"<< /Type /FontDescriptor /FontName /HeiseiKakuGo-W5 /Flags 4 /FontBBox [-92 -250 1010 922] /ItalicAngle 0 /Ascent 752 /Descent -221 /CapHeight 737 /StemV 114 >>",
				$"<< /Length {content.Length} >>\nstream\n{content}\nendstream",
			};

			var pdf = new StringBuilder("%PDF-1.4\n");
			var offsets = new List<int>();
			for (int i = 0; i < objects.Length; i++)
			{
				offsets.Add(pdf.Length);
				pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
			}
			var xref = pdf.Length;
			pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
			foreach (var offset in offsets)
			{
				pdf.Append(offset.ToString("0000000000", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
			}
			pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
			// Everything above is ASCII (the text is hex), so characters and bytes count alike.
			return Encoding.ASCII.GetBytes(pdf.ToString());
		}
	}
}
