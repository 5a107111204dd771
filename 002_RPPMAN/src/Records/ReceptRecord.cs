/*
 * Turns comma-separated receipt lines into typed record objects and back again, by reflecting over
 * properties marked with 項目Attribute. The static constructor fills a mark-to-type table from
 * レコード識別情報Attribute and a fixed child-to-parent type table. Build picks a type from the first
 * column and pushes each column through GetFields into Field objects, whose Text setter parses by
 * format and mode. ToString walks the same GetFields sequence to format each value, and caches the
 * joined line until OnTextChanged, which the Field setters call after each write.
 * RecalcNumberAndTotal emits rebuilt copies to renumber receipts and fill request totals, and
 * records compare by a per-instance Guid.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace RPPMAN.Records
{
	/// <summary>
	/// レセプトレコードの基底クラス
	/// </summary>
	public abstract partial class ReceptRecord : IReceptRecord, INotifyPropertyChanged, IComponent, IDisposable
	{
		/// <summary>
		/// 数値モード
		/// </summary>
		protected const 項目Attribute.Modes 数字	= 項目Attribute.Modes.数字;
		/// <summary>
		/// 英数・全角モード
		/// </summary>
		protected const 項目Attribute.Modes 英数	= 項目Attribute.Modes.英数;
		/// <summary>
		/// 漢字入力モード
		/// </summary>
		protected const 項目Attribute.Modes 漢字	= 項目Attribute.Modes.漢字;
		/// <summary>
		/// 英数または漢字モード
		/// </summary>
		protected const 項目Attribute.Modes 英数または漢字	= 項目Attribute.Modes.英数または漢字;

		/// <summary>
		/// 固定桁数項目
		/// </summary>
		protected const 項目Attribute.項目形式Types 固定	= 項目Attribute.項目形式Types.固定;
		/// <summary>
		/// 可変桁数項目
		/// </summary>
		protected const 項目Attribute.項目形式Types 可変	= 項目Attribute.項目形式Types.可変;

		/// <summary>
		/// 記録項目の記録必須を表す
		/// </summary>
		protected const bool 必須 = true;

		/// <summary>
		/// レセプトレコードのレコード識別情報を引くための辞書
		/// </summary>
		protected static readonly Dictionary<string,System.Type> m_record_type
			= new Dictionary<string,System.Type>();

		/// <summary>
		/// テキストキャッシュに対応するコンポーネント
		/// </summary>
		private string m_cached_text;

		/// <summary>
		/// レセプトレコードのレコード識別情報と親レセプトレコードの型をマッピングした辞書
		/// </summary>
		private static Dictionary<System.Type, System.Type> m_parent_record_type_map;

		/// <summary>
		/// ビジターを受け入れる
		/// </summary>
		/// <param name="visitor">ビジター</param>
		public abstract void Accept(IReceptRecordVisitor visitor);

		/// <summary>
		/// 起動時にレセプトレコードのレコード識別情報とレセプトレコードをマッピングした辞書を作成する
		/// </summary>
		static ReceptRecord()
		{
			// C# runs this once, before any static member or instance of ReceptRecord is used, so
			// Build and GetParentRecordType can always rely on both tables.
			InitRecordTypeMap();
			InitParentRecordTypeMap();
		}

		/// <summary>
		/// レセプトレコードのレコード識別情報と親レセプトレコードの型をマッピングした辞書を作成する
		/// </summary>
		private static void InitParentRecordTypeMap()
		{
			// Keys are child record types and values are their parents. Add throws on a repeated
			// key, so each child type appears once. The five types up to C基本料_薬学管理料Record hang
			// under Cレセプト共通Record, and the next four hang under C処方基本Record, which is itself one
			// of those children.
			m_parent_record_type_map = new Dictionary<System.Type, System.Type>();
			m_parent_record_type_map .Add(typeof(C保険者Record), typeof(Cレセプト共通Record));
			m_parent_record_type_map .Add(typeof(C公費Record), typeof(Cレセプト共通Record));
			m_parent_record_type_map .Add(typeof(C処方基本Record), typeof(Cレセプト共通Record));
			m_parent_record_type_map .Add(typeof(C摘要欄Record), typeof(Cレセプト共通Record));
			m_parent_record_type_map .Add(typeof(C基本料_薬学管理料Record), typeof(Cレセプト共通Record));
			m_parent_record_type_map .Add(typeof(C調剤情報Record), typeof(C処方基本Record));
			m_parent_record_type_map .Add(typeof(C医薬品Record), typeof(C処方基本Record));
			m_parent_record_type_map .Add(typeof(C特定器材Record), typeof(C処方基本Record));
			m_parent_record_type_map .Add(typeof(CコメントRecord), typeof(C処方基本Record));
		}

		/// <summary>
		/// 指定したレセプトレコードの親レセプトレコードの型を取得する
		/// </summary>
		/// <returns>取得した親レセプトレコードの型</returns>
		internal System.Type GetParentRecordType()
		{
			System.Type record_type = GetType();
			// The lookup uses the exact runtime type, so a subclass of a listed type gets null. So
			// does any type that is not a key, such as Cレセプト共通Record.
			if (m_parent_record_type_map.ContainsKey(record_type)) {
				return m_parent_record_type_map[record_type];
			}
			return null;
		}

		/// <summary>
		/// 指定したレセプトレコードの子レセプトレコードの型をすべて取得する
		/// </summary>
		/// <returns>取得した子レセプトレコードの型の集まり</returns>
		internal IEnumerable<System.Type> GetChildRecordTypes()
		{
			System.Type record_type = GetType();
			// Scans every entry and yields each key whose parent is this record's runtime type, in
			// dictionary order. A C処方基本Record gets its four detail types and a leaf type gets
			// nothing. As an iterator, the scan runs only when the result is enumerated.
			foreach(System.Collections.Generic.KeyValuePair<System.Type, System.Type> item in m_parent_record_type_map) {
				if (item.Value == record_type) {
					yield return item.Key;
				}
			}
		}

		//
		// 各フィールド(列)の内容をフィールドクラスによって格納し、返す
		//
		internal IEnumerable<Field> GetFields()
		{
			// レコード識別情報をフィールドに格納する
			Dictionary<int, System.Reflection.PropertyInfo> map
				= new Dictionary<int, System.Reflection.PropertyInfo>();
			// The identifier column is emitted first as field 1, a fixed two-byte 英数 item, with an
			// attribute built here rather than read from the property. A declared property with
			// Index 1 is never emitted, because the loop below starts at 2.
			System.Reflection.PropertyInfo pi = GetType().GetProperty("レコード識別情報");
			yield return new MainField(this, pi, new 項目Attribute(1, 項目Attribute.Modes.英数, 2, 項目Attribute.項目形式Types.固定));

			// Only public instance properties declared on the concrete type itself are found, so
			// 項目 properties on an intermediate base class are skipped. When two properties share
			// an Index, whichever reflection lists last wins.
			foreach (System.Reflection.PropertyInfo info in GetType().GetProperties(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public)) {
				object[] attrs = info.GetCustomAttributes(typeof(項目Attribute), false);
				if (attrs.Length >= 1) {
					項目Attribute item_attr = attrs[0] as 項目Attribute;
					map[item_attr.Index] = info;
				}
			}

			// Walks indexes 2, 3, 4 and so on, stopping at the first missing index, so a gap hides
			// every later property. An IList value expands into SubFields, and GetSubFields
			// advances i past all of them. For example, if i is 5 and the list has 3 elements
			// whose type has items 1 and 2, the list yields 6 fields and i becomes 11, so the next
			// property must carry Index 11.
			int i = 2;
			while (map.ContainsKey(i)) {
				System.Reflection.PropertyInfo prop = map[i];
				項目Attribute 項目 = prop.GetCustomAttributes(typeof(項目Attribute), false)[0] as 項目Attribute;
				string name = prop.Name;
				// Values are read lazily as enumeration goes on, so during SetValues each property
				// is read after the earlier columns were written. A null value is not an IList and
				// becomes a single MainField.
				object value = prop.GetValue(this, null);
				if (! (value is System.Collections.IList)) {
					yield return new MainField(this, prop, 項目);
					++i;
				} else {
					foreach(Field sub in GetSubFields(ref i, name, value as System.Collections.IList)) {
						yield return sub;
					}
				}
			}
		}

		//
		// 各フィールド(列)の内容をフィールドのリストで構築して返す
		//
		private List<Field> GetSubFields(ref int i, string name, System.Collections.IList array)
		{
			Dictionary<int, System.Reflection.PropertyInfo> map
				= new Dictionary<int, System.Reflection.PropertyInfo>();

			// The element type comes from the array type, or from the first generic argument for a
			// generic list; the property's declared type is not consulted.
			Type list_type = array.GetType();
			Type element_type = list_type.GetElementType();
			if (element_type == null) {
				element_type = list_type.GetGenericArguments()[0];
			}

			// Every public declared instance property of the element type must carry 項目Attribute,
			// because [0] is taken without a check. Element items are numbered from 1 within each
			// element.
			foreach (System.Reflection.PropertyInfo info in element_type.GetProperties(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public)) {
				項目Attribute 項目 = info.GetCustomAttributes(typeof(項目Attribute), false)[0] as 項目Attribute;
				map[項目.Index] = info;
			}

			// Only the list named 摘要薬学管理料List gets a display prefix; SubFields of any other list
			// show the element type name.
			string 親フィールド名が必要な場合 = null;
			if (name == "摘要薬学管理料List") 親フィールド名が必要な場合 = "摘要薬学管理料";

			List<Field> fields = new List<Field>();
			// Fields come element by element, and within an element by item index from 1 up to the
			// first gap. The caller's column counter rises once per field, and slots are visited
			// up to Count even when not yet filled.
			for (int j = 0; j < array.Count; j++) {
				for (int k = 1 ; map.ContainsKey(k) ; ++k) {
					System.Reflection.PropertyInfo prop = map[k];
					項目Attribute 項目 = prop.GetCustomAttributes(typeof(項目Attribute), false)[0] as 項目Attribute;
					fields.Add(new SubField(this, array, j, prop, 項目, 親フィールド名が必要な場合));
					++i;
				}
			}
			// An empty result still uses up one index, so the caller's loop moves on instead of
			// finding the same list at the same index again.
			if (fields.Count == 0) {
				++i;
			}
			return fields;
		}

		/// <summary>
		/// フィールドのリストを取得する
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public ReadOnlyCollection<Field> Fields	{ get {
			// Builds a new snapshot on every access; each Field keeps the record and property, so
			// writes through it still reach the record.
			List<Field> fields = new List<Field>();
			foreach (Field f in GetFields()) {
				fields.Add(f);
			}
			return fields.AsReadOnly();
		} }

		/// <summary>
		/// テキストを文字列で出力する
		/// </summary>
		/// <returns>レセプトレコードの中身が格納された文字列</returns>
		public override string ToString() 
		{
			// The joined line is cached, and only OnTextChanged clears it, so a change that
			// bypasses the Field setters shows in Text only after OnTextChanged is called.
			if (m_cached_text == null) {
				m_cached_text = string.Join(",", this.GetValues());
			}
			return m_cached_text;
		}
		
		/// <summary>
		/// 文字列入力フォームを取得・保持する
		/// </summary>
		public string Text {
			get { return ToString(); }
		}

		/// <summary>
		/// 文字列入力フォームの変更をキャッチし、自動更新させる
		/// </summary>
		public void OnTextChanged()
		{
			// The cache is cleared before the event is raised, so a handler that reads Text sees
			// the new line.
			m_cached_text = null;
			if (PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs("Text"));
			}
		}

		/// <summary>
		/// 取得したフィールドのリストを文字列の配列にマッピングして返す
		/// </summary>
		/// <returns>フィールドリストを文字列の配列にマッピングして返す</returns>
		protected virtual string[] GetValues()
		{
			// Formats each value through Field.Text in GetFields order, the same order SetValues
			// reads columns in, so column positions match in both directions.
			List<string> fields = new List<string>();
			foreach (Field f in GetFields()) {
				fields.Add(f.Text);
			}
			return fields.ToArray();
		}
		
		/// <summary>
		/// 文字列の配列からフィールドにデータをセットする
		/// </summary>
		/// <param name="data">データを格納した文字列の配列</param>
		protected virtual void SetValues(string[] data) 
		{
			// Columns are assigned in field order. Fields beyond the data keep their values, and
			// data beyond the fields is ignored. A failure is wrapped with the record, the field,
			// the zero-based column number and the raw text.
			int n = 0;
			foreach (Field f in GetFields()) {
				if (n >= data.Length) break;
				try {
					f.Text = data[n];
				} catch(Exception ex) {
					throw new SetValueFailedException(this, ex, f, n, data[n]);
				}
				++n;
			}
		}
		
		/// <summary>
		/// フィールドの内容が変更されたときのイベントハンドラ
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
	}

	/// <summary>
	/// 文字列データをもとにレセプトレコードを作成する
	/// </summary>
	public abstract partial class ReceptRecord : IReceptRecord
	{
		/// <summary>
		/// 文字列をコンマで分割した値を取得する
		/// </summary>
		/// <param name="line">分割する文字列</param>
		/// <returns>分割した値をデータ変数に格納したレセプトレコード</returns>
		public static ReceptRecord Build(string line) 
		{
			// Splits on every comma with no quoting, so a value that contains a comma shifts all
			// later columns.
			return Build(line.Split(','));
		}
		
		/// <summary>
		/// コンマで分割した値を元にレセプトレコードを作る
		/// </summary>
		/// <param name="fields">分割した値を格納した配列</param>
		/// <returns>分割した値をデータ変数に格納したレセプトレコード</returns>
		internal static ReceptRecord Build(string[] fields) 
		{
			string id = fields[0];
			// A first column that begins with a digit always builds a C履歴管理情報Record, before the
			// mark table is consulted; Split always returns at least one element, so fields[0]
			// exists.
			if (! string.IsNullOrEmpty(id) && Char.IsDigit(id, 0)) {
				C履歴管理情報Record record1 = new C履歴管理情報Record();
				record1.SetValues(fields);
				return record1;
			}

			// An unknown mark returns null instead of throwing, so callers must check the result.
			if (! m_record_type.ContainsKey(id)) {
				return null;
			}
				
			// Activator.CreateInstance here needs a public parameterless constructor on the mapped
			// type.
			ReceptRecord record = Activator.CreateInstance(m_record_type[id]) as ReceptRecord;
			record.SetValues(fields);
			return record;
		}
		
		/// <summary>
		/// レセプトレコードのレコード識別情報とレセプトレコードをマッピングして辞書を作成する
		/// </summary>
		private static void InitRecordTypeMap() 
		{
			// Only types reported for the executing assembly are scanned. When two types carry the
			// same mark, the one scanned later replaces the earlier one.
			Assembly assembly = Assembly.GetExecutingAssembly();
			foreach (System.Type type in GetLoadableTypes(assembly)) {
				object[] attrs = type.GetCustomAttributes(typeof(レコード識別情報Attribute), false);
				if (attrs.Length == 0) {
					continue;
				}
				m_record_type[(attrs[0] as レコード識別情報Attribute).Mark] = type;
			}
		}

		/// <summary>
		/// レセプトレコードのレコード識別情報を取得する
		/// </summary>
		public string レコード識別情報
		{ get {
			// Reads the attribute on the runtime type only, since inherit is false, and returns
			// null when the type has none.
			object[] attrs = GetType().GetCustomAttributes 
				(typeof(レコード識別情報Attribute), false);
			if (attrs.Length < 1) {
				return null;
			}
			return (attrs[0] as レコード識別情報Attribute).Mark;
		} }
	}

	/// <summary>
	/// データレコードの識別子と比較
	/// </summary>
	public abstract partial class ReceptRecord
	{
		/// <summary>
		/// 指定したオブジェクトが同じレコードかを判定する
		/// </summary>
		/// <param name="obj">比較するオブジェクト</param>
		/// <returns>識別子が等しい場合true</returns>
		public override bool Equals (object obj)
		{
			// Equality compares the Guid assigned at construction. Two records with the same text
			// are therefore unequal, and a copy made through Build(ToString()) never equals its
			// source.
			var record = obj as ReceptRecord;
			if (record == null) {
				return false;
			}
			return this.Guid.Equals(record.Guid);
		}

		/// <summary>
		/// データレコードの識別子を保持するコンポーネント
		/// </summary>
		private readonly Guid m_guid;

		/// <summary>
		/// データレコードの識別子を取得する
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public Guid Guid { get { return m_guid; } }
		
		/// <summary>
		/// 新しい識別子を割り当てる
		/// </summary>
		protected ReceptRecord()
		{
			// Every instance gets a new Guid, including each one created by Build.
			m_guid = Guid.NewGuid();
		}

		/// <summary>
		/// ハッシュ値取得
		/// </summary>
		/// <returns>辞書型の配列に割り当てられる値の位置</returns>
		public override int GetHashCode() 
		{
			// Hashing the Guid matches Equals and stays stable while field values change, so
			// records can serve as dictionary keys.
			return m_guid.GetHashCode();
		}
	}

	/// <summary>
	/// 破棄処理の実装
	/// </summary>
	public abstract partial class ReceptRecord
	{
		/// <summary>
		/// 破棄処理のイベントハンドラ
		/// </summary>
		public event EventHandler Disposed;

		/// <summary>
		/// コンポーネントの参照を保持する
		/// </summary>
		private static System.ComponentModel.ISite m_site = null;

		/// <summary>
		/// コンポーネントのサイト
		/// </summary>
		public System.ComponentModel.ISite Site {
			// m_site is static, so every record reports the same site, which only SetSite changes.
			get { return m_site; }
			set { throw new System.NotImplementedException(); }
		}

		/// <summary>
		/// コンポーネントにサイトをセットする
		/// </summary>
		internal static void SetSite(System.ComponentModel.ISite site) {
			m_site = site;
		}

		/// <summary>
		/// コンポーネントの破棄を実行する
		/// </summary>
		public void Dispose() {
			// Only notifies Disposed subscribers and suppresses finalization for this instance.
			if (Disposed != null) {
				Disposed(this, new EventArgs());
			}
			GC.SuppressFinalize(this);
		}
	}

	/// <summary>
	/// 各レセプトレコードごとの合計金額を再計算する
	/// </summary>
	public abstract partial class ReceptRecord
	{
		/// <summary>
		/// 指定した各レセプトレコードごとの合計金額を再計算する
		/// </summary>
		/// <param name="records">指定したレセプトレコード</param>
		/// <returns>再計算されたレセプトレコード</returns>
		public static IEnumerable<IReceptRecord> RecalcNumberAndTotal
				(IEnumerable<IReceptRecord> records)
		{
			// Runs as an iterator, so nothing is computed until enumeration, and each enumeration
			// starts numbering at 1 again. The receipt number rises once per common record, while
			// the two totals accumulate over the whole stream.
			int レセプト番号 = 1;
			int 総件数 = 0;
			int 総点数 = 0;
			bool found公的負担 = false;

			foreach(IReceptRecord r in records) {
				{
					// A common record starts a new receipt. A copy is rebuilt from its text,
					// numbered and emitted in place of the original. The flag is reset so that the
					// next insurer or public-expense record counts its points.
					Iレセプト共通Record rec = r as Iレセプト共通Record;
					if (rec != null) {
						rec = (Iレセプト共通Record) Build(r.ToString())
							as Iレセプト共通Record;
						rec.レセプト番号 = レセプト番号;
						++レセプト番号;
						found公的負担 = false;
						yield return rec;
						continue;
					}
				}

				{
					// Each insurer and public-expense record adds one to the count, but only the
					// first of them after each common record adds its 合計点数. Example: receipt 1
					// with 保険者 100 and 公費 80, then receipt 2 with only 公費 50, gives a count of 3
					// and 150 points.
					I保険者Record rec = r as I保険者Record;
					if (rec != null) {
						++総件数;
						if (! found公的負担) {
							総点数 += rec.合計点数;
							found公的負担 = true;
						}
					}
				}

				{
					I公費Record rec = r as I公費Record;
					if (rec != null) {
						++総件数;
						if (! found公的負担) {
							総点数 += rec.合計点数;
							found公的負担 = true;
						}
					}
				}

				{
					// A request record receives the totals gathered so far, so only records before
					// it in the stream count. It is emitted as a rebuilt copy, and the input
					// object is left unchanged.
					I調剤報酬請求書Record rec = r as I調剤報酬請求書Record;
					if (rec != null) {
						rec = (I調剤報酬請求書Record) Build(r.ToString())
							as I調剤報酬請求書Record;
						rec.総件数 = 総件数;
						rec.総合計点数 = 総点数;
						yield return rec;
						continue;
					}
				}
				// Every other record, including insurer and public-expense ones, passes through as
				// the original object.
				yield return r;
			}
		}
	}

 	partial class ReceptRecord
	{
		/// <summary>
		/// フィールドのレコードと項目を紐づける
		/// </summary>
		public abstract class Field
		{
			/// <summary>
			/// フィールドのレコードに対応するコンポーネント
			/// </summary>
			protected readonly ReceptRecord m_record;
			/// <summary>
			/// フィールドのプロパティに対応するコンポーネント
			/// </summary>
			protected readonly System.Reflection.PropertyInfo m_prop;
			/// <summary>
			/// Supplies the format, mode, width and required flag that decide every Get and Set
			/// path below.
			/// </summary>
			private readonly 項目Attribute m_項目;
			
			/// <summary>
			/// フィールドの名前を取得する
			/// </summary>
			internal abstract string Name { get; }
			
			/// <summary>
			/// フィールドのプロパティを取得・変更する
			/// </summary>
			internal abstract object Data { get; set; }

			/// <summary>
			/// フィールドの属性を指定して、フィールドを作成する
			/// </summary>
			protected Field(ReceptRecord record, System.Reflection.PropertyInfo prop, 項目Attribute 項目) 
			{
				Logger.Assert(record != null);
				Logger.Assert(prop != null);
				m_record = record;
				m_prop = prop;
				m_項目 = 項目;
			}
			
			/// <summary>
			/// プロパティを取得する
			/// </summary>
			internal System.Reflection.PropertyInfo PropertyInfo
			{ get { 
				return m_prop;
			} }
			
			/// <summary>
			/// フィールドのテキストを取得する
			/// </summary>
			public string Text
			{
				get {
					// Null data and empty strings give an empty column before any format check, so
					// an unset field never reaches the mode switches.
					if (Data == null) return "";
					if ((Data as string) == "") return "";
					if (m_項目.項目形式 == 項目Attribute.項目形式Types.固定) {
						return this.Get固定項目();
					}
					return this.Get可変項目();
				}
				set {
					// An empty column sets Data to null without parsing; for a SubField whose
					// element is absent, this creates nothing.
					if (string.IsNullOrEmpty(value)) {
						Data = null;
						return;
					}
					
					if (m_項目.項目形式 == 項目Attribute.項目形式Types.固定) {
						Set固定項目(value);
						return;
					}
					
					Set可変項目(value);
				}
			}

			//
			// 固定長の項目、処理のモード
			//
			private string Get固定項目() 
			{
				// Fixed items support only 数字 and 英数; any other mode throws here, and the same
				// holds when writing.
				switch(m_項目.モード) {
				case 項目Attribute.Modes.数字:
					return Get固定桁数字項目();
				case 項目Attribute.Modes.英数:
					return Get固定桁英数項目();
				default:
					throw new NotImplementedException(string.Format("モード「{0}」の固定項目出力には対応していません。", m_項目.モード));
				}
			}

			//
			// 固定長の項目、処理で書く
			//
			private void Set固定項目(string str) 
			{
				switch(m_項目.モード) {
				case 項目Attribute.Modes.数字:
					Set固定桁数字項目(str);
					return;
				case 項目Attribute.Modes.英数:
					Set固定桁英数項目(str);
					return;
				default:
					throw new NotImplementedException(string.Format("モード「{0}」の固定項目入力には対応していません。", m_項目.モード));
				}
			}

			//
			// 固定桁かつ数字の項目: 
			//
			private string Get固定桁数字項目() 
			{
				if (Data is DateTime) {
					// Dates choose their pattern by width: 5 and 7 bytes use the 和暦 code form, 6
					// and 8 the 西暦 form, without and with the day.
					switch(m_項目.最大バイト数) {
					case 5:
						return Util.DateTo和暦CodeString((DateTime)Data, "gyyMM");
					case 6:
						return Util.DateTo西暦CodeString((DateTime)Data, "yyyyMM");
					case 7:
						return Util.DateTo和暦CodeString((DateTime)Data, "gyyMMdd");
					case 8:
						return Util.DateTo西暦CodeString((DateTime)Data, "yyyyMMdd");
					default:
						throw new NotImplementedException(string.Format("{0}桁での日付出力には対応していません。", m_項目.最大バイト数));
					}
				}

				// Integers and enums are zero-padded to the full width, so width 5 and value 42
				// give 00042. Zero on an optional item gives an empty column but 00000 on a
				// required one. Wider values are not cut.
				if (Data is int || Data is System.Enum) {
					int n = (int)Data;
					if (n == 0 &&  ! m_項目.記録必須) return "";
					return string.Format("{0:D"+m_項目.最大バイト数+"}", n);
				}
				return Data.ToString();
			}

			private void Set固定桁数字項目(string str) 
			{
				// The parse path is chosen by the property's declared type, not its current value,
				// so a property that is now null still parses; both DateTime and nullable DateTime
				// read the code string.
				if (m_prop.PropertyType == typeof(DateTime) || m_prop.PropertyType == typeof(DateTime?)) {
					Data = Util.CodeStringToDate(str);
				} else if(m_prop.PropertyType == typeof(int)) {
					Data = int.Parse(str);
				} else if (m_prop.PropertyType.BaseType == typeof(System.Enum)) {
					Data = int.Parse(str);
				} else {
					Data = TypeDescriptor.GetConverter(m_prop.PropertyType).ConvertFromString(str);
				}
			}
			
			private string Get固定桁英数項目() 
			{
				if (Data is int || Data is System.Enum) {
					int n = (int)Data;
					// In 英数 mode, numbers are written as upper-case hexadecimal padded to the
					// width, so width 2 and value 10 give 0A. Zero becomes all spaces, even on a
					// required item.
					if (n == 0) {
						return new string(' ', m_項目.最大バイト数);
					}
					return string.Format("{0:X"+m_項目.最大バイト数+"}", n);
				}
				// Other values are narrowed to half-width with the Japanese locale and
				// right-aligned with leading spaces, so width 4 and A give three spaces then A.
				// Longer text is kept whole.
				string str = Data.ToString();
				str = Microsoft.VisualBasic.Strings.StrConv(str, Microsoft.VisualBasic.VbStrConv.Narrow, 1041);
				return string.Format("{0,"+m_項目.最大バイト数+"}", str);
			}

			private void Set固定桁英数項目(string str) 
			{
				if(m_prop.PropertyType == typeof(int)) {
					// Int and enum properties are read as hexadecimal, the inverse of the output
					// above; HexNumber allows leading and trailing spaces.
					Data = int.Parse(str, System.Globalization.NumberStyles.HexNumber);
				} else if (m_prop.PropertyType.BaseType == typeof(System.Enum)) {
					Data = int.Parse(str, System.Globalization.NumberStyles.HexNumber);
				} else {
					Data = TypeDescriptor.GetConverter(m_prop.PropertyType).ConvertFromString(str);
				}
			}
			
			//
			// 可変長の項目、出力処理のモード(記録要素が可変の場合に出力)
			//
			private string Get可変項目() 
			{
				// Variable items write enums as their underlying number and ints without padding.
				// Decimals keep at most three places with no trailing zeros, so 1.50 gives 1.5,
				// 2.0 gives 2 and 1.2345 gives 1.235.
				if (Data is System.Enum) {
					return string.Format("{0:d}", Data as System.Enum);
				}
				if (Data is decimal) {
					return string.Format("{0:0.###}", Data);
				}
				if (Data is int) { // AあるいはC形式
					return string.Format("{0:0}", Data);
				}
				// Every other value, usually text, goes through ConvertText for character
				// replacement and width conversion.
				return this.ConvertText(Data.ToString());
			}
			
			//
			// 可変長の項目、入力処理のモード(記録要素が可変の場合に入力)
			//
			private void Set可変項目(string str) 
			{	
				// Mirrors Get可変項目, again choosing by the declared property type. decimal.Parse and
				// int.Parse use the current culture, and other types use their TypeDescriptor
				// converter.
				if (m_prop.PropertyType.BaseType == typeof(System.Enum)) {
					Data = int.Parse(str);
					return;
				}

				if (m_prop.PropertyType == typeof(decimal)) {
					Data = decimal.Parse(str);
					return;
				}

				if (m_prop.PropertyType == typeof(int)) {
					Data = int.Parse(str);
					return;
				}
				Data = TypeDescriptor.GetConverter(m_prop.PropertyType).ConvertFromString(str);
			}

			/// <summary>
			/// 機種依存文字・規定外文字を置換し、モードに応じて半角または全角へ変換する
			/// </summary>
			/// <param name="text">変更前の文字列</param>
			/// <returns>変更後の文字列</returns>
			private string ConvertText(string text) 
			{
				// Replacement runs before width conversion, so substitutes such as （１） or ﾐﾘ are
				// then narrowed or widened together with the rest of the text.
				text = Convert機種依存文字(text); //レセプトコンピューターから既定形式への変換
				text = Convert規定外文字(text); //シフトJIS3バイト文字を〓へ置換

				switch(m_項目.モード) {
				case 項目Attribute.Modes.数字:			//数字
				case 項目Attribute.Modes.英数:			//英数字
					text = Microsoft.VisualBasic.Strings.StrConv(text, Microsoft.VisualBasic.VbStrConv.Narrow, 1041);
					break;
				case 項目Attribute.Modes.漢字:			//全角文字
					text = Microsoft.VisualBasic.Strings.StrConv(text, Microsoft.VisualBasic.VbStrConv.Wide, 1041); //全角へ変換する
					break;
				case 項目Attribute.Modes.英数または漢字: //全角または半角文字
					// Text made only of digits, half- or full-width, becomes half-width, and
					// anything else becomes full-width: １２ gives 12 and ab1 gives ａｂ１. NONE
					// matches no case and leaves the replaced text as it is.
					if (System.Text.RegularExpressions.Regex.IsMatch(text, "^[0-9０-９]+$")) { //数字のみの場合は半角へ変換
						text = Microsoft.VisualBasic.Strings.StrConv(text, Microsoft.VisualBasic.VbStrConv.Narrow, 1041);
					} else { //半角なら全角へ変換
						text = Microsoft.VisualBasic.Strings.StrConv(text, Microsoft.VisualBasic.VbStrConv.Wide, 1041);
					}
					break;
				}
				return text;
			}
			
			/// <summary>
			/// フィールドの 文字列 に対し規定外文字が含まれているかを判定する
			/// </summary>
			/// <param name="text">3バイト文字が含まれているかを判定する文字列</param>
			/// <returns>規定外文字の場合true,それ以外はfalse</returns>
			public static bool Has規定外文字(string text)
			{
				// Applies the same two replacement steps as ConvertText and reports whether any
				// character ended up as 〓; null counts as none.
				if (text == null) return false;
				text = Convert機種依存文字(text); //レセプトコンピューターから既定形式への変換
				text = Convert規定外文字(text);   //文字UTF-32(サロゲートペア)→文字Unicode
				return text.Contains("〓");
			}

			/// <summary>
			/// レセプトコンピュータから提出される機種依存文字を既定形式に変換する
			/// </summary>
			/// <param name="text">機種依存文字を含む文字列</param>
			/// <returns>既定形式に整形された文字列</returns>
			/// <remarks>
			/// System.Text.Encoding.GetEncodingではJIS, Shift_JISなどの
			/// バイト列が使われている環境では罫線素片①②③などはそれぞれ?になってしまったり、
			/// 別の文字になってしまう。そのような、機種依存文字の改変を行う関数
			/// </remarks>
			private static string Convert機種依存文字(string text)
			{
				if (text == null) return null;
				// Each Replace scans the whole string in turn, and the results mix full- and
				// half-width characters, which ConvertText then normalizes by mode.
				return text.Replace("①", "（１）")
					.Replace("②", "（２）")
					.Replace("③", "（３）")
					.Replace("④", "（４）")
					.Replace("⑤", "（５）")
					.Replace("⑥", "（６）")
					.Replace("⑦", "（７）")
					.Replace("⑧", "（８）")
					.Replace("⑨", "（９）")
					.Replace("⑩", "（１０）")
					.Replace("⑪", "（１１）")
					.Replace("⑫", "（１２）")
					.Replace("⑬", "（１３）")
					.Replace("⑭", "（１４）")
					.Replace("⑮", "（１５）")
					.Replace("⑯", "（１６）")
					.Replace("⑰", "（１７）")
					.Replace("⑱", "（１８）")
					.Replace("⑲", "（１９）")
					.Replace("⑳", "（２０）")
					.Replace("Ⅰ", "I")
					.Replace("Ⅱ", "II")
					.Replace("Ⅲ", "III")
					.Replace("Ⅳ", "IV")
					.Replace("Ⅴ", "V")
					.Replace("Ⅵ", "VI")
					.Replace("Ⅶ", "VII")
					.Replace("Ⅷ", "VIII")
					.Replace("Ⅸ", "IX")
					.Replace("Ⅹ", "X")
					.Replace("㍉", "ﾐﾘ")
					.Replace("㌔", "ｷﾛ")
					.Replace("㌢", "ｾﾝﾁ")
					.Replace("㍍", "ﾒｰﾄﾙ")
					.Replace("㌘", "ｸﾞﾗﾑ")
					.Replace("㌧", "ﾄﾝ")
					.Replace("㌃", "ｱｰﾙ")
					.Replace("㌶", "ﾍｸﾀｰﾙ")
					.Replace("㍑", "ﾘｯﾄﾙ")
					.Replace("㍗", "ﾜｯﾄ")
					.Replace("㌍", "ｶﾛﾘｰ")
					.Replace("㌦", "ﾄﾞﾙ")
					.Replace("㌣", "ｾﾝﾄ")
					.Replace("㌫", "ﾊﾟｰｾﾝﾄ")
					.Replace("㍊", "ﾐﾘﾊﾞｰﾙ")
					.Replace("㌻", "ﾍﾟｰｼﾞ")
					.Replace("㎜", "mm")
					.Replace("㎝", "cm")
					.Replace("㎞", "km")
					.Replace("㎎", "mg")
					.Replace("㎏", "kg")
					.Replace("㏄", "cc")
					.Replace("㎡", "m2")
					.Replace("㍻", "平成")
					.Replace("〝", "\"")
					.Replace("〟", "\"")
					.Replace("№", "No.")
					.Replace("㏍", "K.K.")
					.Replace("℡", "TEL")
					.Replace("㊤", "（上）")
					.Replace("㊥", "（中）")
					.Replace("㊦", "（下）")
					.Replace("㊧", "（左）")
					.Replace("㊨", "（右）")
					.Replace("㈱", "（株）")
					.Replace("㈲", "（有）")
					.Replace("㈹", "（代）")
					.Replace("㍾", "明治")
					.Replace("㍽", "大正")
					.Replace("㍼", "昭和")
					.Replace("ⅰ", "i")
					.Replace("ⅱ", "ii")
					.Replace("ⅲ", "iii")
					.Replace("ⅳ", "iv")
					.Replace("ⅴ", "v")
					.Replace("ⅵ", "vi")
					.Replace("ⅶ", "vii")
					.Replace("ⅷ", "viii")
					.Replace("ⅸ", "ix")
					.Replace("ⅹ", "x");
			}
			
			/// <summary>
			/// 文字、Unicode コードポイントから独自形式への変換
			/// UTF-32(サロゲートペア)から文字Unicode形式への変換をおこないます
			/// </summary>
			/// <param name="text">UTF-32(サロゲートペア)から文字Unicode形式への文字列</param>
			/// <returns>文字Unicode形式の文字列</returns>
			private static string Convert規定外文字(string text)
			{
				if (text == null) return null;
				StringBuilder sb = new StringBuilder();
				// A surrogate pair becomes a single 〓 and both UTF-16 units are consumed; every
				// other unit is checked on its own.
				for (int i = 0 ; i < text.Length ; ) {
					if (Char.IsSurrogatePair(text, i)) {
						sb.Append("〓");
						i += 2;
					} else {
						sb.Append(Convert規定外文字(text[i]));
						i += 1;
					}
				}
				return sb.ToString();
			}

			//
			// シフトJISで3バイト以上(変換失敗時/JISコードで規定されている外字の時)の場合は〓、 
			// エラーになる区点番号の場合は?を返します
			// 戻り値：文字の文字コード
			//
			private static char Convert規定外文字(char c)
			{
				//Shift_JISコードセットで変換作業を行う
				byte[] bytes = Encoding.GetEncoding("Shift_JIS").GetBytes(new char[] { c });
				// For two-byte results, n is the Shift_JIS code read as a big-endian number, so
				// bytes 0x88 and 0x9F give 0x889F, which is 34975; the range tests below compare
				// against n.
				int n;

				switch(bytes.Length) {
				// A one-byte result is kept for byte values 32 to 126 and 161 to 223, and turns
				// into ? otherwise; a result longer than two bytes throws.
				case 1:
					n = bytes[0];
					if (n < 32)  return '?';   // 制御コード
					if (n < 127) return c;     // 英数字
					if (n < 161) return '?';   // 記号
					if (n < 224) return c;     // カタカナ
					return '?';
				case 2:
					n = (bytes[0] << 8) + bytes[1];
					break;
				default:
					throw new NotImplementedException
						(string.Format("文字:{0}をShift_JISに変換したところ{1}バイトとなりました", c, bytes.Length));
				}

				//JIS規定外文字を透過されないための判定条件
				if (bytes[0] <= 128) return '〓'; // 上位が読取不可能
				// Together with the test above, these lead- and trail-byte tests turn codes
				// outside the accepted byte ranges into 〓 before the listed code ranges are
				// checked; a character that passes every test is returned unchanged.
				if (bytes[0] >= 160 && bytes[0] <= 223) return '〓'; // 上位がカナ
				if (bytes[1] <= 63) return '〓'; // 下位が下限以下
				if (bytes[1] == 127) return '〓'; // 下位（かつ上位）が使用不可
				if (bytes[1] >= 253) return '〓'; // 下位が上限以上

				// 規定外文字などを透過しないように、明示的に変換
				if (n == 33096) return '〓';
				if (n >= 33197 && n <= 33207) return '〓';
				if (n >= 33216 && n <= 33223) return '〓';
				if (n >= 33232 && n <= 33241) return '〓';
				if (n >= 33257 && n <= 33263) return '〓';
				if (n >= 33272 && n <= 33275) return '〓';
				if (n >= 33344 && n <= 33358) return '〓';
				if (n >= 33369 && n <= 33375) return '〓';
				if (n >= 33402 && n <= 33406) return '〓';
				if (n == 33408) return '〓';
				if (n >= 33435 && n <= 33438) return '〓';
				if (n >= 33522 && n <= 33532) return '〓';
				if (n >= 33687 && n <= 33694) return '〓';
				if (n >= 33719 && n <= 33726) return '〓';
				if (n >= 33751 && n <= 33788) return '〓';
				if (n >= 33889 && n <= 33903) return '〓';
				if (n >= 33938 && n <= 33950) return '〓';
				if (n >= 33983 && n <= 34974) return '〓';
				if (n >= 39027 && n <= 39070) return '〓';
				if (n >= 60067)               return '〓'; // EA-FF

				return c;
			}
		}
	}
	/// <summary>
	/// レコード用・配列用のフィールドの実装
	/// </summary>
	partial class ReceptRecord
	{
		// 各フィールドの方法(レコード用か配列用か場合分け)
		// と、それによって取得するプロパティ(レコードの情報)と
		// フィールド名
		internal class MainField : Field 
		{
			internal MainField(ReceptRecord record, System.Reflection.PropertyInfo prop, 項目Attribute 項目) 
				: base (record, prop, 項目) 
			{
				// Do nothing
			}

			/// <summary>
			/// フィールドのプロパティの名前を取得する
			/// </summary>
			internal override string Name { get { return m_prop.Name; } }
			
			/// <summary>
			/// フィールドのプロパティを取得、変更する
			/// </summary>
			internal override object Data {
				get {
					return m_prop.GetValue(m_record, null);
				}
				set {
					// A read-only property is skipped silently. After a write, OnTextChanged
					// clears the record's cached line and raises PropertyChanged for Text.
					if (! m_prop.CanWrite) return;
					m_prop.SetValue(m_record, value, null);
					m_record.OnTextChanged();
				}
			}
		}
		
		// 各フィールドの方法(レコード用か配列用か場合分け)
		// と、それによって取得するプロパティ(配列の情報)と
		// フィールド名
		internal class SubField : Field 
		{
			private System.Collections.IList m_array;
			private int m_index;

			//
			// 名前の表示に使用する
			// 
			private string m_parentName;

			internal SubField(ReceptRecord record, System.Collections.IList array, int index, System.Reflection.PropertyInfo prop, 項目Attribute 項目, string parentName) 
				: base (record, prop, 項目) 
			{
				m_array = array;
				m_index = index;
				m_parentName = parentName;
			}
			
			/// <summary>
			/// フィールドの名前を取得する
			/// </summary>
			internal override string Name { 
				// Produces a display name such as 摘要薬学管理料(2) followed by the property name, with
				// the element position shown one-based.
				get { 
					Type list_type = m_array.GetType();
					Type element_type = list_type.GetElementType();
					if (element_type == null) {
						element_type = list_type.GetGenericArguments()[0];
					}
					string 変数名;

					if (m_parentName != null) {
						変数名 = m_parentName;
					} else {
						変数名 = element_type.Name;
					}

					return string.Format("{0}({1}) {2}", 変数名, m_index + 1, m_prop.Name); } }
			
			/// <summary>
			/// フィールドのプロパティを取得,空であれば要素を作成して代入する
			/// </summary>
			internal override object Data {
				get {
					// An absent element reads as null, so Text renders it as an empty column.
					object obj = m_array[m_index];
					if (obj == null) return null;
					return m_prop.GetValue(obj, null);
				}
				set {
					object obj = m_array[m_index];
					// An absent element is created only when a non-null value arrives, through a
					// constructor that takes the owning record. Clearing an absent element does
					// nothing. A SubFieldCollection indexer already creates elements on read, so
					// obj is not null for one.
					if (obj == null) {
						if (value == null) return;
						Type list_type = m_array.GetType();
						Type element_type = list_type.GetElementType();
						if (element_type == null) {
							element_type = list_type.GetGenericArguments()[0];
						}
						obj = Activator.CreateInstance(element_type, m_record);
						m_array[m_index] = obj;
					}
					if (! m_prop.CanWrite) return;
					m_prop.SetValue(obj, value, null);
					m_record.OnTextChanged();
				}
			}
		}
	}
}
