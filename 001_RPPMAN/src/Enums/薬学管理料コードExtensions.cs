/*
 * Says whether a 薬学管理料コード is subject to 分割: every code is, except the five 服薬情報等提供料 codes listed,
 * including the old 臨コ code.
 */
namespace RPPMAN.Enums
{
    public static class 薬学管理料コードExtensions
    {
        public static bool Is分割対象(this 薬学管理料コード self)
        {
            switch (self)
            {
                case 薬学管理料コード.服薬情報等提供料:
                case 薬学管理料コード.服薬情報等提供料１:
                case 薬学管理料コード.服薬情報等提供料２:
                case 薬学管理料コード.服薬情報等提供料１_臨コ_旧コード:
                case 薬学管理料コード.服薬情報等提供料３:
                    return false;
                default:
                    return true;
            }
        }
    }
}
