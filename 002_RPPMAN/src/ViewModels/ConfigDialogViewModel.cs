/*
 * Backs a settings dialog. The constructor copies each stored value from an IConfig into a
 * bindable property, the user edits them, and closing with a true result checks the folders on
 * disk and writes everything back through Save. The choice lists are built on first read and then
 * cached. Some setters recompute dependent state, such as which 地域支援体制加算 items are enabled or
 * whether 薬歴を調基1以外で算定 is shown. A FileSystemWatcher on the 顔認証 result folder and the test command
 * both pass responses to Read資格確認Result, which shows the first result in a message box. Dispose
 * releases the watcher.
 */
namespace RPPMAN.ViewModels
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows.Input;

    using CommunityToolkit.Mvvm.Input;
    using CommunityToolkit.Mvvm.Messaging;

    using RPPMAN.Enums;
    using RPPMAN.Models;
    using RPPMAN.Models.Nsips;
    using RPPMAN.Models.資格確認;
    using RPPMAN.ModelInterfaces;
    using RPPMAN.ViewModels.Input;
    using RPPMAN.ViewModels.Input.患者選択;
    using RPPMAN.Views.Screens;

    /// <summary>
    /// Owns a FileSystemWatcher that may be raising events, so each instance must be disposed once
    /// the dialog is done with it.
    /// </summary>
    public class ConfigDialogViewModel : ViewModelBase, IConfigDialogViewModel, IDisposable
    {
        #region 都道府県ViewModel
        /// <summary>
        /// Wraps one 都道府県コード value for display. ToString pads the numeric value to two digits and
        /// then adds the member name, so a value of 7 named X shows as "07 X".
        /// </summary>
        public class 都道府県ViewModel : I都道府県ViewModel
        {
            private readonly 都道府県コード code;

            public 都道府県ViewModel( 都道府県コード code )
            {
                this.code = code;
            }

            public 都道府県コード Code => this.code;

            public override string ToString()
            {
                return $"{( int )this.code:00} {this.code}";
            }
        }
        #endregion

        #region 調剤基本料ViewModel
        /// <summary>
        /// Pairs a 調剤基本料コード with the label that Build調剤基本料List composes; ToString returns that
        /// label for display.
        /// </summary>
        public class 調剤基本料ViewModel : I調剤基本料ViewModel
        {
            private readonly 調剤基本料コード code;
            private readonly string label;

            public 調剤基本料ViewModel( 調剤基本料コード code, string label )
            {
                this.code = code;
                this.label = label;
            }

            public 調剤基本料コード Code => this.code;

            public override string ToString()
            {
                return this.label;
            }
        }
        #endregion

        #region 地域支援体制加算ViewModel
        /// <summary>
        /// Unlike the other item classes, derives from ViewModelBase with a null messenger so that
        /// IsEnabled raises change notifications when Update地域支援体制加算ItemEnables toggles it. Every
        /// item starts enabled.
        /// </summary>
        public class 地域支援体制加算ViewModel : ViewModelBase, I地域支援体制加算ViewModel
        {
            private readonly int code;
            private readonly string label;
            private bool isEnabled;

            public 地域支援体制加算ViewModel( int code, string label ) : base( null )
            {
                this.code = code;
                this.label = label;
                this.isEnabled = true;
            }

            public int Code => this.code;
            public bool IsEnabled
            {
                get => this.isEnabled;
                set => this.SetProperty( ref this.isEnabled, value, nameof( IsEnabled ) );
            }

            public override string ToString()
            {
                return this.label;
            }
        }
        #endregion

        #region 加算料印字ViewModel
        /// <summary>
        /// Shows the 加算料計算Types member name itself, so its label follows the enum declaration.
        /// </summary>
        public class 加算料印字ViewModel : I加算料印字ViewModel
        {
            private readonly 加算料計算Types code;

            public 加算料印字ViewModel( 加算料計算Types code )
            {
                this.code = code;
            }

            public 加算料計算Types Code => this.code;

            public override string ToString()
            {
                return this.code.ToString();
            }
        }
        #endregion

        #region 同一剤判定ViewModel
        /// <summary>
        /// Holds the integer stored as SameTimeCalcMode, together with the label shown for it.
        /// </summary>
        public class 同一剤判定ViewModel : I同一剤判定ViewModel
        {
            private readonly int code;
            private readonly string label;

            public 同一剤判定ViewModel( int code, string label )
            {
                this.code = code;
                this.label = label;
            }

            public int Code => this.code;

            public override string ToString()
            {
                return this.label;
            }
        }
        #endregion

        #region ReaderDeviceViewModel
        /// <summary>
        /// Exposes a reader device's port name and caption. The constructor matches the saved value
        /// against either of them, while Save writes the caption.
        /// </summary>
        public class ReaderDeviceViewModel : IReaderDeviceViewModel
        {
            private readonly IReaderDevice device;

            public ReaderDeviceViewModel( IReaderDevice device )
            {
                this.device = device;
            }

            public string PortName => this.device.PortName;
            public string Caption => this.device.Caption;
            public override string ToString()
            {
                return this.Caption;
            }
        }
        #endregion

        #region 情報レベルViewModel
        /// <summary>
        /// Choices come from C指導文マスター.情報レベル選択肢. The constructor is private, so instances exist only
        /// inside the cached List.
        /// </summary>
        public class 情報レベルViewModel : I情報レベルViewModel
        {
            private readonly C選択肢<int> 選択肢;
            /// <summary>
            /// Static, so the list is built once and shared by every dialog instance.
            /// </summary>
            private static List<I情報レベルViewModel> list;

            private 情報レベルViewModel( C選択肢<int> 選択肢 )
            {
                this.選択肢 = 選択肢;
            }

            public int Code => this.選択肢.Value;

            public override string ToString()
            {
                return this.選択肢.Label;
            }

            public static IEnumerable<I情報レベルViewModel> List
            {
                get
                {
                    // Built on the first read; later reads return the same list.
                    if ( list is null )
                        list = C指導文マスター.情報レベル選択肢
                            .Select( item => new 情報レベルViewModel( item ) )
                            .ToList<I情報レベルViewModel>();

                    return list;
                }
            }
        }
        #endregion

        #region ConfigFor資格確認Test
        /// <summary>
        /// Minimal IConfig passed to 資格確認Request.SendAsync by the test command, so a request can
        /// use the dialog's current, unsaved 都道府県, 薬局コード and 連携 folders. Those reads forward to the
        /// outer dialog. 資格確認_LastRequestCode reads and writes RPPCFG.Instance. Every other member
        /// throws NotSupportedException, so any member the request path touches must be one of the
        /// forwarded ones.
        /// </summary>
        private class ConfigFor資格確認Test : IConfig, IUseDefaultTypeConverter
        {
            private readonly ConfigDialogViewModel outer;
            internal ConfigFor資格確認Test( ConfigDialogViewModel outer )
            {
                this.outer = outer;
            }
            public 都道府県コード 都道府県
            {
                get => this.outer.都道府県.Code;
                set => throw new NotSupportedException();
            }
            /// <summary>
            /// Gives the enum member name as text, not its number.
            /// </summary>
            public string KENcode => this.outer.都道府県.Code.ToString();

            /// <summary>
            /// Returns 薬局コード as typed, without the non-digit stripping that Save applies.
            /// </summary>
            public string YkkCode { get => this.outer.薬局コード; set => throw new NotSupportedException(); }
            public string 資格確認_連携要求Folder { get => this.outer.資格確認_連携要求Folder; set => throw new NotSupportedException(); }
            public string 資格確認_連携結果Folder { get => this.outer.資格確認_連携結果Folder; set => throw new NotSupportedException(); }
            /// <summary>
            /// Forwards to RPPCFG.Instance rather than to the dialog, so a test request changes the
            /// stored last request code even if the dialog is later cancelled.
            /// </summary>
            public string 資格確認_LastRequestCode { get => RPPCFG.Instance.資格確認_LastRequestCode; set => RPPCFG.Instance.資格確認_LastRequestCode = value; }

            public int BackupCount { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public string BackupFolder { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public int BasMode { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public int BasModeH28 { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public int BasModeH30 { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public 印刷日付種別Types DateTypeBk { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public 印刷日付種別Types DateTypeDetMon { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public 印刷日付種別Types DateTypeDk { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public 印刷日付種別Types DateTypeMed { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public 印刷日付種別Types DateTypeMone { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public bool EnableBackup { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public string FontSize { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public bool FullSidou { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public bool HisFlag { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public bool IsBackupConfigured { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public string Jusho { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public 加算料計算Types KasanType { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public お薬手帳配置Types LayoutTypeMed { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public int LptAiti => throw new NotSupportedException();
            public string Mayaku { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public string Name { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public string Password { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public int SameTimeCalcMode { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public string WindowSetting { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public string YFax { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public int YkkMode { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public int YkkModeH28 { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public int YkkModeH30 { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public string YkkName { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public string YTel { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public bool かかりつけ機能業務未実施減算 { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public bool 薬剤服用歴管理料の特例 { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public string ReaderDevice { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public bool 薬歴を調基1以外で算定 { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public int 情報レベル { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public bool 資格確認_顔認証使用 { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public string 資格確認_顔認証結果Folder { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public bool 資格確認_連携使用 { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public bool 調剤感染症対策実施加算 { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public bool IsNsipsEnabled { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public string NsipsFolder { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public NsipsEncodeMode NsipsEncoding { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public IEnumerable<INsipsTarget> NsipsTargets { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public string LastNsipsCode { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public string 資格確認_顔認証結果FolderRaw => throw new NotSupportedException();
            public string 資格確認_連携要求FolderRaw => throw new NotSupportedException();
            public string 資格確認_連携結果FolderRaw => throw new NotSupportedException();
            public Nsips一包化区分 Nsips一包化方向 { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public ISet<string> 資格確認反映除外 { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public bool 資格確認_顔認証結果自動読み込み { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public bool 新規受付調剤管理料 { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public bool 連携強化加算 { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public bool 在宅基幹薬局 { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public string 郵便番号 { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public bool AutoSave { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            /// <summary>
            /// Joins the two-digit 都道府県 number, a literal 4 and YkkCode. For example, value 3 with
            /// YkkCode "1234567" gives "0341234567".
            /// </summary>
            public string ModuleOrganization => string.Format( "{0:00}4{1}", ( int )this.都道府県, this.YkkCode );
            public bool IsEPrescriptionEnabled => throw new NotSupportedException();

            public void Load()
            {
                throw new NotSupportedException();
            }
        }
        #endregion


        /// <summary>
        /// The config being edited. The constructor reads it, and only Save writes to it.
        /// </summary>
        private readonly IConfig config;
        /// <summary>
        /// Watches for response files that match the filter set in the constructor. The
        /// 資格確認_顔認証結果Folder setter switches its Path and turns its events on or off.
        /// </summary>
        private readonly FileSystemWatcher faceWatcher;

        /// <summary>
        /// Each backing list stays null until its property is first read.
        /// </summary>
        private List<I都道府県ViewModel> _都道府県List;
        private I都道府県ViewModel _都道府県;
        private string _薬局コード;
        private List<I調剤基本料ViewModel> _調剤基本料List;
        private I調剤基本料ViewModel _調剤基本料;
        private List<I地域支援体制加算ViewModel> _地域支援体制加算List;
        private I地域支援体制加算ViewModel _地域支援体制加算;
        private bool _かかりつけ機能業務未実施減算;
        private bool _連携強化加算;
        private bool _新規受付薬剤服用歴管理料;
        private bool _薬剤服用歴管理料の特例;
        private bool _新規受付調剤管理料;
        private List<I加算料印字ViewModel> _加算料印字List;
        private I加算料印字ViewModel _加算料印字;
        private List<I同一剤判定ViewModel> _同一剤判定List;
        private I同一剤判定ViewModel _同一剤判定;
        private string _郵便番号;

        #region 都道府県List
        public IEnumerable<I都道府県ViewModel> 都道府県List
        {
            get
            {
                // Every enum value except 0 becomes an entry, sorted by value as Enum.GetValues
                // returns them. A stored 0 therefore finds no entry in the constructor.
                if ( this._都道府県List is null )
                {
                    this._都道府県List = new List<I都道府県ViewModel>();
                    foreach ( 都道府県コード code in Enum.GetValues( typeof( 都道府県コード ) ) )
                    {
                        if ( code != 0 )
                            this._都道府県List.Add( new 都道府県ViewModel( code ) );
                    }
                }
                return this._都道府県List;
            }
        }
        #endregion
        #region 都道府県
        public I都道府県ViewModel 都道府県 { get => this._都道府県; set => this.SetProperty( ref this._都道府県, value, nameof( 都道府県 ) ); }
        #endregion
        #region 薬局コード
        public string 薬局コード { get => this._薬局コード; set => this.SetProperty( ref this._薬局コード, value, nameof( 薬局コード ) ); }
        #endregion
        #region 調剤基本料List
        public IEnumerable<I調剤基本料ViewModel> 調剤基本料List
        {
            get
            {
                // Always built for 改定.令和6年.
                if ( this._調剤基本料List is null )
                    this._調剤基本料List = this.Build調剤基本料List( 改定.令和6年 );

                return this._調剤基本料List;
            }
        }
        #endregion
        #region 調剤基本料
        public I調剤基本料ViewModel 調剤基本料
        {
            get => this._調剤基本料;
            // Besides storing the selection, raises a change for the visibility flag that depends
            // on Is調剤基本料1 and re-evaluates which 地域支援体制加算 items may be picked.
            set
            {
                this.SetProperty( ref this._調剤基本料, value, nameof( 調剤基本料 ) );
                this.OnPropertyChanged( nameof( 薬歴を調基1以外で算定Visible ) );
                this.Update地域支援体制加算ItemEnables();
            }
        }
        #endregion
        #region Update地域支援体制加算ItemEnables
        private void Update地域支援体制加算ItemEnables()
        {
            // Reading the property forces the lazy list to be built, so the index writes below
            // never meet a null list. This matters in the constructor, where 調剤基本料 is set before
            // 地域支援体制加算List is first read.
            _ = this.地域支援体制加算List;

            var enable1And2 = false;
            var enable3And4 = false;
            // With no 調剤基本料 selected, both flags stay false and only the なし item remains enabled.
            // For example, 調剤基本料１特例 enables indices 1 and 2, 特別調剤基本料 enables neither pair, and any
            // other code enables 3 and 4.
            if ( !( this.調剤基本料 is null ) )
            {
                switch ( this.調剤基本料.Code )
                {
                    case 調剤基本料コード.調剤基本料１:
                    case 調剤基本料コード.調剤基本料１特例:
                        enable1And2 = true;
                        break;
                    case 調剤基本料コード.特別調剤基本料:
                        break;
                    default:
                        enable3And4 = true;
                        break;
                }
            }

            // The indices equal the codes assigned in 地域支援体制加算List: 0 for なし and 1 to 4 for the
            // 加算. Index 0 is never changed here. Disabling an item leaves the current 地域支援体制加算
            // selection as it is.
            this._地域支援体制加算List[ 1 ].IsEnabled = enable1And2;
            this._地域支援体制加算List[ 2 ].IsEnabled = enable1And2;
            this._地域支援体制加算List[ 3 ].IsEnabled = enable3And4;
            this._地域支援体制加算List[ 4 ].IsEnabled = enable3And4;
        }
        #endregion
        #region 地域支援体制加算List
        public IEnumerable<I地域支援体制加算ViewModel> 地域支援体制加算List
        {
            get
            {
                if ( this._地域支援体制加算List is null )
                {
                    // Index 0 is the なし item with code 0. The four 加算 follow with codes 1 to 4 in
                    // array order, each labelled from the 令和6年 master as 漢字名称 with its points and
                    // 点 in parentheses.
                    this._地域支援体制加算List = new List<I地域支援体制加算ViewModel>
                    {
                        new 地域支援体制加算ViewModel( 0, "なし" ),
                    };
                    var code = 1;
                    var 加算コードList = new[]
                    {
                        調剤基本料加算コード.地域支援体制加算１,
                        調剤基本料加算コード.地域支援体制加算２,
                        調剤基本料加算コード.地域支援体制加算３,
                        調剤基本料加算コード.地域支援体制加算４,
                    };
                    foreach ( var 加算コード in 加算コードList )
                    {
                        var master = C調剤行為マスター.FromCode( 加算コード, 改定.令和6年 );
                        this._地域支援体制加算List.Add( new 地域支援体制加算ViewModel( code, $"{master.漢字名称}({master.Get点数()}点)" ) );
                        code++;
                    }
                }
                return this._地域支援体制加算List;
            }
        }
        #endregion
        #region 地域支援体制加算
        public I地域支援体制加算ViewModel 地域支援体制加算 { get => this._地域支援体制加算; set => this.SetProperty( ref this._地域支援体制加算, value, nameof( 地域支援体制加算 ) ); }
        #endregion
        #region かかりつけ機能業務未実施減算
        public bool かかりつけ機能業務未実施減算
        {
            get => this._かかりつけ機能業務未実施減算;
            // Also raises a change for 薬歴を調基1以外で算定Visible, which depends on this flag.
            set
            {
                this.SetProperty( ref this._かかりつけ機能業務未実施減算, value, nameof( かかりつけ機能業務未実施減算 ) );
                this.OnPropertyChanged( nameof( 薬歴を調基1以外で算定Visible ) );
            }
        }
        #endregion
        #region 連携強化加算
        public bool 連携強化加算 { get => this._連携強化加算; set => this.SetProperty( ref this._連携強化加算, value, nameof( 連携強化加算 ) ); }
        #endregion
        #region 新規受付薬剤服用歴管理料
        public bool 新規受付薬剤服用歴管理料 { get => this._新規受付薬剤服用歴管理料; set => this.SetProperty( ref this._新規受付薬剤服用歴管理料, value, nameof( 新規受付薬剤服用歴管理料 ) ); }
        #endregion
        #region 薬剤服用歴管理料の特例
        public bool 薬剤服用歴管理料の特例 { get => this._薬剤服用歴管理料の特例; set => this.SetProperty( ref this._薬剤服用歴管理料の特例, value, nameof( 薬剤服用歴管理料の特例 ) ); }
        #endregion
        #region 新規受付調剤管理料
        public bool 新規受付調剤管理料 { get => this._新規受付調剤管理料; set => this.SetProperty( ref this._新規受付調剤管理料, value, nameof( 新規受付調剤管理料 ) ); }
        #endregion
        #region 加算料印字List
        public IEnumerable<I加算料印字ViewModel> 加算料印字List
        {
            get
            {
                if ( this._加算料印字List is null )
                {
                    this._加算料印字List = new List<I加算料印字ViewModel>();
                    // One entry per 加算料計算Types value. The constructor falls back to the first
                    // entry when the stored KasanType matches none.
                    foreach ( 加算料計算Types code in Enum.GetValues( typeof( 加算料計算Types ) ) )
                    {
                        this._加算料印字List.Add( new 加算料印字ViewModel( code ) );
                    }
                }
                return this._加算料印字List;
            }
        }
        #endregion
        #region 加算料印字
        public I加算料印字ViewModel 加算料印字 { get => this._加算料印字; set => this.SetProperty( ref this._加算料印字, value, nameof( 加算料印字 ) ); }
        #endregion
        #region 同一剤判定List
        public IEnumerable<I同一剤判定ViewModel> 同一剤判定List
        {
            get
            {
                // Codes 0 and 1 are compared with the stored SameTimeCalcMode; any other stored
                // value falls back to the first entry.
                if ( this._同一剤判定List is null ) this._同一剤判定List = new List<I同一剤判定ViewModel>
                {
                    new 同一剤判定ViewModel( 0, "服用時点が同一なら別医師でも同一剤" ),
                    new 同一剤判定ViewModel( 1, "服用時点が同一でも別医師の場合には別剤" ),
                };
                return this._同一剤判定List;
            }
        }
        #endregion
        #region 同一剤判定
        public I同一剤判定ViewModel 同一剤判定 { get => this._同一剤判定; set => this.SetProperty( ref this._同一剤判定, value, nameof( 同一剤判定 ) ); }
        #endregion
        #region 郵便番号
        public string 郵便番号 { get => this._郵便番号; set => this.SetProperty( ref this._郵便番号, value, nameof( 郵便番号 ) ); }
        #endregion
        #region 所在地
        private string _所在地;

        public string 所在地 { get => this._所在地; set => this.SetProperty( ref this._所在地, value, nameof( 所在地 ) ); }
        #endregion
        #region 名称
        private string _名称;

        public string 名称 { get => this._名称; set => this.SetProperty( ref this._名称, value, nameof( 名称 ) ); }
        #endregion
        #region 氏名
        private string _氏名;

        public string 氏名 { get => this._氏名; set => this.SetProperty( ref this._氏名, value, nameof( 氏名 ) ); }
        #endregion
        #region 麻薬免許番号
        private string _麻薬免許番号;

        public string 麻薬免許番号 { get => this._麻薬免許番号; set => this.SetProperty( ref this._麻薬免許番号, value, nameof( 麻薬免許番号 ) ); }
        #endregion
        #region 電話番号
        private string _電話番号;

        public string 電話番号 { get => this._電話番号; set => this.SetProperty( ref this._電話番号, value, nameof( 電話番号 ) ); }
        #endregion
        #region FAX
        private string _FAX;

        public string FAX { get => this._FAX; set => this.SetProperty( ref this._FAX, value, nameof( FAX ) ); }
        #endregion

        #region EnableBackup
        private bool enableBackup;

        public bool EnableBackup
        {
            get => this.enableBackup;
            // Re-validates BackupCount, because a missing count is an error only while backup is
            // enabled. Also refreshes the folder picker command, which can run only with backup
            // on.
            set
            {
                this.SetProperty(
                    ref this.enableBackup,
                    value,
                    nameof( EnableBackup ) );
                this.ValidateBackupCount();

                this.NotifyCanExecuteChanged( this.SelectBackupFolderCommand );
            }
        }
        #endregion

        #region BackupFolder
        private string backupFolder;

        public string BackupFolder
        {
            get => this.backupFolder;
            // Trims leading whitespace only; trailing whitespace is kept and null stays null.
            set => this.SetProperty(
                ref this.backupFolder,
                value?.TrimStart(),
                nameof( BackupFolder ) );
        }
        #endregion

        #region BackupCount
        private int? backupCount;

        public int? BackupCount
        {
            get => this.backupCount;
            set
            {
                this.SetProperty(
                    ref this.backupCount,
                    value,
                    nameof( BackupCount ) );
                // Validation runs on every set, so clearing the field while backup is enabled
                // flags it at once and blocks OK.
                this.ValidateBackupCount();
            }
        }
        #endregion

        /// <summary>
        /// Clears the BackupCount error and then sets it again if needed. With backup on, null, 0
        /// or a negative count gets the message; with backup off, any value passes, including null.
        /// </summary>
        private void ValidateBackupCount()
        {
            this.ClearError( nameof( BackupCount ) );
            if ( this.EnableBackup )
            {
                if ( !this.BackupCount.HasValue || this.BackupCount.Value <= 0 )
                {
                    this.SetError( "1以上の数を入力してください。", nameof( BackupCount ) );
                }
            }
        }

        #region IsAcademic
        /// <summary>
        /// Save writes 指導文マスターを全項目読み込む only when this is true.
        /// </summary>
        public bool IsAcademic { get => Util.IsAcademic; }
        #endregion

        #region 指導文マスターを全項目読み込む
        private bool _指導文マスターを全項目読み込む;

        public bool 指導文マスターを全項目読み込む
        {
            get => this._指導文マスターを全項目読み込む;
            set => this.SetProperty( ref this._指導文マスターを全項目読み込む, value, nameof( 指導文マスターを全項目読み込む ) );
        }
        #endregion
        #region ReaderDeviceList
        private List<IReaderDeviceViewModel> readerDeviceList;
        public IEnumerable<IReaderDeviceViewModel> ReaderDeviceList
        {
            get
            {
                // A snapshot taken from ReaderDevice.List on the first read and kept for the life
                // of this dialog.
                if ( this.readerDeviceList is null )
                    this.readerDeviceList = RPPMAN.Models.ReaderDevice.List.Select( device => new ReaderDeviceViewModel( device ) ).ToList<IReaderDeviceViewModel>();

                return this.readerDeviceList;
            }
        }
        #endregion
        #region ReaderDevice
        private IReaderDeviceViewModel readerDevice;

        public IReaderDeviceViewModel ReaderDevice { get => this.readerDevice; set => this.SetProperty( ref this.readerDevice, value, nameof( ReaderDevice ) ); }
        #endregion

        /// <summary>
        /// True only for 調剤基本料１ and 調剤基本料１特例, and false when nothing is selected.
        /// </summary>
        private bool Is調剤基本料1()
        {
            if ( this.調剤基本料 is null )
                return false;

            var code = 調剤基本料.Code;
            if ( code == 調剤基本料コード.調剤基本料１ ) return true;
            if ( code == 調剤基本料コード.調剤基本料１特例 ) return true;
            return false;
        }

        #region 薬歴を調基1以外で算定
        private bool _薬歴を調基1以外で算定;

        public bool 薬歴を調基1以外で算定 { get => this._薬歴を調基1以外で算定; set => this.SetProperty( ref this._薬歴を調基1以外で算定, value, nameof( 薬歴を調基1以外で算定 ) ); }
        #endregion
        #region 薬歴を調基1以外で算定Visible
        /// <summary>
        /// Recomputed on each read. The setters of 調剤基本料 and かかりつけ機能業務未実施減算 raise its change
        /// notification. Save stores 薬歴を調基1以外で算定 as true only when this is also true.
        /// </summary>
        public bool 薬歴を調基1以外で算定Visible { get => this.Is調剤基本料1() && this.かかりつけ機能業務未実施減算; }
        #endregion
        #region 資格確認_顔認証使用
        private bool _資格確認_顔認証使用;

        public bool 資格確認_顔認証使用 { get => this._資格確認_顔認証使用; set => this.SetProperty( ref this._資格確認_顔認証使用, value, nameof( 資格確認_顔認証使用 ) ); }
        #endregion
        #region 資格確認_顔認証結果Folder
        private string _資格確認_顔認証結果Folder;

        public string 資格確認_顔認証結果Folder
        {
            get => this._資格確認_顔認証結果Folder;
            set
            {
                // The watcher follows this folder, whether or not 資格確認_顔認証使用 is on. An existing
                // directory becomes its Path and events are turned on. Anything else, including
                // null or empty, clears the Path and turns events off. An ArgumentException while
                // changing Path also turns events off.
                var folder = value?.TrimStart();
                this.SetProperty( ref this._資格確認_顔認証結果Folder, folder, nameof( 資格確認_顔認証結果Folder ) );
                try
                {
                    if ( Util.DirectoryExists( folder ) )
                    {
                        this.faceWatcher.Path = folder;
                        this.faceWatcher.EnableRaisingEvents = true;
                    }
                    else
                    {
                        this.faceWatcher.Path = "";
                        this.faceWatcher.EnableRaisingEvents = false;
                    }
                }
                catch ( System.ArgumentException )
                {
                    this.faceWatcher.EnableRaisingEvents = false;
                }
            }
        }
        #endregion
        #region 資格確認_顔認証結果自動読み込み
        private bool _資格確認_顔認証結果自動読み込み;

        public bool 資格確認_顔認証結果自動読み込み { get => this._資格確認_顔認証結果自動読み込み; set => this.SetProperty( ref this._資格確認_顔認証結果自動読み込み, value, nameof( 資格確認_顔認証結果自動読み込み ) ); }
        #endregion
        #region 資格確認_連携使用
        private bool _資格確認_連携使用;

        public bool 資格確認_連携使用
        {
            get => this._資格確認_連携使用;
            set
            {
                // Also refreshes Test資格確認Command, which can run only while this flag is on.
                this.SetProperty( ref this._資格確認_連携使用, value, nameof( 資格確認_連携使用 ) );
                this.NotifyCanExecuteChanged( this.Test資格確認Command );
            }
        }
        #endregion
        #region 資格確認_連携要求Folder
        private string _資格確認_連携要求Folder;

        public string 資格確認_連携要求Folder
        {
            get => this._資格確認_連携要求Folder;
            // Only leading whitespace is trimmed, as with the other folder setters.
            set => this.SetProperty(
                ref this._資格確認_連携要求Folder,
                value?.TrimStart(),
                nameof( 資格確認_連携要求Folder ) );
        }
        #endregion
        #region 資格確認_連携結果Folder
        private string _資格確認_連携結果Folder;

        public string 資格確認_連携結果Folder
        {
            get => this._資格確認_連携結果Folder;
            set => this.SetProperty(
                ref this._資格確認_連携結果Folder,
                value?.TrimStart(),
                nameof( 資格確認_連携結果Folder ) );
        }
        #endregion
        #region CloseCommand
        private readonly ICommand closeCommand;

        public ICommand CloseCommand => this.closeCommand;
        #endregion
        #region SelectBackupFolderCommand
        private readonly ICommand selectBackupFolderCommand;

        public ICommand SelectBackupFolderCommand => this.selectBackupFolderCommand;
        #endregion
        #region Select資格確認_顔認証結果FolderCommand
        public ICommand Select資格確認_顔認証結果FolderCommand { get; }
        #endregion
        #region Select資格確認_連携要求FolderCommand
        public ICommand Select資格確認_連携要求FolderCommand { get; }
        #endregion
        #region Select資格確認_連携結果FolderCommand
        public ICommand Select資格確認_連携結果FolderCommand { get; }
        #endregion
        #region Test資格確認Command
        public ICommand Test資格確認Command { get; }
        #endregion
        #region 情報レベルList
        /// <summary>
        /// The shared static list from 情報レベルViewModel; it is the same for every dialog.
        /// </summary>
        public IEnumerable<I情報レベルViewModel> 情報レベルList { get => 情報レベルViewModel.List; }
        #endregion
        #region 情報レベル
        private I情報レベルViewModel _情報レベル;

        public I情報レベルViewModel 情報レベル { get => this._情報レベル; set => this.SetProperty( ref this._情報レベル, value, nameof( 情報レベル ) ); }
        #endregion
        #region 調剤感染症対策実施加算
        private bool _調剤感染症対策実施加算;

        public bool 調剤感染症対策実施加算 { get => this._調剤感染症対策実施加算; set => this.SetProperty( ref this._調剤感染症対策実施加算, value, nameof( 調剤感染症対策実施加算 ) ); }
        #endregion
        #region IsNsipsEnabled

        private bool isNsipsEnabled;
        public bool IsNsipsEnabled
        {
            get => this.isNsipsEnabled;
            set
            {
                // Both the folder picker and the add-target command depend on this flag, so both
                // are re-queried.
                this.SetProperty( ref this.isNsipsEnabled, value, nameof( IsNsipsEnabled ) );
                this.NotifyCanExecuteChanged( this.SelectNsipsFolderCommand );
                this.NotifyCanExecuteChanged( this.AddNsipsTargetCommand );
            }
        }
        #endregion
        #region NsipsFolder
        private string nsipsFolder;
        public string NsipsFolder
        {
            get => this.nsipsFolder;
            set => this.SetProperty( ref this.nsipsFolder, value?.TrimStart(), nameof( NsipsFolder ) );
        }
        #endregion
        #region NsipsEncodingList
        private List<INsipsEncodingViewModel> nsipsEncodingViewModelList;
        public IEnumerable<INsipsEncodingViewModel> NsipsEncodingList
        {
            get
            {
                // Two fixed encodings. The constructor matches the stored NsipsEncoding by Mode,
                // and the selection stays null if none matches.
                if ( this.nsipsEncodingViewModelList is null ) this.nsipsEncodingViewModelList = new List<INsipsEncodingViewModel>
                {
                    new NsipsEncodingViewModel( NsipsEncodeMode.ShiftJISWindows拡張あり, "Shift_JIS （Windows拡張あり）", this.Messenger ),
                    new NsipsEncodingViewModel( NsipsEncodeMode.ShiftJISWindows拡張なし, "Shift_JIS （Windows拡張なし）", this.Messenger ),
                };
                return this.nsipsEncodingViewModelList;
            }
        }
        #endregion
        #region NsipsEncoding
        private INsipsEncodingViewModel nsipsEncoding;

        public INsipsEncodingViewModel NsipsEncoding { get => this.nsipsEncoding; set => this.SetProperty( ref this.nsipsEncoding, value, nameof( NsipsEncoding ) ); }
        #endregion
        #region Nsips一包化方向List
        private List<INsips一包化方向ViewModel> nsips一包化方向ViewModelList;
        public IEnumerable<INsips一包化方向ViewModel> Nsips一包化方向List
        {
            get
            {
                // Two fixed directions, matched against the stored Nsips一包化方向 in the same way as
                // the encodings.
                if ( this.nsips一包化方向ViewModelList is null ) this.nsips一包化方向ViewModelList = new List<INsips一包化方向ViewModel>
                {
                    new Nsips一包化方向ViewModel( Nsips一包化区分.たて, "たて", this.Messenger ),
                    new Nsips一包化方向ViewModel( Nsips一包化区分.よこ, "よこ", this.Messenger ),
                };
                return this.nsips一包化方向ViewModelList;
            }
        }
        #endregion
        #region Nsips一包化方向
        private INsips一包化方向ViewModel nsips一包化方向;

        public INsips一包化方向ViewModel Nsips一包化方向 { get => this.nsips一包化方向; set => this.SetProperty( ref this.nsips一包化方向, value, nameof( Nsips一包化方向 ) ); }
        #endregion

        #region SelectNsipsFolderCommand
        public ICommand SelectNsipsFolderCommand { get; }
        #endregion

        #region AddNsipsTargetCommand
        public ICommand AddNsipsTargetCommand { get; }
        #endregion
        /// <summary>
        /// Observable, so the view sees targets being added or removed. Each NsipsTargetViewModel
        /// receives this collection, and Save hands these view models to the config as its
        /// NsipsTargets.
        /// </summary>
        private readonly System.Collections.ObjectModel.ObservableCollection<INsipsTargetViewModel> nsipsTargets = new System.Collections.ObjectModel.ObservableCollection<INsipsTargetViewModel>();
        public IEnumerable<INsipsTargetViewModel> NsipsTargets => this.nsipsTargets;


        #region コンストラクタ
        public ConfigDialogViewModel( IConfig config, IMessenger messenger ) : base( messenger )
        {
            this.config = config;
            // The watcher gets no Path here. It starts raising events only when the
            // 資格確認_顔認証結果Folder assignment below finds an existing directory.
            this.faceWatcher = new FileSystemWatcher
            {
                Filter = "OQSsiquc01res_*.*",
                NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite,
            };
            // Changed and Created share one handler; Renamed reads the file under its new name.
            this.faceWatcher.Changed += Watcher_Changed;
            this.faceWatcher.Created += Watcher_Changed;
            this.faceWatcher.Renamed += Watcher_Renamed;

            // Close takes the dialog result as a bool: false cancels, true checks and saves.
            this.closeCommand = new RelayCommand<bool>( this.ExecuteClose, this.CanExecuteClose );
            this.selectBackupFolderCommand = new RelayCommand( this.ExecuteSelectBackupFolder, this.CanExecuteSelectBackupFolder );

            this.Select資格確認_顔認証結果FolderCommand = new RelayCommand( this.ExecuteSelect資格確認_顔認証結果Folder, this.CanExecuteSelect資格確認_顔認証結果Folder );
            this.Select資格確認_連携要求FolderCommand = new RelayCommand( this.ExecuteSelect資格確認_連携要求Folder, this.CanExecuteSelect資格確認_連携要求Folder );
            this.Select資格確認_連携結果FolderCommand = new RelayCommand( this.ExecuteSelect資格確認_連携結果Folder, this.CanExecuteSelect資格確認_連携結果Folder );
            this.Test資格確認Command = new RelayCommand( this.ExecuteTest資格確認, this.CanExecuteTest資格確認 );

            this.SelectNsipsFolderCommand = new RelayCommand( this.ExecuteSelectNsipsFolder, this.CanExecuteSelectNsipsFolder );
            this.AddNsipsTargetCommand = new RelayCommand( this.ExecuteAddNsipsTarget, this.CanExecuteAddNsipsTarget );

            // Values are loaded through the property setters, so their side effects run now.
            // Setting 調剤基本料 builds 地域支援体制加算List and sets which items are enabled. EnableBackup and
            // BackupCount run the count validation.
            this.新規受付薬剤服用歴管理料 = config.HisFlag;
            this.新規受付調剤管理料 = config.新規受付調剤管理料;

            // FirstOrDefault leaves the selection null when the stored code has no entry, for
            // example 0, which 都道府県List leaves out.
            this.都道府県 = this.都道府県List.FirstOrDefault( f => f.Code == config.都道府県 );
            this.薬局コード = config.YkkCode;

            // Matched by Find調剤基本料, which also maps stored values 0 and 1 onto the 0点 and 14点
            // entries.
            this.調剤基本料 = this.Find調剤基本料( 調剤基本料List, config.BasModeH30 );

            this.地域支援体制加算 = this.地域支援体制加算List.FirstOrDefault( f => f.Code == config.YkkModeH30 );
            this.かかりつけ機能業務未実施減算 = config.かかりつけ機能業務未実施減算;
            this.連携強化加算 = config.連携強化加算;
            this.薬剤服用歴管理料の特例 = config.薬剤服用歴管理料の特例;
            this.加算料印字 = this.加算料印字List.FirstOrDefault( f => f.Code == config.KasanType );
            this.同一剤判定 = this.同一剤判定List.FirstOrDefault( f => f.Code == config.SameTimeCalcMode );

            // Only these two selections fall back to the first entry; the other lookups stay null
            // when the stored value has no match.
            if ( this.加算料印字 is null ) this.加算料印字 = this.加算料印字List.First();
            if ( this.同一剤判定 is null ) this.同一剤判定 = this.同一剤判定List.First();

            this.郵便番号 = config.郵便番号;
            this.所在地 = config.Jusho;
            this.名称 = config.YkkName;
            this.氏名 = config.Name;
            this.麻薬免許番号 = config.Mayaku;
            this.電話番号 = config.YTel;
            this.FAX = config.YFax;
            // EnableBackup is set before BackupCount. If backup is on, the count is flagged as
            // missing for a moment; once the count is assigned, validation clears the error for a
            // positive value.
            this.EnableBackup = config.EnableBackup;
            this.BackupFolder = config.BackupFolder;
            this.BackupCount = config.BackupCount;
            this.指導文マスターを全項目読み込む = config.FullSidou;
            // Matched by port name or by caption, so a value saved in either form is found.
            this.ReaderDevice = this.ReaderDeviceList.FirstOrDefault( f => f.PortName == config.ReaderDevice || f.Caption == config.ReaderDevice );

            this.薬歴を調基1以外で算定 = config.薬歴を調基1以外で算定;
            this.調剤感染症対策実施加算 = config.調剤感染症対策実施加算;

            this.情報レベル = this.情報レベルList.FirstOrDefault( f => f.Code == config.情報レベル );

            this.資格確認_顔認証使用 = config.資格確認_顔認証使用;
            // The Raw values are loaded here, while Save writes the non-Raw properties.
            this.資格確認_顔認証結果Folder = config.資格確認_顔認証結果FolderRaw;
            this.資格確認_顔認証結果自動読み込み = config.資格確認_顔認証結果自動読み込み;
            this.資格確認_連携使用 = config.資格確認_連携使用;
            this.資格確認_連携要求Folder = config.資格確認_連携要求FolderRaw;
            this.資格確認_連携結果Folder = config.資格確認_連携結果FolderRaw;

            this.IsNsipsEnabled = config.IsNsipsEnabled;
            this.NsipsFolder = config.NsipsFolder;
            this.NsipsEncoding = this.NsipsEncodingList.FirstOrDefault( f => f.Mode == config.NsipsEncoding );
            this.Nsips一包化方向 = this.Nsips一包化方向List.FirstOrDefault( f => f.一包化方向 == config.Nsips一包化方向 );
            // Each stored target is wrapped in a view model that also receives this dialog and the
            // shared collection.
            this.nsipsTargets.Clear();
            foreach ( var target in config.NsipsTargets )
            {
                this.nsipsTargets.Add( new NsipsTargetViewModel( this, this.nsipsTargets, target, Messenger ) );
            }

            // Subscribed after loading, so errors raised by the initial assignments do not reach
            // this handler. From then on, each change to the error set re-queries whether Close
            // can run.
            this.ErrorsChanged +=
                ( _, e ) =>
            {
                this.NotifyCanExecuteChanged<bool>( this.CloseCommand );
                return;
            };
        }
        #endregion

        #region Build調剤基本料List
        /// <summary>
        /// Lists every distinct 調剤基本料コード that passes the filters, in enum value order. Distinct
        /// drops the repeats that aliased enum members produce in Enum.GetValues. A code is skipped
        /// when its 宣言名 contains 基準, 分割 or 算出後３点未満, when the master has no entry for the revision,
        /// or when that entry is marked 削除データ.
        /// </summary>
        private List<I調剤基本料ViewModel> Build調剤基本料List( 改定 改定 )
        {
            var result = new List<I調剤基本料ViewModel>();

            foreach ( 調剤基本料コード code in Enum.GetValues( typeof( 調剤基本料コード ) ).Cast<調剤基本料コード>().Distinct() )
            {
                var name = code.宣言名();
                if ( name.Contains( "基準" ) || name.Contains( "分割" ) || name.Contains( "算出後３点未満" ) )
                    continue;

                var master = C調剤行為マスター.FromCode( code, 改定 );
                if ( master is null )
                    continue;
                if ( master.変更区分 == 変更区分コード.削除データ )
                    continue;

                // The 0点 code is labelled 注なし. For the 14点 code, and for every other code before
                // 平成22年, the 調剤基本料（ and ） text is removed from 漢字名称. For example, "調剤基本料（X）"
                // becomes "X(N)", where N comes from Get点数().
                switch ( code )
                {
                    case 調剤基本料コード.調剤基本料_０点:
                        result.Add( new 調剤基本料ViewModel( code, $"{"注なし"}({master.Get点数()})" ) );
                        continue;
                    case 調剤基本料コード.調剤基本料_１４点:
                        result.Add( new 調剤基本料ViewModel( code, $"{master.漢字名称.Replace( "調剤基本料（", "" ).Replace( "）", "" )}({master.Get点数()})" ) );
                        continue;
                    default:
                        if ( 改定 >= 改定.平成22年 )
                            result.Add( new 調剤基本料ViewModel( code, $"{master.漢字名称}({master.Get点数()})" ) );
                        else
                            result.Add( new 調剤基本料ViewModel( code, $"{master.漢字名称.Replace( "調剤基本料（", "" ).Replace( "）", "" )}({master.Get点数()})" ) );
                        break;
                }
            }
            return result;
        }
        #endregion
        #region Find調剤基本料
        /// <summary>
        /// Returns the first entry, in list order, whose numeric code equals basMode; the 0点 entry
        /// also accepts 0 and the 14点 entry accepts 1. For example, basMode 1 returns an earlier
        /// entry whose code value is 1 if there is one, and otherwise the 14点 entry. Returns null
        /// when nothing matches.
        /// </summary>
        private I調剤基本料ViewModel Find調剤基本料( IEnumerable<I調剤基本料ViewModel> list, int basMode )
        {
            foreach ( var vm in list )
            {
                if ( basMode == ( int )vm.Code ) return vm;

                switch ( vm.Code )
                {
                    case 調剤基本料コード.調剤基本料_０点:
                        if ( basMode == 0 )
                            return vm;
                        break;
                    case 調剤基本料コード.調剤基本料_１４点:
                        if ( basMode == 1 )
                            return vm;
                        break;
                }
            }
            return null;
        }
        #endregion

        #region CanExecuteClose
        /// <summary>
        /// Cancel is always allowed. OK is blocked while any validation error is recorded, such as
        /// a missing BackupCount with backup on.
        /// </summary>
        private bool CanExecuteClose( bool dialogResult )
        {
            if ( !dialogResult )
                return true;
            if ( this.HasErrors )
                return false;
            return true;
        }
        #endregion
        #region ExecuteClose
        private void ExecuteClose( bool dialogResult )
        {
            // OK first runs GetError, which probes folders on disk. A problem is shown in a
            // message box, and the dialog stays open with nothing saved. The dialog result is sent
            // only after Save returns. Cancel sends false without touching the config.
            if ( dialogResult )
            {
                var error = this.GetError();
                if ( !( error is null ) )
                {
                    this.Messenger.Send( new MessageBoxMessage( error ), this.Token );
                    return;
                }
                this.Save();
            }
            this.Messenger.Send( new DialogResultMessage( dialogResult ), this.Token );
        }
        #endregion

        #region CanExecuteSelectBackupFolder
        private bool CanExecuteSelectBackupFolder()
        {
            if ( !this.EnableBackup )
                return false;

            return true;
        }
        #endregion
        #region ExecuteSelectBackupFolder
        /// <summary>
        /// Only sends a NotificationMessage keyed by name on this dialog's Token; BackupFolder
        /// changes only when something assigns it.
        /// </summary>
        private void ExecuteSelectBackupFolder()
        {
            this.Messenger.Send( new NotificationMessage( "SelectBackupFolder" ), this.Token );
        }
        #endregion

        #region CanExecuteSelect資格確認_顔認証結果Folder
        private bool CanExecuteSelect資格確認_顔認証結果Folder()
        {
            return true;
        }
        #endregion
        #region ExecuteSelect資格確認_顔認証結果Folder
        /// <summary>
        /// Follows the same message pattern as the backup picker, keyed for the 顔認証 result folder.
        /// </summary>
        private void ExecuteSelect資格確認_顔認証結果Folder()
        {
            this.Messenger.Send( new NotificationMessage( "Select資格確認_顔認証結果Folder" ), this.Token );
        }
        #endregion
        #region CanExecuteSelect資格確認_連携要求Folder
        private bool CanExecuteSelect資格確認_連携要求Folder()
        {
            return true;
        }
        #endregion
        #region ExecuteSelect資格確認_連携要求Folder
        /// <summary>
        /// Keyed for the 連携 request folder.
        /// </summary>
        private void ExecuteSelect資格確認_連携要求Folder()
        {
            this.Messenger.Send( new NotificationMessage( "Select資格確認_連携要求Folder" ), this.Token );
        }
        #endregion
        #region CanExecuteSelect資格確認_連携結果Folder
        private bool CanExecuteSelect資格確認_連携結果Folder()
        {
            return true;
        }
        #endregion
        #region ExecuteSelect資格確認_連携結果Folder
        /// <summary>
        /// Keyed for the 連携 result folder.
        /// </summary>
        private void ExecuteSelect資格確認_連携結果Folder()
        {
            this.Messenger.Send( new NotificationMessage( "Select資格確認_連携結果Folder" ), this.Token );
        }
        #endregion
        #region CanExecuteTest資格確認
        private bool CanExecuteTest資格確認()
        {
            // Its setter re-queries this, so the test button follows the 連携 flag.
            if ( !this.資格確認_連携使用 )
                return false;

            return true;
        }
        #endregion
        #region ExecuteTest資格確認
        private void ExecuteTest資格確認()
        {
            // Sends a request message dated today that carries a callback. When invoked, the
            // callback wraps the dialog's current, unsaved values in ConfigFor資格確認Test, sends the
            // request and passes the response to Read資格確認Result.
            QualificationConfirmSearchInfo searchInfo = new QualificationConfirmSearchInfo
            {
                QualificationConfirmationDate = DateTime.Today,
            };
            this.Messenger.Send(
                new 資格確認要求Message( searchInfo, async ( QualificationConfirmSearchInfo search ) =>
                {
                    var config = new ConfigFor資格確認Test( this );
                    var cancel = new System.Threading.CancellationTokenSource();
                    var res = await 資格確認Request.SendAsync( config, search, cancel.Token );
                    this.Read資格確認Result( res );
                } ),
                this.Token );
        }
        #endregion

        /// <summary>
        /// Checks the backup, 顔認証, 連携 and NSIPS folders in that order and returns the first problem
        /// message, or null when all pass. For each feature that is on, an empty folder fails at
        /// once. Otherwise a file named dummy.txt is created and deleted in the folder to show that
        /// it can be written, and any exception's message is added to the returned text. Folders of
        /// features that are off are not checked.
        /// </summary>
        public string GetError()
        {
            if ( this.EnableBackup )
            {
                if ( string.IsNullOrEmpty( this.BackupFolder ) )
                {
                    return "バックアップ機能を使用する場合にはバックアップフォルダを指定してください。";
                }
                try
                {
                    // Path.Combine uses the folder as typed, so trailing whitespace that the
                    // setter kept stays part of the path.
                    var path = Path.Combine( this.BackupFolder, "dummy.txt" );
                    File.Create( path ).Close();
                    File.Delete( path );
                }
                catch ( Exception ex )
                {
                    return "バックアップフォルダ指定に問題があります\n" + ex.Message;
                }
            }

            if ( this.資格確認_顔認証使用 )
            {
                if ( string.IsNullOrEmpty( this.資格確認_顔認証結果Folder ) )
                {
                    return "オンライン資格確認:顔認証を使用する場合には顔認証結果データファイルフォルダを指定してください。";
                }
                try
                {
                    var path = Path.Combine( this.資格確認_顔認証結果Folder, "dummy.txt" );
                    File.Create( path ).Close();
                    File.Delete( path );
                }
                catch ( Exception ex )
                {
                    return "オンライン資格確認:顔認証結果データファイルフォルダ指定に問題があります\n" + ex.Message;
                }
            }

            if ( this.資格確認_連携使用 )
            {
                // Both 連携 folders are checked for emptiness before either one is probed on disk.
                if ( string.IsNullOrEmpty( this.資格確認_連携要求Folder ) )
                {
                    return "オンライン資格確認:連携を使用する場合には要求データファイルフォルダを指定してください。";
                }
                if ( string.IsNullOrEmpty( this.資格確認_連携結果Folder ) )
                {
                    return "オンライン資格確認:連携を使用する場合には結果データファイルフォルダを指定してください。";
                }

                try
                {
                    var path = Path.Combine( this.資格確認_連携要求Folder, "dummy.txt" );
                    File.Create( path ).Close();
                    File.Delete( path );
                }
                catch ( Exception ex )
                {
                    return "オンライン資格確認:連携要求データファイルフォルダ指定に問題があります。\n" + ex.Message;
                }

                try
                {
                    var path = Path.Combine( this.資格確認_連携結果Folder, "dummy.txt" );
                    File.Create( path ).Close();
                    File.Delete( path );
                }
                catch ( Exception ex )
                {
                    return "オンライン資格確認:連携結果データファイルフォルダ指定に問題があります。\n" + ex.Message;
                }
            }

            // The NSIPS folder is probed last, after all 資格確認 checks have passed.
            if ( this.IsNsipsEnabled )
            {
                if ( string.IsNullOrEmpty( this.NsipsFolder ) )
                {
                    return "NSIPS連携機能を使用する場合には共有フォルダを指定してください。";
                }
                try
                {
                    var path = Path.Combine( this.NsipsFolder, "dummy.txt" );
                    File.Create( path ).Close();
                    File.Delete( path );
                }
                catch ( Exception ex )
                {
                    return "NSIPS連携:共有フォルダ指定に問題があります\n" + ex.Message;
                }
            }

            return null;
        }

        #region CanExecuteSelectNsipsFolder
        private bool CanExecuteSelectNsipsFolder()
        {
            // The picker can run only while NSIPS is enabled; the IsNsipsEnabled setter re-queries
            // this.
            if ( !this.IsNsipsEnabled )
                return false;

            return true;
        }
        #endregion
        #region ExecuteSelectNsipsFolder
        private void ExecuteSelectNsipsFolder()
        {
            this.Messenger.Send( new NotificationMessage( "SelectNsipsFolder" ), this.Token );
        }
        #endregion

        #region CanExecuteAddNsipsTarget
        private bool CanExecuteAddNsipsTarget()
        {
            // Adding targets is allowed only while NSIPS is enabled.
            if ( !this.IsNsipsEnabled )
                return false;

            return true;
        }
        #endregion
        #region ExecuteAddNsipsTarget
        private void ExecuteAddNsipsTarget()
        {
            // The new target goes last. When there are now at least two, the former last item's
            // DownCommand is re-queried, since an item now sits below it. For example, going from
            // 2 to 3 targets refreshes index 1.
            this.nsipsTargets.Add( new NsipsTargetViewModel( this, this.nsipsTargets, this.Messenger ) );
            if ( this.nsipsTargets.Count >= 2 )
                this.NotifyCanExecuteChanged( this.nsipsTargets[ this.nsipsTargets.Count - 2 ].DownCommand );
        }
        #endregion


        #region Save
        /// <summary>
        /// Copies every dialog value back into the config. AutoSave is false while the fields are
        /// assigned and is set back to true only after the last one. 調剤基本料 and 都道府県 are written
        /// only when something is selected, so a null selection keeps the stored value.
        /// </summary>
        private void Save()
        {
            this.config.AutoSave = false;
            if ( this.調剤基本料 != null )
            {
                this.config.BasModeH30 = ( int )( this.調剤基本料.Code );
            }
            if ( this.都道府県 != null )
            {
                this.config.都道府県 = this.都道府県.Code;
            }
            // Keeps only digits: "12-345 67" becomes "1234567".
            this.config.YkkCode = Regex.Replace( this.薬局コード, @"\D", "" );
            this.config.YkkModeH30 = this.地域支援体制加算.Code;
            this.config.かかりつけ機能業務未実施減算 = this.かかりつけ機能業務未実施減算;
            this.config.薬剤服用歴管理料の特例 = this.薬剤服用歴管理料の特例;
            this.config.KasanType = this.加算料印字.Code;

            this.config.HisFlag = this.新規受付薬剤服用歴管理料;
            this.config.新規受付調剤管理料 = this.新規受付調剤管理料;
            this.config.SameTimeCalcMode = this.同一剤判定.Code;
            this.config.郵便番号 = this.郵便番号;
            this.config.Jusho = this.所在地;
            this.config.YkkName = this.名称;
            this.config.Name = this.氏名;
            this.config.Mayaku = this.麻薬免許番号;
            this.config.YTel = this.電話番号;
            this.config.YFax = this.FAX;
            this.config.EnableBackup = this.EnableBackup;
            // With backup off, the folder is stored as empty and the typed path is dropped.
            if ( this.EnableBackup )
            {
                this.config.BackupFolder = this.BackupFolder;
            }
            else
            {
                this.config.BackupFolder = "";
            }
            // ValidateBackupCount flags an empty count only while backup is enabled, so with
            // backup off an empty count leaves the stored value as it was.
            if ( this.BackupCount.HasValue )
            {
                this.config.BackupCount = this.BackupCount.Value;
            }
            // Outside IsAcademic, the stored FullSidou is left unchanged.
            if ( Util.IsAcademic )
            {
                this.config.FullSidou = this.指導文マスターを全項目読み込む;
            }

            // Stored by caption, or null when no device is selected.
            this.config.ReaderDevice = this.ReaderDevice?.Caption;

            // With 調剤基本料１ and かかりつけ機能業務未実施減算 on, the checkbox value is kept. With any other 調剤基本料,
            // or with that flag off, false is stored even if the hidden checkbox is ticked.
            this.config.薬歴を調基1以外で算定 =
                this.薬歴を調基1以外で算定Visible
                && this.薬歴を調基1以外で算定;
            this.config.情報レベル = this.情報レベル.Code;
            this.config.調剤感染症対策実施加算 = this.調剤感染症対策実施加算;
            this.config.連携強化加算 = this.連携強化加算;

            this.config.資格確認_顔認証使用 = this.資格確認_顔認証使用;
            // The edited folder is written to the non-Raw property, while the constructor read the
            // Raw one.
            this.config.資格確認_顔認証結果Folder = this.資格確認_顔認証結果Folder;
            this.config.資格確認_顔認証結果自動読み込み = this.資格確認_顔認証結果自動読み込み;
            this.config.資格確認_連携使用 = this.資格確認_連携使用;
            this.config.資格確認_連携要求Folder = this.資格確認_連携要求Folder;
            this.config.資格確認_連携結果Folder = this.資格確認_連携結果Folder;

            this.config.IsNsipsEnabled = this.IsNsipsEnabled;
            this.config.NsipsFolder = this.NsipsFolder;
            this.config.NsipsEncoding = this.NsipsEncoding.Mode;
            this.config.Nsips一包化方向 = this.Nsips一包化方向.一包化方向;
            // The target view models themselves are passed as the config's NsipsTargets.
            this.config.NsipsTargets = this.nsipsTargets;

            this.config.AutoSave = true;
        }
        #endregion

        #region Watcher_Renamed
        private void Watcher_Renamed( object sender, RenamedEventArgs e )
        {
            // FileSystemWatcher raises events on worker threads, so reading is marshalled
            // synchronously to the UI dispatcher. After a rename, the file is read under its new
            // path.
            System.Windows.Application.Current.Dispatcher.Invoke( () =>
            {
                this.Read資格確認Result( e.FullPath );
            } );
        }
        #endregion
        #region Watcher_Changed
        private void Watcher_Changed( object sender, FileSystemEventArgs e )
        {
            // Handles both Changed and Created and is marshalled to the UI thread in the same way
            // as the rename handler; each event leads to one read attempt.
            System.Windows.Application.Current.Dispatcher.Invoke( () =>
            {
                this.Read資格確認Result( e.FullPath );
            } );
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Without a running Application, the watcher is stopped and disposed at once. Otherwise
        /// the same steps are queued on the dispatcher with BeginInvoke, so they run on the UI
        /// thread after work already queued there, and Dispose returns before they happen.
        /// </summary>
        public void Dispose()
        {
            if ( System.Windows.Application.Current is null )
            {
                this.faceWatcher.EnableRaisingEvents = false;
                this.faceWatcher.Dispose();
            }
            else
            {
                System.Windows.Application.Current.Dispatcher.BeginInvoke( new Action( () =>
                {
                    this.faceWatcher.EnableRaisingEvents = false;
                    this.faceWatcher.Dispose();
                } ) );
            }
        }
        #endregion

        #region Read資格確認Result
        private void Read資格確認Result( string fullPath )
        {
            // A null result from 資格確認Response.Load is ignored, and no file is deleted.
            var response = 資格確認Response.Load( fullPath );
            if ( response is null )
                return;
            this.Read資格確認Result( response );
        }
        private void Read資格確認Result( 資格確認Response res )
        {
            // The response file is deleted first, so a processed file is removed even when it
            // holds no result.
            res.FileInfo.Delete();

            var list = res.Body?.ResultList?.ToList();
            // An empty or missing ResultList is reported through 患者一覧画面.Show資格確認Fail. Otherwise
            // only the first result is shown, as 資格ViewModel text in a message box.
            if ( list is null || !list.Any() )
            {
                患者一覧画面.Show資格確認Fail( res );
                return;
            }

            var vm = new 資格ViewModel( list.First() );
            this.Messenger.Send( new MessageBoxMessage( vm.Text ), this.Token );
        }
        #endregion
    }
}
