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
        乳公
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
