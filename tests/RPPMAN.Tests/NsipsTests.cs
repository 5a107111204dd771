using System;
using RPPMAN.Enums;
using RPPMAN.Models.Nsips;
using Xunit;

namespace RPPMAN.Tests
{
    public class NsipsTests
    {
        // NSIPS export: a record is written as its fields in index order, comma separated, with
        // CRLF; commas and line breaks inside a value are escaped so they cannot split the line.
        [Fact]
        public void HeaderRecordIsWrittenInFieldOrder()
        {
            var header = new NsipsHeaderRecord
            {
                送信日時 = new DateTime(2024, 1, 31, 9, 30, 0),
                都道府県番号 = 都道府県コード.東京都,
                薬局コード = "1234567",
                薬局名 = "A,B\r\nC",
            };

            Assert.Equal("VER010601,20240131093000,,,13,4,1234567,A，B C,,,,\r\n", header.Text);
        }
    }
}
