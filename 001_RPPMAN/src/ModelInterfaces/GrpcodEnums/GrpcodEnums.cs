using RPPMAN.Enums;

namespace RPPMAN.ModelInterfaces.GrpcodEnums
{
    /// <summary>
    /// Insurance category; 自費 is 0, so it is the default for an unset value.
    /// </summary>
    public enum 保険区分Types
    {
        自費 = 0,
        社保 = 1,
        国保 = 2,
        退職者 = 3,
        国保組合 = 4,
        後期高齢者 = 5,
    }
    public enum 医療制度Types
    {
        老人と公費 = 0,
        老人 = 1,
        なし = 2,
        公費 = 3,
        乳障母傷 = 4
    }
    /// <summary>
    /// Starts at 1, so an unset 0 is not a defined member.
    /// </summary>
    public enum 本人家族Types
    {
        本人 = 1,
        家族 = 2,
    }
}
