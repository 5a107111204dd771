/*
 * A message carrying a file name, which starts as null and can be set after creation.
 */
namespace RPPMAN.ViewModels
{
    public class SelectLoadFileMessage
    {
        public SelectLoadFileMessage()
        {
            FileName = null;
        }

        public string FileName { get; set; }
    }
}
