/*
 * Computes the point totals for one reception, generic over the numeric type T, by asking a
 * derived class for the basic fee, its additions and the management fee, and summing per-row
 * figures from the reception's dispensing rows. Every derived figure is computed on first read and
 * then cached in a nullable field. 合計 adds the technical fee, the management fee and the drug fee.
 * When a child prescription carries a 分割指示, 合計 swaps the split-target portion (Get分割対象) for its
 * divided share (Get分割後).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RPPMAN.ModelInterfaces.点数計算;
using RPPMAN.ModelInterfaces;
using RPPMAN.Enums;

namespace RPPMAN.Models.点数計算
{
    /// <summary>
    /// 調剤点数計算処理の実装抽象クラス
    /// </summary>
    public abstract class C受付計算<T> : I受付計算<T>
        where T : struct
    {
        /// <summary>
        /// Source of rows, child prescriptions and 調剤日; Get分割対象 treats a null reception as "no
        /// split".
        /// </summary>
        protected readonly I受付 m_受付;
        //フィールド処理
        private IEnumerable<I調剤計算<T>> m_全調剤_自動生成込み;
        /// <summary>
        /// Each cache stays null until its property is first read. Nothing resets it, so later
        /// changes to the reception are not reflected in values already computed.
        /// </summary>
        private T? m_合計 = null;
        private T? m_調剤技術料_加算込み = null;
        private T? m_調剤基本料_加算込み = null;
        private T? m_薬剤調製料_加算込み = null;
        private T? m_薬剤調製料_基本点 = null;
        private T? m_加算料 = null;
        private T? m_薬剤料 = null;
        private T? m_選定療養薬剤料 = null;
        //抽象プロパティ
        public abstract T 調剤基本料_基本点 { get; }
        public abstract T 調剤基本料加算 { get; }
        public abstract T 調剤基本料加算_分割対象 { get; }
        public abstract T 薬学管理料 { get; }
        public abstract T 薬学管理料_分割対象 { get; }
        //抽象メソッド
        protected abstract I調剤計算<T> Get調剤計算(I調剤 調剤);
        /// <summary>
        /// Used only by Get分割後 to split the target by the instruction count; the derived class
        /// decides how division and rounding work for T.
        /// </summary>
        protected abstract T Divide(T a, decimal b);


        internal C受付計算(I受付 受付)
        {
            this.m_受付 = 受付;
        }

        //自動生成像
        private IEnumerable<I調剤計算<T>> 全調剤_自動生成込み
        {
            get
            {
                if (this.m_全調剤_自動生成込み == null)
                {
                    var temp = new List<I調剤計算<T>>();
                    foreach (I調剤 item in this.m_受付.Get全調剤_自動生成込み())
                    {
                        temp.Add(Get調剤計算(item));
                    }
                    this.m_全調剤_自動生成込み = temp;
                }
                return this.m_全調剤_自動生成込み;
            }
        }

        public virtual T 合計
        {
            get
            {
                if (!this.m_合計.HasValue)
                {
                    T calc = Util.Sum(this.調剤技術料_加算込み, this.薬学管理料, this.薬剤料);  // 特材料は含まない
                    T? divide対象 = this.Get分割対象();
                    T? divide後 = this.Get分割後();
                    // Both values are non-null only for a split instruction with a nonzero target.
                    // For example, calc 500 with target 300 and divided share 100 gives 500 - 300
                    // + 100 = 300. dynamic is needed because arithmetic operators cannot be
                    // applied to a generic T directly.
                    if (divide対象.HasValue && divide後.HasValue)
                    {
                        calc -= (dynamic)divide対象.Value;
                        calc += (dynamic)divide後.Value;
                    }
                    this.m_合計 = calc;
                }
                return this.m_合計.Value;
            }
        }

        /// <summary>
        /// 分割指示対象の総計算対象を自動生成した調剤に対して取得する
        /// </summary>
        /// <returns>null = 分割指示ではないため比較対象なし</returns>
        public T? Get分割対象()
        {
            if (this.m_受付 == null) { return null; }

            // The split target is computed only when at least one child prescription is a 分割指示.
            if (this.m_受付.Children.Any(x => x.指示種別 == Enums.指示種別コード.分割指示))
            {
                T calc = Util.Sum(
                    this.調剤基本料_基本点,
                    this.調剤基本料加算_分割対象,
                    this.薬学管理料_分割対象
                );

                foreach(I調剤 行 in this.m_受付.Get全調剤())
                {
                    I調剤計算<T> 計算 = Get調剤計算(行);
                    calc = Util.Sum(calc, 計算.薬剤調製料, 計算.加算料);
                }

                //計算結果が0の場合
                bool is0 = calc.Equals(default(T));
                // A zero target is reported as null, so 合計 is left uncorrected.
                if (is0)
                {
                    return null;
                }

                return calc;
            } else
            {
                return null;
            }
        }

        /// <summary>
        /// 分割指示時の比較対象値を自動生成した調剤に対して取得する
        /// </summary>
        public T? Get分割後()
        {
            // Not cached: the target is recomputed on every call.
            T? divided = this.Get分割対象();
            if (!divided.HasValue) { return null; }

            // First cannot fail here, because a non-null target already implies a child with 分割指示
            // exists.
            I処方せん firstRow = this.m_受付.Children.First(x => x.指示種別 == Enums.指示種別コード.分割指示);
            int? divideCount = firstRow.分割指示回数;

            //分割回数が得られない場合は算出できない
            if (!divideCount.HasValue) {  return null; }

            // ［１４年改定］ 令和4年度以降は算定回数で割る
            if (this.m_受付 != null && Util.Get改定(this.m_受付.調剤日) >= 改定.Y14)
            {
                return this.Divide(divided.Value, divideCount.Value);
            }

            //修正：編1に基づき「2等分」「3等分」を分ける。
            switch (divideCount)
            {
                case 2:
                    return this.Divide(divided.Value, 2);
                case int i when (i >= 3):
                    return this.Divide(divided.Value, 3);
                default:
                    // 0回除算や1回の場合は計算しない
                    return null;
            }
        }


        //以下計算処理
        //--------------------------------------------
        public T 調剤技術料_加算込み
        {
            get
            {
                if (!this.m_調剤技術料_加算込み.HasValue)
                {
                    // The fees are layered: 調剤技術料 = 調剤基本料_加算込み + 薬剤調製料_加算込み, and each of those
                    // layers is cached separately.
                    this.m_調剤技術料_加算込み = Util.Sum(this.調剤基本料_加算込み, this.薬剤調製料_加算込み);
                }
                return this.m_調剤技術料_加算込み.Value;
            }
        }
        public T 調剤基本料_加算込み
        {
            get
            {
                if (!this.m_調剤基本料_加算込み.HasValue)
                {
                    this.m_調剤基本料_加算込み = Util.Sum(this.調剤基本料_基本点, this.調剤基本料加算);
                }
                return this.m_調剤基本料_加算込み.Value;
            }
        }
        public T 薬剤調製料_加算込み
        {
            get
            {
                if (!this.m_薬剤調製料_加算込み.HasValue)
                {
                    this.m_薬剤調製料_加算込み = Util.Sum(this.薬剤調製料_基本点, this.加算料);
                }
                return this.m_薬剤調製料_加算込み.Value;
            }
        }
        public T 薬剤調製料_基本点
        {
            get
            {
                if (!this.m_薬剤調製料_基本点.HasValue)
                {
                    this.m_薬剤調製料_基本点 = this.全調剤_自動生成込み.Sum(調剤 => 調剤.薬剤調製料);
                }
                return this.m_薬剤調製料_基本点.Value;
            }
        }
        public T 加算料
        {
            get
            {
                if (!this.m_加算料.HasValue)
                {
                    this.m_加算料 = this.全調剤_自動生成込み.Sum(調剤 => 調剤.加算料);
                }
                return this.m_加算料.Value;
            }
        }
        public T 薬剤料
        {
            get
            {
                if (!this.m_薬剤料.HasValue)
                {
                    this.m_薬剤料 = this.全調剤_自動生成込み.Sum(調剤 => 調剤.薬剤料);
                }
                return this.m_薬剤料.Value;
            }
        }
        public T 選定療養薬剤料
        {
            get
            {
                if (!this.m_選定療養薬剤料.HasValue)
                {
                    this.m_選定療養薬剤料 = this.全調剤_自動生成込み.Sum(調剤 => 調剤.選定療養薬剤料);
                }
                return this.m_選定療養薬剤料.Value;
            }
        }
    }
}
