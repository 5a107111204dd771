namespace RPPMAN.Enums {
	public enum 包括識別区分コード {
		包括以外の調剤行為,
		包括の調剤行為自体,
		包括対象の調剤行為,
	}
	/// <summary>
	/// Starts at 1, so an unset field (0) matches no member.
	/// </summary>
	public enum 保険種別1コード {
		医保 = 1,
		公費 = 2,
		後期 = 3,
		退職 = 4,
		// The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
		_1 = 医保,
		_2 = 公費,
		_3 = 後期,
		_4 = 退職,
		社_国 = 医保,
		社保_国保單一_被用者保険等 = 医保,
		高齢_後期高齢者医療制度 = 後期,
		高齢_退職者医療制度 = 退職,
	}
	/// <summary>
	/// Members carry no explicit values, so they number from 0 in declaration order; reordering
	/// them changes every comparison or sort that uses these values.
	/// </summary>
	public enum 所在地Order {
		県外保険者分,
		全国組織国保組合,
		県内国保組合,
		県内保険者,
		医療機関所在地の保険者,
		// The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
		県外 = 県外保険者分,
		集合 = 全国組織国保組合,
		県内市町 = 県内国保組合,
		県内組合 = 県内保険者,
	}
	public enum 国保レセプト種別Order {
		高齢者一般,
		高齢者現役並み所得者,
		八割以上,
		七割,
		こども,
		エラー,
		// The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
		国保本人 = 高齢者一般,
		本人_退職 = 高齢者現役並み所得者,
		高7 = 八割以上,
		他給付 = 七割,
		被後期 = こども,
		訪問看護 = エラー,
	}
	//[表番号37]社保・国保請求先レセプト出力順序表（調剤）
	public enum 社保レセプト種別Order {
		//高齢者一般 -->社保及び国保
		高齢者一般と公費, 
		高齢者一般単独, 
		//高齢者現役並み所得者 -->社保及び国保
		高齢者現役並み所得者と公費, 
		高齢者現役並み所得者単独, 
		//医保本人 -->社保及び国保
		医保本人と公費, 
		医保本人単独, 
		//医保家族 -->社保及び国保
		医保家族と公費, 
		医保家族単独, 
		//医保こども -->社保及び国保
		医保こどもと公費, 
		医保こども単独, 
		//公費複数 -->社保及び国保
		公費複数, 
		//公費単独 -->社保及び国保
		公費単独,
		エラー,
		// The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
		後期_公費2 = 高齢者一般と公費,
		後期_公費1 = 高齢者一般単独,
		本人_公費2 = 高齢者現役並み所得者と公費,
		本人_公費1 = 高齢者現役並み所得者単独,
		退職_公費2 = 医保本人と公費,
		退職_公費1 = 医保本人単独,
		退扶_公費2 = 医保家族と公費,
		退扶_公費1 = 医保家族単独,
		家族_公費2 = 医保こどもと公費,
		家族_公費1 = 医保こども単独,
		公費2 = 公費複数,
		公費1 = 公費単独,
		その他 = エラー,
	}
	//[表番号38]社保・国保交換順序表（調剤）
	public enum 保険種別Order {
		NONE, 
		協会けんぽ_旧証分,
		協会けんぽ_新証分,
		船員保険_職務上,
		船員保険_職務外,
		日雇特例_一般,
		日雇特例_特別,
		共済組合_下船３月,
		共済組合_一般,
		健保組合,
		自衛官等,
		特定組合,
		エラー,
		// The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
		公費単独 = NONE,
		被保険者_組合 = 協会けんぽ_旧証分,
		被保険者_協会 = 協会けんぽ_新証分,
		被保険者_短共 = 健保組合,
		被保険者_船員 = 船員保険_職務外,
		被保険者_日雇 = 日雇特例_一般,
		被保険者_後期75歳以上 = 共済組合_一般,
		本人_退職 = 日雇特例_特別,
		本人_扶 = 自衛官等,
		特例退職 = 特定組合,
		訪問看護請求書 = エラー,
	}
	//[表番号39]後期高齢者・国保請求先レセプト出力順序表
	public enum 国保Order {
		国保, 
		後期高齢者,
		エラー,
		// The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
		一般 = 国保,
		退職者 = 後期高齢者,
		後期 = エラー,
	}
	//[表番号40]国保交換順序表
	public enum 国保2Order {
		国保, 
		退職,
		エラー,
		// The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
		国保単独 = 国保,
		退職者単独 = 退職,
		後期単独 = エラー,
	}
	//[参考６２] 後期高齢者・国保交換順序表 > 給付割合等順
	public enum 国保公費Order {
		単独,
		公費併用,
		福祉併用,
		// The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
		マル福 = 福祉併用,
		重複 = 公費併用,
	}
}
