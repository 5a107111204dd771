/*
 * Loads the list of downloadable master files in the background and runs update, forced update and
 * revert on the rows the user selects. The constructor starts a task that fetches one or two HTML
 * download pages and turns each table row into a MasterFileViewModel. It sets Message while
 * loading and publishes the finished list through Items. The Items setter subscribes to every
 * row's PropertyChanged, so ticking a row re-evaluates the three master commands. Each command
 * builds a new MasterUpdater from the injected factory and hands it the DownloadItem of each
 * chosen row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Windows.Input;
using HtmlAgilityPack;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.Models;
using RPPMAN.Views;

namespace RPPMAN.ViewModels
{
    public class ManageMasterViewModel : ViewModelBase
    {
        /// <summary>
        /// Factories are called once per command execution, so every update, revert or download run
        /// gets its own fresh instance.
        /// </summary>
        private readonly Func<MasterUpdater> createMasterUpdater;
        private readonly Func<RevisionsDownloader> createRevisionsDownloader;
        private IEnumerable<MasterFileViewModel> items;
        public string message;

        public ManageMasterViewModel(Func<MasterUpdater> createMasterUpdater, Func<RevisionsDownloader> createRevisionsDownloader, IMessenger messenger) : base(messenger)
        {
            this.createMasterUpdater = createMasterUpdater;
            this.createRevisionsDownloader = createRevisionsDownloader;
            UpdateMasterCommand = new RelayCommand(ExecuteUpdateMaster, CanExecuteUpdateMaster);
            ForceUpdateMasterCommand = new RelayCommand(ExecuteForceUpdateMaster, CanExecuteForceUpdateMaster);
            RevertMasterCommand = new RelayCommand(ExecuteRevertMaster, CanExecuteRevertMaster);
            DownloadRevisionsCommand = new RelayCommand(ExecuteDownloadRevisions);

            // Rows are collected in a local list and assigned to Items only once both pages are
            // parsed, so bindings never see a half-filled list.
            List<MasterFileViewModel> items = new List<MasterFileViewModel>();

            // Network access and parsing run on a worker task so the constructor returns at once;
            // everything below runs off the UI thread.
            System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    try
                    {
                        Message = "ファイルダウンロードのページを取得中";
                        string page;
                        // When the two URLs differ, the file named 医薬品マスター.csv is taken only from
                        // the YAK page and every other file only from the BASE page.
                        if (MasterUpdater.BASE_URL != MasterUpdater.YAK_BASE_URL)
                        {
                            page = MasterUpdater.DownloadString(MasterUpdater.YAK_BASE_URL);
                            var doc = new HtmlAgilityPack.HtmlDocument();
                            doc.LoadHtml(page);
                            // SelectNodes returns null when the page has no tr element, so an
                            // empty sequence is used in its place.
                            foreach (HtmlNode tr in doc.DocumentNode.SelectNodes("//tr") ?? System.Linq.Enumerable.Empty<HtmlNode>())
                            {
                                var item = new MasterFileViewModel(tr, Messenger);
                                // Rows whose MasterFile is null are dropped, and from this page
                                // only the row for 医薬品マスター.csv is kept.
                                if (item.MasterFile != null && item.MasterFile == "医薬品マスター.csv")
                                    items.Add(item);
                            }
                        }

                        page = MasterUpdater.DownloadString(MasterUpdater.BASE_URL);
                        var doc2 = new HtmlAgilityPack.HtmlDocument();
                        doc2.LoadHtml(page);
                        foreach (HtmlNode tr in doc2.DocumentNode.SelectNodes("//tr") ?? System.Linq.Enumerable.Empty<HtmlNode>())
                        {
                            var item = new MasterFileViewModel(tr, Messenger);
                            if (item.MasterFile != null)
                            {
                                // This is the counterpart of the YAK filter. If the URLs are
                                // equal, every row with a file name is kept. Otherwise the row for
                                // 医薬品マスター.csv is skipped here because it was already added from
                                // the YAK page, so that file is listed once.
                                if (MasterUpdater.BASE_URL == MasterUpdater.YAK_BASE_URL || item.MasterFile != "医薬品マスター.csv")
                                    items.Add(item);
                            }
                        }

                        // Going through the setter raises the property change and wires each row's
                        // PropertyChanged to the command checks.
                        Items = items;
                    }
                    finally
                    {
                        // The finally block runs before the catch block below, so Message is reset
                        // even when a download fails. It becomes the expiry text when IsExpired is
                        // true and empty otherwise.
                        if (IsExpired)
                            Message = "本バージョンでは改定未対応のためマスター更新できません。";
                        else
                            Message = "";
                    }
                }
                catch (WebException ex)
                {
                    string errorMessage = "ダウンロードページの取得に失敗しました。\nインターネット接続を確認してください。";

                    // Without an HTTP response, such as a connection failure, the connection-check
                    // text stays. With a response, the status code is shown, and 403 or 503 switch
                    // to the maintenance text. For a 404 the interpolation gives "(コード:NotFound)",
                    // because the enum formats as its name.
                    if (ex.Response is HttpWebResponse res)
                    {
                        errorMessage = $"診療報酬情報提供サービスからエラーが返されました。\n(コード:{res.StatusCode})";

                        if (res.StatusCode == HttpStatusCode.Forbidden ||
                            res.StatusCode == HttpStatusCode.ServiceUnavailable)
                        {
                            errorMessage = "診療報酬情報提供サービスがメンテナンス中のため取得できませんでした。";
                        }
                    }

                    RPPMessageBox.Show(
                        errorMessage,
                        "RPPMAN",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            });
        }

        /// <summary>
        /// プログラム有効期限
        /// </summary>
        private bool IsExpired => System.DateTime.Today >= new System.DateTime(2026, 3, 1);

        #region UpdateMasterCommand
        /// <summary>
        /// Enabled only after the list has loaded, while at least one selected row needs an update,
        /// and while IsExpired is false.
        /// </summary>
        private bool CanExecuteUpdateMaster()
        {
            if (Items == null) return false;
            if (!Items.Any(item => item.IsSelected && item.Item.NeedUpdate)) return false;
            if (IsExpired) return false;
            return true;
        }
        private void ExecuteUpdateMaster()
        {
            var updater = createMasterUpdater();
            // The query is deferred, so selection and NeedUpdate are read only when the updater
            // enumerates it.
            var items = Items.Where(item => item.IsSelected && item.Item.NeedUpdate).Select(item => item.Item);
            updater.Execute(items);
        }
        public ICommand UpdateMasterCommand { get; }
        #endregion UpdateMasterCommand

        #region ForceUpdateMAsterCommand
        /// <summary>
        /// Differs from the normal update by ignoring NeedUpdate, so any selected row counts,
        /// including one already current.
        /// </summary>
        private bool CanExecuteForceUpdateMaster()
        {
            if (Items == null) return false;
            if (!Items.Any(item => item.IsSelected)) return false;
            if (IsExpired) return false;
            return true;
        }
        private void ExecuteForceUpdateMaster()
        {
            var updater = createMasterUpdater();
            var items = Items.Where(item => item.IsSelected).Select(item => item.Item);
            updater.Execute(items);
        }
        public ICommand ForceUpdateMasterCommand { get; }
        #endregion ForceUpdateMasterCommand

        #region RevertMasterCommand
        /// <summary>
        /// Uses the same conditions as the forced update: a loaded list, one or more selected rows
        /// and IsExpired false.
        /// </summary>
        private bool CanExecuteRevertMaster()
        {
            if (Items == null) return false;
            if (!Items.Any(item => item.IsSelected)) return false;
            if (IsExpired) return false;
            return true;
        }
        private void ExecuteRevertMaster()
        {
            var updater = createMasterUpdater();
            var items = Items.Where(item => item.IsSelected).Select(item => item.Item);
            updater.Revert(items);
        }
        public ICommand RevertMasterCommand { get; }
        #endregion RevertMasterCommand

        /// <summary>
        /// The setter first stores the list, then hooks each row so any of its property changes
        /// re-evaluates all three commands, and finally notifies once for the new list itself.
        /// </summary>
        public IEnumerable<MasterFileViewModel> Items
        {
            get => items;
            set
            {
                SetProperty(ref items, value);
                foreach (var item in items)
                {
                    item.PropertyChanged += (_, e) =>
                    {
                        // NotifyCanExecuteChanged moves the call to the WPF dispatcher when
                        // needed, because these events can fire on the loading task's thread.
                        NotifyCanExecuteChanged(UpdateMasterCommand);
                        NotifyCanExecuteChanged(ForceUpdateMasterCommand);
                        NotifyCanExecuteChanged(RevertMasterCommand);
                    };
                }
                NotifyCanExecuteChanged(UpdateMasterCommand);
                NotifyCanExecuteChanged(ForceUpdateMasterCommand);
                NotifyCanExecuteChanged(RevertMasterCommand);
            }
        }

        public string Message
        {
            get => message;
            set => SetProperty(ref message, value);
        }

        #region DownloadRevisionsCommand
        /// <summary>
        /// This command has no CanExecute, so it stays enabled whether or not the list has loaded.
        /// </summary>
        private void ExecuteDownloadRevisions()
        {
            var downloader = createRevisionsDownloader();
            downloader.Execute();
        }
        public ICommand DownloadRevisionsCommand { get; }
        #endregion DownloadRevisionsCommand

        /// <summary>
        /// マスター一覧画面のリスト項目モデル
        /// </summary>
        public class MasterFileViewModel : ViewModelBase
        {
            private bool isSelected;

            public MasterUpdater.DownloadItem Item { get; }

            /// <summary>
            /// The DownloadItem parses the row, and each new row starts selected, so every listed
            /// file is a target until the user unticks it.
            /// </summary>
            public MasterFileViewModel(HtmlNode tr, IMessenger messenger) : base(messenger)
            {
                this.Item = new MasterUpdater.DownloadItem(tr);
                this.IsSelected = true;
            }

            public bool IsSelected
            {
                get => isSelected;
                set => SetProperty(ref isSelected, value);
            }
            public string MasterFile => Item.MasterFile;
            /// <summary>
            /// Shows a check mark for rows whose item needs an update and an empty string for the
            /// rest.
            /// </summary>
            public string NeedUpdate => Item.NeedUpdate ? "✔" : "";
            public string LastModified => Util.DateToFullString(Item.LastModified);
            public string LocalTimeStamp => Util.DateToFullString(Item.LocalTimeStamp);
        }
    }
}
