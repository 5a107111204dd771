using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using RPPMAN.Enums;
using Xunit;

namespace RPPMAN.Tests
{
    public class EnumsTests
    {
        // The revision in force on a date is the newest one whose first day is on or before it;
        // dates before the first revision the program knows (2008-04) get that first one.
        [Theory]
        [InlineData(2000, 1, 1, 改定.H20_04)]
        [InlineData(2008, 4, 1, 改定.H20_04)]
        [InlineData(2010, 3, 31, 改定.H20_04)]
        [InlineData(2010, 4, 1, 改定.H22_04)]
        [InlineData(2022, 9, 30, 改定.R04_04)]
        [InlineData(2022, 10, 1, 改定.R04_10)]
        [InlineData(2024, 3, 31, 改定.R05_04)]
        [InlineData(2024, 4, 1, 改定.R06_04)]
        [InlineData(2024, 5, 31, 改定.R06_04)]
        [InlineData(2024, 6, 1, 改定.R06_06)]
        [InlineData(2025, 3, 31, 改定.R06_06)]
        [InlineData(2025, 4, 1, 改定.R07_04)]
        [InlineData(2030, 1, 1, 改定.R07_04)]
        public void RevisionInForceOnDate(int year, int month, int day, 改定 expected)
        {
            var date = new DateTime(year, month, day);
            Assert.Equal(expected, LibUtil.Get改定(date));
            Assert.Equal(expected, date.Get改定());
        }

        // A second name for a revision is the same revision: its start date and its
        // drug-price flag are read from whichever name the value is looked up by.
        [Fact]
        public void RevisionAliasesCarryTheDatesOfTheirRevision()
        {
            foreach (var field in typeof(改定).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var first = FirstDeclared(typeof(改定), field.GetValue(null));
                Assert.Equal(Date(first), Date(field));
                Assert.Equal(first.IsDefined(typeof(改定Extensions.医薬品改定なしAttribute), false),
                    field.IsDefined(typeof(改定Extensions.医薬品改定なしAttribute), false));
            }
            Assert.Equal(new DateTime(2018, 4, 1), 改定.平成30年度改定.Get改定日());
            Assert.True(改定.H27_01 == 改定.平成27年度 && !改定.平成27年度.has医薬品改定());
        }

        // Printed labels use the name a value was declared with, not a second name added for
        // callers (the 調剤料 line prints 内服薬, the 時間外 line 休日受付).
        [Fact]
        public void DisplayNameIsTheNameDeclaredFirst()
        {
            Assert.Equal("内服", 剤形コード.内用.宣言名());
            Assert.Equal("休日加算", 時間加算区分コード.休日.宣言名());
            Assert.Equal("公費_12_生活保護法１５条医療扶助", 法別番号Types.生活保護.宣言名());
        }

        // 薬学管理料コード members named like _440000810 are 調剤行為マスター codes: the value is
        // the code itself.
        [Fact]
        public void PharmacyManagementFeeCodesAreTheirMasterCodes()
        {
            var numeric = Enum.GetNames(typeof(薬学管理料コード)).Where(n => n.Length == 10 && n[0] == '_' && n.Skip(1).All(c => c >= '0' && c <= '9')).ToList();
            Assert.NotEmpty(numeric);
            foreach (var name in numeric)
            {
                Assert.Equal(int.Parse(name.Substring(1), CultureInfo.InvariantCulture),
                    (int)Enum.Parse(typeof(薬学管理料コード), name));
            }
        }

        // XML templates and scripts store a 用法コード as its name without the leading 'v'; a value
        // with a second name is written under its declared name and read back unchanged.
        [Fact]
        public void DosageCodeRoundTripsThroughItsConverter()
        {
            var converter = new 用法コードConverter();
            Assert.Equal("", converter.ConvertTo(null, CultureInfo.InvariantCulture, 用法コード.vNONE, typeof(string)));
            Assert.Equal("１日３回食前服用", converter.ConvertTo(null, CultureInfo.InvariantCulture, 用法コード.毎食前, typeof(string)));
            foreach (用法コード value in Enum.GetValues(typeof(用法コード)))
            {
                var text = (string)converter.ConvertTo(null, CultureInfo.InvariantCulture, value, typeof(string));
                Assert.Equal(value, converter.ConvertFrom(null, CultureInfo.InvariantCulture, text));
            }
            var offered = converter.GetStandardValues(null).Cast<object>().ToList();
            Assert.Equal(offered.Count, offered.Distinct().Count());
        }

        static FieldInfo FirstDeclared(Type type, object value)
        {
            return type.GetFields(BindingFlags.Public | BindingFlags.Static).First(f => Equals(f.GetValue(null), value));
        }

        static DateTime? Date(FieldInfo field)
        {
            return field.GetCustomAttributes(typeof(改定Extensions.改定日Attribute), false)
                .Cast<改定Extensions.改定日Attribute>().Select(a => (DateTime?)a.改定日).FirstOrDefault();
        }
    }
}
