/*
 * Marks every 調剤基本料加算コード as subject to 分割 except 調剤感染症対策実施加算.
 */
namespace RPPMAN.Enums
{
    public static class 調剤基本料加算コードExtensions
    {
        public static bool Is分割対象(this 調剤基本料加算コード self)
        {
            switch (self)
            {
                case 調剤基本料加算コード.調剤感染症対策実施加算:
                    return false;
                default:
                    return true;
            }
        }
    }
}
