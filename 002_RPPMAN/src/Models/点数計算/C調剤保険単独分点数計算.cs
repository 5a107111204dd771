/*
 * Gives the insurance-only share of one dispensing's points: each item is copied from the
 * dispensing's full score calculation when no public expense shares in it, and is 0 otherwise.
 * Every value is worked out on first read and cached in a nullable field, with no reset in this
 * class. The drug fee uses a stricter test than the other items, so it can be 0 while they are
 * not.
 */
namespace RPPMAN.Models.点数計算;

using System;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.点数計算;

public class C調剤保険単独分点数計算 : C調剤点数計算Base,I調剤保険単独分点数計算
{
	#region Fields
	private int? m_薬剤調製料;
	private int? m_加算料;
	private int? m_薬剤料;
	private int? m_調剤管理料;
	private int? m_調剤管理料加算;

	#endregion

	/**
	<summary>
	コンストラクタです
	</summary>
	<param name="調剤">調剤</param>
	*/
	public C調剤保険単独分点数計算(I調剤 調剤) : base(調剤)
	{
	}
	#region I全点数計算 メンバー

	public override int 薬剤調製料
	{
		get
		{
			if(! m_薬剤調製料.HasValue)
			{
				if (this.Is保険単独())
				{
					m_薬剤調製料 = m_調剤.全点数計算.薬剤調製料;
				}
				else
				{
					m_薬剤調製料 = 0;
				}
			}
			return m_薬剤調製料.Value;
		}
	}

	/// <summary>加算料</summary>
	public override int 加算料
	{
		get
		{
			if(! m_加算料.HasValue)
			{
				if (this.Is保険単独())
				{
					m_加算料 = m_調剤.全点数計算.加算料;
				}
				else
				{
					m_加算料 = 0;
				}
			}
			return m_加算料.Value;
		}
	}

	/// <summary>薬剤料</summary>
	public override int 薬剤料
	{
		get
		{
			if(! m_薬剤料.HasValue)
			{
				if (this.Is薬剤料保険単独())
				{
					m_薬剤料 = m_調剤.全点数計算.薬剤料;
				}
				else
				{
					m_薬剤料 = 0;
				}
			}
			return m_薬剤料.Value;
		}
	}

	/// <summary>選定療養薬剤料</summary>
	public override int 選定療養薬剤料 => 0;

	/// <summary>調剤管理料</summary>
	/// <remarks>
	/// 保険給付分に適用される点数のみ集計する。
	/// </remarks>
	public override int 調剤管理料
	{
		get
		{
			if(! m_調剤管理料.HasValue)
			{
				if (this.Is保険単独())
				{
					m_調剤管理料 = m_調剤.全点数計算.調剤管理料;
				}
				else
				{
					m_調剤管理料 = 0;
				}
			}
			return m_調剤管理料.Value;
		}
	}

	/// <summary>調剤管理料加算</summary>
	/// <remarks>
	/// 保険給付分に適用される点数のみ集計する。
	/// </remarks>
	public override int 調剤管理料加算
	{
		get
		{
			if(! m_調剤管理料加算.HasValue)
			{
				if (this.Is保険単独())
				{
					m_調剤管理料加算 = m_調剤.全点数計算.調剤管理料加算;
				}
				else
				{
					m_調剤管理料加算 = 0;
				}
			}
			return m_調剤管理料加算.Value;
		}
	}

		/// <summary>
		/// Returns false as soon as any existing public expense 1 to 4 is a burden target of the
		/// dispensing.
		/// </summary>
		private bool Is薬剤料保険単独()
	{
		for(int n=1; n<=4; n++ ){
			var tg=m_調剤.Get公費(n);
			if (tg == null){ continue;}
			if (m_調剤.Is負担対象(tg)){ return false ;}
		}
		return true;
	}

	/// <summary>
	/// Like Is薬剤料保険単独, but a 難病法定-type public expense is skipped when the reception exists and its
	/// dispensing date is on or after the cutoff fixed in the code, so such a dispensing still
	/// counts as insurance-only for these items.
	/// </summary>
	private bool Is保険単独()
	{
		for (var n=1;n<=4;n++)
		{
			var tg = m_調剤.Get公費(n);
			if(tg == null) continue; 
			if(!m_調剤.Is負担対象(tg))continue;
			if( tg.Get種別()==法別番号Types.難病法定 )
			{
				var 受付=m_調剤.Get受付();
				if(受付!=null && 受付.調剤日>= new DateTime(2023,5,8)) continue;
			}
			return false;
		}
		return true;
	}
}
#endregion
