/*
 * Backs the drug-image management window, which has three jobs. It lists JPEG files in the
 * YAKIMG_OVERRIDE data folder whose leading nine-character code resolves to a C医薬品マスター entry, and
 * filters them by a search text after a short typing pause. It polls ready CD-ROM drives every
 * five seconds and copies the JPEGs in their Photo* folders into YAKIMG_JIHOU on a background
 * task, reporting progress. It also fetches listing pages from PhotoUpdater.BASE_URLS, turns their
 * item divs into selectable archives and hands the selected ones to a PhotoUpdater. Command
 * availability follows SelectedDrive, IsImporting and archive selection, whose setters prompt the
 * commands to re-check.
 */
using HtmlAgilityPack;
using RPPMAN.Models;
using RPPMAN.ModelInterfaces;
using RPPMAN.ViewModels.Input;
using RPPMAN.Views;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using static RPPMAN.Models.RPPCFG;

namespace RPPMAN.ViewModels.薬品画像管理
{
	public class DriveViewModel : ViewModelBase
	{
		/// <summary>
		/// Lazily yields a view model for each CD-ROM drive that reports IsReady; ScanDrives below
		/// materializes it with ToArray, so each tick takes one scan.
		/// </summary>
		public static IEnumerable<DriveViewModel> ScanDrives(IMessenger messenger)
		{
			foreach (DriveInfo info in DriveInfo.GetDrives())
				if (info.DriveType == DriveType.CDRom && info.IsReady)
					yield return new DriveViewModel(info, messenger);
		}

		public DriveInfo Info { get; }

		public DriveViewModel(DriveInfo info, IMessenger messenger) : base(messenger)
		{
			this.Info = info;
		}

		public override string ToString() => $"{this.Info.Name}\t{this.Info.VolumeLabel}";
	}
	public class PhotoArchiveViewModel : ViewModelBase
	{
		bool isSelected;

		public PhotoUpdater.DownloadItem Item { get; }
		public bool IsSelected { get => isSelected; set => SetProperty(ref isSelected, value); }

		public bool IsPhoto => this.Item.ArchiveFile != null;
		public string Title => this.Item.Title;
		public string Downloaded => this.Item.Downloaded ? "✔" : "";

		public PhotoArchiveViewModel(Uri baseUrl, HtmlNode div, IMessenger messenger) : base(messenger)
		{
			this.Item = new PhotoUpdater.DownloadItem(baseUrl, div);
			// An archive starts selected only when its item is not yet marked as downloaded.
			this.IsSelected = !this.Item.Downloaded;
		}
	}

	public class PhotoViewModel : ViewModelBase
	{
		private readonly FileInfo file;
		private readonly C医薬品マスター master;
		private ImageSource image;

		public static IEnumerable<PhotoViewModel> All(IMessenger messenger)
		{
			// Files whose code finds no master entry are skipped, including files whose first nine
			// characters aren't an integer, since those leave master null.
			var overrideDir = new DirectoryInfo(Path.Combine(Util.GetDataDirectory(), @"YAKIMG_OVERRIDE"));
			foreach (FileInfo file in overrideDir.GetFiles(@"*.jpg"))
			{
				PhotoViewModel item = new PhotoViewModel(file, messenger);
				if (item.master == null)
					continue;

				yield return item;
			}
		}

        public PhotoViewModel(FileInfo file, IMessenger messenger) : base(messenger)
		{
			this.file = file;
			// On a non-integer code the constructor returns early, leaving master, Image and
			// ChangePhotoCommand null; All never yields such an instance.
			if (!int.TryParse(file.Name.Substring(0, 9), out int 医薬品コード))
				return;

			this.master = C医薬品マスター.FromCode(医薬品コード, DateTime.Today);
			LoadImage();
			ChangePhotoCommand = new RelayCommand(ExecuteChangePhoto);
		}

		public string Name => this.master.漢字名称;
		public string 一般名 => this.master?.一般名?.名称 ?? @"";

		public string 薬価 => $"{this.master.新又は現金額:0.00}";
		public string 経過措置Label => string.IsNullOrEmpty(this.経過措置) ? @"" : @"経過措置:";
		public string 経過措置
		{
			get
			{
				// DateTime.MaxValue means no date and shows empty, MinValue shows 廃止, and anything
				// else is shown as a short month string; 経過措置Label is blank exactly when this is
				// empty.
				DateTime date = this.master.経過措置年月日又は商品名医薬品コード使用期限;
				if (date == DateTime.MaxValue)
					return @"";
				if (date == DateTime.MinValue)
					return @"廃止";
				return Util.DateToShortMonthString(date);
			}
		}

		public ImageSource Image { get => image; set => SetProperty(ref image, value); }

		public ICommand ChangePhotoCommand { get; }
		private void ExecuteChangePhoto()
		{
			// Offers every candidate image for this drug to the I薬品画像Selector resolved from
			// Ioc.Default; only when one is chosen is it copied to the override location and the
			// image reloaded.
			var all = C薬品画像.FindAll(master);
			var selected = Ioc.Default.GetService<I薬品画像Selector>().Select(all);
			if (selected != null)
			{
				selected.CopyToOverride(this.master);
				LoadImage();
			}
		}
		private void LoadImage()
		{
			try
			{
				// BitmapCacheOption.OnLoad reads the whole image before the stream is disposed, so
				// the file is not held open and CopyToOverride can replace it later. On failure a
				// message box names the file and Image keeps its previous value.
				using (FileStream stream = new FileStream(this.file.FullName, FileMode.Open, FileAccess.Read))
				{
					this.Image = BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
				}
			}
			catch
			{
				RPPMessageBox.Show($"画像ファイル「{this.file.FullName}」の読み込みに失敗しました。");
			}
		}

		public bool IsMatch(string filter)
		{
			if (string.IsNullOrEmpty(filter))
				return true;
			if (this.Name == null)
				return false;

			// The ASCII hyphen becomes the half-width ｰ on both sides, and the filter also maps
			// the full-width －, so either dash typed matches names written with ｰ.
			string name = this.Name.Replace(@"-", @"ｰ");
			filter = filter.Replace(@"-", @"ｰ").Replace(@"－", @"ｰ");

			// Matches a code prefix or a name substring via Util.Contains; the code is an int, so
			// a file named "012345678…" is compared as "12345678".
			if (this.master.医薬品コード.ToString().StartsWith(filter))
				return true;
			if (Util.Contains(name, filter))
				return true;
			return false;
		}
	}

	public class 薬品画像管理ViewModel : ViewModelBase, IDisposable
	{
		private readonly Func<PhotoUpdater> createPhotoUpdater;
		private DispatcherTimer scanDriveTimer;
		private string message;
		private IEnumerable<DriveViewModel> drives;
		private DriveViewModel selectedDrive;
		private IEnumerable<PhotoArchiveViewModel> archives;
		private bool isImporting;
		private int importTargetCount;
		private int importTargetCurrent;
		private ICollectionView photos;
		private string search;
		private readonly Timer filterTimer;

		public 薬品画像管理ViewModel(Func<PhotoUpdater> createPhotoUpdater, IMessenger messenger) : base(messenger)
		{
			this.createPhotoUpdater = createPhotoUpdater;
			this.DownloadCommand = new RelayCommand(this.ExecuteDownload, this.CanExecuteDownload);
			this.ImportCommand = new RelayCommand(this.ExecuteImport, this.CanExecuteImport);
			this.CloseCommand = new RelayCommand(this.ExecuteClose, this.CanExecuteClose);

			var photos = PhotoViewModel.All(Messenger).ToArray();
            this.Photos = CollectionViewSource.GetDefaultView(photos);
            // Created without a due time, so it never fires until Search calls Change; the
            // callback runs on a thread-pool thread and therefore applies the filter through the
            // UI dispatcher.
            this.filterTimer = new Timer((o) =>
            {
                Application.Current.Dispatcher.Invoke(() => UpdateFilter());
            });

            // ドライブ一覧の初期化
            this.ScanDrives();
			// Polls drives every five seconds on the UI thread; Dispose stops it.
			this.scanDriveTimer = new DispatcherTimer();
			this.scanDriveTimer.Interval = new TimeSpan(0, 0, 5);
			this.scanDriveTimer.Tick += this.ScanDrives;
			this.scanDriveTimer.Start();

			// ダウンロードできるアーカイブ一覧の取得
			this.DownloadArchiveList();
		}

		public void Dispose()
		{
			this.scanDriveTimer?.Stop();
		}

		#region ドライブ情報管理
		private void ScanDrives(object sender, EventArgs e) => this.ScanDrives();
		private void ScanDrives()
		{
			// Keeps the previous selection when a drive with the same name is still present,
			// otherwise falls back to the first drive, or to null when none is ready.
			DriveViewModel oldSelected = this.SelectedDrive;
			this.Drives = DriveViewModel.ScanDrives(Messenger).ToArray();
			DriveViewModel newSelected = null;
			if (oldSelected != null)
				newSelected = this.Drives.FirstOrDefault(x => x.Info.Name == oldSelected.Info.Name);
			if (newSelected == null)
				newSelected = this.Drives.FirstOrDefault();
			this.SelectedDrive = newSelected;
		}
		#endregion

		#region ダウンロード
		private void DownloadArchiveList()
		{
			var archives = new List<PhotoArchiveViewModel>();
			// Runs on a thread-pool task, so the constructor does not wait for the network.
			Task.Run(() =>
			{
				try
				{
					try
					{
						this.Message = @"ファイルダウンロードのページを取得中";
						var cl = new WebClient();
						cl.Encoding = Encoding.UTF8;
						foreach (Uri url in PhotoUpdater.BASE_URLS)
						{
							string html = cl.DownloadString(url);

							var doc = new HtmlDocument();
							doc.LoadHtml(html);

							// SelectNodes returns null when nothing matches, hence the empty
							// fallback.
							foreach (var div in doc.DocumentNode.SelectNodes("//div[@class='item']") ?? System.Linq.Enumerable.Empty<HtmlNode>())
							{
								var item = new PhotoArchiveViewModel(url, div, Messenger);
								if (item.IsPhoto)
									archives.Add(item);
							}
						}
						// Archives is assigned only after every URL has been read; a WebException
						// on any page discards the items gathered so far.
						this.Archives = archives;
					}
					finally
					{
						// Clears the progress message before the catch below reports any error.
						this.Message = "";
					}
				}
				catch (WebException ex)
				{
					string text = "ダウンロードページの取得に失敗しました。\n"
						+@"インターネット接続を確認してください。";
					// When there is an HTTP response its status code is shown, except 403 and 503,
					// which are reported as maintenance; without a response the text asks to check
					// the connection.
					if (ex.Response is HttpWebResponse res)
					{
						text = $"診療報酬情報提供サービスからエラーが返されました。\n(コード:{res.StatusCode})";
						switch (res.StatusCode)
						{
							case HttpStatusCode.Forbidden:
							case HttpStatusCode.ServiceUnavailable:
								text = @"診療報酬情報提供サービスがメンテナンス中のため取得できませんでした。";
								break;
							default:
								break;
						}
					}
					RPPMessageBox.Show(text, @"RPPMAN", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			});
		}
		#endregion

		#region プロパティ
		public string Message { get => message; set => SetProperty(ref this.message, value); }

		/// <summary>
		/// 現在表示しているドライブ
		/// </summary>
		public IEnumerable<DriveViewModel> Drives { get => this.drives; set => SetProperty(ref this.drives, value); }
		/// <summary>
		/// 現在選択しているドライブ
		/// </summary>
		public DriveViewModel SelectedDrive
		{
			get { return this.selectedDrive; }
			set
			{
				SetProperty(ref this.selectedDrive, value);
				ImportCommand.NotifyCanExecuteChanged();
			}
		}
		/// <summary>
		/// アーカイブ
		/// </summary>
		public IEnumerable<PhotoArchiveViewModel> Archives
		{
			get { return this.archives; }
			set
			{
				SetProperty(ref this.archives, value);
				// Each archive's PropertyChanged, such as toggling IsSelected, passes
				// DownloadCommand to NotifyCanExecuteChanged, so Download re-checks whether any
				// archive is selected.
				foreach (PhotoArchiveViewModel archive in this.archives)
					archive.PropertyChanged += (_, e) => NotifyCanExecuteChanged(DownloadCommand);
				NotifyCanExecuteChanged(this.DownloadCommand);
			}
		}
		#endregion

		#region コマンド
		public ICommand DownloadCommand { get; }
		private bool CanExecuteDownload()
		{
			if (this.Archives == null)
				return false;
			if (!this.Archives.Any(archive => archive.IsSelected))
				return false;
			return true;
		}
		private void ExecuteDownload()
		{
			PhotoUpdater updater = this.createPhotoUpdater();
			// Deferred query, evaluated when the updater enumerates it, so it picks up only
			// archives selected at that moment.
			var items = from archive
						in this.Archives
						where archive.IsSelected
						select archive.Item;
			updater.Execute(items);
		}

		public bool IsImporting
		{
			get { return this.isImporting; }
			set
			{
				// Import and Close both test IsImporting, so each must re-check when it changes.
				SetProperty(ref this.isImporting, value);
				ImportCommand.NotifyCanExecuteChanged();
				CloseCommand.NotifyCanExecuteChanged();
			}
		}

		public int ImportTargetCount { get => this.importTargetCount; set => SetProperty(ref this.importTargetCount, value); }
		public int ImportTargetCurrent { get => this.importTargetCurrent; set => SetProperty(ref this.importTargetCurrent, value); }

		public RelayCommand ImportCommand { get; }
		private bool CanExecuteImport()
		{
			if (this.SelectedDrive == null)
				return false;

			if (this.IsImporting)
				return false;

			return true;
		}
		private void ExecuteImport()
		{
			DirectoryInfo fromRoot = this.SelectedDrive.Info.RootDirectory;

			var toRoot = new DirectoryInfo(Path.Combine(Util.GetDataDirectory(), @"YAKIMG_JIHOU"));
			// The total is counted up front across all Photo* folders so progress has a fixed
			// maximum; two folders with 120 and 80 JPEGs give 200.
			this.ImportTargetCount = 0;
			this.ImportTargetCurrent = 0;
			foreach (DirectoryInfo dir in fromRoot.GetDirectories(@"Photo*"))
				this.ImportTargetCount += dir.GetFiles(@"*.jpg").Length;

			this.IsImporting = true;
			Task.Run(() =>
			{
				foreach (DirectoryInfo fromDir in fromRoot.GetDirectories(@"Photo*"))
				{
					var toDir = new DirectoryInfo(Path.Combine(toRoot.FullName, fromDir.Name));
					if (!toDir.Exists)
						toDir.Create();

					foreach (FileInfo fromFile in fromDir.GetFiles(@"*.jpg"))
					{
						var toFile = new FileInfo(Path.Combine(toDir.FullName, fromFile.Name));
						// An existing target's attributes are reset so the overwriting copy is not
						// refused for a read-only file; the copy is reset again afterwards because
						// CopyTo keeps the source file's attributes.
						if (toFile.Exists)
							toFile.Attributes = FileAttributes.Normal;
						fromFile.CopyTo(toFile.FullName, true);
						toFile.Attributes = FileAttributes.Normal;
						// Progress is bumped on the UI thread, once per copied file.
						this.Invoke(() => this.ImportTargetCurrent++);
					}
				}

				this.Invoke(() =>
				{
					this.Message = @"じほう社薬品画像の取り込みが完了しました。";

					this.IsImporting = false;
				});
			}).ContinueWith(t =>
			{
				// A faulted task skips the success block, so this continuation reports failure and
				// clears IsImporting to re-enable Import and Close.
				if (t.Exception != null)
					this.Invoke(() =>
					{
						this.Message = @"じほう社薬品画像の取り込みに失敗しました。";

						this.IsImporting = false;
					});
			});
		}

		public ICollectionView Photos { get => this.photos; set => SetProperty(ref this.photos, value); }

		/// <summary>
		/// Synchronous: the calling task waits until the UI thread has run the action.
		/// </summary>
		private void Invoke(Action action) => Application.Current.Dispatcher.Invoke(action);

		public RelayCommand CloseCommand { get; }
		private bool CanExecuteClose()
		{
			if (this.IsImporting)
				return false;

			return true;
		}
		private void ExecuteClose() => this.Messenger.Send(new DialogResultMessage(false), this.Token);

		public string Search
		{
			get => search;
			set
			{
				// An unchanged value returns without restarting the timer; otherwise each change
				// moves the filter to 55 ms later, so fast typing applies it once after the pause.
				if (this.search == value)
					return;

                this.search = value;
                this.filterTimer.Change(55, Timeout.Infinite);
                OnPropertyChanged();
			}
		}
        private void UpdateFilter()
        {
            // Assigning a new predicate refreshes the view; the predicate reads Search at
            // evaluation time.
            this.Photos.Filter = x => ((PhotoViewModel)x).IsMatch(this.Search);
        }
        #endregion
    }
}
