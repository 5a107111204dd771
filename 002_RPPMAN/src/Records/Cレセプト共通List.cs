using System;

namespace RPPMAN.Records
{
    /// <summary>
    /// 共通
    /// </summary>
    public class Cレセプト共通List : ReceptModelList<Iレセプト共通Model, ReceptFileModel>
    {
        /// <summary>
        /// 共通
        /// </summary>
        public Cレセプト共通List(ReceptFileModel parent, Func<Iレセプト共通Model> factory, Func<int> offset)
            : base(parent, factory, offset)
        {
        }
    }
}
