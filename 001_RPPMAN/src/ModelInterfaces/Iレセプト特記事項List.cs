/*
 * Read-only indexed view with a count and a membership test; ExcludeLocal returns another list of
 * the same interface.
 */
using RPPMAN.Enums;
using System.Collections;
using System.Collections.Generic;

namespace RPPMAN.ModelInterfaces
{
    /// <summary>
    /// レセプト特記事項コードのList
    /// </summary>
    public interface Iレセプト特記事項List : IEnumerable, IUseDefaultTypeConverter
    {
        レセプト特記事項コード this[int index] { get; }

        int Count { get; }

        bool Contains(レセプト特記事項コード code);

        Iレセプト特記事項List ExcludeLocal();
    }
}
