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
		// The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
		none = None,
		未記入 = None,
		不明 = None,
		調剤なし = None,
		アンプル = None,
		内服薬 = 内服,
		内 = 内服,
		内用 = 内服,
		内用剤 = 内服,
		一剤 = 内服,
		嚥下用自動D調剤 = 内服,
		なし = 内服,
		内滴剤 = 内服用滴剤,
		滴 = 内服用滴剤,
		液剤 = 内服用滴剤,
		屯 = 屯服,
		頓服 = 屯服,
		頓用 = 屯服,
		頓用剤 = 屯服,
		屯服剤 = 屯服,
		二剤 = 屯服,
		注 = 注射,
		注射剤 = 注射,
		注射薬 = 注射,
		浸煎炒外 = 注射,
		外 = 外用,
		外用剤 = 外用,
		三剤 = 外用,
		浸 = 浸煎,
		浸剤 = 浸煎,
		調剤 = 浸煎,
		渡剤_その他 = 浸煎,
		煎じ薬 = 湯,
		渡剤_湯薬 = 湯,
		冷凍 = 湯,
		包 = 一包,
		一包化 = 一包,
		一包化薬 = 一包,
		一包化調剤 = 一包,
		調剤一包化 = 一包,
		分包 = 一包,
		材 = 材料,
		薬材 = 材料,
		器材 = 材料,
		特定保険医療材料 = 材料,
		袋剤 = 材料,
		歯科用薬剤 = 材料,
		坐剤 = その他,
		一包化薬内服液体 = 11,
		麻薬 = 12,
	}

	public enum 男女区分コード {
		NONE,
		男 = 1,
		女 = 2,
		// The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
		Default = NONE,
		不明 = NONE,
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
		// The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
		削除 = 抹消,
		削除データ = 抹消,
		項目削除 = 抹消,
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
		// The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
		なし = NONE,
		_1 = 低所得者２,
		_3 = 低所得者１,
		所得者Ⅰ = 低所得者１,
		所得者Ⅱ = 低所得者２,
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
		// The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
		なし = NONE,
		設定無し = NONE,
		区分又は限度額適用及び標準額減免証交付77省略 = 減額,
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
		// The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
		_0 = 高齢者_現役なみ所得者,
		_2 = 本人,
		_4 = 未就学者,
		_6 = 家族,
		_8 = 高齢者_一般,
		_0本人 = 高齢者_現役なみ所得者,
		_4家族 = 未就学者,
		_8家族 = 高齢者_一般,
		本人_外 = 本人,
		六歳外未就学者 = 未就学者,
		家族_外 = 家族,
		高齢者一部負担 = 高齢者_一般,
		高齢者７割 = 高齢者_現役なみ所得者,
		六歳未満 = 未就学者,
		非現役 = 高齢者_一般,
		高齢受給者 = 高齢者_現役なみ所得者,
		本人老入高制 = 高齢者_現役なみ所得者,
		本人老入高非 = 高齢者_一般,
		子 = 未就学者,
		被保険者_国保組合 = 高齢者_現役なみ所得者,
		被保険者_後期高齢者 = 高齢者_一般,
		被保険者_退職者 = 本人,
		家族_任意継続 = 家族,
		家族_国保組合 = 未就学者,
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
		// The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
		なし = None,
		無 = None,
		分割 = 分割指示,
		期間指示 = 分割指示,
		入院 = 分割指示,
		内服 = 分割指示,
		リフィル処方せん = リフィル,
		総使用回数 = リフィル,
		回数指示 = リフィル,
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
		// The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
		甲 = 通常,
		乙 = 直前と合算,
		丙 = 同一有効成分剤形,
		漸減 = 直前と合算,
		継続 = 直前から継続,
		合算あり = 直前と合算,
	}

	public enum 印刷日付種別Types {
		処方日,
		システム,
		調剤日,
		ユーザー,
		// The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
		日付なし = 4,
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
		// The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
		不明 = 不明0,
		カプセル剤 = カプセル,
		内用剤 = 14,
		注射剤 = 15,
		外用剤 = 16,
		歯科用薬剤 = 17,
		歯科用材料 = 18,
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
		// The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
		イ = 調基1,
		ロ = 調基1以外,
		ハ = 特養等訪問,
		ニ = 手帳減算,
		ホ = 通常,
		ヘ = 通信機器,
		ト = 手帳減算_通信機器,
		チ = かかりつけ薬剤師と連携する他の薬剤師,
		リ = かかりつけ薬剤師と連携する他の薬剤師_通信機器,
		ヌ = 特例_新型コロナ,
		ル = 特例_新型コロナ_通信,
		基本 = 調基1,
		療養の給付 = 調基1以外,
		医療情報加算 = 特養等訪問,
		薬剤服用歴特例 = 手帳減算,
		在宅患者連携体制 = 通常,
		テーラーメイド医療 = 通信機器,
		夜間加算 = 手帳減算_通信機器,
		おくすり手帳 = かかりつけ薬剤師と連携する他の薬剤師,
		乳幼児夜間加算 = かかりつけ薬剤師と連携する他の薬剤師_通信機器,
		お薬手帳連携 = 特例_新型コロナ,
		重複投薬相互作用等防止管理料 = 特例_新型コロナ_通信,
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
		// The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
		[改定Extensions.改定日(2008, 4)]
		令和0年 = H20_04,
		[改定Extensions.改定日(2008, 4)]
		H18_8 = H20_04,
		[改定Extensions.改定日(2008, 4)]
		H20改定 = H20_04,
		[改定Extensions.改定日(2008, 4)]
		平成20年度改定 = H20_04,
		[改定Extensions.改定日(2010, 4)]
		H22改定 = H22_04,
		[改定Extensions.改定日(2010, 4)]
		平成22年度改定 = H22_04,
		[改定Extensions.改定日(2010, 4)]
		平成22年 = H22_04,
		[改定Extensions.改定日(2012, 4)]
		H24改定 = H24_04,
		[改定Extensions.改定日(2012, 4)]
		平成24年度改定 = H24_04,
		[改定Extensions.改定日(2014, 4)]
		H26改定 = H26_04,
		[改定Extensions.改定日(2015, 1)]
		[改定Extensions.医薬品改定なし]
		R01改定6月 = H27_01,
		[改定Extensions.改定日(2015, 1)]
		[改定Extensions.医薬品改定なし]
		平成27年度 = H27_01,
		[改定Extensions.改定日(2016, 4)]
		H28改定 = H28_04,
		[改定Extensions.改定日(2016, 4)]
		平成28年度改定 = H28_04,
		[改定Extensions.改定日(2018, 4)]
		H30改定 = H30_04,
		[改定Extensions.改定日(2018, 4)]
		平成30年度改定 = H30_04,
		[改定Extensions.改定日(2018, 4)]
		平成30年 = H30_04,
		[改定Extensions.改定日(2018, 4)]
		_18 = H30_04,
		[改定Extensions.改定日(2019, 10)]
		令和元年度改定 = R01_10,
		[改定Extensions.改定日(2020, 4)]
		R02改定 = R02_04,
		[改定Extensions.改定日(2020, 4)]
		令和2年度改定 = R02_04,
		[改定Extensions.改定日(2021, 4)]
		R03改定 = R03_04,
		[改定Extensions.改定日(2021, 4)]
		令和3年度改定 = R03_04,
		[改定Extensions.改定日(2021, 4)]
		令和03年度 = R03_04,
		[改定Extensions.改定日(2022, 4)]
		R04改定 = R04_04,
		[改定Extensions.改定日(2022, 4)]
		令和4年度改定 = R04_04,
		[改定Extensions.改定日(2022, 4)]
		令和4 = R04_04,
		[改定Extensions.改定日(2022, 4)]
		Y14 = R04_04,
		[改定Extensions.改定日(2022, 4)]
		H21 = R04_04,
		[改定Extensions.改定日(2022, 4)]
		R06 = R04_04,
		[改定Extensions.改定日(2022, 4)]
		_2022_04_01 = R04_04,
		[改定Extensions.改定日(2022, 4)]
		令和4年4月改定 = R04_04,
		[改定Extensions.改定日(2022, 4)]
		R4_4病 = R04_04,
		[改定Extensions.改定日(2022, 10)]
		[改定Extensions.医薬品改定なし]
		R04改定臨時 = R04_10,
		[改定Extensions.改定日(2022, 10)]
		[改定Extensions.医薬品改定なし]
		令和5年4月改定 = R04_10,
		[改定Extensions.改定日(2022, 10)]
		[改定Extensions.医薬品改定なし]
		R4_5診 = R04_10,
		[改定Extensions.改定日(2023, 4)]
		令和5年度改定 = R05_04,
		[改定Extensions.改定日(2023, 4)]
		令和5年10月改定 = R05_04,
		[改定Extensions.改定日(2023, 4)]
		R06改定臨時カットオフ = R05_04,
		[改定Extensions.改定日(2023, 4)]
		R4_5介 = R05_04,
		[改定Extensions.改定日(2024, 4)]
		R06改定 = R06_04,
		[改定Extensions.改定日(2024, 4)]
		令和6年4月改定 = R06_04,
		[改定Extensions.改定日(2024, 4)]
		R4_5入 = R06_04,
		[改定Extensions.改定日(2024, 6)]
		[改定Extensions.医薬品改定なし]
		令和6年度改定 = R06_06,
		[改定Extensions.改定日(2024, 6)]
		[改定Extensions.医薬品改定なし]
		令和6年 = R06_06,
		[改定Extensions.改定日(2024, 6)]
		[改定Extensions.医薬品改定なし]
		令和6年6月改定 = R06_06,
		[改定Extensions.改定日(2024, 6)]
		[改定Extensions.医薬品改定なし]
		R6_4 = R06_06,
		[改定Extensions.改定日(2024, 6)]
		[改定Extensions.医薬品改定なし]
		R08改定 = R06_06,
		[改定Extensions.改定日(2025, 4)]
		令和6年10月改定 = R07_04,
		[改定Extensions.改定日(2025, 4)]
		R6_6 = R07_04,
		[改定Extensions.改定日(2025, 4)]
		R09改定6月 = R07_04,
		R09改定12月 = -1,
		[改定Extensions.改定日(2008, 4)]
		H24 = H20_04,
		[改定Extensions.改定日(2010, 4)]
		H26 = H22_04,
		[改定Extensions.改定日(2012, 4)]
		H28 = H24_04,
		[改定Extensions.改定日(2014, 4)]
		H30 = H26_04,
		[改定Extensions.改定日(2015, 1)]
		[改定Extensions.医薬品改定なし]
		H00 = H27_01,
		[改定Extensions.改定日(2016, 4)]
		R2 = H28_04,
		[改定Extensions.改定日(2018, 4)]
		R4 = H30_04,
		[改定Extensions.改定日(2019, 10)]
		R6 = R01_10,
		[改定Extensions.改定日(2020, 4)]
		R8 = R02_04,
		[改定Extensions.改定日(2021, 4)]
		R10 = R03_04,
	}
}
