/*
 * Describes a patient model whose children are I受付 receptions. It carries a print offset,
 * confirmation flags and qualification state, and GetGrpcod returns an IGrpcod.
 */
using RPPMAN.ModelInterfaces;
using RPPMAN.ReceptDataSetInterfaces;
using System;

namespace RPPMAN.ModelInterfaces
{
    public interface I患者: ICompositeModelBase<IPATMASRow, IRPPSTMHISTRow, I受付>, IPersonModelBase
    {
        int ID { get; }
        int 薬歴印刷行オフセット { get; set; }
        bool 高齢者負担割合確認済 { get; set; }
        string Comment { get; set; }

        bool Is後期高齢者負担割合確認が必要();
        bool Is高齢者負担割合確認が必要();
        IGrpcod GetGrpcod();
        /// <summary>
        /// 資格確認日 is nullable, so a patient can lack a confirmation date whatever 資格あり holds.
        /// </summary>
        DateTime? 資格確認日 { get; set; }
        bool 資格あり { get; set; }
    }
}
