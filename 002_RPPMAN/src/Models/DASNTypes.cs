/*
 * Internal enumeration with seven values, DASN1 through TIIKI, numbered 0 to 6.
 */
namespace RPPMAN.Models
{
    internal enum DASNTypes
    {
        DASN1 = 0,
        DIIN = 1,
        DASN5 = 2,
        DHIZUKE = 3,
        RUIKEI = 4,
        KOUHI = 5,
        TIIKI = 6,
    }
}
