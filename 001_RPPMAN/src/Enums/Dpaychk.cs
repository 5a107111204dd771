namespace RPPMAN.Enums
{
    /// <summary>
    /// Member order fixes the underlying numbers 0 to 3, so reordering changes any stored values.
    /// </summary>
    public enum DpaychkTypes
    {
        六歳,
        まる福,
        まる免,
        乳公,
        // The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
        _53時間超CGM = 六歳,
        当該月21日以前受付調剤数量合計_前月別受付1日分合算 = まる福,
        当該月21日以降受付調剤数量合計_前月別受付三種分合算 = まる免,
        _53時間超CGM小児 = 乳公,
    }

    public enum ZainTypes
    {
        剤形,
        服用回数,
        使用時期,
        使用方法
    }

    public enum お薬手帳配置Types
    {
        A6ブロック,
        用紙の高さ
    }
}
