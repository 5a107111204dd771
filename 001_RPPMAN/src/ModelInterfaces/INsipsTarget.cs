/*
 * One NSIPS target: a read-only index plus an editable name and an enabled flag.
 */
namespace RPPMAN.ModelInterfaces
{
    public interface INsipsTarget
    {
        int Index { get; }

        bool IsEnabled { get; set; }

        string Name { get; set; }
    }
}
