using System.Runtime.CompilerServices;

namespace RPPMAN.Records
{
	/// <summary>
	/// 薬局情報（YK）レコードのViewModel
	/// </summary>
	public class C薬局情報Model : ReceptModelBase<I薬局情報Record, ReceptFileModel>, I薬局情報Model
	{
		#region コンストラクター

		/// <summary>
		/// コンストラクター
		/// </summary>
		/// <param name="data">データ</param>
		/// <param name="parent">親クラス</param>
		public C薬局情報Model(I薬局情報Record data, ReceptFileModel parent) : base(data, parent) {}

		#endregion

		#region プロパティ

		/// <summary>
		/// 審査支払機関
		/// </summary>
		public Enums.審査支払機関コード 審査支払機関
		{
			get { return Record.審査支払機関; }
			set
			{
				Record.審査支払機関 = value;
				OnPropertyChanged(nameof(審査支払機関));
			}
		}
		/// <summary>
		/// 都道府県
		/// </summary>
		public Enums.都道府県コード 都道府県
		{
			get { return Record.都道府県; }
			set
			{
				Record.都道府県 = value;
				OnPropertyChanged(nameof(都道府県));
			}
		}
		/// <summary>
		/// 点数表コード
		/// </summary>
		public int 点数表コード
		{
			// Read-only passthrough; the record always returns 4.
			get { return Record.点数表コード; }
		}
		/// <summary>
		/// 薬局コード
		/// </summary>
		public int 薬局コード
		{
			// Passthrough to the record's seven-digit pharmacy code; the ReadOnly marking on the
			// record does not block this setter.
			get { return Record.薬局コード; }
			set
			{
				Record.薬局コード = value;
				OnPropertyChanged(nameof(薬局コード));
			}
		}
		/// <summary>
		/// 薬局連絡先名称
		/// </summary>
		public string 薬局連絡先名称
		{
			get { return Record.薬局連絡先名称; }
			set
			{
				Record.薬局連絡先名称 = value;
				OnPropertyChanged(nameof(薬局連絡先名称));
			}
		}
		/// <summary>
		/// 請求年月
		/// </summary>
		public System.DateTime 請求年月
		{
			get { return Record.請求年月; }
			set
			{
				Record.請求年月 = value;
				OnPropertyChanged(nameof(請求年月));
			}
		}
		/// <summary>
		/// マルチボリューム識別情報
		/// </summary>
		public int マルチボリューム識別情報
		{
			// Read-only passthrough; the record always returns 0.
			get { return Record.マルチボリューム識別情報; }
		}
		/// <summary>
		/// 電話番号
		/// </summary>
		public string? 電話番号
		{
			get { return Record.電話番号; }
			set
			{
				Record.電話番号 = value;
				OnPropertyChanged(nameof(電話番号));
			}
		}
		#endregion
	}

	/// <summary>
	/// 薬局情報（YK）レコードのプロパティー
	/// </summary>
	public class C薬局情報Property : ReceptModelProperty<I薬局情報Model, ReceptFileModel>
	{
		#region メンバー関数

		/// <summary>
		/// コンストラクター
		/// </summary>
		/// <param name="parent">親クラス</param>
		/// <param name="name">プロパティー名</param>
		/// <param name="offset">項目位置</param>
		public C薬局情報Property(ReceptFileModel parent, string name, System.Func<int> offset) : base(parent, name, offset) {}

		#endregion

	}
}
