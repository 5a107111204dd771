/*
 * Contract for medical-institution list entries, met by row wrappers and the new-entry marker: ID,
 * kana and name are read-only here, while address, contact and code fields are settable.
 */
using RPPMAN.ReceptDataSetInterfaces;

namespace RPPMAN.ViewModels.Input
{
    public interface I医療機関ViewModel: IViewModel
    {
        IMEDMASRow Row { get; }
        string ID { get; }
        string フリガナ { get; }
        string 医療機関名 { get; }
        string 郵便番号 { get; set; }
        string 住所1 { get; set; }
        string 住所2 { get; set; }
        string 電話番号 { get; set; }
        string FAX番号 { get; set; }
        string メモ { get; set; }
        string 都道府県 { get; set; }
        string 点数表 { get; set; }
        string コード { get; set; }
    }
}
