/*
 * Internal enumeration with three values, LONG, BOOK and GUIDE, numbered 0 to 2.
 */
namespace RPPMAN.Models
{
    internal enum NoteTypes
    {
        LONG = 0,
        BOOK = 1,
        GUIDE = 2,
    }
}
