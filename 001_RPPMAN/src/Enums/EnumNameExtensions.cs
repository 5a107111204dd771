using System;
using System.Reflection;

namespace RPPMAN
{
    /// <summary>
    /// Several enums here carry a value under more than one name (the names their callers use are
    /// added beside the declared members). Enum.ToString then gives any one of those names, so text
    /// that is shown or printed takes the name declared first for the value instead. The class is in
    /// the RPPMAN namespace so that every RPPMAN.* file sees it without a using directive.
    /// </summary>
    public static class EnumNameExtensions
    {
        public static string 宣言名(this Enum value)
        {
            // GetFields returns the members in declaration order, so the first match is the name
            // declared first.
            foreach (var field in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (Equals(field.GetValue(null), value))
                {
                    return field.Name;
                }
            }
            return value.ToString();
        }
    }
}
