/*
 * Internal enumeration with three values, ADDR, NAME and DATE, numbered 0 to 2.
 */
namespace RPPMAN.Models
{
    internal enum NoteSortTypes
    {
        ADDR = 0,
        NAME = 1,
        DATE = 2,
    }
}
