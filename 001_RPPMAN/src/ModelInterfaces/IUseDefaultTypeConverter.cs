namespace RPPMAN.ModelInterfaces
{
    /// <summary>
    /// Marker for model types shown in data binding and property grids with the default
    /// TypeConverter; it declares no members.
    /// </summary>
    public interface IUseDefaultTypeConverter
    {
    }
}
