/*
 * Computes the patient's payment amounts for one reception, splitting each item's points between
 * insurance, up to four public-expense payers and the patient, and then applies monthly caps. Item
 * amounts (basic dispensing fee, its add-ons, pharmacy management fee and their split-target
 * parts) are each built from Get患者負担金額 and cached in nullable fields on first read. The final
 * amount starts from 合計, then passes through the high-cost medical expense cap, then the
 * public-expense cap, then 10-yen rounding plus the selected-treatment drug fee. Earlier
 * receptions of the same patient in the same month feed the caps through 他の回の負担金額, which
 * subclasses supply.
 */
namespace RPPMAN.Models.点数計算;

using System;
using System.Collections.Generic;
using System.Linq;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.点数計算;
using RPPMAN.ReceptDataSetInterfaces;
using RPPMAN.Records;

/// <summary>
/// 患者負担金額計算の抽象基底クラス
/// </summary>
public abstract class C受付負担金額計算Base : C受付計算<decimal>, I受付負担金額計算Base
{
	#region Fields

	/// <summary>
	/// Filled on the first read of Is医療保険なし and not reset anywhere in this class.
	/// </summary>
	private bool? m_Is医療保険なし;

	/// <summary>
	/// Each cached item amount is filled on first access by its Calc method and never cleared here,
	/// so changes to the reception after the first read are not picked up.
	/// </summary>
	private decimal? m_調剤基本料_基本点;
	private decimal? m_調剤基本料加算;
	private decimal? m_調剤基本料加算_分割対象;
	private decimal? m_薬学管理料;
	private decimal? m_薬学管理料_分割対象;

	/// <summary>
	/// Backing caches for the final amount and the month totals; 患者負担金額_10円単位 has no cache and is
	/// recomputed on every read.
	/// </summary>
	private int? _患者負担金額_1円単位;
	private int? _前回までの金額_同一医療機関分_10円単位;
	private int? _今回までの点数_同一医療機関分;
	private int? _前回までの金額_全医療機関分_10円単位;

	#endregion // Fields

	#region Properties

	/**
	<summary>公的負担リスト</summary>
	*/
	public abstract I公的負担List 公的負担List { get; }
	/**
	<summary>この調剤サービスの点数計算</summary>
	*/
	public abstract I受付点数計算Base 点数計算 { get; }

	#endregion // Properties

	#region Methods

	/**
	<summary>
	他の回の負担金額
	</summary>
	<param name="other">他の回</param>
	<returns>他の回の負担金額</returns>
	*/
	public abstract int 他の回の負担金額(I受付 other);

	#endregion

	#region Constructors

	/**
	<summary>
	コンストラクタ
	</summary>
	<param name="受付">受付です</param>
	*/
	public C受付負担金額計算Base(I受付 受付) : base(受付)
	{
	}

	#endregion

	#region I受付全点数計算 実装

	/// <summary>
	/// The quotient is floored toward negative infinity, so 7/2 gives 3 and -7/2 gives -4.
	/// </summary>
	protected override decimal Divide(decimal a, decimal b)
	{
		return Math.Floor(a / b);
	}

	private bool Is医療保険なし
	{
		get
		{
			if (!m_Is医療保険なし.HasValue)
			{
				m_Is医療保険なし = 点数計算.Is医療保険なし;
			}
			return m_Is医療保険なし.Value;
		}
	}

	private RPPMAN.Enums.改定 改定 { get => Util.Get改定(m_受付.調剤日); }

	/// <summary>調剤基本料_基本</summary>
	public override decimal 調剤基本料_基本点
	{
		get
		{
			if (!m_調剤基本料_基本点.HasValue)
			{
				m_調剤基本料_基本点 = Calc調剤基本料_基本点();
			}
			return m_調剤基本料_基本点.Value;
		}
	}

	/// <summary>調剤基本料_基本点を計算します。</summary>
	private decimal Calc調剤基本料_基本点()
	{
		// Without a basic dispensing fee or without any dispensing in the score calculation the
		// amount is 0 and the payer list is never consulted.
		if (m_受付.調剤基本料 == null)
			return 0;
		if (!点数計算.Has調剤())
			return 0;
		var 負担者 = m_受付.Get調剤基本料_負担者(公的負担List);
		var 点数 = m_受付.調剤基本料.Get点数();
		return this.Get患者負担金額(点数,負担者);
	}

	/// <summary>調剤基本料加算</summary>
	public override decimal 調剤基本料加算
	{
		get
		{
			if (!m_調剤基本料加算.HasValue)
			{
				m_調剤基本料加算 = Calc調剤基本料加算();
			}
			return m_調剤基本料加算.Value;
		}
	}

	/// <summary>調剤基本料加算を計算します。</summary>
	private decimal Calc調剤基本料加算()
	{
		if (!点数計算.Has調剤())
			return 0;
		decimal result = 0;
		// Each add-on can have its own payer set, so the patient share is computed per add-on and
		// then summed.
		foreach (var I_調剤基本料加算 in 点数計算.調剤基本料加算List)
		{
			var 負担者 = I_調剤基本料加算.Get負担者(m_受付, 公的負担List);
			var 点数 = I_調剤基本料加算.Get点数(m_受付);
			result += this.Get患者負担金額(点数,負担者);
		}
		return result ;
	}

	/// <summary>調剤基本料加算_分割対象</summary>
	public override decimal 調剤基本料加算_分割対象
	{
		get
		{
			if (!m_調剤基本料加算_分割対象.HasValue)
			{
				m_調剤基本料加算_分割対象 = Calc調剤基本料加算_分割対象();
			}
			return m_調剤基本料加算_分割対象.Value;
		}
	}

	/// <summary>調剤基本料加算_分割対象を計算します。</summary>
	private decimal Calc調剤基本料加算_分割対象()
	{
		if (!点数計算.Has調剤())
			return 0;
		decimal result = 0;
		foreach (var I_調剤基本料加算 in 点数計算.調剤基本料加算List)
		{
			var コード = I_調剤基本料加算.Getコード();
			// Only add-ons whose code is flagged as a split target are counted.
			if (コード.Is分割対象())
			{
				var 負担者 = I_調剤基本料加算.Get負担者(m_受付, 公的負担List);
				var 点数 = I_調剤基本料加算.Get点数(m_受付);
				result += this.Get患者負担金額(点数, 負担者);
			}
		}
		return result ;
	}

	/// <summary>薬学管理料</summary>
	public override decimal 薬学管理料
	{
		get
		{
			if (!m_薬学管理料.HasValue)
			{
				m_薬学管理料 = Calc薬学管理料();
			}
			return m_薬学管理料.Value;
		}
	}

	/// <summary>薬学管理料を計算します。</summary>
	private decimal Calc薬学管理料()
	{
		decimal result = 0;
		// Management fee items all use the reception-level payer set; each dispensing's management
		// fee and its add-on are then added from that dispensing's own calculator, which already
		// holds patient amounts.
		foreach (var pm in 点数計算.薬学管理料List)
		{
			var 負担者 = C薬学管理料.Get負担者(m_受付, 公的負担List);
			var 点数 = pm.点数;
			result += this.Get患者負担金額(点数, 負担者);
		}
		foreach (var 調剤 in m_受付.Get全調剤())
		{
			var 受付計算 = this.Get調剤計算(調剤);
			result += 受付計算.調剤管理料;
			result += 受付計算.調剤管理料加算;
		}
		return result;
	}

	public override decimal 薬学管理料_分割対象
	{
		get
		{
			if (!m_薬学管理料_分割対象.HasValue)
			{
				m_薬学管理料_分割対象 = Calc薬学管理料_分割対象();
			}
			return m_薬学管理料_分割対象.Value;
		}
	}

	/// <summary>薬学管理料_分割対象を計算します。</summary>
	private decimal Calc薬学管理料_分割対象()
	{
		decimal result = 0;
		foreach (var pm in 点数計算.薬学管理料List)
		{
			var コード = pm.コード;
			if (コード.Is分割対象())
			{
				var 負担者 = C薬学管理料.Get負担者(m_受付, 公的負担List);
				var 点数 = pm.点数;
				result += this.Get患者負担金額(点数, 負担者);
			}
		}
		// The per-dispensing amounts are added without the split-target filter applied to the
		// items above.
		foreach (var 調剤 in m_受付.Get全調剤())
		{
			var 受付計算 = this.Get調剤計算(調剤);
			result += 受付計算.調剤管理料;
			result += 受付計算.調剤管理料加算;
		}
		return result;
	}

	/// <summary>
	/// With no payers the whole cost is self-paid; otherwise the patient share is the total minus
	/// the insurance payment and minus each of public expenses 1 to 4 that is among the payers.
	/// </summary>
	public virtual decimal Get患者負担金額(int 点数, IEnumerable<I公的負担> 負担者)
	{
		if (!負担者.Any())
		{
			return Get自費金額(点数);
		}
		decimal 負担金額 = Get合計金額(点数);
		負担金額 -= Get保険給付金額(点数, 負担者);
		for (int n = 1; n <= 4; n++)
		{
			負担金額 -= Get公費給付金額(n, 点数, 負担者);
		}
		return 負担金額;
	}

	/// <summary>
	/// Neither input is read until the returned value is first requested.
	/// </summary>
	internal Lazy<decimal> Get患者負担金額(Lazy<int> 点数, Lazy<IEnumerable<I公的負担>> 負担者)
	{
		return new Lazy<decimal>(() => Get患者負担金額(点数.Value,負担者.Value));
	}

	internal static int Get合計金額(int 点数)
	{
		// Points convert to yen at 10 yen per point, e.g. 12 points give 120.
		return 点数 * 10;
	}

	private decimal Get自費金額(int 点数)
	{
		decimal 負担割合 = m_受付.一部負担金の割合;
		// A ratio of 0 is treated as 10, so 12 self-paid points cost 120 yen.
		if (負担割合 == 0)
		{
			負担割合 = 10;
		}
		return 点数 * 負担割合;
	}

	private decimal Get保険給付金額(int 点数, IEnumerable<I公的負担> 負担者)
	{
		I保険者 保険 = 公的負担List.保険;
		// Insurance pays nothing unless it exists and is one of this item's payers.
		if (保険 == null) { return 0; }
		if (負担者 == null) { return 0; }
		if (!負担者.Contains(保険)) { return 0; }
		return Get合計金額(点数) * (1 - m_受付.一部負担金の割合 / 10);
	}

	private decimal Get公費給付金額(int n, int 点数, IEnumerable<I公的負担> 負担者)
	{
		I公費 公費 = 公的負担List.Get公費(n);
		if (公費 == null) { return 0; }
		if (負担者 == null) { return 0; }
		if (!負担者.Contains(公費)) { return 0; }
		// The public expense covers its benefit ratio of the total less what insurance and
		// lower-numbered public expenses already pay, so each payer adds only the part not covered
		// before it.
		decimal 負担金額 = Get合計金額(点数) * 公費.Get給付割合(Is医療保険なし, m_受付.調剤日);
		負担金額 -= Get保険給付金額(点数, 負担者);
		for (int i = 1; i < n; i++)
		{
			負担金額 -= Get公費給付金額(i, 点数, 負担者);
		}
		// A result whose sign differs from the points, such as a negative payment for positive
		// points, becomes 0.
		if (負担金額 * 点数 < 0) { return 0; }
		return 負担金額;
	}

	/// <summary>
	/// A negative entered amount means no manual value; zero or more overrides the automatic
	/// calculation.
	/// </summary>
	public bool Is手動 { get => m_受付.患者負担金額_入力値 >= 0; }

	public virtual int 患者負担金額_1円単位
	{
		get
		{
			if (!_患者負担金額_1円単位.HasValue)
			{
				if (this.Is手動)
				{
					_患者負担金額_1円単位 = m_受付.患者負担金額_入力値;
				}
				else
				{
					_患者負担金額_1円単位 = this.自動金額_1円単位;
				}
			}
			return _患者負担金額_1円単位.Value;
		}
	}

	/// <summary>患者負担金額_10円単位</summary>
	public virtual int 患者負担金額_10円単位
	{
		get
		{
			if (this.Is手動) return m_受付.患者負担金額_入力値;
			return this.自動金額_10円単位;
		}
	}

	/// <summary>前回までの受付を列挙します。(全医療機関分)</summary>
	private IEnumerable<I受付> Get前回までの受付_全医療機関分()
	{
		// Earlier receptions are those of the same patient in the same calendar month with a
		// non-negative ID, dated before this one or on the same day with a smaller stmcode; a
		// reception with a negative ID has none.
		if (m_受付.ID < 0) { yield break; }
		foreach (var other in m_受付.患者.Children)
		{
			if(other.ID < 0) continue;
			if(this.m_受付==other) continue;
			if(m_受付.調剤日.Year != other.調剤日.Year) continue;
			if(m_受付.調剤日.Month != other.調剤日.Month) continue;
			if(m_受付.調剤日.Day < other.調剤日.Day || (m_受付.調剤日.Day == other.調剤日.Day && m_受付.DataRow.stmcode <= other.DataRow.stmcode)) continue;
			yield return other ;
		}
	}

	private IEnumerable<I受付> Get前回までの受付_同一医療機関分()
	{
		return Get前回までの受付_全医療機関分().Where(other => m_受付.Is同一医療機関(other));
	}

	/// <summary>前回までの金額_同一医療機関分_10円単位</summary>
	public int 前回までの金額_同一医療機関分_10円単位
	{
		get
		{
			if (!_前回までの金額_同一医療機関分_10円単位.HasValue)
			{
				_前回までの金額_同一医療機関分_10円単位 = Calc前回までの金額_同一医療機関分_10円単位();
			}
			return _前回までの金額_同一医療機関分_10円単位.Value;
		}
	}

	/// <summary>前回までの金額_同一医療機関分_10円単位を計算します。</summary>
	private int Calc前回までの金額_同一医療機関分_10円単位()
	{
		// A reception without a patient has no earlier amounts.
		if (m_受付.患者 == null)
		{
			return 0;
		}
		int result = 0;
		foreach (var other in Get前回までの受付_同一医療機関分())
		{
			result += this.他の回の負担金額(other);
		}
		return result;
	}
	/// <summary>今回までの点数_同一医療機関分</summary>
	private int 今回までの点数_同一医療機関分
	{
		get
		{
			if (!_今回までの点数_同一医療機関分.HasValue)
			{
				_今回までの点数_同一医療機関分 = Calc今回までの点数_同一医療機関分();
			}
			return _今回までの点数_同一医療機関分.Value;
		}
	}

	/// <summary>今回までの点数_同一医療機関分を計算します。</summary>
	private int Calc今回までの点数_同一医療機関分()
	{
		if (m_受付.患者 == null)
		{
			return 0;
		}
		int result = 0;
		foreach (var other in Get前回までの受付_同一医療機関分())
		{
			// Earlier totals come from each other reception's full score calculation, and this
			// reception's own total is added last.
			result += other.全点数計算.合計;
		}
		result+=this.点数計算.合計;
		return result;
	}

	/// <summary>前回までの金額_全医療機関分_10円単位</summary>
	public int 前回までの金額_全医療機関分_10円単位
	{
		get
		{
			if (!_前回までの金額_全医療機関分_10円単位.HasValue)
			{
				_前回までの金額_全医療機関分_10円単位 = Calc前回までの金額_全医療機関分_10円単位();
			}
			return _前回までの金額_全医療機関分_10円単位.Value;
		}
	}

	/// <summary>前回までの金額_全医療機関分_10円単位を計算します。</summary>
	private int Calc前回までの金額_全医療機関分_10円単位()
	{
		if (m_受付.患者 == null)
		{
			return 0;
		}
		int result = 0;
		foreach (var other in Get前回までの受付_全医療機関分())
		{
			result += this.他の回の負担金額(other);
		}
		return result;
	}

	/// <summary>今までの通算金額_10円単位</summary>
	public int 今までの通算金額_10円単位
	{
		// Adds the amounts recorded from other hospitals to the payments found at all
		// institutions.
		get => this.前回までの金額_全医療機関分_10円単位+this.今まで病院で負担した金額_10円単位;
	}

	/// <summary>病院で負担した金額_10円単位</summary>
	public int 今まで病院で負担した金額_10円単位
	{
		get
		{
			// Sums the non-null 国公費金額 of non-deleted 他病院負担額 rows for this patient dated in the
			// same month on or before the dispensing day.
			if (m_受付.DataRow == null) return 0;
			int result = 0;
			var dataSet = ((System.Data.DataRow)m_受付.DataRow).Table.DataSet as RPPMAN.ReceptDataSet;
			foreach (var morefRow in dataSet.他病院負担額)
			{
				if (morefRow.RowState == System.Data.DataRowState.Deleted)continue;
				if (morefRow.patcod != m_受付.DataRow.patcod)continue;
				if (morefRow.日付.Year != m_受付.調剤日.Year)continue;
				if (morefRow.日付.Month != m_受付.調剤日.Month)continue;
				if (morefRow.日付.Day > m_受付.調剤日.Day)continue;
				if (!morefRow.Is国公費金額Null())
				{
					result += morefRow.国公費金額;
				}
			}
			return result;
		}
	}

	/// <summary>高額医療費自己負担限度額</summary>
	protected int 高額医療費自己負担限度額
	{
		get
		{
			// With no limit data the limit is int.MaxValue, so it is never reached.
			var data = C高額医療費.自己負担限度額(m_受付, null);
			if (data == null)
			{
				return int.MaxValue;
			}
			// The limit is computed from the cumulative same-institution points in yen, e.g. 1500
			// points give 15000, and rounded half away from zero.
			int n点数 = 今回までの点数_同一医療機関分 * 10;
			return Convert.ToInt32(decimal.Round(data.Calc(n点数), MidpointRounding.AwayFromZero));
		}
	}

	/// <summary> 公費自己負担限度額</summary>
	protected int 公費自己負担限度額
	{
		get
		{
			if (m_受付.DataRow == null) return int.MaxValue;
			var dataSet = ((System.Data.DataRow)m_受付.DataRow).Table.DataSet as RPPMAN.ReceptDataSet;
			// The first non-deleted row for this patient and the dispensing year and month with a
			// non-null amount wins; if none is found there is no limit.
			foreach (var tug in dataSet.自己負担限度額)
			{
				if (tug.RowState == System.Data.DataRowState.Deleted)continue;
				if (tug.patcod != m_受付.DataRow.patcod)continue;
				if (tug.年月.Year != m_受付.調剤日.Year)continue;
				if (tug.年月.Month != m_受付.調剤日.Month)continue;
				if (tug.Is金額Null())continue;
				return tug.金額;
			}
			return int.MaxValue;
		}
	}

	/// <summary>自動金額_高額医療費自己負担限度額適用前</summary>
	protected virtual int 自動金額_高額医療費自己負担限度額適用前 { get => Convert.ToInt32(decimal.Round(this.合計,MidpointRounding.AwayFromZero)); }
	/// <summary>金額_公費自己負担限度額適用前</summary>
	public virtual int 自動金額_公費自己負担限度額適用前
	{
		get
		{
			// Once the high-cost limit would be exceeded, only what remains of it after earlier
			// same-institution payments is charged, never below 0; e.g. limit 18000 with 15000
			// paid earlier gives 3000.
			if (this.Is高額医療費自己負担限度額到達) return Math.Max(this.高額医療費自己負担限度額-this.前回までの金額_同一医療機関分_10円単位,0);
			return 自動金額_高額医療費自己負担限度額適用前;
		}
	}

	/// <summary>高額医療費の限度額に到達したかどうか</summary>
	public bool Is高額医療費自己負担限度額到達
	{
		get
		{
			// Reached when earlier same-institution payments plus this reception's uncapped amount
			// exceed the limit.
			return this.前回までの金額_同一医療機関分_10円単位+自動金額_高額医療費自己負担限度額適用前 > this.高額医療費自己負担限度額;
		}
	}

	/// <summary>公費の自己負担限度額に到達しているかどうか</summary>
	public bool Is公費自己負担限度額到達
	{
		get
		{
			// Compares against payments at all institutions plus amounts recorded from other
			// hospitals, not only the same institution.
			return 今までの通算金額_10円単位 + 自動金額_公費自己負担限度額適用前 > 公費自己負担限度額;
		}
	}

	/// <summary>高額医療費の自己負担限度額まで徴収するかどうか</summary>
	private bool Is高額医療費自己負担限度額まで徴収
	{
		get
		{
			return this.Is高額医療費自己負担限度額到達 && !this.Is公費自己負担限度額到達;
		}
	}
	/// <summary>自動金額</summary>
	public virtual int 自動金額_1円単位
	{
		get
		{
			// The public-expense cap applies on top of the high-cost cap: e.g. a cap of 5000 with
			// 4200 paid so far charges 800.
			if (this.Is公費自己負担限度額到達) return Math.Max(this.公費自己負担限度額 - 今までの通算金額_10円単位,0);
			return 自動金額_公費自己負担限度額適用前;
		}
	}

	public int 自動金額_10円単位
	{
		get
		{
			int result;
			// Amounts capped at the high-cost limit keep their yen value; otherwise they round to
			// 10 yen half away from zero, so 1234 becomes 1230 and 1235 becomes 1240.
			if (this.Is高額医療費自己負担限度額まで徴収)
			{
				result = 自動金額_1円単位;
			}
			else
			{
				result = Convert.ToInt32(decimal.Round(自動金額_1円単位 / 10m, MidpointRounding.AwayFromZero) * 10);
			}
			// The selected-treatment drug fee is rounded to the yen and added after the 10-yen
			// rounding.
			result += Convert.ToInt32(decimal.Round(this.選定療養薬剤料, MidpointRounding.AwayFromZero));
			return result;
		}
	}

	#endregion
}
