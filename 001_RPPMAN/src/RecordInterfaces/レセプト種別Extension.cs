/*
 * Joins 調剤 and three receipt-type enum values into one code string, each written as its integer
 * (":d").
 */
namespace RPPMAN.RecordInterfaces
{
    using Enums;

    public static class レセプト種別Extension
    {
        public static string GetText(this Iレセプト種別 self)
            => $"{点数表コード.調剤:d}{self.保険種別1:d}{self.公的負担者数:d}{self.本人_家族:d}";
        
    }
}
