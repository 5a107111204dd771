/*
 * Maps an original drug code and name to output values, given the 調剤日.
 */
using System;

namespace RPPMAN.Models.DispensingCSV
{
    public interface IDispensingCSVDrugCodeNameMapper
    {
        (string OutputCode, string OutputName) MapCodeName(string orgCode, string orgName, DateTime 調剤日);
    }

}
