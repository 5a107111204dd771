/*
 * Patient model for a record that is not yet saved: the constructor sets patcod and both pay rates
 * to -1, and Load throws NotSupportedException instead of reading an existing row.
 */
using RPPMAN.ModelInterfaces;
using RPPMAN.ReceptDataSetInterfaces;
using System;

namespace RPPMAN.Models
{
    internal class C新規患者 : C患者
    {
        internal C新規患者(ModelSet modelset) : base(modelset)
        {
            DataRow.patcod = -1;
            ((IPersonRow)DataRow).payrte1 = -1;
            ((IPersonRow)DataRow).payrte2 = -1;
        }

        /// <summary>
        /// こいつを呼ぶと新規患者じゃなくなるからそうなるのは避けるべき
        /// </summary>
        /// <param name="person"></param>
        public override void Load(IPATMASRow person)
        {
            throw new NotSupportedException();
        }
    }
}
