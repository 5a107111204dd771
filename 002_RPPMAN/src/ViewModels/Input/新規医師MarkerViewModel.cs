/*
 * Placeholder entry appended after the real doctors so a list can offer adding one; it shows fixed
 * text, has no row, and throws on any edit or on reading 医療機関ID.
 */
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.ReceptDataSetInterfaces;
using System;
namespace RPPMAN.ViewModels.Input
{
    public class 新規医師MarkerViewModel : ViewModelBase, I医師ViewModel
    {
        public 新規医師MarkerViewModel(IMessenger messenger) : base(messenger)
        {
        }
        public bool IsCommand => true;
        /// <summary>
        /// Null, so code that uses Row must detect the marker first.
        /// </summary>
        public IMEDDOCRow Row => null;
        public int 医療機関ID => throw new NotSupportedException();
        public string ID => "--";
        public string 医師名
        {
            get => "New Doctor......";
            set => throw new NotSupportedException();
        }
        public string フリガナ
        {
            get => "";
            set => throw new NotSupportedException();
        }
        public string 診療科コード
        {
            get => "";
            set => throw new NotSupportedException();
        }

        public string 診療科名
        {
            get => "";
            set => throw new NotSupportedException();
        }

        public new bool HasError => throw new NotSupportedException();
    }
}
