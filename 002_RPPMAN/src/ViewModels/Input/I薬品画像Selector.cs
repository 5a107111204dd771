/*
 * Chooses one C薬品画像 from a given sequence; visible only inside the assembly.
 */
using System.Collections.Generic;
using RPPMAN.Models;

namespace RPPMAN.ViewModels.Input
{
    internal interface I薬品画像Selector
    {
        C薬品画像 Select(IEnumerable<C薬品画像> list);
    }
}
