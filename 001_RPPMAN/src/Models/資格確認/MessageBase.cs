using RPPMAN.ModelInterfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;

namespace RPPMAN.Models.資格確認
{
	/// <summary>
	/// 資格確認端末の連携アプリと交わす電文の基底クラス
	/// A request is written whole as {API識別ID}_{要求コード}.xml into 資格確認_連携要求Folder. Its
	/// result appears in 資格確認_連携結果Folder under the result's API識別ID and the same code:
	/// .xml, .pdf, or .err holding one line "time [code] message". Results are not deleted here;
	/// the caller deletes or copies the file it was given through FileInfo.
	/// </summary>
	public abstract class MessageBase
	{
		/// <summary>
		/// 結果フォルダを見る間隔(ミリ秒)
		/// </summary>
		private const int PollInterval = 200;

		/// <summary>
		/// 結果ファイルが書きかけで読めないとき、あきらめるまでの回数
		/// </summary>
		private const int UnreadableLimit = 25;

		#region 継承するプロパティ
		public abstract string 外部インターフェース名 { get; }
		public abstract string API識別ID { get; }
		public abstract string 外部IF_ID { get; }
		#endregion

		/// <summary>
		/// 読み込んだファイル。Load、LoadResult、SendAsyncBaseで設定される
		/// </summary>
		public FileInfo FileInfo { get; private set; }

		#region 継承するメソッド
		public abstract XElement ToXML();

		protected abstract void Load(XElement doc);

		/// <summary>
		/// .errファイルの1行を読む。エラーの形を持たない電文(要求)は何も読まない
		/// </summary>
		protected virtual void LoadErrorText(string text) {
		}

		/// <summary>
		/// 結果ファイルを読む。既定はXMLとして読んでLoad(XElement)に渡す
		/// </summary>
		protected virtual void LoadResultFile(string uri) {
			Load(XElement.Load(uri));
		}

		/// <summary>
		/// ファイル名が「{API識別ID}_」で始まるときだけ読み込んでtrueを返す。.errはエラー、それ以外は結果
		/// </summary>
		protected virtual bool LoadMessage(string uri) {
			if (Path.GetFileName(uri)?.StartsWith($"{API識別ID}_") is true) {
				if (Path.GetExtension(uri) == ".err")
					return LoadError(uri);
				return LoadResult(uri);
			}
			return false;
		}
		#endregion

		protected bool LoadError(string uri) {
			this.FileInfo = new FileInfo(uri);
			// The error is the first non-empty line of the UTF-8 text.
			var line = File.ReadLines(uri, Encoding.UTF8).FirstOrDefault(x => x.Trim().Length > 0);
			LoadErrorText(line?.Trim() ?? "");
			return true;
		}

		protected bool LoadResult(string uri) {
			this.FileInfo = new FileInfo(uri);
			LoadResultFile(uri);
			return true;
		}

		#region 静的メソッド
		/// <summary>
		/// ファイルがTの電文なら読み込んで返し、そうでなければnullを返す
		/// </summary>
		public static T Load<T>(string uri) where T : MessageBase, new() {
			var message = new T();
			return message.LoadMessage(uri) ? message : null;
		}

		/// <summary>
		/// ファイル名を問わずTとして読む(要求電文を読むとき)
		/// </summary>
		public static T LoadResult<T>(string uri) where T : MessageBase, new() {
			var message = new T();
			message.LoadResult(uri);
			return message;
		}

		/// <summary>
		/// 電文(XML)の文字列を作る
		/// </summary>
		public static string Create<T>(IConfig config, Action<T> setData) where T : MessageBase, new() {
			var message = new T();
			setData(message);
			using (var text = new StringWriter()) {
				message.WriteTo(text);
				return text.ToString();
			}
		}
		#endregion

		/// <summary>
		/// 電文を{API識別ID}_{要求コード}.xmlとしてフォルダに書く。一時ファイルに書いてから名前を変えるので、
		/// 相手は書きかけのファイルを見ない
		/// </summary>
		public virtual void Save(string path, string requestCode) {
			var filename = Path.Combine(path, $"{this.API識別ID}_{requestCode}.xml");
			var tmpfilename = Path.Combine(path, $"{this.API識別ID}_{requestCode}.tmp");
			using (var writer = new StreamWriter(tmpfilename, false, new UTF8Encoding(false))) {
				WriteTo(writer);
			}
			File.Move(tmpfilename, filename);
		}

		/// <summary>
		/// 要求電文を連携要求フォルダに書き、連携結果フォルダに同じ要求コードの結果が現れるまで待って読む。
		/// There is no time limit of its own: the link application always answers, with an .err
		/// file when it fails, and the caller stops waiting by cancelling the token, which throws
		/// OperationCanceledException.
		/// </summary>
		public async Task<MessageBase> SendAsyncBase(IConfig config, CancellationToken token) {
			var requestCode = config.Next資格確認RequestCode();
			var requestFolder = config.資格確認_連携要求Folder;
			var resultFolder = config.資格確認_連携結果Folder;

			Save(requestFolder, requestCode);
			var requestFile = Path.GetFullPath(Path.Combine(requestFolder, $"{this.API識別ID}_{requestCode}.xml"));

			var unreadable = new Dictionary<string, int>();
			while (true) {
				token.ThrowIfCancellationRequested();
				var files = Directory.EnumerateFiles(resultFolder, $"*_{requestCode}.*")
					.Where(x => ResultExtensions.Contains(Path.GetExtension(x)) && Path.GetFullPath(x) != requestFile)
					.OrderBy(x => x);
				foreach (var file in files) {
					try {
						var result = LoadResponse(file);
						if (result != null) {
							return result;
						}
					}
					catch (IOException) {
						// Still being written or held by the writer: read again on the next round.
					}
					catch (XmlException) {
						unreadable.TryGetValue(file, out var count);
						unreadable[file] = ++count;
						if (count >= UnreadableLimit) {
							throw;
						}
					}
				}
				await Task.Delay(PollInterval, token);
			}
		}

		private static readonly string[] ResultExtensions = { ".xml", ".err", ".pdf" };

		/// <summary>
		/// 結果ファイルを、それを自分の電文とする型で読む(EPSsiDMP02res_のように、名前の違う結果を受ける型もある)
		/// </summary>
		private static MessageBase LoadResponse(string file) {
			foreach (var type in MessageTypes.Value) {
				var message = (MessageBase)Activator.CreateInstance(type);
				if (message.LoadMessage(file)) {
					return message;
				}
			}
			return null;
		}

		private static readonly Lazy<List<Type>> MessageTypes = new Lazy<List<Type>>(() => {
			Type[] types;
			try {
				types = typeof(MessageBase).Assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException e) {
				// Under Mono the WPF types cannot be loaded; the message classes can.
				types = e.Types.Where(x => x != null).ToArray();
			}
			return types.Where(IsMessageType).OrderBy(x => x.FullName).ToList();
		});

		private static bool IsMessageType(Type type) {
			try {
				return typeof(MessageBase).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null;
			}
			catch (Exception e) when (e is TypeLoadException || e is FileNotFoundException || e is FileLoadException) {
				// A type that needs a missing assembly (WPF under Mono) is no message class.
				return false;
			}
		}

		private void WriteTo(TextWriter text) {
			using (var writer = new CustomXmlTextWriter(text)) {
				new XDocument(ToXML()).Save(writer);
			}
		}
	}
}
