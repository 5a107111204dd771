/*
 * Downloads zipped master CSV files linked from the rows of an HTML table, or restores them, and
 * then restarts the application. Execute and Revert run on a worker thread and call each
 * DownloadItem in turn. They hide the progress bar in a finally block, report the outcome in a
 * message box and, on success, start a new process with --restart before exiting. Each
 * DownloadItem wraps one table row: the last link in the row gives the file, the third cell gives
 * the server date, and comparing that date with the local file's write time decides NeedUpdate.
 * Update chains asynchronous response and read callbacks and blocks on an AutoResetEvent until the
 * ZIP is extracted or a callback fails.
 */
using System.CodeDom;
using System.IO;
using HtmlAgilityPack;
using RPPMAN.ViewModels;
using RPPMAN.Views;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Mime;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Ionic.Zip;
using System;
using System.Windows.Forms;

namespace RPPMAN {

	public class MasterUpdater {

		/// <summary>
		/// Both are read from application settings when the class is first used; BaseUrl picks
		/// YAK_BASE_URL only for the drug master file and BASE_URL for every other row.
		/// </summary>
		public static readonly Uri BASE_URL = new Uri( Properties.Settings.Default.MasterBaseUrl );
		public static readonly Uri YAK_BASE_URL = new Uri( Properties.Settings.Default.MasterYakBaseUrl );

		private readonly IProgress<ProgressInfo> progress;

		/// <summary>
		/// Maps link text, as LinkText produces it, to the file name in the data directory; link
		/// text not in this table gives a null MasterFile, so that row never needs an update.
		/// </summary>
		private static readonly Dictionary<string, string> MASTER_FILES =
			new Dictionary<string, string>() {
				{ "医薬品マスター", "医薬品マスター.csv" },
                { "特定器材マスター", "特定器材マスター.csv" }
			};

		public MasterUpdater( IProgress<ProgressInfo> progress ) {
			this.progress = progress;
		}

		/// <summary>
		/// The first progress report runs on the caller's thread, and all downloading runs inside
		/// Task.Run.
		/// </summary>
		public Task Execute( IEnumerable<DownloadItem> targets ) {
			progress.Report( new ProgressInfo("マスターファイル更新中", 0, 1) );

			return Task.Run( () => {
				List<string> updated = new List<string>();
                // The inner finally hides the progress bar whether the loop ends or throws; the
                // outer catch handles only WebException, so other exceptions from Update, such as
                // ones from ZIP extraction or file moves, fault the returned task.
                try {
                    try {
                        // Every item passed in is downloaded; NeedUpdate is not checked here, so
                        // filtering is up to the caller.
                        foreach (var target in targets) {
                            target.Update(progress);
                            // A file is listed only after its Update returned; if a later item
                            // fails, earlier files stay replaced and only the error message is
                            // shown.
                            updated.Add(target.MasterFile);
                        }
                    } finally {
                        // プログレスバーを消去
                        progress.Report( new ProgressInfo { Visible = false } );
                    }
                } catch( WebException we ) {
                    var msg = "ダウンロードページの取得に失敗しました。\nインターネット接続を確認してください。";
                    // Without an HTTP response, for example on a connection failure, the
                    // connectivity message stays; with one, the status code is shown, and 403 or
                    // 503 get the maintenance message instead.
                    if( we.Response is HttpWebResponse res ) {
                        msg = $"診療報酬情報提供サービスからエラーが返されました。\n(コード:{res.StatusCode})";
                        switch (res.StatusCode) {
                            case HttpStatusCode.Forbidden:
                            case HttpStatusCode.ServiceUnavailable:
                                msg = "診療報酬情報提供サービスがメンテナンス中のため取得できませんでした。";
                                break;
                        }
                    }
                    RPPMessageBox.Show( msg, "RPPMAN", MessageBoxButtons.OK, MessageBoxIcon.Error );
                    return;
                }

                // This is also reached when targets is empty, and then no restart happens.
                if (updated.Count == 0) {
                    RPPMessageBox.Show("マスターファイルは最新版です。");
                    return;
                }

                RPPMessageBox.Show("以下のマスターファイルを更新しました。\n\n" + string.Join("\n", updated.ToArray()));
                // Starts the running executable again with --restart and ends this process, so the
                // new process starts with the replaced files in place.
                Process.Start( System.Windows.Application.ResourceAssembly.Location, "--restart" );
                Environment.Exit( 0 );
            } );
		}

        /// <summary>
        /// Same structure as Execute, but it catches only IOException and has no empty-list check,
        /// so an empty target list still shows the message and restarts.
        /// </summary>
        public Task Revert( IEnumerable<DownloadItem> targets ) {
            progress.Report( new ProgressInfo("マスターファイルを戻しています", 0, 1) );

            return Task.Run( () => {
                List<string> updated = new List<string>();
                try {
                    try {
                        foreach (var target in targets) {
                            target.Revert(progress);
                            updated.Add(target.MasterFile);
                        }
                    }
                    finally {
                        // プログレスバーを消去
                        progress.Report( new ProgressInfo { Visible = false } );
                    }
                }
                catch( IOException ioe ) {
                    RPPMessageBox.Show( $"マスターファイル復元に失敗しました。\n{ioe.Message}", "RPPMAN", MessageBoxButtons.OK, MessageBoxIcon.Error );
                    return;
                }

                RPPMessageBox.Show( "以下のマスターファイルを戻しました。\n\n" + string.Join( "\n", updated.ToArray() ) );
                Process.Start( System.Windows.Application.ResourceAssembly.Location, "--restart" );
                Environment.Exit( 0 );
            } );
        }

        /// <summary>
        /// Every property is recomputed from the row on each access; Update and its callbacks share
        /// the instance fields below, so one item must not run two Updates at once.
        /// </summary>
        public class DownloadItem {
			private readonly HtmlNode _tr;

			public DownloadItem( HtmlNode tr ) {
				_tr = tr;
			}

			private HtmlNode Link {
				get {
					// Uses the last anchor in the row, or null when the row has none.
					var aNodes = _tr.SelectNodes( ".//a" );
					if( aNodes == null ) {
						return null;
					}

					return aNodes.LastOrDefault();
				}
			}

			public string Href {
				get {
					HtmlNode link = this.Link;
					if( link == null ) {
						return null;
					}

					return link.GetAttributeValue( "href", null );
				}
			}

			public Uri BaseUrl {
				get {
					if(this.MasterFile == "医薬品マスター.csv" ) {
						return MasterUpdater.YAK_BASE_URL;
					} else {
						return MasterUpdater.BASE_URL;
					}
				}
			}

			/// <summary>
			/// Resolves the href against BaseUrl and takes the last path segment up to the first
			/// ';'; for example 'files/abc.zip;x=1' gives 'abc.zip'.
			/// </summary>
			public string BaseName {
				get {
					if( this.Href == null ) {
						return null;
					}

					var url = new Uri( this.BaseUrl, this.Href );
					var segs = url.Segments;
					if( segs.Length == 0 ) {
						return null;
					}

					return segs[segs.Length - 1].Split( new[] { ';' }, 2 )[0];
				}
			}

			/// <summary>
			/// If the href contains 'R05', 'R05' is appended, so the text no longer matches a
			/// MASTER_FILES key; otherwise '(新レイアウト版)' is stripped, so '医薬品マスター(新レイアウト版)' becomes
			/// '医薬品マスター'.
			/// </summary>
			public string LinkText {
				get {
					HtmlNode link = this.Link;
					if( link == null ) {
						return null;
					}

					var href = link.GetAttributeValue( "href", null );
					if(href != null && href.Contains("R05")) {
						return link.InnerText + "R05";
                    } else {
                        return link.InnerText?.Replace("(新レイアウト版)", "");
                    }
				}
			}

			public string MasterFile {
				get {
					if( this.LinkText == null ) {
						return null;
					}

					if( false == MASTER_FILES.ContainsKey( this.LinkText ) ) {
						return null;
					}

					return MASTER_FILES[this.LinkText];
				}
			}

			/// <summary>
			/// Reads the third cell as a Japanese-era date after removing spaces and turning 元 into
			/// 1; fewer than three cells or an unparsable date give MinValue, and then NeedUpdate
			/// is never true.
			/// </summary>
			public DateTime LastModified {
				get {
					var tdNodes = _tr.SelectNodes( ".//td" );
					if( tdNodes.Count < 3 ) {
						return DateTime.MinValue;
					}

					string str = tdNodes[2].InnerText;
					if( str == null ) {
						return DateTime.MinValue;
					}

					DateTime dt;
					if (!DateTime.TryParseExact(str.Replace(" ", "").Replace("元", "1"), "ggyy年M月d日", Util.Get和暦Culture(),
							System.Globalization.DateTimeStyles.AssumeLocal, out dt)) {
						return DateTime.MinValue;
					}

					return dt;
				}
			}

			/// <summary>
			/// MaxValue for a row with no known file and MinValue for a missing local file, so a
			/// missing file is older than any server date that parsed.
			/// </summary>
			public DateTime LocalTimeStamp {
				get {
                    if (this.MasterFile == null) {
                        return DateTime.MaxValue;
                    }

                    string dst = Util.GetDataDirectory() + this.MasterFile;
					if( false == File.Exists( dst ) ) {
						return DateTime.MinValue;
					}

					return File.GetLastWriteTime( dst );
				}
			}

			public bool NeedUpdate {
				get {
					if( this.MasterFile == null ) {
						return false;
					}

					return this.LocalTimeStamp < this.LastModified;
				}
			}

			private IProgress<ProgressInfo> progress;

			private AutoResetEvent _event;

			/// <summary>
			/// Blocks the caller until ReadCallback sets _event after the file is in place, or until a
			/// callback fails; its exception is then thrown here.
			/// </summary>
			public void Update( IProgress<ProgressInfo> progress ) {
				// Stored so that ReadCallback, which runs on another thread, can report progress.
				this.progress = progress;
				progress.Report( new ProgressInfo( $"{this.MasterFile}を取得します。", 0, 1 ) );

				// A fresh event and a cleared error on each call, so an earlier failure is not
				// thrown again.
				this._event = new AutoResetEvent( false );
				this._error = null;

				var req = CreateWebRequest( new Uri( this.BaseUrl, this.Href ) );
				// Guard makes sure that an exception in the callback still releases the WaitOne
				// below.
				req.BeginGetResponse( this.Guard( this.ResponseCallback ), req );
				this._event.WaitOne();
				if( this._error != null ) {
					throw this._error;
				}
			}

			/// <summary>
			/// State shared by one download's callbacks: the response to close, the 1024-byte read
			/// buffer, the collected ZIP bytes and the exception that Update throws.
			/// </summary>
			private WebResponse _res;
			private byte[] _buf;
			private MemoryStream _content;
			private Exception _error;

			/// <summary>
			/// Wraps a Begin… callback so that an exception thrown inside it is handed to the waiting
			/// Update, which throws it, instead of leaving Update blocked.
			/// </summary>
			private AsyncCallback Guard( AsyncCallback callback ) {
				return ar => {
					try {
						callback( ar );
					} catch( Exception e ) {
						// _error is written before Set, so Update sees it once WaitOne returns.
						this._error = e;
						this._event.Set();
					}
				};
			}

			private void ResponseCallback( IAsyncResult ar ) {
				// The request was passed as the async state in Update.
				var req = (WebRequest)ar.AsyncState;
				this._res = req.EndGetResponse( ar );
				var stream = this._res.GetResponseStream();

				this._content = new MemoryStream();
				this._buf = new byte[1024];

				// Starts the read chain: each ReadCallback either stores a chunk and begins the
				// next read, or handles the ZIP at the end of the stream.
				stream.BeginRead( _buf, 0, _buf.Length, this.Guard( this.ReadCallback ), stream );
			}

			private void ReadCallback( IAsyncResult ar ) {
				var stream = (Stream)ar.AsyncState;
				int l = stream.EndRead( ar );

				// l is 0 only at the end of the stream; a 3500-byte body arrives in reads of at
				// most 1024 bytes, and the final progress shows 3500 / 1024 = 3 kb.
				if( l > 0 ) {
					this._content.Write( _buf, 0, l );
					progress.Report( new ProgressInfo( $"{this.MasterFile}を取得中。({_content.Length / 1024}kb)", 0, 1 ) );

					stream.BeginRead( _buf, 0, _buf.Length, this.Guard( this.ReadCallback ), stream );
				} else {
					progress.Report( new ProgressInfo( $"{this.MasterFile}を展開中。", 0, 1 ) );

					// Writing left the position at the end, so the stream is rewound before
					// ZipFile.Read.
					this._content.Seek( 0, SeekOrigin.Begin );
					using( var zip = ZipFile.Read( _content ) ) {
						// Only the first entry is used; First throws on an empty archive, and
						// Guard passes that to Update.
						var ze = zip.Entries.First();
						ze.Extract( Util.GetDataDirectory(), ExtractExistingFileAction.OverwriteSilently );

						var src = Util.GetDataDirectory() + ze.FileName;
						var dst = Util.GetDataDirectory() + this.MasterFile;

						// File.Move throws if the target exists, so the old file is deleted first.
						if( File.Exists( dst ) ) {
							File.Delete( dst );
						}
						File.Move( src, dst );

						// Raising the write time to the server date makes LocalTimeStamp no longer
						// lower than LastModified, so NeedUpdate becomes false for this row.
						if( File.GetLastWriteTime( dst ) < this.LastModified ) {
							File.SetLastWriteTime( dst, this.LastModified );
						}
					}

					this._content.Close();
					stream.Close();
					_res.Close();

					// Set only after the file is in place and the streams are closed.
					this._event.Set();
				}
			}

            public void Revert( IProgress<ProgressInfo> progress ) {
                // For rows whose link text is not in MASTER_FILES, the file name passed here is
                // null.
                Startup.CopyMasterFile( this.MasterFile );
            }
		}

		public static WebRequest CreateWebRequest( Uri uri ) {
			// ServicePointManager is process-wide, so this protocol list applies to every later
			// request in the process.
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
			return WebRequest.Create( uri );
		}

		/// <summary>
		/// Synchronous fetch decoded with the charset from Content-Type; 'Windows-31J' is mapped to
		/// code page 932, and any other name goes to GetEncoding as it is.
		/// </summary>
		public static string DownloadString( Uri uri ) {
			var req = CreateWebRequest( uri );
			var res = req.GetResponse();
			var type = new ContentType( res.ContentType );

			Encoding encoding;
			if( type.CharSet == "Windows-31J" ) {
				encoding = Encoding.GetEncoding( 932 );
			} else {
				encoding = Encoding.GetEncoding( type.CharSet );
			}

			using( var resStream = res.GetResponseStream() ) {
				using( var reader = new StreamReader( resStream, encoding ) ) {
					return reader.ReadToEnd();
				}
			}
		}
	}
}
