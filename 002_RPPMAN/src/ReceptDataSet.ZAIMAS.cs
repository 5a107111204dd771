namespace RPPMAN
{
    public partial class ReceptDataSet
    {
        partial class ZAIMASDataTable
        {
            /// <summary>
            /// A row whose kaisi_pos is a 用法コード: the column keeps the code's number as text, as
            /// 用法設定Dialog reads it back (int.TryParse). The migrations that build the tree add
            /// their leaves this way.
            /// </summary>
            public ZAIMASRow AddZAIMASRow(int bun_1, int bun_2, string bun_3, string zaikei, int search_1, int search_2, string bikou, Enums.用法コード kaisi_pos)
            {
                return AddZAIMASRow(bun_1, bun_2, bun_3, zaikei, search_1, search_2, bikou, ((int)kaisi_pos).ToString());
            }
        }
    }
}
