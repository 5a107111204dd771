/*
 * Backs an edit dialog for one reception record's pharmaceutical management fees: a main guidance
 * fee picked from a list, a variant of that fee, the add-ons that the fee's master entry allows,
 * the dispensing management fee with its add-ons, and a fixed list of other fees and add-ons.
 * LoadFromModel turns the record's counts into selections and ticks, and SaveToModel writes them
 * back as 0 or 1, so a load must come first for the same record. Changing the fee or variant
 * rebuilds the add-on list from the master. Property changes on the view model or on the shared
 * checkboxes rerun UpdateCheckEnables, which keeps mutually exclusive boxes apart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;

using RPPMAN.Enums;
using RPPMAN.Models;
using RPPMAN.Views;
using RPPMAN.ModelInterfaces;
using RPPMAN.Views.Input;

namespace RPPMAN.ViewModels.Input.薬学管理料
{
	// 薬剤服用歴管理料
	// 外来服薬支援料
	// 在宅薬学総合体制加算
	// 医療ＤＸ推進体制整備加算
	// 及び「Ｄ　調剤」の「通則加算」に掲げる加算について
	public class 薬学管理料R06編集DialogViewModel : ViewModelBase, I薬学管理料R06編集DialogViewModel, IInputControl<I受付>, IDisposable
	{
		public 受付内容ListControl OwnerControl { get; set; }    // 削除禁止

		public event EventHandler? ValueChanged;
		protected void RaiseValueChanged(EventArgs e)
		{
			ValueChanged?.Invoke(this, e);
		}
		/// <summary>
		/// One drop-down option. ID is null for the "none" or "normal" entry. ToString supplies the
		/// shown text, and 点数 is kept as display text only.
		/// </summary>
		public class 薬学管理料Choice : I薬学管理料Choice
		{
			private string text;

			public 薬学管理料Types? ID { get; }
			public string ToolTip { get; private set; }
			public string 点数 { get; }

			public 薬学管理料Choice(薬学管理料Types? id, string text, string toolTip = null, string 点数 = "-")
			{
				ID = id;
				this.text = text;
				ToolTip = toolTip;
				this.点数 = 点数;
			}
			public override string ToString()
			{
				return text;
			}
			public void UpdateText(DateTime 調剤日)
			{
			}
		}
		/// <summary>
		/// Main fee choices in display order. Index 0 is the null-ID entry, which LoadFromModel
		/// keeps when the record has a count for no other entry. The view sees this list only
		/// through the IsActive服薬管理指導料 filter.
		/// </summary>
		private 薬学管理料Choice[] _服薬管理指導料List = new[]
		{
			new 薬学管理料Choice( null, "（なし）", null, "0"),
			new 薬学管理料Choice( 薬学管理料Types.ＰＣＣが適正な使用に係る３月以内の患者への服薬指導, "３月以内再度処方箋・手帳あり", null, "通常45"),
			new 薬学管理料Choice( 薬学管理料Types.ＰＣＣが初回使用に係る３月以内の患者への服薬指導, "３月以内再度処方箋・手帳なし", null, "通常59"),
			new 薬学管理料Choice( 薬学管理料Types.ＰＣＣが初回使用に係るＰＣＣから変更が必要な患者への服薬指導, "３月以内再度処方箋以外", null, "通常59"),
			new 薬学管理料Choice( 薬学管理料Types.かかりつけ薬剤師の服薬指導, "かかりつけ薬剤師指導料", null, "76"),
			new 薬学管理料Choice( 薬学管理料Types.かかりつけ薬剤師が不在時に行う服薬指導, "かかりつけ薬剤師包括管理料", null, "291"),
			new 薬学管理料Choice( 薬学管理料Types.施設又は自宅へ訪問して行う患者等の求めに応じた減薬等の服薬指導_早朝深夜加算のみ, "在宅患者訪問薬剤管理指導料（単一建物診療患者１人）", null, "650"),
			new 薬学管理料Choice( 薬学管理料Types.施設又は自宅へ訪問して行う患者等の求めに応じた減薬等の服薬指導_在宅単一建物, "在宅患者訪問薬剤管理指導料（単一建物診療患者２人以上９人以下）", null, "320"),
			new 薬学管理料Choice( 薬学管理料Types.施設又は自宅へ訪問して行う患者等の求めに応じた減薬等の服薬指導_在宅大規模, "在宅患者訪問薬剤管理指導料（単一建物診療患者１０人以上）", null, "290"),
			new 薬学管理料Choice( 薬学管理料Types.在宅患者オンライン薬剤管理指導料, "在宅患者オンライン薬剤管理指導料", null, "59"),
			new 薬学管理料Choice( 薬学管理料Types.緊急訪問の場合の服薬指導_指導に係る疾患の急変, "在宅患者緊急訪問薬剤管理指導料（指導に係る疾患の急変に伴うもの）", null, "500"),
			new 薬学管理料Choice( 薬学管理料Types.緊急訪問の場合の服薬指導_その他, "在宅患者緊急訪問薬剤管理指導料（その他）", null, "200"),
			new 薬学管理料Choice( 薬学管理料Types.在宅患者緊急オンライン薬剤管理指導料, "在宅患者緊急オンライン薬剤管理指導料", null, "59"),
			new 薬学管理料Choice( 薬学管理料Types.緊急時に共同指導を行った場合, "在宅患者緊急時等共同指導料", null, "700"),
			new 薬学管理料Choice( 薬学管理料Types.緊急訪問の場合の服薬指導_感染症対面, "在宅患者緊急訪問薬剤管理指導料（対面による場合）（感染症）", null, "500"),
			new 薬学管理料Choice( 薬学管理料Types.在宅患者緊急オンライン薬剤管理指導料_感染症対面,"在宅患者緊急オンライン薬剤管理指導料（感染症）", null, "59"),
		};

		/// <summary>
		/// Variants offered for every fee except the two かかりつけ fees. The null-ID (通常) entry comes
		/// first, so falling back to list.First() picks the plain variant.
		/// </summary>
		private readonly 薬学管理料Choice[] _服薬管理指導料VariantList = new[]
		{
			new 薬学管理料Choice( null, "（通常）", null, "45・59"),
			new 薬学管理料Choice( 薬学管理料Types.介護老人福祉施設等を訪問, "特養等訪問", "介護老人福祉施設等に入所している患者に訪問して行った場合", "45"),
			new 薬学管理料Choice( 薬学管理料Types.情報通信機器を用いた服薬指導, "通信機器", "情報通信機器を用いた服薬指導を行った場合", "45・59"),
			new 薬学管理料Choice( 薬学管理料Types.特例による服薬指導, "特例（他の薬剤師）", "かかりつけ薬剤師と連携する他の薬剤師が対応した場合", "59"),
			new 薬学管理料Choice( 薬学管理料Types.かかりつけ薬剤師で情報通信機器により特例による服薬指導, "特例（他の薬剤師）・通信機器", "かかりつけ薬剤師と連携する他の薬剤師が対応し、情報通信機器を用いた服薬指導を行った場合", "59"),
		};
		/// <summary>
		/// Shorter variant list used when one of the two かかりつけ fees is selected.
		/// </summary>
		private readonly 薬学管理料Choice[] _かかりつけ薬剤師VariantList = new[]
		{
			new 薬学管理料Choice( null, "（通常）", null, "-"),
			new 薬学管理料Choice( 薬学管理料Types.情報通信機器を用いた服薬指導, "通信機器", "情報通信機器を用いた服薬指導を行った場合", "-"),
		};

		/// <summary>
		/// Re-evaluated on every read, so the visible entries follow whichever record is currently
		/// loaded.
		/// </summary>
		public IEnumerable<I薬学管理料Choice> 服薬管理指導料List => _服薬管理指導料List.Where(x => IsActive服薬管理指導料(x));
		/// <summary>
		/// Last tick state of each fee add-on, keyed by ID, kept across rebuilds of the add-on
		/// list. Switching the fee away and back restores earlier ticks, and the keys cover every
		/// add-on listed since construction.
		/// </summary>
		private readonly Dictionary<薬学管理料Types, bool> 服薬管理指導料加算Map = new Dictionary<薬学管理料Types, bool>();

		/// <summary>
		/// An entry is shown if it has no ID or no record is loaded. Otherwise its code is looked
		/// up in the master as of the dispensing date. It is hidden when the master has no entry or
		/// the entry was abolished before that date, so an abolition date equal to the dispensing
		/// date still counts as active. The .Value on the code holds because every non-null ID in
		/// _服薬管理指導料List has a mapping in the overload.
		/// </summary>
		private bool IsActive服薬管理指導料(薬学管理料Choice choice)
		{
			if (choice.ID == null)
				return true;
			if (m_受付 == null)
				return true;
			var 行為 = C調剤行為マスター.FromCode(Get服薬管理指導料コード(choice.ID).Value, m_受付.調剤日);
			if (行為 == null)
				return false;
			if (行為.廃止年月日 < m_受付.調剤日)
				return false;
			return true;
		}
		private I薬学管理料Choice selected服薬管理指導料;
		/// <summary>
		/// The variant list and its enabled flag depend on the fee, so both are re-announced before
		/// the add-on list is rebuilt for the new code. Each announcement also reruns
		/// UpdateCheckEnables through the handler attached in the constructor.
		/// </summary>
		public I薬学管理料Choice Selected服薬管理指導料
		{
			get
			{
				return selected服薬管理指導料;
			}
			set
			{
				SetProperty(ref selected服薬管理指導料, value);
				OnPropertyChanged(nameof(服薬管理指導料VariantList));
				OnPropertyChanged(nameof(Is服薬管理指導料VariantEnabled));
				Update服薬管理指導料加算List();
			}
		}
		/// <summary>
		/// The two かかりつけ fees get the short list, and every other fee, including none, gets the
		/// full list. Reading also re-selects a variant: the entry with the same ID as before if
		/// the list has one, else the first. Example: with 特養等訪問 selected and the fee changed to
		/// かかりつけ薬剤師指導料, that ID is not in the short list, so the selection falls back to (通常).
		/// </summary>
		public IEnumerable<I薬学管理料Choice> 服薬管理指導料VariantList
		{
			get
			{
				var selectedValue = Selected服薬管理指導料Variant?.ID;

				var list = _服薬管理指導料VariantList;
				switch (Selected服薬管理指導料?.ID)
				{
				case 薬学管理料Types.かかりつけ薬剤師の服薬指導:
				case 薬学管理料Types.かかりつけ薬剤師が不在時に行う服薬指導:
					list = _かかりつけ薬剤師VariantList;
					break;
				}
				Selected服薬管理指導料Variant = list.FirstOrDefault(x => x.ID == selectedValue) ?? list.First();
				return list;
			}
		}
		private I薬学管理料Choice selected服薬管理指導料Variant;
		public I薬学管理料Choice Selected服薬管理指導料Variant
		{
			get
			{
				return selected服薬管理指導料Variant;
			}
			set
			{
				SetProperty(ref selected服薬管理指導料Variant, value);
				Update服薬管理指導料加算List();
			}
		}
		/// <summary>
		/// The variant combo is enabled only for the three 3-month fees and the two かかりつけ fees, the
		/// ones that have a variant-specific code in Get服薬管理指導料コード.
		/// </summary>
		public bool Is服薬管理指導料VariantEnabled
		{
			get
			{
				switch (Selected服薬管理指導料?.ID)
				{
				case 薬学管理料Types.ＰＣＣが適正な使用に係る３月以内の患者への服薬指導:
				case 薬学管理料Types.ＰＣＣが初回使用に係る３月以内の患者への服薬指導:
				case 薬学管理料Types.ＰＣＣが初回使用に係るＰＣＣから変更が必要な患者への服薬指導:
				case 薬学管理料Types.かかりつけ薬剤師の服薬指導:
				case 薬学管理料Types.かかりつけ薬剤師が不在時に行う服薬指導:
					return true;
				}
				return false;
			}
		}
		/// <summary>
		/// With no code (no fee chosen, or an unmapped ID) the list becomes empty. Otherwise the
		/// master entry for the code under the current revision yields its child entries as of the
		/// dispensing date. Only children with no time-add-on classification that were not
		/// abolished before a fixed cutoff are kept. They are ordered by add-on sequence number,
		/// then by name, and each becomes a checkbox.
		/// </summary>
		private void Update服薬管理指導料加算List()
		{
			var コード = Get服薬管理指導料コード();
			if (コード == null)
			{
				服薬管理指導料加算List = new List<I薬学管理料Check>();
				return;
			}

			var master = C調剤行為マスター.FromCode(コード.Value, 改定);

			服薬管理指導料加算List =
				(
					from x in master.Get子List(m_受付?.調剤日)
					where x.時間加算区分 == 時間加算区分コード.指定なし && x.廃止年月日 >= new DateTime(2022, 4, 1)
					orderby x.注加算.連番, x.漢字名称
					select Create服薬管理指導料加算Check(x)
				).ToList();

			// Each item's tick is restored from the map, and a handler then records later ticks.
			// Items returned as shared fields (乳幼児服薬指導加算, 小児特定加算) are the same objects on every
			// rebuild.
			foreach (var item in 服薬管理指導料加算List.Cast<薬学管理料Check>())
			{
				if (服薬管理指導料加算Map.ContainsKey(item.ID))
				{
					item.IsChecked = 服薬管理指導料加算Map[item.ID];
				}
				item.PropertyChanged += (_, e) =>
				{
					服薬管理指導料加算Map[item.ID] = item.IsChecked;
				};
			}
		}
		/// <summary>
		/// Resolves the master code from the fee and the variant together. Example, with the 特例
		/// flag off: fee ３月以内再度処方箋・手帳なし plus variant 通信機器 gives _3月以内処方箋なし_通信機器. Fee かかりつけ薬剤師指導料
		/// plus 特養等訪問 matches no inner case, breaks out, and falls back to _かかりつけ薬剤師指導料. A fee with
		/// no mapping returns null.
		/// </summary>
		private 薬学管理料コード? Get服薬管理指導料コード()
		{
			// With the flag on, the three 3-month fees always return in this block, with separate
			// codes when the variant is 通信機器. For them the 特養等訪問 and 特例 variants below are never
			// consulted. Other fees pass through to the variant switch.
			if (config.薬剤服用歴管理料の特例)
			{
				if (Selected服薬管理指導料Variant?.ID == 薬学管理料Types.情報通信機器を用いた服薬指導)
				{
					switch (Selected服薬管理指導料?.ID)
					{
					case 薬学管理料Types.ＰＣＣが適正な使用に係る３月以内の患者への服薬指導:
						return 薬学管理料コード._3月以内処方箋あり_特例措置_通信機器;
					case 薬学管理料Types.ＰＣＣが初回使用に係る３月以内の患者への服薬指導:
						return 薬学管理料コード._3月以内処方箋なし_特例措置_通信機器;
					case 薬学管理料Types.ＰＣＣが初回使用に係るＰＣＣから変更が必要な患者への服薬指導:
						return 薬学管理料コード._3月以内処方箋以外_特例措置_通信機器;
					}
				}
				switch (Selected服薬管理指導料?.ID)
				{
				case 薬学管理料Types.ＰＣＣが適正な使用に係る３月以内の患者への服薬指導:
					return 薬学管理料コード._3月以内処方箋あり_特例措置;
				case 薬学管理料Types.ＰＣＣが初回使用に係る３月以内の患者への服薬指導:
					return 薬学管理料コード._3月以内処方箋なし_特例措置;
				case 薬学管理料Types.ＰＣＣが初回使用に係るＰＣＣから変更が必要な患者への服薬指導:
					return 薬学管理料コード._3月以内処方箋以外_特例措置;
				}
			}

			switch (Selected服薬管理指導料Variant?.ID)
			{
			case 薬学管理料Types.介護老人福祉施設等を訪問:
				switch (Selected服薬管理指導料?.ID)
				{
				case 薬学管理料Types.ＰＣＣが適正な使用に係る３月以内の患者への服薬指導:
					return 薬学管理料コード._3月以内処方箋あり_介護施設訪問;
				case 薬学管理料Types.ＰＣＣが初回使用に係る３月以内の患者への服薬指導:
					return 薬学管理料コード._3月以内処方箋なし_介護施設訪問;
				case 薬学管理料Types.ＰＣＣが初回使用に係るＰＣＣから変更が必要な患者への服薬指導:
					return 薬学管理料コード._3月以内処方箋以外_介護施設訪問;
				}
				break;
			case 薬学管理料Types.情報通信機器を用いた服薬指導:
				switch (Selected服薬管理指導料?.ID)
				{
				case 薬学管理料Types.ＰＣＣが適正な使用に係る３月以内の患者への服薬指導:
					return 薬学管理料コード._3月以内処方箋あり_通信機器;
				case 薬学管理料Types.ＰＣＣが初回使用に係る３月以内の患者への服薬指導:
					return 薬学管理料コード._3月以内処方箋なし_通信機器;
				case 薬学管理料Types.ＰＣＣが初回使用に係るＰＣＣから変更が必要な患者への服薬指導:
					return 薬学管理料コード._3月以内処方箋以外_通信機器;
				case 薬学管理料Types.かかりつけ薬剤師の服薬指導:
					return 薬学管理料コード._かかりつけ薬剤師指導料_通信機器;
				case 薬学管理料Types.かかりつけ薬剤師が不在時に行う服薬指導:
					return 薬学管理料コード._かかりつけ薬剤師包括管理料_通信機器;
				}
				break;
			case 薬学管理料Types.特例による服薬指導:
				switch (Selected服薬管理指導料?.ID)
				{
				case 薬学管理料Types.ＰＣＣが適正な使用に係る３月以内の患者への服薬指導:
					return 薬学管理料コード._3月以内処方箋あり_特例;
				case 薬学管理料Types.ＰＣＣが初回使用に係る３月以内の患者への服薬指導:
					return 薬学管理料コード._3月以内処方箋なし_特例;
				case 薬学管理料Types.ＰＣＣが初回使用に係るＰＣＣから変更が必要な患者への服薬指導:
					return 薬学管理料コード._3月以内処方箋以外_特例;
				}
				break;
			}

			// Any fee/variant pair not handled above uses the fee's plain code.
			return Get服薬管理指導料コード(Selected服薬管理指導料?.ID);
		}
		/// <summary>
		/// Plain code for each fee ID. A null or unlisted ID returns null, which gives an empty
		/// add-on list upstream.
		/// </summary>
		private 薬学管理料コード? Get服薬管理指導料コード(薬学管理料Types? id)
		{
			switch (id)
			{
			case 薬学管理料Types.ＰＣＣが適正な使用に係る３月以内の患者への服薬指導:
				return 薬学管理料コード._3月以内処方箋あり;
			case 薬学管理料Types.ＰＣＣが初回使用に係る３月以内の患者への服薬指導:
				return 薬学管理料コード._3月以内処方箋なし;
			case 薬学管理料Types.ＰＣＣが初回使用に係るＰＣＣから変更が必要な患者への服薬指導:
				return 薬学管理料コード._3月以内処方箋以外;
			case 薬学管理料Types.かかりつけ薬剤師の服薬指導:
				return 薬学管理料コード._かかりつけ薬剤師指導料;
			case 薬学管理料Types.かかりつけ薬剤師が不在時に行う服薬指導:
				return 薬学管理料コード._かかりつけ薬剤師包括管理料;
			case 薬学管理料Types.施設又は自宅へ訪問して行う患者等の求めに応じた減薬等の服薬指導_早朝深夜加算のみ:
				return 薬学管理料コード._在宅患者訪問薬剤管理指導料_在宅患者緊急_早朝深夜;
			case 薬学管理料Types.施設又は自宅へ訪問して行う患者等の求めに応じた減薬等の服薬指導_在宅単一建物:
				return 薬学管理料コード._在宅患者訪問薬剤管理指導料_在宅患者訪問指導_単一建物;
			case 薬学管理料Types.施設又は自宅へ訪問して行う患者等の求めに応じた減薬等の服薬指導_在宅大規模:
				return 薬学管理料コード._在宅患者訪問薬剤管理指導料_在宅患者訪問指導_大規模建物;
			case 薬学管理料Types.在宅患者オンライン薬剤管理指導料:
				return 薬学管理料コード._在宅患者オンライン薬剤管理指導料;
			case 薬学管理料Types.緊急訪問の場合の服薬指導_指導に係る疾患の急変:
				return 薬学管理料コード._在宅患者緊急訪問薬剤管理指導料_在宅患者緊急加算;
			case 薬学管理料Types.緊急訪問の場合の服薬指導_その他:
				return 薬学管理料コード._在宅患者緊急訪問薬剤管理指導料_その他;
			case 薬学管理料Types.在宅患者緊急オンライン薬剤管理指導料:
				return 薬学管理料コード._在宅患者緊急オンライン加算;
			case 薬学管理料Types.緊急時に共同指導を行った場合:
				return 薬学管理料コード._在宅患者緊急時等共同指導料;
			case 薬学管理料Types.緊急訪問の場合の服薬指導_感染症対面:
				return 薬学管理料コード._在宅患者緊急訪問薬剤管理指導料_感染症対面;
			case 薬学管理料Types.在宅患者緊急オンライン薬剤管理指導料_感染症対面:
				return 薬学管理料コード._在宅患者緊急オンライン加算_感染症対面;
			default:
				return null;
			}
		}

		/// <summary>
		/// Sorts the selected fee into one of three groups that drive the enabling rules. Fees not
		/// named here, such as the two かかりつけ fees and the two 感染症 entries, set none of the flags,
		/// so only the tick-based exclusions apply to them.
		/// </summary>
		private void UpdateCheckEnables()
		{
			bool 遠隔加算があり = false;
			bool 早深加算があり = false;
			bool オン加算があり = false;
			switch (Selected服薬管理指導料?.ID)
			{
			case 薬学管理料Types.ＰＣＣが適正な使用に係る３月以内の患者への服薬指導:
			case 薬学管理料Types.ＰＣＣが初回使用に係る３月以内の患者への服薬指導:
			case 薬学管理料Types.ＰＣＣが初回使用に係るＰＣＣから変更が必要な患者への服薬指導:
				遠隔加算があり = true;
				break;
			case 薬学管理料Types.施設又は自宅へ訪問して行う患者等の求めに応じた減薬等の服薬指導_早朝深夜加算のみ:
			case 薬学管理料Types.施設又は自宅へ訪問して行う患者等の求めに応じた減薬等の服薬指導_在宅単一建物:
			case 薬学管理料Types.施設又は自宅へ訪問して行う患者等の求めに応じた減薬等の服薬指導_在宅大規模:
			case 薬学管理料Types.在宅患者オンライン薬剤管理指導料:
				早深加算があり = true;
				break;
			case 薬学管理料Types.緊急訪問の場合の服薬指導_指導に係る疾患の急変:
			case 薬学管理料Types.緊急時に共同指導を行った場合:
			case 薬学管理料Types.緊急訪問の場合の服薬指導_その他:
			case 薬学管理料Types.在宅患者緊急オンライン薬剤管理指導料:
				オン加算があり = true;
				break;
			}

			// 乳幼児服薬指導加算 and 小児特定加算 exclude each other. 乳幼児 is also disabled for the home-visit and
			// emergency groups.
			乳幼児服薬指導加算.IsEnabled = !早深加算があり && !オン加算があり && !小児特定加算.IsChecked;
			小児特定加算.IsEnabled = !乳幼児服薬指導加算.IsChecked;
			// The six duplicate-medication boxes act as one group: a tick on any of them disables
			// the other five. The two outpatient boxes are also off for the home-visit and
			// emergency groups, and the four home boxes are off for the 3-month fees.
			重複相互加算_残薬以外.IsEnabled = !早深加算があり && !オン加算があり && !重複相互加算_残薬.IsChecked && !在宅重複相互１_残薬以外.IsChecked && !在宅重複相互１_残薬.IsChecked && !在宅重複相互２_残薬以外.IsChecked && !在宅重複相互２_残薬.IsChecked;
			重複相互加算_残薬.IsEnabled = !早深加算があり && !オン加算があり && !重複相互加算_残薬以外.IsChecked && !在宅重複相互１_残薬以外.IsChecked && !在宅重複相互１_残薬.IsChecked && !在宅重複相互２_残薬以外.IsChecked && !在宅重複相互２_残薬.IsChecked;
			在宅重複相互１_残薬以外.IsEnabled = !遠隔加算があり && !重複相互加算_残薬.IsChecked && !重複相互加算_残薬以外.IsChecked && !在宅重複相互１_残薬.IsChecked && !在宅重複相互２_残薬以外.IsChecked && !在宅重複相互２_残薬.IsChecked;
			在宅重複相互１_残薬.IsEnabled = !遠隔加算があり && !重複相互加算_残薬.IsChecked && !重複相互加算_残薬以外.IsChecked && !在宅重複相互１_残薬以外.IsChecked && !在宅重複相互２_残薬以外.IsChecked && !在宅重複相互２_残薬.IsChecked;
			在宅重複相互２_残薬以外.IsEnabled = !遠隔加算があり && !重複相互加算_残薬.IsChecked && !重複相互加算_残薬以外.IsChecked && !在宅重複相互１_残薬以外.IsChecked && !在宅重複相互１_残薬.IsChecked && !在宅重複相互２_残薬.IsChecked;
			在宅重複相互２_残薬.IsEnabled = !遠隔加算があり && !重複相互加算_残薬.IsChecked && !重複相互加算_残薬以外.IsChecked && !在宅重複相互１_残薬以外.IsChecked && !在宅重複相互１_残薬.IsChecked && !在宅重複相互２_残薬以外.IsChecked;
			// 外来服薬支援料１ is unavailable only for the home-visit group.
			外来服薬支援料１.IsEnabled = !早深加算があり;
			// The イ/ロ pair, the two 在宅薬学総合体制 boxes and the three DX boxes each allow at most one
			// tick through mutual disabling.
			服用薬剤調整支援料２イ.IsEnabled = !服用薬剤調整支援料２ロ.IsChecked;
			服用薬剤調整支援料２ロ.IsEnabled = !服用薬剤調整支援料２イ.IsChecked;
			在宅薬学総合体制加算１.IsEnabled = !在宅薬学総合体制加算２.IsChecked;
			在宅薬学総合体制加算２.IsEnabled = !在宅薬学総合体制加算１.IsChecked;
			医療ＤＸ推進体制整備加算１.IsEnabled = !医療ＤＸ推進体制整備加算２.IsChecked && !医療ＤＸ推進体制整備加算３.IsChecked;
			医療ＤＸ推進体制整備加算２.IsEnabled = !医療ＤＸ推進体制整備加算１.IsChecked && !医療ＤＸ推進体制整備加算３.IsChecked;
			医療ＤＸ推進体制整備加算３.IsEnabled = !医療ＤＸ推進体制整備加算１.IsChecked && !医療ＤＸ推進体制整備加算２.IsChecked;

			// Boxes in this set lose their tick when disabled. Clearing a tick raises
			// PropertyChanged, which re-enters this method through the constructor's handler, and
			// the inner pass recomputes with the tick gone. Example: 乳幼児 ticked and the fee
			// switched to a home-visit fee. 乳幼児 is disabled and cleared, and the nested run
			// enables 小児特定加算 again before this loop checks it.
			foreach (var check in new[] 
			{
				乳幼児服薬指導加算,
				小児特定加算,
				重複相互加算_残薬以外,
				重複相互加算_残薬,
				外来服薬支援料１,
				服用薬剤調整支援料２イ,
				服用薬剤調整支援料２ロ,
			})
			{
				if (!check.IsEnabled)
				{
					check.IsChecked = false;
				}
			}
		}

		/// <summary>
		/// Tickable entry. SetProperty raises PropertyChanged only on a real change; the add-on map
		/// and UpdateCheckEnables both listen to it. It starts enabled and passes null to the base
		/// constructor.
		/// </summary>
		public class 薬学管理料Check : ViewModelBase, I薬学管理料Check
		{
			private bool isChecked;
			private bool isEnabled;

			public 薬学管理料Types ID { get; }
			public string Text { get; }
			public string ToolTip { get; }
			public string 点数 { get; set; }

			public 薬学管理料Check(薬学管理料Types id, string text, string toolTip = null, string 点数 = "-")
				: base(null)
			{
				ID = id;
				Text = text;
				ToolTip = toolTip;
				this.点数 = 点数;
				IsEnabled = true;
			}
			public bool IsChecked
			{
				get
				{
					return isChecked;
				}
				set
				{
					SetProperty(ref isChecked, value);
				}
			}
			public bool IsEnabled
			{
				get
				{
					return isEnabled;
				}
				set
				{
					SetProperty(ref isEnabled, value);
				}
			}
		}
		/// <summary>
		/// Single instances shared between lists. The factories return these same objects, and
		/// その他薬学管理料List contains them too, so the constructor's handler and the enabling rules
		/// apply wherever they appear.
		/// </summary>
		private readonly 薬学管理料Check 乳幼児服薬指導加算 = new 薬学管理料Check(薬学管理料Types.乳幼児加算a, "乳幼児服薬指導加算", null, "12");
		private readonly 薬学管理料Check 小児特定加算 = new 薬学管理料Check(薬学管理料Types.小児特定加算, "小児特定加算", null, "450");
		private readonly 薬学管理料Check 重複相互加算_残薬以外 = new 薬学管理料Check(薬学管理料Types.重複相互加算イ, "重複投薬・相互作用等防止加算イ（残薬調整以外）", "残薬調整に係るもの以外の場合", "40");
		private readonly 薬学管理料Check 重複相互加算_残薬 = new 薬学管理料Check(薬学管理料Types.重複相互加算ロ, "重複投薬・相互作用等防止加算ロ（残薬調整）", "残薬調整に係るものの場合", "20");
		private readonly 薬学管理料Check 在宅重複相互１_残薬以外 = new 薬学管理料Check(薬学管理料Types.在宅重複相互１イ, "在宅患者重複投薬・相互作用等防止管理料１イ（残薬調整以外）", "照会変更、残薬調整に係るもの以外の場合", "40");
		private readonly 薬学管理料Check 在宅重複相互１_残薬 = new 薬学管理料Check(薬学管理料Types.在宅重複相互１ロ, "在宅患者重複投薬・相互作用等防止管理料１ロ（残薬調整）", "照会変更、残薬調整に係るものの場合", "20");
		private readonly 薬学管理料Check 在宅重複相互２_残薬以外 = new 薬学管理料Check(薬学管理料Types.在宅重複相互２イ, "在宅患者重複投薬・相互作用等防止管理料２イ（残薬調整以外）", "事前提案、残薬調整に係るもの以外の場合", "40");
		private readonly 薬学管理料Check 在宅重複相互２_残薬 = new 薬学管理料Check(薬学管理料Types.在宅重複相互２ロ, "在宅患者重複投薬・相互作用等防止管理料２ロ（残薬調整）", "事前提案、残薬調整に係るものの場合", "20");
		private readonly 薬学管理料Check 外来服薬支援料１ = new 薬学管理料Check(薬学管理料Types.外来服薬支援料1, "外来服薬支援料１", null, "185");
		private readonly 薬学管理料Check 施設連携加算 = new 薬学管理料Check(薬学管理料Types.施設連携加算, "施設連携加算", null, "50");
		private readonly 薬学管理料Check 服用薬剤調整支援料２イ = new 薬学管理料Check(薬学管理料Types.服用薬剤調整支援料２イ, "服用薬剤調整支援料２（イ）", "施設基準を満たす場合", "110");
		private readonly 薬学管理料Check 服用薬剤調整支援料２ロ = new 薬学管理料Check(薬学管理料Types.服用薬剤調整支援料２ロ, "服用薬剤調整支援料２（ロ）", "施設基準を満たさない場合", "90");
		private readonly 薬学管理料Check 在宅薬学総合体制加算１ = new 薬学管理料Check(薬学管理料Types.在宅薬学総合体制加算１, "在宅薬学総合体制加算１", null, "15");
		private readonly 薬学管理料Check 在宅薬学総合体制加算２ = new 薬学管理料Check(薬学管理料Types.在宅薬学総合体制加算２, "在宅薬学総合体制加算２", null, "50");
		private readonly 薬学管理料Check 医療ＤＸ推進体制整備加算１ = new 薬学管理料Check(薬学管理料Types.医療ＤＸ推進体制整備加算１, "医療ＤＸ推進体制整備加算１", null, "7");
		private readonly 薬学管理料Check 医療ＤＸ推進体制整備加算２ = new 薬学管理料Check(薬学管理料Types.医療ＤＸ推進体制整備加算２, "医療ＤＸ推進体制整備加算２", null, "6");
		private readonly 薬学管理料Check 医療ＤＸ推進体制整備加算３ = new 薬学管理料Check(薬学管理料Types.医療ＤＸ推進体制整備加算３, "医療ＤＸ推進体制整備加算３", null, "4");

		/// <summary>
		/// Maps one master child entry to a checkbox. Several codes collapse to one type; for
		/// example, the seven narcotics codes all give a 麻薬管理指導加算 box. The 乳幼児 and 小児特定 codes
		/// return the shared fields so the exclusion rules reach them. The 3ロ entries take points
		/// from the master as text, and the rest use fixed strings. An unlisted code throws
		/// ArgumentException, which aborts rebuilding the add-on list.
		/// </summary>
		private 薬学管理料Check Create服薬管理指導料加算Check(C調剤行為マスター 加算)
		{
			// The cast does not validate the value; a code with no matching case reaches the
			// default branch.
			var code = (薬学管理料コード)加算.調剤行為コード;
			var 点数 = 加算.Get点数().ToString();
			switch (code)
			{
			case 薬学管理料コード._麻薬管理指導加算1:
			case 薬学管理料コード._麻薬管理指導加算2:
			case 薬学管理料コード._麻薬管理指導加算3:
			case 薬学管理料コード._麻薬管理指導加算4:
			case 薬学管理料コード._麻薬管理指導加算5:
			case 薬学管理料コード._麻薬管理指導加算6:
			case 薬学管理料コード._麻薬管理指導加算7:
				return new 薬学管理料Check(薬学管理料Types.麻薬管理指導加算, "麻薬管理指導加算", null, "22");
			case 薬学管理料コード._乳幼児服薬指導加算1:
			case 薬学管理料コード._乳幼児服薬指導加算2:
				return 乳幼児服薬指導加算;
			case 薬学管理料コード._乳幼児加算_在宅1:
			case 薬学管理料コード._乳幼児加算_在宅2:
			case 薬学管理料コード._乳幼児加算_在宅3:
				return new 薬学管理料Check(薬学管理料Types.乳幼児加算, "乳幼児加算", null, "100");
			case 薬学管理料コード._乳幼児加算_オンライン1:
			case 薬学管理料コード._乳幼児加算_オンライン2:
				return new 薬学管理料Check(薬学管理料Types.乳幼児加算, "乳幼児加算", null, "12");
			case 薬学管理料コード._小児特定加算1:
			case 薬学管理料コード._小児特定加算2:
			case 薬学管理料コード._小児特定加算3:
			case 薬学管理料コード._小児特定加算4:
			case 薬学管理料コード._小児特定加算5:
			case 薬学管理料コード._小児特定加算6:
			case 薬学管理料コード._小児特定加算7:
				return 小児特定加算;
			case 薬学管理料コード._特定薬剤管理指導加算1イ_1:
			case 薬学管理料コード._特定薬剤管理指導加算1イ_2:
				return new 薬学管理料Check(薬学管理料Types.特定薬剤管理指導加算１イ, "特定薬剤管理指導加算１イ", null, "10");
			case 薬学管理料コード._特定薬剤管理指導加算1ロ_1:
			case 薬学管理料コード._特定薬剤管理指導加算1ロ_2:
				return new 薬学管理料Check(薬学管理料Types.特定薬剤管理指導加算１ロ, "特定薬剤管理指導加算１ロ", null, "5");
			case 薬学管理料コード._特定薬剤管理指導加算2_1:
			case 薬学管理料コード._特定薬剤管理指導加算2_2:
				return new 薬学管理料Check(薬学管理料Types.特定薬剤管理指導加算２, "特定薬剤管理指導加算２", null, "100");
			case 薬学管理料コード._特定薬剤管理指導加算3イ_1:
			case 薬学管理料コード._特定薬剤管理指導加算3イ_2:
				return new 薬学管理料Check(薬学管理料Types.特定薬剤管理指導加算３イ, "特定薬剤管理指導加算3イ", null, "5");
			case 薬学管理料コード._特定薬剤管理指導加算3ロ_1:
			case 薬学管理料コード._特定薬剤管理指導加算3ロ_2:
				return new 薬学管理料Check(薬学管理料Types.特定薬剤管理指導加算３ロ, "特定薬剤管理指導加算3ロ", null, 点数);
			case 薬学管理料コード._吸入薬指導加算1:
			case 薬学管理料コード._吸入薬指導加算2:
				return new 薬学管理料Check(薬学管理料Types.吸入薬指導加算, "吸入薬指導加算", null, "30");
			case 薬学管理料コード._在宅患者医療用麻薬持続注射療法加算1:
			case 薬学管理料コード._在宅患者医療用麻薬持続注射療法加算2:
			case 薬学管理料コード._在宅患者医療用麻薬持続注射療法加算3:
				return new 薬学管理料Check(薬学管理料Types.在宅患者医療用麻薬持続注射療法加算, "在宅患者医療用麻薬持続注射療法加算", null, "250");
			case 薬学管理料コード._在宅中心静脈栄養法加算1:
			case 薬学管理料コード._在宅中心静脈栄養法加算2:
			case 薬学管理料コード._在宅中心静脈栄養法加算3:
				return new 薬学管理料Check(薬学管理料Types.在宅中心静脈栄養法加算, "在宅中心静脈栄養法加算", null, "150");
			case 薬学管理料コード._特定薬剤管理指導加算1イ_特例:
				return new 薬学管理料Check(薬学管理料Types.特定薬剤管理指導加算１イ_特例, "特定薬剤管理指導加算１イ（特例）", "新型コロナウイルス感染症に係る特例扱い", "10");
			case 薬学管理料コード._特定薬剤管理指導加算1ロ_特例:
				return new 薬学管理料Check(薬学管理料Types.特定薬剤管理指導加算１ロ_特例, "特定薬剤管理指導加算１ロ（特例）", "新型コロナウイルス感染症に係る特例扱い", "5");
			case 薬学管理料コード._特定薬剤管理指導加算3イ_特例:
				return new 薬学管理料Check(薬学管理料Types.特定薬剤管理指導加算３イ_特例, "特定薬剤管理指導加算３イ（特例）", "新型コロナウイルス感染症に係る特例扱い", "5");
			case 薬学管理料コード._特定薬剤管理指導加算3ロ_特例:
				return new 薬学管理料Check(薬学管理料Types.特定薬剤管理指導加算３ロ_特例, "特定薬剤管理指導加算３ロ（特例）", "新型コロナウイルス感染症に係る特例扱い", 点数);
			default:
				throw new ArgumentException(code.ToString());
			}
		}

		private IEnumerable<I薬学管理料Check> _服薬管理指導料加算List;
		public IEnumerable<I薬学管理料Check> 服薬管理指導料加算List
		{
			get
			{
				return _服薬管理指導料加算List;
			}
			set
			{
				SetProperty(ref _服薬管理指導料加算List, value);
			}
		}
		private bool is調剤管理料算定;
		public bool Is調剤管理料算定
		{
			get
			{
				return is調剤管理料算定;
			}
			set
			{
				SetProperty(ref is調剤管理料算定, value);
			}
		}
		private IEnumerable<I薬学管理料Check> _調剤管理料加算List;
		/// <summary>
		/// Built lazily and cached until LoadFromModel clears it. It holds the children of the
		/// 調剤管理料 master entry under the current revision, without names containing 在宅基幹 and without
		/// time add-ons. Entries are ordered by sequence number and then by the key from
		/// 調剤管理料加算Order. Entries whose factory returns null are dropped.
		/// </summary>
		public IEnumerable<I薬学管理料Check> 調剤管理料加算List
		{
			get
			{
				if (_調剤管理料加算List == null)
				{
					var master = C調剤行為マスター.FromCode(薬学管理料コード.調剤管理料, 改定);

					_調剤管理料加算List =
						(
							from x in master.子List
							where !x.漢字名称.Contains("在宅基幹") && x.時間加算区分 == 時間加算区分コード.指定なし
							let 調剤管理料加算Order = 調剤管理料加算Order(x.漢字名称)
							orderby x.注加算.連番, 調剤管理料加算Order
							select Create調剤管理料加算Check(x)
						).Where(x => x != null)
						.ToList();
				}
				return _調剤管理料加算List;
			}
		}
		/// <summary>
		/// Builds a sort key. Every 医療情報取得加算 name not starting with １ shares the key 医療情報取得加算２. A
		/// 調剤管理加算 name containing 始めて gets イ inserted, and one containing ２回目以降 gets ロ, so the
		/// first-visit entry sorts before the later-visit one. Any other name is its own key.
		/// </summary>
		private string 調剤管理料加算Order(string name)
		{
			if (name.StartsWith("医療情報取得加算") && !name.StartsWith("医療情報取得加算１"))
				return "医療情報取得加算２";
			if (!name.StartsWith("調剤管理加算"))
				return name;
			if (name.Contains("始めて"))
				name = name.Replace("調剤管理加算", "調剤管理加算イ");
			if (name.Contains("２回目以降"))
				name = name.Replace("調剤管理加算", "調剤管理加算ロ");
			return name;
		}
		/// <summary>
		/// Old and R06 codes map to the same checkbox. The duplicate-prevention codes return the
		/// shared fields, so they stay exclusive with the four home duplicate boxes. Points come
		/// from the master entry as text. An unhandled code shows an error dialog and returns null,
		/// and the caller drops the null.
		/// </summary>
		private 薬学管理料Check Create調剤管理料加算Check(C調剤行為マスター 加算)
		{
			var code = (薬学管理料コード)加算.調剤行為コード;
			var 点数 = 加算.Get点数().ToString();
			switch (code)
			{
			case 薬学管理料コード._重複投薬等防止加算_残薬調整以外:
			case 薬学管理料コード._重複投薬等防止加算_残薬調整以外_R06:
				return 重複相互加算_残薬以外;
			case 薬学管理料コード._重複投薬等防止加算_残薬調整:
			case 薬学管理料コード._重複投薬等防止加算_残薬調整_R06:
				return 重複相互加算_残薬;
			case 薬学管理料コード._調剤管理料_1回目:
			case 薬学管理料コード._調剤管理料_1回目_R06:
				return new 薬学管理料Check(薬学管理料Types.調剤管理加算イ, "調剤管理加算イ（初めて処方箋を持参した場合）", "初めて処方箋を持参した場合", 点数);
			case 薬学管理料コード._調剤管理料_2回目以降:
			case 薬学管理料コード._調剤管理料_2回目以降_R06:
				return new 薬学管理料Check(薬学管理料Types.調剤管理加算ロ, "調剤管理加算ロ（２回目以降・変更追加した場合）", "２回目以降に処方箋を持参した場合であって処方内容の変更により薬剤の変更又は追加があった場合", 点数);
			case 薬学管理料コード._電子的保健医療情報活用加算_調剤管理料_1回目:
			case 薬学管理料コード._電子的保健医療情報活用加算_調剤管理料_1回目_R06:
				return new 薬学管理料Check(薬学管理料Types.電子的保健医療情報活用加算, "電子的保健医療情報活用加算", null, 点数);
			case 薬学管理料コード._電子的保健医療情報活用加算_調剤管理料_困難時:
			case 薬学管理料コード._電子的保健医療情報活用加算_調剤管理料_困難時_R06:
				return new 薬学管理料Check(薬学管理料Types.電子的保健医療情報活用加算_調剤管理料_困難時,"電子的保健医療情報活用加算（薬剤情報が困難な場合）", null, 点数);
			case 薬学管理料コード._医療情報取得加算１:
			case 薬学管理料コード._連携強化加算1:
				// From a fixed dispensing date this entry is omitted. With no record loaded the
				// lifted comparison is false, so the box is still built.
				if (m_受付?.調剤日 >= new DateTime(2024, 12, 1))
					return null; // 削除された！
				return new 薬学管理料Check(薬学管理料Types.医療情報取得加算１, "医療情報取得加算１", null, 点数);
			case 薬学管理料コード._医療情報取得加算２:
			case 薬学管理料コード._連携強化加算2:
				// From the same date the ２ entry keeps its type but is labelled without the
				// number.
				if (m_受付?.調剤日 >= new DateTime(2024, 12, 1))
					return new 薬学管理料Check(薬学管理料Types.医療情報取得加算２_調剤, "医療情報取得加算", null, 点数);
				return new 薬学管理料Check(薬学管理料Types.医療情報取得加算２_調剤, "医療情報取得加算２", null, 点数);
			default:
				ErrorDialog.Show("調剤管理料加算「{0}」({1})に対する判定が実装されていません。", 加算.漢字名称, 加算.調剤行為コード);
				return null;
			}
		}

		private IEnumerable<I薬学管理料Check> _その他薬学管理料List;
		/// <summary>
		/// Cached on first read. LoadFromModel does not clear it, unlike 調剤管理料加算List, so its
		/// date-dependent DX entries follow the record loaded when it was first read.
		/// </summary>
		public IEnumerable<I薬学管理料Check> その他薬学管理料List
		{
			get
			{
				if (_その他薬学管理料List == null)
				{
					var list = new List<薬学管理料Check>()
					{
						外来服薬支援料１,
						施設連携加算,
						new 薬学管理料Check(薬学管理料Types.服用薬剤調整支援料１, "服用薬剤調整支援料１", null, "125"),
						服用薬剤調整支援料２イ,
						服用薬剤調整支援料２ロ,
						new 薬学管理料Check(薬学管理料Types.退院時共同指導料, "退院時共同指導料", null, "600"),
						new 薬学管理料Check(薬学管理料Types.服薬情報等提供料１, "服薬情報等提供料１", "保険医療機関の求めがあった場合", "30"),
						new 薬学管理料Check(薬学管理料Types.服薬情報等提供料２_保健医療機関, "服薬情報等提供料２（保険医療機関）", "保険医療機関に必要な情報を文書により提供した場合", "20"),
						new 薬学管理料Check(薬学管理料Types.服薬情報等提供料２_リフル, "服薬情報等提供料２（リフィル処方箋）", "リフィル処方箋に基づく調剤後、処方医に必要な情報を文書により提供した場合", "20"),
						new 薬学管理料Check(薬学管理料Types.服薬情報等提供料２_ケアマネ, "服薬情報等提供料２（介護支援専門員）", "介護支援専門員に必要な情報を文書により提供した場合", "20"),
						new 薬学管理料Check(薬学管理料Types.服薬情報等提供料３, "服薬情報等提供料３", "入院前の患者に係る保険医療機関の求めがあった場合", "50"),
						在宅重複相互１_残薬以外,
						在宅重複相互１_残薬,
						在宅重複相互２_残薬以外,
						在宅重複相互２_残薬,
						new 薬学管理料Check(薬学管理料Types.経管投薬支援料, "経管投薬支援料", null, "100"),
						new 薬学管理料Check(薬学管理料Types.調剤後薬剤管理指導料１_糖尿病, "調剤後薬剤管理指導料１（糖尿病患者）", null, "60"),
						new 薬学管理料Check(薬学管理料Types.調剤後薬剤管理指導料２_心不全, "調剤後薬剤管理指導料２（慢性心不全患者）", null, "60"),
						new 薬学管理料Check(薬学管理料Types.在宅移行初期管理料, "在宅移行初期管理料", null, "230"),
						在宅薬学総合体制加算１,
						在宅薬学総合体制加算２,
					};
					// From one dispensing date the three mutually exclusive DX boxes replace the
					// single one. From a later date their point strings are overwritten on the
					// shared fields. With no record loaded both comparisons are false and the
					// single box is used.
					if (m_受付?.調剤日 >= new DateTime(2024, 10, 01))
					{
						if (m_受付?.調剤日 >= new DateTime(2025, 04, 01))
						{
							医療ＤＸ推進体制整備加算１.点数 = "10";
							医療ＤＸ推進体制整備加算２.点数 = "8";
							医療ＤＸ推進体制整備加算３.点数 = "6";
						}
						list.Add(医療ＤＸ推進体制整備加算１);
						list.Add(医療ＤＸ推進体制整備加算２);
						list.Add(医療ＤＸ推進体制整備加算３);
					}
					else
					{
						list.Add(new 薬学管理料Check(薬学管理料Types.医療ＤＸ推進体制整備加算, "医療ＤＸ推進体制整備加算", null, "4"));
					}
					_その他薬学管理料List = list.ToArray();
				}
				return _その他薬学管理料List;
			}
		}

		/// <summary>
		/// Makes the first fee in the unfiltered list with a count of at least 1 the selected one,
		/// else keeps (なし). The variant is chosen the same way from the list matching that fee.
		/// Every listed box is then ticked where its count is at least 1. The cached 調剤管理料 list is
		/// cleared first because its contents depend on the dispensing date.
		/// </summary>
		public void LoadFromModel(I受付 受付)
		{
			m_受付 = 受付;

			_調剤管理料加算List = null;

			// Setting the fee rebuilds the add-on list, so that list matches the loaded fee before
			// its ticks are read below. The explicit ticks then override any state remembered in
			// the map.
			Selected服薬管理指導料 = _服薬管理指導料List[0];
			foreach (var item in _服薬管理指導料List)
			{
				if (item.ID != null && 受付.Get薬学管理料回数(item.ID.Value) >= 1)
				{
					Selected服薬管理指導料 = item;
					break;
				}
			}
			// Reading the variant list already re-selects a variant, possibly one carried over
			// from before. Assigning First() resets it to (通常) before the record's own variant is
			// searched.
			Selected服薬管理指導料Variant = 服薬管理指導料VariantList.First();
			foreach (var item in 服薬管理指導料VariantList)
			{
				if (item.ID != null && 受付.Get薬学管理料回数(item.ID.Value) >= 1)
				{
					Selected服薬管理指導料Variant = item;
					break;
				}
			}

			foreach (var check in 服薬管理指導料加算List)
			{
				check.IsChecked = 受付.Get薬学管理料回数(check.ID) >= 1;
			}
			Is調剤管理料算定 = 受付.Get薬学管理料回数(薬学管理料Types.調剤管理料) >= 1;
			foreach (var check in 調剤管理料加算List)
			{
				check.IsChecked = 受付.Get薬学管理料回数(check.ID) >= 1;
			}
			foreach (var check in その他薬学管理料List)
			{
				check.IsChecked = 受付.Get薬学管理料回数(check.ID) >= 1;
			}
			// 施設連携加算 is enabled only when the record has 外来服薬支援料２. UpdateCheckEnables never
			// touches it, so this line alone sets it.
			施設連携加算.IsEnabled = 受付.Has外来服薬支援料２();

			Update服薬管理指導料Texts();
		}

		/// <summary>
		/// Writes every count as 0 or 1. Each fee and variant ID in the full lists is zeroed, then
		/// only the selected one is set to 1, so at most one fee and one variant are stored. The
		/// assertion expects the record passed to LoadFromModel.
		/// </summary>
		public void SaveToModel(I受付 受付)
		{
			Logger.Assert(受付 == m_受付);

			foreach (var item in _服薬管理指導料List)
			{
				if (item.ID != null)
				{
					受付.Set薬学管理料回数(item.ID.Value, 0);
				}
			}
			if (Selected服薬管理指導料 != null)
			{
				if (Selected服薬管理指導料.ID != null)
				{
					受付.Set薬学管理料回数(Selected服薬管理指導料.ID.Value, 1);
				}
			}
			foreach (var item in _服薬管理指導料VariantList)
			{
				if (item.ID != null)
				{
					受付.Set薬学管理料回数(item.ID.Value, 0);
				}
			}
			if (Selected服薬管理指導料Variant != null)
			{
				if (Selected服薬管理指導料Variant.ID != null)
				{
					受付.Set薬学管理料回数(Selected服薬管理指導料Variant.ID.Value, 1);
				}
			}
			// Every add-on listed so far is reset first, so add-ons of a fee that was deselected
			// are not kept; those in the current list are then written.
			foreach (var id in 服薬管理指導料加算Map.Keys)
			{
				受付.Set薬学管理料回数(id, 0);
			}
			foreach (var check in 服薬管理指導料加算List)
			{
				受付.Set薬学管理料回数(check.ID, (check.IsChecked ? 1 : 0));
			}
			// The dispensing management fee is stored as its own count, apart from its add-ons.
			受付.Set薬学管理料回数(薬学管理料Types.調剤管理料, (Is調剤管理料算定 ? 1 : 0));
			foreach (var check in 調剤管理料加算List)
			{
				受付.Set薬学管理料回数(check.ID, (check.IsChecked ? 1 : 0));
			}
			foreach (var check in その他薬学管理料List)
			{
				受付.Set薬学管理料回数(check.ID, (check.IsChecked ? 1 : 0));
			}
		}

		private void Update服薬管理指導料Texts()
		{
			foreach (var item in _服薬管理指導料List)
			{
				item.UpdateText(m_受付.調剤日);
			}
		}

		public ICommand CloseCommand => closeCommand;
		private readonly RelayCommand<bool> closeCommand;
		/// <summary>
		/// Cancel is always allowed; OK is allowed only while there are no validation errors.
		/// </summary>
		private bool CanExecuteClose(bool dialogResult)
		{
			if (!dialogResult)
				return true;
			return !HasErrors;
		}
		/// <summary>
		/// Errors are checked again when OK runs. The first error is sent as a message box, and the
		/// dialog stays open with no result sent.
		/// </summary>
		private void ExecuteClose(bool dialogResult)
		{
			if (dialogResult)
			{
				string? finalError = GetFirstError();
				if (finalError != null)
				{
					Messenger.Send(new MessageBoxMessage(finalError), Token);
					return;
				}
			}
			Messenger.Send(new DialogResultMessage(dialogResult), Token);
		}
		/// <summary>
		/// Validation changes refresh the close command's enabled state. Any property change on the
		/// view model reruns UpdateCheckEnables, and so do tick or enable changes on the listed
		/// shared boxes. Boxes built inside the factories are not in this list, so ticking them
		/// does not rerun the rules.
		/// </summary>
		public 薬学管理料R06編集DialogViewModel(IMessenger messenger, IConfig config)
			: base(messenger)
		{
			this.config = config;

			closeCommand = new RelayCommand<bool>(ExecuteClose, CanExecuteClose);
			ErrorsChanged += (_, e) =>
			{
				closeCommand.NotifyCanExecuteChanged();
			};
			PropertyChanged += (_, e) =>
			{
				UpdateCheckEnables();
			};
			foreach (var check in new[] 
			{
				乳幼児服薬指導加算,
				小児特定加算,
				重複相互加算_残薬以外,
				重複相互加算_残薬,
				在宅重複相互１_残薬以外,
				在宅重複相互１_残薬,
				在宅重複相互２_残薬以外,
				在宅重複相互２_残薬,
				外来服薬支援料１,
				服用薬剤調整支援料２イ,
				服用薬剤調整支援料２ロ,
				在宅薬学総合体制加算１,
				在宅薬学総合体制加算２,
				医療ＤＸ推進体制整備加算１,
				医療ＤＸ推進体制整備加算２,
				医療ＤＸ推進体制整備加算３,
			})
			{
				check.PropertyChanged += (_, e) =>
				{
					UpdateCheckEnables();
				};
			}
		}
		private readonly IConfig config;
		private I受付? m_受付;

		public void Dispose()
		{
		}

		/// <summary>
		/// Revision used for master lookups. It is derived from the dispensing date, or is 令和0年
		/// when no record is loaded.
		/// </summary>
		private 改定 改定
		{
			get
			{
				if (m_受付 == null)
					return 改定.令和0年;
				return Util.Get改定(m_受付.調剤日);
			}
		}
	}
}
