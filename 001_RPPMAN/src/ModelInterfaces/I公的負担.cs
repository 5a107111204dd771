/*
 * Common base of insurer and public-expense entries: comparable, with a law category and total
 * points. The list pairs one insurer with numbered public expenses.
 */
using RPPMAN.Enums;
using System;
using System.Collections.Generic;

namespace RPPMAN.ModelInterfaces
{
    public interface I公的負担 : IComparable<I公的負担>, IUseDefaultTypeConverter
    {
        法別番号Types Get種別();

        int Get合計点数(I調剤報酬明細 明細);
    }

    public interface I公的負担List : IEnumerable<I公的負担>, IUseDefaultTypeConverter
    {
        I保険者 保険 { get; }

        I公費 Get公費(int n);

        int Count { get; }
    }
}
