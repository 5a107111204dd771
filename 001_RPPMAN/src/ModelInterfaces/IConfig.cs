/*
 * Declares the application settings as properties. They cover backup, the pharmacy's identity and
 * contact data, print date and layout choices, and fee-calculation modes and flags. They also
 * cover the qualification-check and NSIPS folder and encoding settings and e-prescription flags.
 * Most settings can be read and assigned. KENcode, LptAiti, the Raw folder forms,
 * IsEPrescriptionEnabled and ModuleOrganization can only be read.
 */
using RPPMAN.Enums;
using RPPMAN.Factories;
using RPPMAN.Models.Nsips;
using System.Collections.Generic;

namespace RPPMAN.ModelInterfaces
{
    public interface IConfig : IUseDefaultTypeConverter
    {
        int BackupCount { get; set; }

        string BackupFolder { get; set; }

        /// <summary>
        /// BasMode, BasModeH28 and BasModeH30 are three separate integers, each set independently
        /// of the others.
        /// </summary>
        int BasMode { get; set; }

        int BasModeH28 { get; set; }

        int BasModeH30 { get; set; }

        印刷日付種別Types DateTypeBk { get; set; }

        印刷日付種別Types DateTypeDetMon { get; set; }

        印刷日付種別Types DateTypeDk { get; set; }

        印刷日付種別Types DateTypeMed { get; set; }

        印刷日付種別Types DateTypeMone { get; set; }

        bool EnableBackup { get; set; }

        string FontSize { get; set; }

        bool FullSidou { get; set; }

        bool HisFlag { get; set; }

        bool 新規受付調剤管理料 { get; set; }

        bool IsBackupConfigured { get; set; }

        string 郵便番号 { get; set; }

        string Jusho { get; set; }

        加算料計算Types KasanType { get; set; }

        string KENcode { get; }

        お薬手帳配置Types LayoutTypeMed { get; set; }

        int LptAiti { get; }

        string Mayaku { get; set; }

        string Name { get; set; }

        string Password { get; set; }

        int SameTimeCalcMode { get; set; }

        string WindowSetting { get; set; }

        string YFax { get; set; }

        string YkkCode { get; set; }

        int YkkMode { get; set; }

        int YkkModeH28 { get; set; }

        int YkkModeH30 { get; set; }

        string YkkName { get; set; }

        string YTel { get; set; }

        bool かかりつけ機能業務未実施減算 { get; set; }

        bool 薬剤服用歴管理料の特例 { get; set; }

        bool 連携強化加算 { get; set; }

        都道府県コード 都道府県 { get; set; }

        string ReaderDevice { get; set; }

        bool 薬歴を調基1以外で算定 { get; set; }

        int 情報レベル { get; set; }

        bool 調剤感染症対策実施加算 { get; set; }

        bool 資格確認_顔認証使用 { get; set; }

        string 資格確認_顔認証結果Folder { get; set; }

        /// <summary>
        /// Only readable, unlike 資格確認_顔認証結果Folder, which callers can also assign.
        /// </summary>
        string 資格確認_顔認証結果FolderRaw { get; }

        bool 資格確認_顔認証結果自動読み込み { get; set; }

        bool 資格確認_連携使用 { get; set; }

        string 資格確認_連携要求Folder { get; set; }

        string 資格確認_連携結果Folder { get; set; }

        string 資格確認_連携要求FolderRaw { get; }

        string 資格確認_連携結果FolderRaw { get; }

        bool IsNsipsEnabled { get; set; }

        string NsipsFolder { get; set; }

        NsipsEncodeMode NsipsEncoding { get; set; }

        /// <summary>
        /// Each target carries its own index, name and enabled flag, as INsipsTarget declares.
        /// </summary>
        IEnumerable<INsipsTarget> NsipsTargets { get; set; }

        Nsips一包化区分 Nsips一包化方向 { get; set; }

        void Load();

        string 資格確認_LastRequestCode { get; set; }

        /// <summary>
        /// Held as an ISet, so adding a code that is already present leaves the set unchanged.
        /// </summary>
        ISet<string> 資格確認反映除外 { get; set; }

        string LastNsipsCode { get; set; }

        bool AutoSave { get; set; }

        /// <summary>
        /// This and ModuleOrganization are get-only, so callers cannot switch them through this
        /// interface.
        /// </summary>
        bool IsEPrescriptionEnabled { get; }

        string ModuleOrganization { get; }
    }
}
