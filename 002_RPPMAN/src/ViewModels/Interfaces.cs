namespace RPPMAN.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Input;

    using Microsoft.Toolkit.Mvvm.Messaging;

    using RPPMAN.Enums;
    using RPPMAN.Models;
    using RPPMAN.Models.Nsips;
    using RPPMAN.Models.資格確認;
    using RPPMAN.ViewModels.Input;

    public interface IViewModel : INotifyDataErrorInfo, INotifyPropertyChanged, INotifyPropertyChanging
    {
    }


    /// <summary>
    /// Binding surface of the settings dialog. Each list property supplies the choices, and the
    /// paired property holds the selected item, or null when a stored value matched none.
    /// </summary>
    public interface IConfigDialogViewModel : IViewModel, IDisposable
    {
        IEnumerable<I都道府県ViewModel> 都道府県List { get; }
        I都道府県ViewModel 都道府県 { get; set; }
        string 薬局コード { get; set; }

        IEnumerable<I調剤基本料ViewModel> 調剤基本料List { get; }
        I調剤基本料ViewModel 調剤基本料 { get; set; }

        IEnumerable<I地域支援体制加算ViewModel> 地域支援体制加算List { get; }
        I地域支援体制加算ViewModel 地域支援体制加算 { get; set; }

        bool かかりつけ機能業務未実施減算 { get; set; }

        bool 連携強化加算 { get; set; }

        bool 新規受付薬剤服用歴管理料 { get; set; }

        bool 薬剤服用歴管理料の特例 { get; set; }

        bool 新規受付調剤管理料 { get; set; }

        IEnumerable<I加算料印字ViewModel> 加算料印字List { get; }
        I加算料印字ViewModel 加算料印字 { get; set; }

        IEnumerable<I同一剤判定ViewModel> 同一剤判定List { get; }
        I同一剤判定ViewModel 同一剤判定 { get; set; }

        string 郵便番号 { get; set; }

        string 所在地 { get; set; }

        string 名称 { get; set; }

        string 氏名 { get; set; }

        string 麻薬免許番号 { get; set; }

        string 電話番号 { get; set; }

        string FAX { get; set; }

        bool EnableBackup { get; set; }

        string BackupFolder { get; set; }

        int? BackupCount { get; set; }

        bool IsAcademic { get; }

        bool 指導文マスターを全項目読み込む { get; set; }
        IEnumerable<IReaderDeviceViewModel> ReaderDeviceList { get; }
        IReaderDeviceViewModel ReaderDevice { get; set; }
        bool 薬歴を調基1以外で算定 { get; set; }
        bool 薬歴を調基1以外で算定Visible { get; }
        bool 資格確認_顔認証使用 { get; set; }
        string 資格確認_顔認証結果Folder { get; set; }
        bool 資格確認_顔認証結果自動読み込み { get; set; }
        bool 資格確認_連携使用 { get; set; }
        string 資格確認_連携要求Folder { get; set; }
        string 資格確認_連携結果Folder { get; set; }

        ICommand CloseCommand { get; }
        ICommand SelectBackupFolderCommand { get; }
        ICommand Select資格確認_顔認証結果FolderCommand { get; }
        ICommand Select資格確認_連携要求FolderCommand { get; }
        ICommand Select資格確認_連携結果FolderCommand { get; }
        ICommand Test資格確認Command { get; }

        IEnumerable<I情報レベルViewModel> 情報レベルList { get; }
        I情報レベルViewModel 情報レベル { get; set; }

        bool 調剤感染症対策実施加算 { get; set; }

        bool IsNsipsEnabled { get; set; }
        string NsipsFolder { get; set; }
        IEnumerable<INsipsEncodingViewModel> NsipsEncodingList { get; }
        INsipsEncodingViewModel NsipsEncoding { get; set; }
        IEnumerable<INsips一包化方向ViewModel> Nsips一包化方向List { get; }
        INsips一包化方向ViewModel Nsips一包化方向 { get; set; }
        ICommand SelectNsipsFolderCommand { get; }
        ICommand AddNsipsTargetCommand { get; }
        IEnumerable<INsipsTargetViewModel> NsipsTargets { get; }
    }

    public interface I都道府県ViewModel
    {
        都道府県コード Code { get; }
    }

    public interface I同一処方日数ViewModel
    {
        int MinDays { get; }
        int MaxDays { get; }
    }

    public interface I調剤基本料ViewModel
    {
        調剤基本料コード Code { get; }
    }

    /// <summary>
    /// IsEnabled is switched as 調剤基本料 changes. Code 0 means none, and 1 to 4 are 加算 1 to 4.
    /// </summary>
    public interface I地域支援体制加算ViewModel
    {
        int Code { get; }
        bool IsEnabled { get; set; }
    }

    public interface I加算料印字ViewModel
    {
        加算料計算Types Code { get; }
    }
    public interface I同一剤判定ViewModel
    {
        int Code { get; }
    }

    /// <summary>
    /// Either value may be the one stored in config, and both are matched when loading.
    /// </summary>
    public interface IReaderDeviceViewModel
    {
        string PortName { get; }
        string Caption { get; }
    }

    public interface I情報レベルViewModel
    {
        int Code { get; }
    }
}
