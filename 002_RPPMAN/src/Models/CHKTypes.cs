/*
 * Internal enumeration with six values, KEI1 through SEARCH, numbered 0 to 5.
 */
namespace RPPMAN.Models
{
    internal enum CHKTypes
    {
        KEI1 = 0,
        KEI2 = 1,
        KEI3 = 2,
        KEI4 = 3,
        KAN = 4,
        SEARCH = 5,
    }
}
