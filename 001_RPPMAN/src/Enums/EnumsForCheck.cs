namespace RPPMAN.Enums {
	/// <summary>
	/// 【チ０１】
	/// </summary>
	public enum 審査支払機関コード {
		社会保険診療報酬支払基金 = 1, 
		/// <summary>
		/// Implicitly 2; values 3 to 8 have no member before その他 = 9.
		/// </summary>
		国保連合会, 
		その他 = 9,
	}
	/// <summary>
	/// 【チ６８】－剤
	/// </summary>
	public enum 受付等区分コード {
		受付回数に計上する調剤及び薬学管理等 = 1,
		受付回数に計上しない調剤及び薬学管理等,
		請求データの各レコードに記録された算定日情報と不一致 = 9,
	}
	/// <summary>
	/// 【チ７６】－剤
	/// </summary>
	public enum 後期高齢者適用区分コード {
		双方に適用, 
		社会保険のみ, 
		後期高齢者のみ,
		// The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
		後期高齢者のみ対象 = 後期高齢者のみ,
		後期高齢者以外が対象 = 社会保険のみ,
	}
}
