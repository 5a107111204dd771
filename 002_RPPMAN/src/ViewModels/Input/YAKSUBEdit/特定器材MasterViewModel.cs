/*
 * Wraps one C特定器材マスター entry so it can be searched and added to the sub list.
 */
using RPPMAN.Models;
using System;
using System.Linq;

namespace RPPMAN.ViewModels.Input.YAKSUBEdit
{
    public class 特定器材MasterViewModel
    {
        private C特定器材マスター master;
        public int Code => master.特定器材コード;
        public string Name => master.漢字名称;

        public decimal Price => master.新又は現金額;

        public 特定器材MasterViewModel(C特定器材マスター master)
        {
            this.master = master;
        }

        /// <summary>
        /// Unlike the item rows, an empty filter matches nothing here. Otherwise a match is a
        /// prefix of the code's digits or, after the same dash normalization, part of the kanji
        /// name.
        /// </summary>
        public bool IsMatch(string filter)
        {
            if (string.IsNullOrEmpty(filter))
                return false;

            var name = master.漢字名称;
            if (name == null)
                return false;

            name = name.Replace("-", "ｰ");
            filter = filter.Replace("-", "ｰ");
            filter = filter.Replace("－", "ｰ");

            if (master.特定器材コード.ToString().StartsWith(filter))
                return true;
            if (Util.Contains(name, filter))
                return true;
            return false;
        }

        internal void AddToYAKSUB(string name, string unit, string imagePath)
        {
            YAKMASList.Add特定器材ToSub(name, unit, imagePath, master);
        }
    }
}
