/*
 * Represents the medication-information response, loaded from a result file, and adds a PDF path
 * to the shared MessageBase loading and saving. A PDF result is not parsed: it gets a synthesized
 * success header, and saving copies the file. Other results go through base loading, which
 * dispatches to Load for XML or LoadErrorText for error lines. ReadFolder loads every file in a
 * folder in name order, and DeleteFiles removes the files behind a loaded list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace RPPMAN.Models.資格確認
{
	/// <summary>
	/// 薬剤・特定健診等情報取得応答(OUP/送信)
	/// API識別ID : YZKsiquc01res
	/// </summary>
	public class 薬剤情報等Response : MessageBase
	{
		#region 継承したプロパティ
		public override string 外部インターフェース名 => "薬剤情報等閲覧結果";
		public override string API識別ID => "YZKsiquc01res";
		public override string 外部IF_ID => "YZK-IF-002";
		#endregion

		#region 追加したプロパティ
		/// <summary>
		/// メッセージヘッダー
		/// </summary>
		public 薬剤情報等ResponseHeader Header { get; set; }
		#endregion

		#region 静的メソッド
		/// <summary>
		/// XMLからクラスを復元する
		/// </summary>
		/// <param name="uri"></param>
		/// <returns></returns>
		public static 薬剤情報等Response Load(string uri) {
			return Load<薬剤情報等Response>(uri);
		}
		#endregion

		#region オーバライドメソッド
		protected override void LoadResultFile(string uri) {

			var extension = this.FileInfo.Extension;

			// The extension comparison is case-sensitive, so ".PDF" takes the base loading path
			// instead.
			if (extension==".pdf") {
				// No PDF content is read. The header just marks normal completion and carries an
				// empty RequestInfo with all fields unset.
				this.Header = new 薬剤情報等ResponseHeader();
				this.Header.ResultCode = 処理結果区分_薬剤診療.正常終了;
				this.Header.RequestInfo = new 薬剤情報等RequestInfo();
			}
			else {
				base.LoadResultFile(uri);
			}
		}

		protected override void Load(XElement doc) {
			this.Header = new 薬剤情報等ResponseHeader();
			this.Header.Load(doc.Element("MessageHeader"));
		}

		protected override void LoadErrorText(string text) {

			// The greedy first group makes the split use the last " [x] " that still fits the
			// pattern. For example, "T [A] B [C] D" yields "T [A] B", "C" and "D".
			var reg = new Regex(@"^(.+) \[(.+)\] (.+)$");
			var match = reg.Match(text);
			// DateTime.Parse uses the current culture. Text that does not match the pattern leaves
			// group 1 empty, and parsing that empty value throws FormatException.
			var date = DateTime.Parse(match.Groups[1].Value);

			this.Header = new 薬剤情報等ResponseHeader();
			this.Header.ProcessExecutionTime = date;
			this.Header.ResultCode = 処理結果区分_薬剤診療.エラー;
			this.Header.MessageId = match.Groups[2].Value;
			this.Header.MessageContents = match.Groups[3].Value;
		}

		public override void Save(string path, string requestCode)
		{
			var extension = this.FileInfo.Extension;

			// The same case-sensitive extension test as in LoadResultFile decides whether the file
			// is copied as a PDF or saved through the base class.
			if (extension == ".pdf")
			{
				SavePdf(path, requestCode);
			}
			else
			{
				base.Save(path, requestCode);
			}
		}

		private void SavePdf(string path, string requestCode)
		{
			// The copy is named after the API identifier and the request code, so the name has the
			// form YZKsiquc01res_<requestCode>.pdf.
			string filename = string.Format("{0}_{1}.pdf", this.API識別ID, requestCode);
			// FileInfo.CopyTo without overwrite throws IOException if a file with that name
			// already exists in the target folder.
			this.FileInfo.CopyTo(Path.Combine(path, filename));
		}

		public override XElement ToXML() {
			var root = new XElement("XmlMsg");
			// Header must be set, which happens through Load, LoadErrorText or the PDF branch,
			// before ToXML can run.
			root.Add(this.Header.ToXML());
			return root;
		}
		#endregion

		#region 静的メソッド
		/// <summary>
		/// 返答電文のあるフォルダから返答電文を読み込む
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static List<薬剤情報等Response> ReadFolder(string path) {
			// ToList forces the lazy iterator, so all files are loaded before this method returns.
			return ReadFolderImpl(path).ToList();
		}

		private static IEnumerable<薬剤情報等Response> ReadFolderImpl(string path) {
			// Every file in the folder is tried in sorted name order. Files for which Load returns
			// null are skipped.
			foreach (var file in Directory.EnumerateFiles(path, "*.*").OrderBy(x => x)) {
				var result = Load(file);
				if (result != null) {
					yield return result;
				}
			}
		}

		#endregion
	}

	public static class 薬剤情報等Extensions
	{
		/// <summary>
		/// リストのファイルを削除する
		/// </summary>
		/// <param name="list"></param>
		public static void DeleteFiles(this IEnumerable<薬剤情報等Response> list) {
			foreach (var item in list) {
				// IO and permission failures are ignored for each file, so one locked file does
				// not stop the remaining deletions. Any other exception still propagates.
				try {
					item.FileInfo.Delete();
				}
				catch (IOException) {
				}
				catch (UnauthorizedAccessException) {
				}
			}
		}
	}
}
