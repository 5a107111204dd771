/*
 * Adds warning collection, creation of data rows by type, registration of clinics, doctors and
 * prescriptions, and clinic lookup by code to the model factory.
 */
using RPPMAN.ReceptDataSetInterfaces;
using System;

namespace RPPMAN.ModelInterfaces
{
    public interface IModelSet : IModelFactory, IDisposable
    {
        void AddWarning(string message, IPATMASRow person, IRPPSTMHISTRow hist, IRPPSTMPHYRow phy);

        IDataRow CreateDataRow(Type t);

        I医療機関 Regist(I医療機関 医療機関);

        I医師 Regist(I医師 医師);

        I処方 Regist(I処方 処方, I調剤 調剤, int 回数);

        I医療機関 Find医療機関(int medcode);
    }
}
