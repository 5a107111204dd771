/*
 * Declares a receipt record that raises change notifications and holds split-dispensing points. It
 * records a doctor, prescription and dispensing dates, and a reception count, plus a 分割対象点数/分割後点数
 * pair for 保険 and for each of 公費1–4.
 */
using System;
using System.ComponentModel;
namespace RPPMAN.Records
{
    public interface I分割技術料Record :
        IReceptRecord,
        INotifyPropertyChanged
    {
        string 医師番号 { get; set; }
        DateTime 処方月日 { get; set; }
        DateTime 調剤月日 { get; set; }
        int 処方せん受付回 { get; set; }
        int 分割指示回数 { get; set; }
        /// <summary>
        /// Each point field is int?, so any of the 保険 or 公費 slots can hold no value.
        /// </summary>
        int? 保険_分割対象点数 { get; set; }
        int? 保険_分割後点数 { get; set; }
        int? 公費1_分割対象点数 { get; set; }
        int? 公費1_分割後点数 { get; set; }
        int? 公費2_分割対象点数 { get; set; }
        int? 公費2_分割後点数 { get; set; }
        int? 公費3_分割対象点数 { get; set; }
        int? 公費3_分割後点数 { get; set; }
        int? 公費4_分割対象点数 { get; set; }
        int? 公費4_分割後点数 { get; set; }
    }
}
