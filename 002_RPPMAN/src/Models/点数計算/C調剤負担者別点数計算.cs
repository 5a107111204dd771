/*
 * Derives one payer's share of a dispensing's points. Each component is copied from the full
 * points calculation when the dispensing is a burden target for that payer, and is zero otherwise.
 * For payers of kind 法別番号Types._28 whose reception's 調剤日 falls on or after a fixed cutoff, only
 * 薬剤料 is copied, and the preparation, addition and management components become zero. Each
 * component is computed on its first read and cached, so it reflects the dispensing's state at
 * that moment.
 */
using System;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.点数計算;

namespace RPPMAN.Models.点数計算
{
    public class C調剤負担者別点数計算 : C調剤点数計算Base, I調剤負担者別点数計算
    {
        private readonly ModelInterfaces.I公的負担 m_対象負担者;
        private int? m_薬剤調製料;
        private int? m_加算料;
        private int? m_薬剤料;
        private int? m_調剤管理料;
        private int? m_調剤管理料加算;

        internal C調剤負担者別点数計算(ModelInterfaces.I調剤 調剤, ModelInterfaces.I公的負担 対象負担者) : base(調剤)
        {
            m_対象負担者 = 対象負担者;
        }

        /// <summary>
        /// True only for kind _28 when a reception exists and its 調剤日 is on or after the cutoff. A
        /// missing reception gives false, which leaves the normal rules in force.
        /// </summary>
        private bool Is薬剤料のみ
        {
            get
            {
                if (m_対象負担者.Get種別() == 法別番号Types._28)
                {
                    var 受付 = m_調剤.Get受付();
                    return 受付 != null && 受付.調剤日 >= new DateTime(2023, 5, 8);
                }
                return false;
            }
        }

        public override int 薬剤調製料
        {
            get
            {
                if (m_薬剤調製料 == null)
                {
                    if (m_調剤.Is負担対象(m_対象負担者) && !Is薬剤料のみ)
                    {
                        m_薬剤調製料 = m_調剤.全点数計算.薬剤調製料;
                    }
                    else
                    {
                        m_薬剤調製料 = 0;
                    }
                }
                return m_薬剤調製料!.Value;
            }
        }

        public override int 加算料
        {
            get
            {
                if (m_加算料 == null)
                {
                    if (m_調剤.Is負担対象(m_対象負担者) && !Is薬剤料のみ)
                    {
                        m_加算料 = m_調剤.全点数計算.加算料;
                    }
                    else
                    {
                        m_加算料 = 0;
                    }
                }
                return m_加算料!.Value;
            }
        }

        public override int 薬剤料
        {
            get
            {
                if (m_薬剤料 == null)
                {
                    // Unlike the other components, this one ignores Is薬剤料のみ, so a kind _28 payer
                    // past the cutoff still receives the full drug points.
                    if (m_調剤.Is負担対象(m_対象負担者))
                    {
                        m_薬剤料 = m_調剤.全点数計算.薬剤料;
                    }
                    else
                    {
                        m_薬剤料 = 0;
                    }
                }
                return m_薬剤料.Value;
            }
        }

        /// <summary>
        /// Always zero for a per-payer breakdown, whatever the payer.
        /// </summary>
        public override int 選定療養薬剤料 => 0;

        public override int 調剤管理料
        {
            get
            {
                if (m_調剤管理料 == null)
                {
                    if (m_調剤.Is負担対象(m_対象負担者) && !Is薬剤料のみ)
                    {
                        m_調剤管理料 = m_調剤.全点数計算.調剤管理料;
                    }
                    else
                    {
                        m_調剤管理料 = 0;
                    }
                }
                return m_調剤管理料!.Value;
            }
        }

        public override int 調剤管理料加算
        {
            get
            {
                if (m_調剤管理料加算 == null)
                {
                    if (m_調剤.Is負担対象(m_対象負担者) && !Is薬剤料のみ)
                    {
                        m_調剤管理料加算 = m_調剤.全点数計算.調剤管理料加算;
                    }
                    else
                    {
                        m_調剤管理料加算 = 0;
                    }
                }
                return m_調剤管理料加算!.Value;
            }
        }
    }
}
