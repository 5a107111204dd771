/*
 * Represents the qualification-confirmation response, loaded from a result file through the shared
 * MessageBase machinery. XML results fill a header and an optional body, and the body is parsed
 * using the header's confirmation date. Error lines become a header that marks abnormal
 * termination. ReadFolder loads matching files in name order, ReadOne loads only the first one
 * that loads successfully, and DeleteFiles removes the files behind a list.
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
	/// 資格確認応答(OUP/送信)
	/// </summary>
	public class 資格確認Response : MessageBase
	{
		#region 継承したプロパティ
		public override string 外部インターフェース名 => "資格確認結果";
		public override string API識別ID => "OQSsiquc01res";
		public override string 外部IF_ID => "OQS-IF-002";
		#endregion

		#region 追加したプロパティ
		/// <summary>
		/// メッセージヘッダー
		/// </summary>
		public 資格確認ResponseHeader Header { get; set; }

		/// <summary>
		/// メッセージボディ
		/// </summary>
		public 資格確認ResponseBody Body { get; set; }
		#endregion

		#region 静的メソッド
		/// <summary>
		/// XMLからクラスを復元する
		/// </summary>
		/// <param name="uri"></param>
		/// <returns></returns>
		public static 資格確認Response Load(string uri) {
			return Load<資格確認Response>(uri);
		}
		#endregion

		#region オーバライドメソッド
		protected override void Load(XElement doc) {
			this.Header = new 資格確認ResponseHeader();
			// The header must be loaded first, because the body loader below takes its
			// QualificationConfirmationDate.
			this.Header.Load(doc.Element("MessageHeader"));

			var xRoot = doc.Element("MessageBody");
			// MessageBody is optional. Without it, Body stays null and ToXML leaves it out.
			if (xRoot != null) {
				this.Body = new 資格確認ResponseBody();
				this.Body.Load(xRoot, this.Header.QualificationConfirmationDate);

			}
		}

		protected override void LoadErrorText(string text) {

			// The greedy first group splits on the last matching " [x] ", so "T [A] B [C] D" gives
			// a timestamp "T [A] B", code "C" and message "D". Text that does not match makes
			// DateTime.Parse("") throw FormatException.
			var reg = new Regex(@"^(.+) \[(.+)\] (.+)$");
			var match = reg.Match(text);
			var date = DateTime.Parse(match.Groups[1].Value);

			this.Header = new 資格確認ResponseHeader {
				ProcessExecutionTime = date,
				SegmentOfResult = 処理結果区分.異常終了,
				ErrorCode = new 処理結果コード(match.Groups[2].Value),
				ErrorMessage = match.Groups[3].Value
			};
		}
		#endregion

		#region 静的メソッド
		/// <summary>
		/// 返答電文のあるフォルダから資格確認返答(OQSsiquc01res_*.*)を読み込む
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static List<資格確認Response> ReadFolder(string path) {
			return ReadFolderImpl(path).ToList();
		}
		private static IEnumerable<資格確認Response> ReadFolderImpl(string path) {
			// Only files whose names start with OQSsiquc01res_ are read, in sorted order. Files
			// for which Load returns null are skipped.
			foreach (var file in Directory.EnumerateFiles(path, "OQSsiquc01res_*.*").OrderBy(x => x)) {
				var result = Load(file);
				if (result != null) {
					yield return result;
				}
			}
		}
		/// <summary>
		/// 返答電文のあるフォルダからファイル名順で先頭の返答電文を読み込む
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static List<資格確認Response> ReadOne(string path) {
			var list = new List<資格確認Response>();
			// Because the iterator is lazy, loading stops at the first file that yields a non-null
			// result. The returned list therefore has either zero entries or one.
			var one = ReadFolderImpl(path).FirstOrDefault();
			if (one != null) {
				list.Add(one);
			}
			return list;
		}
		#endregion

		#region オーバーライドメソッド
		public override XElement ToXML() {
			var root = new XElement("XmlMsg");
			root.Add(this.Header.ToXML());
			// ToXML writes Body only when it is present, which mirrors Load treating MessageBody
			// as optional.
			if (this.Body != null) {
				root.Add(this.Body.ToXML());
			}
			return root;
		}
		#endregion
	}

	public static class 資格確認Extensions
	{
		/// <summary>
		/// リストのファイルを削除する
		/// </summary>
		/// <param name="list"></param>
		public static void DeleteFiles(this IEnumerable<資格確認Response> list) {
			// IO and permission failures are ignored for each file, so the remaining files are
			// still deleted. Any other exception propagates.
			foreach (var item in list) {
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
