namespace RPPMAN.Enums
{
    /// <summary>
    /// The values set the sort order, with the error case last.
    /// </summary>
    public enum 退職者レセプト種別Order
    {
        本人 = 0,
        被扶養者 = 1,
        こども = 2,
        エラー = 3,
    }
}
