namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Enums
{
    /// <summary>
    /// 補足用法コード（処方せん CSV の用法補足レコード）。値はファイルに書かれた数字そのもの。
    /// </summary>
    public enum 補足用法コード
    {
    }

    /// <summary>
    /// 部位コード（処方せん CSV の用法補足レコード）。値はファイルに書かれた数字そのもの。
    /// </summary>
    public enum 部位コード
    {
    }

    /// <summary>
    /// 不均等時の補足用法コード（処方せん CSV の不均等レコード）。値はファイルに書かれた数字そのもの。
    /// </summary>
    public enum 不均等時の補足用法コード
    {
    }
}
