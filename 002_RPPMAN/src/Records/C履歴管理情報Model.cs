using System;

namespace RPPMAN.Records
{
	/// <summary>
	/// 履歴管理情報レコードのViewModel
	/// </summary>
	public class C履歴管理情報Model : ReceptModelBase<I履歴管理情報Record, Iレセプト共通Model>, I履歴管理情報Model
	{
		#region コンストラクター

		/// <summary>
		/// コンストラクター
		/// </summary>
		/// <param name="data">データ</param>
		/// <param name="parent">親クラス</param>
		public C履歴管理情報Model(I履歴管理情報Record data, Iレセプト共通Model parent) : base(data, parent) {}

		#endregion

	}

	/// <summary>
	/// 履歴管理情報レコードのリスト
	/// </summary>
	public class C履歴管理情報List : ReceptModelList<I履歴管理情報Model, Iレセプト共通Model>
	{
		#region メンバー関数
		/// <summary>
		/// コンストラクター
		/// </summary>
		/// <param name="parent">親クラス</param>
		/// <param name="factory">ファクトリー</param>
		/// <param name="offset">項目番号オフセット</param>
		public C履歴管理情報List(Iレセプト共通Model parent, System.Func<I履歴管理情報Model> factory, System.Func<int> offset) : base(parent, factory, offset) {}
		#endregion
	}
}
