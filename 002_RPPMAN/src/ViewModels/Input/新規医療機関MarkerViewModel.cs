/*
 * Placeholder entry that 医療機関ViewModelList yields after every real institution, giving a list a
 * slot for adding one. Its display properties return fixed text with no row behind them, and every
 * setter throws NotSupportedException, as does reading HasError.
 */
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.ReceptDataSetInterfaces;
using System;
namespace RPPMAN.ViewModels.Input
{
    public class 新規医療機関MarkerViewModel : ViewModelBase, I医療機関ViewModel
    {
        public 新規医療機関MarkerViewModel(IMessenger messenger) : base(messenger)
        {
        }
        public bool IsCommand => true;
        /// <summary>
        /// Null, so callers must detect the marker before touching Row.
        /// </summary>
        public IMEDMASRow Row => null;

        /// <summary>
        /// Shows a placeholder rather than a medcod.
        /// </summary>
        public string ID => "--";
        public string 医療機関名
        {
            get => "New Hospital......";
            set => throw new NotSupportedException();
        }
        public string フリガナ
        {
            get => "";
            set => throw new NotSupportedException();
        }
        public string 郵便番号
        {
            get => "";
            set => throw new NotSupportedException();
        }
        public string 住所1
        {
            get => "";
            set => throw new NotSupportedException();
        }
        public string 住所2
        {
            get => "";
            set => throw new NotSupportedException();
        }
        public string 電話番号
        {
            get => "";
            set => throw new NotSupportedException();
        }
        public string FAX番号
        {
            get => "";
            set => throw new NotSupportedException();
        }
        public string メモ
        {
            get => "";
            set => throw new NotSupportedException();
        }
        public string 都道府県
        {
            get => "";
            set => throw new NotSupportedException();
        }
        public string 点数表
        {
            get => "";
            set => throw new NotSupportedException();
        }
        public string コード
        {
            get => "";
            set => throw new NotSupportedException();
        }

        /// <summary>
        /// Reading HasError through this type throws, so validation checks must skip the marker.
        /// </summary>
        public new bool HasError => throw new NotSupportedException();
    }
}
