using System.ComponentModel;

namespace RPPMAN.Enums {
	/// <summary>
	/// コードMR032
	/// </summary>
	/// <remarks>
	/// 用法コード
	/// </remarks>
	[TypeConverter(typeof(用法コードConverter))]
	public enum 用法コード {
		/// <summary>
		/// vNONE is 0, also the default. Members after it number implicitly from 1 in listed order,
		/// so v毎２４時間 is 34 and v起床時服用 is 48; inserting a member anywhere shifts every later code.
		/// v未コード化用法 is pinned at 900, leaving 49 to 899 unused. Text conversion goes through
		/// 用法コードConverter.
		/// </summary>
		vNONE = 0,
		/// <summary>
		/// [1 日 3 回 食前]
		/// </summary>
		v１日３回食前服用 = 1, 
		/// <summary>
		/// [1 日 3 回 食間]
		/// </summary>
		v１日３回食間服用, 
		/// <summary>
		/// [1 日 3 回 食後]
		/// </summary>
		v１日３回食後服用, 
		/// <summary>
		/// [1 日 1 回 朝]
		/// </summary>
		v１日１回朝服用, 
		/// <summary>
		/// [1 日 1 回 朝 食前]
		/// </summary>
		v１日１回朝食前服用, 
		/// <summary>
		/// [1 日 1 回 朝 食後]
		/// </summary>
		v１日１回朝食後服用, 
		/// <summary>
		/// [1 日 1 回 昼]
		/// </summary>
		v１日１回昼服用, 
		/// <summary>
		/// [昼 食前]
		/// </summary>
		v１日１回昼食前服用, 
		/// <summary>
		/// [1 日 1 回 昼 食後]
		/// </summary>
		v１日１回昼食後服用, 
		/// <summary>
		/// [1 日 1 回 夕]
		/// </summary>
		v１日１回夕服用, 
		/// <summary>
		/// [1 日 1 回 夕 食前]
		/// </summary>
		v１日１回夕食前服用, 
		/// <summary>
		/// [1 日 1 回 夕 食後]
		/// </summary>
		v１日１回夕食後服用, 
		/// <summary>
		/// [1 日 1 回 寝る前 に]
		/// </summary>
		v１日１回就寝前服用, 
		/// <summary>
		/// [授乳時 に]
		/// </summary>
		v授乳時服用, 
		/// <summary>
		/// [1 日 2 回 朝 昼 食前]
		/// </summary>
		v１日２回朝昼食前服用, 
		/// <summary>
		/// [1 日 2 回 朝 昼 食後]
		/// </summary>
		v１日２回朝昼食後服用, 
		/// <summary>
		/// [1 日 2 回 朝 夕 食前]
		/// </summary>
		v１日２回朝夕食前服用, 
		/// <summary>
		/// [1 日 2 回 朝 夕 食後]
		/// </summary>
		v１日２回朝夕食後服用, 
		/// <summary>
		/// [1 日 2 回 昼 夕 食前]
		/// </summary>
		v１日２回昼夕食前服用, 
		/// <summary>
		/// [1 日 2 回 昼 夕 食後]
		/// </summary>
		v１日２回昼夕食後服用, 
		/// <summary>
		/// [1 日 4 回 食後 寝る前]
		/// </summary>
		v１日４回食後寝前服用, 
		/// <summary>
		/// [毎 1 時間]
		/// </summary>
		v毎１時間, 
		/// <summary>
		/// [毎 2 時間]
		/// </summary>
		v毎２時間, 
		/// <summary>
		/// [毎 3 時間]
		/// </summary>
		v毎３時間, 
		/// <summary>
		/// [毎 4 時間]
		/// </summary>
		v毎４時間, 
		/// <summary>
		/// [毎 5 時間]
		/// </summary>
		v毎５時間, 
		/// <summary>
		/// [毎 6 時間]
		/// </summary>
		v毎６時間, 
		/// <summary>
		/// [毎 7 時間]
		/// </summary>
		v毎７時間, 
		/// <summary>
		/// [毎 8 時間]
		/// </summary>
		v毎８時間, 
		/// <summary>
		/// [毎 9 時間]
		/// </summary>
		v毎９時間, 
		/// <summary>
		/// [毎 10 時間]
		/// </summary>
		v毎１０時間, 
		/// <summary>
		/// [毎 11 時間]
		/// </summary>
		v毎１１時間, 
		/// <summary>
		/// [毎 12 時間]
		/// </summary>
		v毎１２時間, 
		/// <summary>
		/// [毎 24 時間]
		/// </summary>
		v毎２４時間, 
		/// <summary>
		/// [１日２回 朝 食前 寝る前]
		/// </summary>
		v１日２回朝食前寝前服用, 
		/// <summary>
		/// [１日２回 朝 食後 寝る前]
		/// </summary>
		v１日２回朝食後寝前服用, 
		/// <summary>
		/// [１日２回 昼 食前 寝る前]
		/// </summary>
		v１日２回昼食前寝前服用, 
		/// <summary>
		/// [１日２回 昼 食後 寝る前]
		/// </summary>
		v１日２回昼食後寝前服用, 
		/// <summary>
		/// [１日２回 夕 食前 寝る前]
		/// </summary>
		v１日２回夕食前寝前服用, 
		/// <summary>
		/// [１日２回 夕 食後 寝る前]
		/// </summary>
		v１日２回夕食後寝前服用, 
		/// <summary>
		/// [１日３回 朝 昼 食前 寝る前]
		/// </summary>
		v１日３回朝昼食前寝前服用, 
		/// <summary>
		/// [１日３回 朝 昼 食後 寝る前]
		/// </summary>
		v１日３回朝昼食後寝前服用, 
		/// <summary>
		/// [１日３回 朝 夕 食前 寝る前]
		/// </summary>
		v１日３回朝夕食前寝前服用, 
		/// <summary>
		/// [１日３回 朝 夕 食後 寝る前]
		/// </summary>
		v１日３回朝夕食後寝前服用, 
		/// <summary>
		/// [１日３回 昼 夕 食前 寝る前]
		/// </summary>
		v１日３回昼夕食前寝前服用, 
		/// <summary>
		/// [１日３回 昼 夕 食後 寝る前]
		/// </summary>
		v１日３回昼夕食後寝前服用, 
		/// <summary>
		/// [１日４回 食前 寝る前]
		/// </summary>
		v１日４回食前寝前服用, 
		/// <summary>
		/// [起床時]
		/// </summary>
		v起床時服用, 
		/// <summary>
		/// [未コード化文言]
		/// </summary>
		v未コード化用法 = 900,
	}
}
