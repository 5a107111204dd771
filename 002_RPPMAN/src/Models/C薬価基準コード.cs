/*
 * Wraps a 薬価基準コード string and reads parts of it by position. The first four characters are 薬効,
 * indices 4 to 6 are 成分, the first seven together are 薬効成分, and the eighth character is a form
 * letter mapped to 形状Types. Null, empty or too-short text gives null or 不明 from these properties
 * instead of throwing. Equality and hashing use the text, and Is湿布薬 combines 成分, the form letter
 * and 薬効.
 */
using System;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Models
{
    /// <summary>薬価基準コード（医薬品コード/医療機器コード）</summary>
    public class C薬価基準コード : I薬価基準コード, IUseDefaultTypeConverter
    {
        /// <summary>薬価基準コード（医薬品コード/医療機器コード）</summary>
        private readonly string _data;

        public C薬価基準コード(string data)
        {
            // Stored as given; ToString returns it unchanged.
            _data = data;
        }

        /// <summary>薬価基準コードの文字列を取得する</summary>
        /// <returns>薬価基準コードの文字列</returns>
        public override string ToString()
        {
            return _data;
        }

        /// <summary>ハッシュコードを取得する</summary>
        /// <returns>ハッシュコード</returns>
        public override int GetHashCode()
        {
            return _data.GetHashCode();
        }

        /// <summary>比較する</summary>
        /// <param name="obj">比較する対象</param>
        /// <returns>比較結果</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // Compares against obj.ToString(), so an instance equals another instance, or a plain
            // string, with the same text.
            return _data.Equals(obj.ToString());
        }

        /// <summary>薬効コードを取得する</summary>
        public string 薬効
        {
            get
            {
                if (string.IsNullOrEmpty(_data))
                    return null;
                if (_data.Length < 4)
                    return null;
                // For example, 1234567F01 gives 1234, and text shorter than four characters gives
                // null.
                return _data.Substring(0, 4);
            }
        }

        /// <summary>成分コードを獲得する</summary>
        public string 成分
        {
            get
            {
                if (string.IsNullOrEmpty(_data))
                    return null;
                if (_data.Length < 7)
                    return null;
                // Takes characters at indices 4 to 6, so 1234567F01 gives 567.
                return _data.Substring(4, 3);
            }
        }

        /// <summary>薬効成分コードを取得する</summary>
        public string? 薬効成分
        {
            get
            {
                if (string.IsNullOrEmpty(_data))
                    return null;
                if (_data.Length < 7)
                    return null;
                return _data.Substring(0, 7);
            }
        }

        /// <summary>形状を取得する</summary>
        public 形状Types 形状
        {
            get
            {
                if (string.IsNullOrEmpty(_data))
                    return 形状Types.不明;
                if (_data.Length < 8)
                    return 形状Types.不明;

                // The eighth character picks the form: 1234567F01 gives F and so 注射剤, and letters
                // without a case here, including lower case, give 不明.
                switch (_data.Substring(7, 1))
                {
                    case "A":
                    case "B":
                    case "C":
                    case "D":
                    case "E":
                        return 形状Types.内用剤;
                    case "F":
                    case "G":
                    case "H":
                    case "I":
                    case "J":
                    case "K":
                    case "L":
                        return 形状Types.注射剤;
                    case "M":
                    case "N":
                    case "O":
                    case "P":
                    case "S":
                        return 形状Types.外用剤;
                    case "Q":
                        return 形状Types.歯科用薬剤;
                    case "R":
                        return 形状Types.歯科用材料;
                    case "T":
                    case "X":
                        return 形状Types.その他;
                    default:
                        return 形状Types.不明;
                }
            }
        }

        private bool Is外用薬()
        {
            int code;
            // A 成分 that is null or not numeric gives false; otherwise the result is true for 700
            // to 999 inclusive.
            if (!int.TryParse(成分, out code))
                return false;

            return 700 <= code && code <= 999;
        }

        /// <summary>湿布薬（貼付剤）かどうかを返す</summary>
        /// <returns>湿布薬かどうか</returns>
        public bool Is湿布薬()
        {
            // Is外用薬 runs first, so codes shorter than seven characters return false before
            // Substring(7, 1) is reached.
            return this.Is外用薬() && _data.Substring(7, 1) == "S" && this.薬効.StartsWith("264");
        }
    }
}
