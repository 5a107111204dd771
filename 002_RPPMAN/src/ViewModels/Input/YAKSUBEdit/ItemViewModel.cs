/*
 * Presents one YAKMASItem as a row of display strings and handles the search match and removal for
 * that row. The leading digit of the code classifies the item: 7 marks a 特定器材 and 9 a 自費医薬品, which
 * the edit dialog uses to pick an editor.
 */
using System;
using System.Linq;
using RPPMAN.Models;
using CommunityToolkit.Mvvm.Messaging;

namespace RPPMAN.ViewModels.Input.YAKSUBEdit
{
    public class ItemViewModel : ViewModelBase
    {
        public YAKMASItem Item { get; }
        public string 薬品名 => Item.yakname;
        public string 一般名 => Item.Code == 777770000 ? "(その他の特定器材)" :
            Item.Code.ToString().StartsWith("9") ? "(自費医薬品)" : Item.ippanname;
        public string HS => Item.HS;
        public string 薬価 => string.Format("{0:0.00}", Item.yakcost);
        public string 経過措置
        {
            get
            {
                var x = Item.経過措置年月日又は商品名医薬品コード使用期限;
                // MaxValue and MinValue act as markers: the first shows nothing, the second shows
                // 廃止, and any other date shows its short form.
                return (x == DateTime.MaxValue) ? "" : (x == DateTime.MinValue) ? "廃止" : Util.DateToShortString(x);
            }
        }
        public string SSE => string.IsNullOrEmpty(Item.SSE) ? "" : "有";

        public bool Is特定器材 => Item.Code.ToString().StartsWith("7");
        public bool Is自費医薬品=> Item.Code.ToString().StartsWith("9");

        public ItemViewModel(YAKMASItem item,IMessenger messenger) : base(messenger)
        {
            Item = item;
        }

        /// <summary>
        /// An empty filter matches everything. Before comparing, hyphens (and, in the filter,
        /// full-width minus signs) become the half-width prolonged sound mark, so either dash finds
        /// the same names. The filter then matches a prefix of knpplus or any part of the name
        /// through Util.Contains.
        /// </summary>
        public bool IsMatch(string filter)
        {
            if (string.IsNullOrEmpty(filter))
                return true;

            var name = Item.yakname;
            if (name == null)
                return false;

            name = name.Replace("-", "ｰ");
            filter = filter.Replace("-", "ｰ");
            filter = filter.Replace("－", "ｰ");

            if (Item.knpplus.StartsWith(filter))
                return true;
            if (Util.Contains(name, filter))
                return true;
            return false;
        }

        public void Remove()
        {
            YAKMASList.RemoveFromSub(Item);
        }
    }
}
