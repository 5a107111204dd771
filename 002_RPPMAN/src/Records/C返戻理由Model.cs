using System.Runtime.CompilerServices;

namespace RPPMAN.Records
{
	/// <summary>
	/// 返戻理由（HR）レコードのViewModel
	/// </summary>
	public class C返戻理由Model : ReceptModelBase<I返戻理由Record, Iレセプト共通Model>, I返戻理由Model
	{
		#region コンストラクター

		/// <summary>
		/// コンストラクター
		/// </summary>
		/// <param name="data">データ</param>
		/// <param name="parent">親クラス</param>
		public C返戻理由Model(I返戻理由Record data, Iレセプト共通Model parent) : base(data, parent) {}

		#endregion

		#region プロパティ

		/// <summary>
		/// 処理年月
		/// </summary>
		public System.DateTime 処理年月
		{
			// Reads and writes go straight through to the HR record, so the record stays the
			// single store of each value.
			get { return Record.処理年月; }
			set
			{
				Record.処理年月 = value;
				// The record raises OnTextChanged and the model then raises PropertyChanged, so
				// both text and bindings update on one set.
				OnPropertyChanged(nameof(処理年月));
			}
		}
		/// <summary>
		/// 返戻区分
		/// </summary>
		public 返戻区分コード 返戻区分
		{
			get { return Record.返戻区分; }
			set
			{
				Record.返戻区分 = value;
				OnPropertyChanged(nameof(返戻区分));
			}
		}
		/// <summary>
		/// 返戻事由コード
		/// </summary>
		public string 返戻事由コード
		{
			get { return Record.返戻事由コード; }
			set
			{
				Record.返戻事由コード = value;
				OnPropertyChanged(nameof(返戻事由コード));
			}
		}
		/// <summary>
		/// 返戻理由
		/// </summary>
		public string 返戻理由
		{
			get { return Record.返戻理由; }
			set
			{
				Record.返戻理由 = value;
				OnPropertyChanged(nameof(返戻理由));
			}
		}
		/// <summary>
		/// 補足事項
		/// </summary>
		public string? 補足事項
		{
			// Null passes through unchanged; the record treats null as an absent optional field.
			get { return Record.補足事項; }
			set
			{
				Record.補足事項 = value;
				OnPropertyChanged(nameof(補足事項));
			}
		}
		/// <summary>
		/// 補正情報
		/// </summary>
		public int? 補正情報
		{
			get { return Record.補正情報; }
			set
			{
				Record.補正情報 = value;
				OnPropertyChanged(nameof(補正情報));
			}
		}
		/// <summary>
		/// 増減点連絡書年月
		/// </summary>
		public System.DateTime? 増減点連絡書年月
		{
			get { return Record.増減点連絡書年月; }
			set
			{
				Record.増減点連絡書年月 = value;
				OnPropertyChanged(nameof(増減点連絡書年月));
			}
		}
		/// <summary>
		/// 検索番号
		/// </summary>
		public string? 検索番号
		{
			get { return Record.検索番号; }
			set
			{
				Record.検索番号 = value;
				OnPropertyChanged(nameof(検索番号));
			}
		}
		/// <summary>
		/// 複数レセプト検索番号
		/// </summary>
		public string? 複数レセプト検索番号
		{
			get { return Record.複数レセプト検索番号; }
			set
			{
				Record.複数レセプト検索番号 = value;
				OnPropertyChanged(nameof(複数レセプト検索番号));
			}
		}
		#endregion
	}

	/// <summary>
	/// 返戻理由（HR）レコードのリスト
	/// </summary>
	public class C返戻理由List : ReceptModelList<I返戻理由Model, Iレセプト共通Model>
	{
		#region メンバー関数
		/// <summary>
		/// コンストラクター
		/// </summary>
		/// <param name="parent">親クラス</param>
		/// <param name="factory">ファクトリー</param>
		/// <param name="offset">項目番号オフセット</param>
		public C返戻理由List(Iレセプト共通Model parent, System.Func<I返戻理由Model> factory, System.Func<int> offset) : base(parent, factory, offset) {}
		#endregion
	}
}
