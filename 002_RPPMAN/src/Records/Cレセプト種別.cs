/*
 * Holds the four codes of a receipt type and writes them as one run of digits. The first code is
 * fixed to pharmacy dispensing; the others are an insurance type, a public payer count and an
 * insured/family category. Equality and hashing use the same four values. The static helpers
 * choose the insured/family category from the insurer, birth date and dispensing month.
 */
using System;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.RecordInterfaces;

namespace RPPMAN.Records
{
	/// <summary>
	/// レセプト種別 レコード
	/// </summary>
    public class Cレセプト種別 : Iレセプト種別
    {
        // ----------
        /* 内部 定数 */

        readonly 点数表コード m_種別 = 点数表コード.薬局調剤;
        readonly 保険種別1コード m_保険種別1;
        readonly int m_公的負担者数;
        readonly 本人_家族コード m_本人_家族;
        // ----------
        /* ？ プロパティ */

        #region プロパティ
        public 保険種別1コード 保険種別1 { get { return m_保険種別1; } }
        public int 公的負担者数 { get { return m_公的負担者数; } }
        public 本人_家族コード 本人_家族 { get { return m_本人_家族; } }
        #endregion
        // ----------
        /* ？ 初期化 */

        #region 初期化

        public Cレセプト種別(保険種別1コード 保険種別1, int 公的負担者数, 本人_家族コード 本人_家族)
        {
            this.m_保険種別1 = 保険種別1;
            this.m_公的負担者数 = 公的負担者数;
            this.m_本人_家族 = 本人_家族;
        }
        #endregion
        // ----------


        public override string ToString()
        {
            // Each code is written as its plain numeric value without padding, so 4, 1, 2 and 8
            // give "4128", and a two-digit value makes the string longer.
            return string.Format("{0:d}{1:d}{2:d}{3:d}",
                m_種別, m_保険種別1, m_公的負担者数, m_本人_家族);
        }

        #region [static] 編集ユーティリティー
        static internal RPPMAN.Enums.本人_家族コード Get本人_家族(
            I保険者 保険,
            DateTime 生年月日,
            DateTime 調剤年月)
        {
            // 保険がなければ「本人」とする
            if (保険 == null) return 本人_家族コード.本人;

            // 老人訂正版では75歳、経過措置の高齢受給者はを超えているか
            if (Is老人医療(保険))
            {
                // The elderly check runs before the child and insured checks, so it wins when
                // several apply; the working-level income flag picks between the two elderly
                // codes.
                return 保険.Is現役並み所得者 ? 本人_家族コード.本人老入高制 : 本人_家族コード.本人老入高非;
            }

            // 6歳に達する日以後の最初の3月までは子
            if (Isこども医療(生年月日, 調剤年月))
            {
                return 本人_家族コード.子;
            }

            if (保険.Is被保険者本人)
            {
                return 本人_家族コード.本人;
            }

            // それ以外は家族
            return 本人_家族コード.家族;
        }

        /// <summary>
        /// こども医療かどうか
        /// </summary>
        /// <param name="生年月日"></param>
        /// <param name="調剤年月">1日以降の年月</param>
        /// <returns></returns>
        static internal bool Isこども医療(DateTime 生年月日, DateTime 調剤年月)
        {
            // 対象年齢は6歳に達する日以後の最初の3月まで
            var 満6歳前日 = 生年月日.AddYears(6).AddDays(-1);
            DateTime 対象終了日;
            // A birthday on April 1 puts the day before the sixth birthday on March 31, so
            // coverage ends April 1 of that year. A May birthday puts that day in May, so coverage
            // runs to April 1 of the next year.
            if (満6歳前日.Month <= 3)
            {
                対象終了日 = new DateTime(満6歳前日.Year, 4, 1);
            }
            else
            {
                対象終了日 = new DateTime(満6歳前日.Year + 1, 4, 1);
            }
            // The comparison is strict, so a dispensing month starting April 1 of the end year no
            // longer counts as child care.
            return 調剤年月 < 対象終了日;
        }

        /// <summary>
        /// 老人医療かどうか
        /// </summary>
        /// <param name="保険"></param>
        /// <returns></returns>
        static private bool Is老人医療(I保険者 保険)
        {
            RPPMAN.Enums.法別番号Types codeOrNull = 保険.Get種別();
            if (codeOrNull == RPPMAN.Enums.法別番号Types.老人)
                return true;

            // 旧レセプトの場合、種別が取れないので
            if (保険.Is高齢受給者)
            {
                return true;
            }

            return false;
        }
        #endregion

        public override int GetHashCode()
        {
            // XORs the same four fields that Equals compares, so equal objects get equal hashes;
            // the leading 0 changes nothing.
            return 0 ^ m_種別.GetHashCode() ^ m_保険種別1.GetHashCode() ^ m_公的負担者数.GetHashCode() ^ m_本人_家族.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj is Cレセプト種別 tmp)
            {
                if (m_種別 != tmp.m_種別) return false;
                if (m_保険種別1 != tmp.m_保険種別1) return false;
                if (m_公的負担者数 != tmp.m_公的負担者数) return false;
                if (m_本人_家族 != tmp.m_本人_家族) return false;

                return true;
            }
            return false;
        }
    }
}
