/*
 * Turns an NsipsMessage into files on disk: WriteTo joins the Text of all records, encodes it in
 * the chosen mode, and writes it under a DATA subfolder, then creates a file of the same name
 * under INDEX. GetPaths picks the lowest sequence number that is free in both folders, so repeated
 * writes for one message don't collide. The three encoders share one shape: walk the string by
 * text elements, replace or compose what the target can't hold, then encode with a fallback that
 * turns any leftover unmappable char into ■.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace RPPMAN.Models.Nsips
{
    public class NsipsWriter
    {
        private readonly NsipsMessage message;

        public NsipsWriter(NsipsMessage message) => this.message = message;

        public void WriteTo(string directory, NsipsEncodeMode mode)
        {
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            GetPaths(directory, out var dataPath, out var indexPath);

            // Records are joined with no separator; an empty record list yields a data file
            // holding only the trailing 0x1A byte.
            var text = string.Join("", message.Records.Select(x => x.Text));
            // CreateNew throws IOException rather than overwrite if the file already exists.
            using (var dataFile = new FileStream(dataPath, FileMode.CreateNew))
            {
                var buffer = Encode(text, mode);
                dataFile.Write(buffer, 0, buffer.Length);
                dataFile.WriteByte((byte)0x1a);  // Ctrl+Z
            }

            // Creating the INDEX file claims the name there too, so the next GetPaths call moves
            // on to the next number.
            using (var indexFile = new FileStream(indexPath, FileMode.CreateNew))
            {
            }
        }

        /// <summary>
        /// Any mode other than MS932, SJIS or UTF8 throws NotImplementedException.
        /// </summary>
        public static byte[] Encode(string str, NsipsEncodeMode mode)
        {
            switch (mode)
            {
                case NsipsEncodeMode.MS932:
                    return EncodeMS932(str);
                case NsipsEncodeMode.SJIS:
                    return EncodeSJIS(str);
                case NsipsEncodeMode.UTF8:
                    return EncodeUTF8(str);
                default:
                    throw new NotImplementedException();
            }
        }

        private static byte[] EncodeMS932(string str)
        {
            var sb = new StringBuilder();
            var ee = StringInfo.GetTextElementEnumerator(str);
            while (ee.MoveNext())
            {
                var x = ee.GetTextElement();
                // A single UTF-16 char goes straight through; whatever code page 932 can't map
                // becomes ■ through the encoder fallback.
                if (x.Length == 1)
                {
                    sb.Append(x);
                }
                else if (char.IsSurrogatePair(x, 0))
                {
                    // サロゲート
                    sb.Append("■");
                }
                else
                {
                    // Other elements are a base char plus combining marks; NFC composes them where
                    // it can, e.g. か followed by U+3099 becomes the single char が, which 932 can
                    // encode.
                    sb.Append(x.Normalize(NormalizationForm.FormC));
                }
            }
            var p = Encoding.GetEncoding(
                932,
                new EncoderReplacementFallback("■"),
                new DecoderReplacementFallback("■"));
            return p.GetBytes(sb.ToString());
        }

        private static byte[] EncodeSJIS(string str)
        {
            var sb = new StringBuilder();
            var ee = StringInfo.GetTextElementEnumerator(str);
            while (ee.MoveNext())
            {
                var x = ee.GetTextElement();
                if (x.Length == 1)
                {
                    // Unlike EncodeMS932, single chars are also checked by IsSJIS, so a char that
                    // 932 can map but IsSJIS rejects is still replaced with ■.
                    if (IsSJIS(x))
                    {
                        sb.Append(x);
                    }
                    else
                    {
                        sb.Append("■");
                    }
                }
                else if (char.IsSurrogatePair(x, 0))
                {
                    // サロゲート
                    sb.Append("■");
                }
                else
                {
                    sb.Append(x.Normalize(NormalizationForm.FormC));
                }
            }
            var p = Encoding.GetEncoding(
                932,
                new EncoderReplacementFallback("■"),
                new DecoderReplacementFallback("■"));
            return p.GetBytes(sb.ToString());
        }

        /// <summary>
        /// Encodes the char as ISO-2022-JP with an exception fallback: an unmappable char throws
        /// and gives false, and the byte count tells a single-byte char from a two-byte JIS X 0208
        /// code wrapped in escape sequences.
        /// </summary>
        private static bool IsSJIS(string c)
        {
            var en = Encoding.GetEncoding(
                "iso-2022-jp",
                new EncoderExceptionFallback(),
                new DecoderExceptionFallback());
            try
            {
                var bb = en.GetBytes(c);
                switch (bb.Length)
                {
                    case 1:
                        // Only printable ASCII, 0x20 through 0x7E, passes, so a lone control char
                        // such as a tab gives false.
                        return (0x20 <= (int)bb[0] && (int)bb[0] <= 0x7E);
                    // Eight bytes are a 3-byte escape, two code bytes and a 3-byte escape back;
                    // the first code byte minus 0x20 is the row, e.g. 0x30 gives row 16, and rows
                    // 9–15 and above 84 are rejected.
                    case 8:
                        // ESC $ B
                        var b1 = (int)bb[3] - 0x20;
                        var b2 = (int)bb[4];
                        if (1 <= b1 && b1 <= 8)
                        {
                            // NEC特殊文字
                            return true;
                        }
                        if (16 <= b1 && b1 <= 47)
                        {
                            // 第1・第2水準
                            return true;
                        }
                        if (48 <= b1 && b1 <= 84)
                        {
                            // 第3・第4水準
                            return true;
                        }
                        return false;
                    default:
                        // 制御文字が来ることはない
                        return true;
                }
            }
            catch (EncoderFallbackException)
            {
                return false;
            }
        }

        private static byte[] EncodeUTF8(string str)
        {
            var sb = new StringBuilder();
            var ee = StringInfo.GetTextElementEnumerator(str);
            while (ee.MoveNext())
            {
                var x = ee.GetTextElement();
                // Unlike the 932 encoders, surrogate pairs are kept below, so chars outside the
                // Basic Multilingual Plane become 4-byte UTF-8 sequences.
                if (x.Length == 1)
                {
                    sb.Append(x);
                }
                else if (char.IsSurrogatePair(x, 0))
                {
                    // サロゲート
                    sb.Append(x);
                }
                else
                {
                    sb.Append(x.Normalize(NormalizationForm.FormC));
                }
            }
            var p = Encoding.GetEncoding(
                "UTF-8",
                new EncoderReplacementFallback("■"),
                new DecoderReplacementFallback("■"));
            return p.GetBytes(sb.ToString());
        }

        private void GetPaths(string directory, out string dataPath, out string indexPath)
        {
            var dataDir = Path.Combine(directory, "DATA");
            if (!Directory.Exists(dataDir))
            {
                Directory.CreateDirectory(dataDir);
            }
            var indexDir = Path.Combine(directory, "INDEX");
            if (!Directory.Exists(indexDir))
            {
                Directory.CreateDirectory(indexDir);
            }
            var i = 0;
            for (; ; )
            {
                // 区分Code, then 処方箋番号, then the counter as five digits: counter 0 gives
                // ...00000.txt, counter 12 gives ...00012.txt.
                var name = string.Format("{0}{1}{2:00000}.txt", message.区分Code, message.処方箋番号, i);
                dataPath = Path.Combine(dataDir, name);
                indexPath = Path.Combine(indexDir, name);
                // A number is taken only when it is free in both folders, so a leftover file in
                // either one forces the next number.
                if (!File.Exists(dataPath) && !File.Exists(indexPath))
                {
                    break;
                }
                i += 1;
            }
        }
    }
}
