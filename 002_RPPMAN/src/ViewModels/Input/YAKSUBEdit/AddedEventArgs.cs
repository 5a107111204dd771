/*
 * Event data carrying a single name supplied at construction.
 */
namespace RPPMAN.ViewModels.Input.YAKSUBEdit
{
    public class AddedEventArgs
    {
        public string Name { get; private set; }

        public AddedEventArgs(string name)
        {
            Name = name;
        }
    }
}
