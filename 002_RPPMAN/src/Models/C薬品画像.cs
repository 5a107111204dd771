/*
 * Finds drug image files on disk for a drug and copies a chosen one into an override folder.
 * Lookups collect paths from three places in order: an image named by the receipt code, one named
 * by the 薬価基準 code, and images in each subfolder of YAKIMG_JIHOU named by YJ codes mapped from the
 * receipt code. The FindAll overloads turn those paths into C薬品画像 arrays, so the existence checks
 * run at that point.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Models
{
    public class C薬品画像
    {
        public string FileName { get; }

        public C薬品画像(string fileName)
        {
            FileName = fileName;
        }

        public static C薬品画像 [] FindAll(I医薬品 医薬品)
        {
            return FindAllPath(医薬品.Code, 医薬品.薬価基準コード).Select(fileName => new C薬品画像(fileName)).ToArray();
        }

        public static C薬品画像 [] FindAll(C医薬品マスター master)
        {
            return FindAllPath(master.医薬品コード, master.薬価基準コード).Select(fileName => new C薬品画像(fileName)).ToArray();
        }

        public static C薬品画像[] FindAllByYJコード(string YJコード)
        {
            return FindAllPath(0, new C薬価基準コード(YJコード)).Select(fileName => new C薬品画像(fileName)).ToArray();
        }

        public static IEnumerable<string> FindAllPath(int receptCode, I薬価基準コード 薬価基準Code)
        {
            // YJ codes are resolved eagerly here, while the file checks run lazily as the result
            // is enumerated.
            var yjCodes = YJMap.ReceptCodeToYJCodes(receptCode, 薬価基準Code); 

            return FindAllRecept(receptCode)
                .Concat(FindAll薬価基準( 薬価基準Code))
                .Concat(yjCodes.SelectMany(yjCode => FindAllJihou(yjCode)));
        }
        public static IEnumerable<string> FindAllRecept(int receptCode)
        {
            foreach (var type in new string[] { "YAKIMG_NOW" })
            {
                // Image names are the code followed by "0.jpg", and missing files are skipped.
                string fileName = $"{RPPMAN.Util.GetDataDirectory()}{type}\\{receptCode}0.jpg";
                if (!File.Exists(fileName)) continue;
                yield return fileName;
            }
        }

        public static IEnumerable<string> FindAll薬価基準(I薬価基準コード 薬価基準Code)
        {
            foreach (var type in new string[] { "YAKIMG_NOW" })
            {
                string fileName = $"{RPPMAN.Util.GetDataDirectory()}{type}\\{薬価基準Code}0.jpg";
                if (!File.Exists(fileName)) continue;
                yield return fileName;
            }
        }

        public static IEnumerable<string> FindAllJihou(string yjCode)
        {
            // Every subfolder is searched and each of the three extensions is tried, so one YJ
            // code may yield several files.
            var dirs = Directory.GetDirectories($"{RPPMAN.Util.GetDataDirectory()}YAKIMG_JIHOU");
            foreach (var dir in dirs)
            {
                foreach (var ext in new string[] { "JPG", "JPEG" ,"JFIF"})
                {
                    string fileName = $"{dir}\\{yjCode}.{ext}";
                    if (!File.Exists(fileName)) continue;
                    yield return fileName;
                }
            }
        }

        public void CopyToOverride(I医薬品 医薬品)
        {
            CopyToOverride(医薬品.Code);
        }

        public void CopyToOverride(C医薬品マスター master)
        {
            CopyToOverride(master.医薬品コード);
        }

        public void CopyToOverride(int code)
        {
            string destFileName = $"{RPPMAN.Util.GetDataDirectory()}YAKIMG_OVERRIDE\\{code}0.jpg";
            // Skips the copy when this image already is the override file, since File.Copy cannot
            // copy a file onto itself.
            if (FileName != destFileName)
            {
                // Overwrites any existing override, then resets its attributes to Normal, clearing
                // flags such as read-only that the source may have had.
                File.Copy(FileName, destFileName, true);
                File.SetAttributes(destFileName, FileAttributes.Normal);
            }
        }
    }
}
