/*
 * Settings dialog contract. Most choices come as a read-only option list paired with a settable
 * selection, such as 都道府県List with 都道府県 or 調剤基本料List with 調剤基本料. The other members are plain
 * strings, flags and folder paths, plus commands that pick a folder, run a test or close the
 * dialog. Through IViewModel the view gets change and validation notices. Through IDisposable the
 * owner must dispose it once the dialog is done.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace RPPMAN.ViewModels
{
    public interface IConfigDialogViewModel
        : ViewModels.IViewModel, IDisposable
    {
        /// <summary>
        /// Entries are typed nullable, so a list may hold a null item and the matching selection
        /// may be null.
        /// </summary>
        IEnumerable<I都道府県ViewModel?> 都道府県List { get; }

        new I都道府県ViewModel? 都道府県 { get; set; }

        string 薬局コード { get; set; }


        IEnumerable<I調剤基本料ViewModel?> 調剤基本料List { get; }

        new I調剤基本料ViewModel? 調剤基本料 { get; set; }

        IEnumerable<I地域支援体制加算ViewModel?> 地域支援体制加算List { get; }

        new I地域支援体制加算ViewModel? 地域支援体制加算 { get; set; }

        new bool かかりつけ機能業務未実施減算 { get; set; }

        new bool 連携強化加算 { get; set; }

        new bool 新規受付薬剤服用歴管理料 { get; set; }

        new bool 薬剤服用歴管理料の特例 { get; set; }

        new bool 新規受付調剤管理料 { get; set; }

        IEnumerable<I加算料印字ViewModel?> 加算料印字List { get; }

        I加算料印字ViewModel? 加算料印字 { get; set; }

        IEnumerable<I同一剤判定ViewModel?> 同一剤判定List { get; }

        I同一剤判定ViewModel? 同一剤判定 { get; set; }

        string 郵便番号 { get; set; }
        string 所在地 { get; set; }
        string 名称 { get; set; }
        string 氏名 { get; set; }
        string 麻薬免許番号 { get; set; }

        string 電話番号 { get; set; }
        string FAX { get; set; }
        bool EnableBackup { get; set; }
        string BackupFolder { get; set; }
        /// <summary>
        /// Nullable, so an empty count is kept apart from zero.
        /// </summary>
        int? BackupCount { get; set; }
        /// <summary>
        /// Get-only, so bindings can read it but never write it.
        /// </summary>
        bool IsAcademic { get; }

        new bool 指導文マスターを全項目読み込む { get; set; }

        IEnumerable<IReaderDeviceViewModel> ReaderDeviceList { get; }
        /// <summary>
        /// Unlike most selections here, this one is non-nullable.
        /// </summary>
        IReaderDeviceViewModel ReaderDevice { get; set; }

        /// <summary>薬歴を算定対象。</summary>
        bool 薬歴を調基1以外で算定 { get; set; }
        /// <summary>プロパティ「薬歴を調基1以外で算定」の表示/非表示を切り替える。</summary>
        bool 薬歴を調基1以外で算定Visible { get; }


        IEnumerable<I情報レベルViewModel?> 情報レベルList { get; }

        I情報レベルViewModel? 情報レベル { get; set; }

        bool 調剤感染症対策実施加算 { get; set; }

        bool 資格確認_顔認証使用 { get; set; }
        string 資格確認_顔認証結果Folder { get; set; }
        bool 資格確認_顔認証結果自動読み込み { get; set; }
        bool 資格確認_連携使用 { get; set; }
        string 資格確認_連携要求Folder { get; set; }
        string 資格確認_連携結果Folder { get; set; }

        ICommand SelectBackupFolderCommand { get; }
        ICommand Select資格確認_顔認証結果FolderCommand { get; }
        ICommand Select資格確認_連携要求FolderCommand { get; }
        ICommand Select資格確認_連携結果FolderCommand { get; }
        ICommand Test資格確認Command { get; }
        ICommand CloseCommand { get; }


        bool IsNsipsEnabled { get; set; }
        string NsipsFolder { get; set; }

        IEnumerable<INsipsEncodingViewModel> NsipsEncodingList { get; }
        INsipsEncodingViewModel NsipsEncoding { get; set; }

        IEnumerable<INsips一包化方向ViewModel> Nsips一包化方向List { get; }
        INsips一包化方向ViewModel Nsips一包化方向 { get; set; }

        ICommand SelectNsipsFolderCommand { get; }
        ICommand AddNsipsTargetCommand { get; }
        /// <summary>
        /// Get-only. Within this contract, entries are added through AddNsipsTargetCommand, and
        /// each entry has its own Up, Down, Open and Delete commands.
        /// </summary>
        IEnumerable<INsipsTargetViewModel> NsipsTargets { get; }
    }
}
