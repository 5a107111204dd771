/*
 * Lists each receipt of one claim file in a checked list, ticking at the start those with a
 * regional public expense recipient number long enough to print. Preview and print each build a
 * new document from the items checked at that moment. C明細書Item pairs a receipt with its display
 * text and, when printable, its patient data. C明細書患者Data reads name, points and burden amounts
 * from the receipt's insurer and from its first public expense record that counts as regional.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;
using RPPMAN.Print;
using RPPMAN.RecordInterfaces;
using RPPMAN.Records;

namespace RPPMAN.Views.Screens.明細書画面
{
	// ------------------------------------------------------------------------
	// 明細書画面
	// 請求ファイル1本分のレセプトを一覧し、地域公費（福祉医療）のあるレセプトの明細書
	// （岐阜県地域公費の請求書）をプレビュー・印刷する。
	// ------------------------------------------------------------------------
	internal class C明細書画面 : RPPScreenBase
	{
		internal C明細書画面()
		{
			InitializeComponent();

			var styler = new UIStyle(this);
			Disposed += (_, e) => styler.Dispose();
		}

		/// <summary>
		/// 請求ファイルのレセプトを一覧にする。地域公費のあるものに印を付ける
		/// </summary>
		internal void SetData(ReceptFileModel file)
		{
			listItems.Items.Clear();
			foreach (Iレセプト共通Model レセプト in file.レセプトList)
			{
				var item = new C明細書Item(レセプト);
				// The second argument is only the starting check state; the user can check any
				// item, and CreateDocument takes every checked one, including items whose Data is
				// null.
				listItems.Items.Add(item, item.Data != null);
			}
			UpdateFunctionKeys();
		}

		internal override void Shown()
		{
			listItems.Focus();
		}

		protected override FunctionKeys GetFunctionKeys()
		{
			var keys = base.GetFunctionKeys();
			keys.AddFunction(1, "プレビュー", DoPreview, true);
			keys.AddFunction(2, "印刷", DoPrint);
			keys.AddFunction(12, "閉じる", DoClose);
			return keys;
		}

		private void DoClose()
		{
			Close();
		}

		private System.Drawing.Printing.PrintDocument CreateDocument()
		{
			// Built on each call, so the document follows the current checks, in list order.
			return new 岐阜県地域公費Document(listItems.CheckedItems.Cast<C明細書Item>().ToList());
		}

		private void DoPreview()
		{
			using (var dialog = new PrintPreviewDialog())
			{
				dialog.Document = CreateDocument();
				dialog.Width = 1200;
				dialog.Height = 950;
				dialog.StartPosition = FormStartPosition.CenterScreen;
				dialog.ShowDialog();
			}
		}

		private void DoPrint()
		{
			using (var dialog = new PrintDialog())
			{
				dialog.Document = CreateDocument();
				dialog.AllowSomePages = true;
				// Cancelling returns without printing.
				if (dialog.ShowDialog() != DialogResult.OK) return;
				dialog.Document.Print();
			}
		}

		// デザイナ -----------------------------------
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private CheckedListBox listItems;

		private void InitializeComponent()
		{
			this.listItems = new System.Windows.Forms.CheckedListBox();
			this.SuspendLayout();
			// 
			// listItems
			// 
			this.listItems.CheckOnClick = true;
			this.listItems.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listItems.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.listItems.FormattingEnabled = true;
			this.listItems.IntegralHeight = false;
			this.listItems.Location = new System.Drawing.Point(0, 0);
			this.listItems.Name = "listItems";
			this.listItems.Size = new System.Drawing.Size(740, 661);
			this.listItems.TabIndex = 0;
			// 
			// C明細書画面
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.listItems);
			this.Name = "C明細書画面";
			this.Size = new System.Drawing.Size(740, 661);
			this.Text = "明細書";
			this.ResumeLayout(false);
		}
	}

	/// <summary>
	/// 明細書画面の一覧の1行（レセプト1件）。地域公費の受給者番号があるレセプトは Data に明細書の患者データを持つ
	/// </summary>
	internal class C明細書Item
	{
		private readonly string m_text;

		internal C明細書Item(Iレセプト共通Model レセプト)
		{
			var data = new C明細書患者Data(レセプト);
			var number = data.地域公費受給者番号;
			// 明細書は地域公費受給者番号の2～3文字目で分けるため、3文字に満たないものは載せない
			Data = number != null && number.Length >= 3 ? data : null;
			// E.g. receipt number 12 is right-aligned in five columns as "   12", followed by the
			// type and the name.
			m_text = string.Format("{0,5} {1} {2}", レセプト.レセプト番号, レセプト.レセプト種別, レセプト.氏名);
		}

		/// <summary>
		/// 明細書に載せる患者データ。載せないレセプトではnull
		/// </summary>
		internal object Data { get; }

		public override string ToString()
		{
			return m_text;
		}
	}

	/// <summary>
	/// 明細書（地域公費の請求書）に載せる、レセプト1件の患者と点数・負担額のデータ。請求ファイルのレコードから読む
	/// </summary>
	internal class C明細書患者Data
	{
		/// <summary>
		/// Is地域公費 counts a number as regional only when the lookup returns some object other than
		/// this one, so the test relies on C地域公費.Get handing back this same instance when nothing
		/// matches.
		/// </summary>
		private static readonly C地域公費 s_地域公費なし = C地域公費.Get((都道府県コード)0, default(法別番号Types));

		private readonly I公費Model m_地域公費;

		internal C明細書患者Data(Iレセプト共通Model レセプト)
		{
			レセプト共通 = レセプト;
			// Null when no public expense record is regional; the getters below then give null or
			// 0.
			m_地域公費 = レセプト.公費List.FirstOrDefault(公費 => Is地域公費(公費.公費負担医療_負担者番号));
		}

		private static bool Is地域公費(string 負担者番号)
		{
			return !string.IsNullOrEmpty(負担者番号) && !ReferenceEquals(C地域公費.Get(負担者番号.Trim()), s_地域公費なし);
		}

		internal Iレセプト共通Model レセプト共通 { get; }

		internal Iレセプト種別 レセプト種別 => レセプト共通.レセプト種別;

		internal string 保険者番号 => (レセプト共通.保険者?.保険者番号 ?? "").Trim();

		internal string 氏名 => レセプト共通.氏名;

		/// <summary>
		/// Takes the related data's reading first, then the katakana name, then an empty string.
		/// </summary>
		internal string フリガナ => (レセプト共通.Record as Iレセプト共通Record)?.関連データ?.フリガナ ?? レセプト共通.カタカナ_氏名 ?? "";

		internal string 地域公費受給者番号 => m_地域公費?.公費負担医療_受給者番号?.Trim();

		internal string 公費負担者1 => Get公費負担者(1);

		/// <summary>
		/// n番目（1から）の公費レコードの負担者番号。ないときはnull
		/// </summary>
		internal string Get公費負担者(int n)
		{
			// n = 1 gives the first record and n past the end gives null; Skip treats a count of
			// zero or less as zero, so n <= 1 gives the first.
			return レセプト共通.公費List.Skip(n - 1).FirstOrDefault()?.公費負担医療_負担者番号?.Trim();
		}

		/// <summary>
		/// レセプトの合計点数（保険があれば保険の、なければ第一公費の）
		/// </summary>
		internal int Get合計点数()
		{
			// The insurer's total is preferred; with neither an insurer nor any public expense
			// record the result is 0.
			if (レセプト共通.保険者 != null)
			{
				return レセプト共通.保険者.合計点数;
			}
			return レセプト共通.公費List.FirstOrDefault()?.合計点数 ?? 0;
		}

		internal int? Get保険一部負担金額()
		{
			return レセプト共通.保険者?.一部負担金;
		}

		internal int Get公費一部負担金額()
		{
			return m_地域公費?.一部負担金額 ?? 0;
		}

		internal int Get公費対象点数()
		{
			return m_地域公費?.合計点数 ?? 0;
		}

		/// <summary>
		/// 保険の給付割合（何割給付か）。レセプトに給付割合があればそれを、なければレセプト種別の本人家族区分から決める
		/// </summary>
		internal decimal Get保険給付割合()
		{
			if (レセプト共通.給付割合.HasValue)
			{
				// The stored value is divided by 10, e.g. 70 gives 7.0.
				return レセプト共通.給付割合.Value / 10m;
			}
			switch (レセプト種別.本人_家族)
			{
				case 本人_家族コード.高齢者７割:
					return 7;
				case 本人_家族コード.高齢者一部負担:
					// Late-stage elderly insurance gives 9, any other insurance type gives 8.
					return レセプト種別.保険種別1 == 保険種別1コード.高齢_後期高齢者医療制度 ? 9 : 8;
				case 本人_家族コード.六歳外未就学者:
					return 8;
				default:
					return 7;
			}
		}
	}
}
