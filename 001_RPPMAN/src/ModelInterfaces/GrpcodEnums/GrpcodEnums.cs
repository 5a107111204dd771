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
        // The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
        その他 = 自費,
        健保 = 社保,
        後期高齢 = 後期高齢者,
        長寿 = 後期高齢者,
        公費のみ = 6,
    }
    public enum 医療制度Types
    {
        老人と公費 = 0,
        老人 = 1,
        なし = 2,
        公費 = 3,
        乳障母傷 = 4,
        // The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
        公費以外 = なし,
        公費併用 = 公費,
        公費乳幼母傷 = 乳障母傷,
        公費単独 = 5,
        公費以外医私賛 = 6,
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
