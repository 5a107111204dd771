/*
 * Editable view of one IMEDMASRow. Row and ID are read-only, while every other field is a settable
 * string.
 */
using RPPMAN.ReceptDataSetInterfaces;

namespace RPPMAN.ViewModels.Input
{
    public interface I医療機関ViewModel
        : IViewModel
    {
        IMEDMASRow Row { get; }

        /// <summary>
        /// A string here, while I医師ViewModel's 医療機関ID is an int.
        /// </summary>
        string ID { get; }

        string フリガナ { get; set; }
        string 医療機関名 { get; set; }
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
