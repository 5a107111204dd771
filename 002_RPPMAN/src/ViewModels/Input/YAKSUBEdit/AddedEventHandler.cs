namespace RPPMAN.ViewModels.Input.YAKSUBEdit
{
    /// <summary>行が追加されたときに処理をするイベント。</summary>
    public delegate void AddedEventHandler(object sender, AddedEventArgs e);

}
