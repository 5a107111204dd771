/*
 * A comment model holding a comment code and its text. Equality and hashing use only those two
 * values, and it never reports warning or error text.
 */
using System.Data.SqlTypes;
using RPPMAN.ModelInterfaces;
using RPPMAN.ReceptDataSetInterfaces;

namespace RPPMAN.Models
{
    public class Cコメント : ModelBase<IRPPSTMINFORow>, RPPMAN.ModelInterfaces.Iコメント
    {
        /// <summary>
        /// コメントコード
        /// </summary>
        public Enums.コメントコード コメントコード { get; set; }
        /// <summary>
        /// 文字データ
        /// </summary>
        public string 文字データ { get; set; }

        /// <summary>
        /// .ctor
        /// </summary>
        internal Cコメント(ModelSet modelset)
            : base(modelset)
        {
        }

        /// <summary>
        /// Hash値を計算する
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return 0
                ^ コメントコード.GetHashCode()
                ^ 文字データ.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Any Iコメント implementation can compare equal, not only Cコメント. The code must match, and
            // the text must match by ordinary string equality.
            Iコメント modelRPP = obj as Iコメント;
            if (modelRPP == null)
            {
                return false;
            }
            if (コメントコード != modelRPP.コメントコード)
            {
                return false;
            }
            if (文字データ != modelRPP.文字データ)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Comments carry nothing to validate, so the warning and error texts are both empty.
        /// </summary>
        public override string GetWarningText()
        {
            return "";
        }

        public override string GetErrorText()
        {
            return "";
        }
    }
}
