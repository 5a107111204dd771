namespace RPPMAN.Enums {
	/// <remarks>
	/// 以下の帳票への出力値
	/// ・調剤報酬明細書の明細書発行体制等に関する情報
	/// ・調剤報酬請求書
	/// </remarks>
	public enum 剤形コード {
		None,
		内服 = 1,
		内服用滴剤, 
		屯服, 
		注射, 
		外用, 
		浸煎, 
		湯, 
		一包, 
		材料, 
		その他,
	}

	public enum 男女区分コード {
		NONE,
		男 = 1,
		女 = 2,
	}

	public enum 年号区分コード {
		NONE,
		明治 = 1, 
		大正, 
		昭和, 
		平成,
	}

	public enum 変更区分コード {
		変更なし = 0,
		抹消 = 1,
		復活 = 2, 
		新規 = 3,
		変更 = 5,
		廃止 = 9,
	}

	/// <summary>
	/// 【請３】
	/// </summary>
	/// <remarks>
	/// 以下の帳票への出力値
	/// ・調剤報酬明細書
	/// ・調剤報酬請求書
	/// </remarks>
	public enum 一部負担金区分コード {
		NONE,
		/// <summary>
		/// Implicitly 1; 低所得者１ is 3 and 2 has no member.
		/// </summary>
		低所得者２,
		低所得者１ = 3,
	}
	/// <summary>
	/// 【請４】
	/// </summary>
	/// <remarks>
	/// 以下の帳票への出力値
	/// ・調剤報酬明細書
	/// ・調剤報酬請求書
	/// </remarks>
	public enum 減免区分コード {
		NONE, 
		減額, 
		免除, 
		支払猶予,
	}
	/// <summary>
	/// 【請６】
	/// </summary>
	/// <remarks>
	/// 以下の帳票への出力値
	/// ・調剤報酬明細書
	/// ・調剤報酬請求書
	/// </remarks>
	public enum 本人_家族コード {
		本人 = 2,
		未就学者 = 4,
		家族 = 6,
		高齢者_一般 = 8,
		/// <summary>
		/// Valued 0, so an unset field reads as this member.
		/// </summary>
		高齢者_現役なみ所得者 = 0,
	}
	/// <summary>
	/// 【請１２】
	/// </summary>
	/// <remarks>
	/// 以下の帳票への出力値
	/// ・調剤報酬明細書の明細書発行体制等に関する情報
	/// ・調剤報酬請求書
	/// </remarks>
	public enum 混合区分コード {
		/// <summary>
		/// No member has 0, so an unset value matches none.
		/// </summary>
		計量混合 = 1, 
		自家製剤, 
		無菌製剤,
	}
	/// <summary>
	/// 【請１９】
	/// </summary>
	/// <remarks>
	/// 以下の帳票への出力値
	/// ・調剤報酬明細書
	/// ・調剤報酬請求書
	/// </remarks>
	public enum 指示種別コード {
		None, 
		分割指示 = 1,
		リフィル = 2,
	}
	/// <summary>
	/// 【広１－３７】
	/// </summary>
	public enum 確認区分コード {
		保険医療機関_薬局窓口等 = 1,
		審査支払機関に請求後_変更なし,
		審査支払機関に請求後_確認不能,
		審査支払機関に請求後_振替,
		審査支払機関に請求後_分割,
		審査支払機関に請求後_資格喪失_レセプト記載保険者への請求,
		審査支払機関に請求後_資格喪失_証改修後,
		審査支払機関に請求後_資格喪失_死亡,
		審査支払機関に請求後_枝番特定,
		/// <summary>
		/// Jumps to 11; 10 has no member, and the next three are 12 to 14.
		/// </summary>
		保険者等に請求後_振替 = 11,
		保険者等に請求後_分割,
		保険者等に請求後_変更不能,
		保険者等に請求後_枝番特定,
	}

	public enum 他医療機関受診コード {
		出来高入院料を算定する病床に入院中の他医療機関受診 = 1,
		療養病棟入院基本料等を算定する病床に入院中の他医療機関受診 = 2,
		DPC入院中の他医療機関受診 = 3,
	}

	public enum 分割調剤種類コード {
		長期投薬に係る分割調剤 = 1,
		後発医薬品に係る分割調剤 = 2,
	}

	public enum 剤判定Types {
		通常,
		直前と合算,
		直前から継続,
		配合不適,
		同一有効成分剤形,
	}

	public enum 印刷日付種別Types {
		処方日,
		システム,
		調剤日,
		ユーザー,
	}

	/// <summary>
	/// Placeholder members hold their slots: 散剤 is 8 and ドライシロップ is 13, so removing any of them
	/// shifts the later values.
	/// </summary>
	public enum 形状Types {
		不明0,
		HS,
		不明2,
		不明3,
		不明4,
		軟膏剤5,
		軟膏剤6,
		不明7,
		散剤,
		液剤,
		錠剤,
		カプセル,
		その他,
		ドライシロップ,
	}

	public enum 服薬管理指導料種別 {
		調基1,
		調基1以外,
		特養等訪問,
		手帳減算,
		通常,
		通信機器,
		手帳減算_通信機器,
		かかりつけ薬剤師と連携する他の薬剤師,
		かかりつけ薬剤師と連携する他の薬剤師_通信機器,
		特例_新型コロナ,
		特例_新型コロナ_通信,
	}

	/// <summary>
	/// Values rise by one per entry in the same order as the 改定日 attributes, so comparing values
	/// compares revisions; NONE = 0 sorts before all.
	/// </summary>
	public enum 改定 {
		NONE = 0,
		[改定Extensions.改定日(2008, 4)]
		H20_04 = 11,
		[改定Extensions.改定日(2010, 4)]
		H22_04 = 12,
		[改定Extensions.改定日(2012, 4)]
		H24_04 = 13,
		[改定Extensions.改定日(2014, 4)]
		H26_04 = 14,
		[改定Extensions.改定日(2015, 1)]
		[改定Extensions.医薬品改定なし]
		H27_01 = 15,
		[改定Extensions.改定日(2016, 4)]
		H28_04 = 16,
		[改定Extensions.改定日(2018, 4)]
		H30_04 = 17,
		[改定Extensions.改定日(2019, 10)]
		R01_10 = 18,
		[改定Extensions.改定日(2020, 4)]
		R02_04 = 19,
		[改定Extensions.改定日(2021, 4)]
		R03_04 = 20,
		[改定Extensions.改定日(2022, 4)]
		R04_04 = 21,
		[改定Extensions.改定日(2022, 10)]
		[改定Extensions.医薬品改定なし]
		R04_10 = 22,
		[改定Extensions.改定日(2023, 4)]
		R05_04 = 23,
		[改定Extensions.改定日(2024, 4)]
		R06_04 = 24,
		[改定Extensions.改定日(2024, 6)]
		[改定Extensions.医薬品改定なし]
		R06_06 = 25,
		[改定Extensions.改定日(2025, 4)]
		R07_04 = 26,
	}
}
