/*
 * Backs a dialog that edits the 薬学管理料 counts of one I受付. LoadFromModel reads each count into
 * choices and checkboxes, and SaveToModel writes 0 or 1 back for every ID the dialog can show. The
 * selected choice and its variant resolve to a 薬学管理料コード, and that code's children in C調剤行為マスター
 * become the add-on checkboxes, rebuilt whenever either selection changes. Nine 薬学管理料Check fields
 * are reused inside the built lists, and UpdateCheckEnables applies exclusion rules to them and
 * clears any check it disables. Several lists and labels depend on the loaded 調剤日, so
 * LoadFromModel must run before real data is shown.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.Enums;
using RPPMAN.Models;
using RPPMAN.ModelInterfaces;
using RPPMAN.Views;
using RPPMAN.Views.Input;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace RPPMAN.ViewModels.Input.薬学管理料
{
	public class 薬学管理料R04編集DialogViewModel : ViewModelBase, I薬学管理料R04編集DialogViewModel
	{
		public 受付内容ListControl OwnerControl { get; set; }
		public event EventHandler ValueChanged;
		protected void RaiseValueChanged(EventArgs e) => ValueChanged?.Invoke(this, e);

		/// <summary>
		/// Read only by Get服薬管理指導料コード(), where its 薬剤服用歴管理料の特例 flag routes the outpatient choices
		/// to the 電話等 codes.
		/// </summary>
		private readonly IConfig config;
		/// <summary>
		/// Null until LoadFromModel runs; until then the date-dependent members fall back (every
		/// choice counts as active, 改定 is R04改定).
		/// </summary>
		private I受付 m_受付;

		public 薬学管理料R04編集DialogViewModel(IMessenger messenger, IConfig config) : base(messenger)
		{
			this.config = config;

			// OK (true) is blocked while validation errors exist; the ErrorsChanged handler below
			// re-queries that state each time errors change.
			this.closeCommand = new RelayCommand<bool>(this.ExecuteClose, this.CanExecuteClose);
			this.ErrorsChanged += (_, e) => this.closeCommand.NotifyCanExecuteChanged();
			// Any property change on this view model, including a selection change, re-runs the
			// enable rules.
			this.PropertyChanged += (_, e) => this.UpdateCheckEnables();

			// These nine checks are fields reused by the built lists, so subscribing here once
			// makes checking any of them re-run the exclusion rules wherever it appears.
			List<薬学管理料Check> checks = new()
			{
				this.乳幼児服薬指導加算,
				this.小児特定加算,
				this.重複相互加算_残薬以外,
				this.重複相互加算_残薬,
				this.在宅重複相互_残薬以外,
				this.在宅重複相互_残薬,
				this.外来服薬支援料１,
				this.服用薬剤調整支援料２イ,
				this.服用薬剤調整支援料２ロ, };
			foreach (var check in checks)
			{
				check.PropertyChanged += (_, e) => this.UpdateCheckEnables();
			}
		}

		public void Dispose()
		{

		}

		/// <summary>
		/// Order matters: the choice is set before the variant because the variant list depends on
		/// it, and both are set before the add-on checks because every selection change rebuilds
		/// _服薬管理指導料加算List.
		/// </summary>
		public void LoadFromModel(I受付 受付)
		{
			this.m_受付 = 受付;
			// Dropping the cached list makes 調剤管理料加算List rebuild below from the 改定 of this 受付's
			// 調剤日.
			this._調剤管理料加算List = null;

			// Starts at （なし）; the loop then takes the first choice whose count is above zero, so
			// if several counts are set only the earliest in list order is shown.
			this.Selected服薬管理指導料 = this._服薬管理指導料List[0];
			foreach (var choice in this._服薬管理指導料List)
			{
				if (choice.ID != null && 受付.Get薬学管理料回数(choice.ID.Value) > 0)
				{
					this.Selected服薬管理指導料 = choice;
					break;
				}
			}

			// Reading 服薬管理指導料VariantList also realigns Selected服薬管理指導料Variant as a side effect,
			// and the list it returns already depends on the choice set above.
			this.Selected服薬管理指導料Variant = 服薬管理指導料VariantList.First();
			foreach (var choice in 服薬管理指導料VariantList)
			{
				if (choice.ID != null && 受付.Get薬学管理料回数(choice.ID.Value) > 0)
				{
					this.Selected服薬管理指導料Variant = choice;
					break;
				}
			}

			// Each IsChecked write also reaches 服薬管理指導料加算Map through the handler added in
			// Update服薬管理指導料加算List, and UpdateCheckEnables may clear a loaded check again if the
			// current selection disables it.
			foreach (var check in this._服薬管理指導料加算List)
			{
				check.IsChecked = 受付.Get薬学管理料回数(check.ID) > 0;
			}

			this.Is調剤管理料算定 = 受付.Get薬学管理料回数(薬学管理料Types.調剤管理料) > 0;

			foreach (var check in this.調剤管理料加算List)
			{
				check.IsChecked = 受付.Get薬学管理料回数(check.ID) > 0;
			}

			foreach (var check in this.その他薬学管理料List)
			{
				check.IsChecked = 受付.Get薬学管理料回数(check.ID) > 0;
			}

			// Runs last, once m_受付 is set, because the labels switch between 臨コ and 特例 wording
			// based on its 調剤日.
			this.Update服薬管理指導料Texts();
		}

		/// <summary>
		/// Writes an explicit 0 for every ID the dialog could have shown, so a value saved earlier
		/// under a different choice does not stay behind.
		/// </summary>
		public void SaveToModel(I受付 受付)
		{
			// Only the 受付 passed to LoadFromModel may be saved; the lists and selections were
			// built from its date.
			Logger.Assert(受付 == this.m_受付);

			foreach (var choice in this._服薬管理指導料List)
			{
				if (choice.ID != null)
				{
					受付.Set薬学管理料回数(choice.ID.Value, 0);
				}
			}
			if (this.Selected服薬管理指導料 != null && this.Selected服薬管理指導料.ID != null)
			{
				受付.Set薬学管理料回数(this.Selected服薬管理指導料.ID.Value, 1);
			}
			// Zeroes the extended variant list when it has been built, since it holds the
			// 新型コロナウィルス variants as well as the base ones.
			foreach (var choice in this._服薬管理指導料特例VariantList ?? this._服薬管理指導料VariantList)
			{
				if (choice.ID != null)
				{
					受付.Set薬学管理料回数(choice.ID.Value, 0);
				}
			}
			if (this.Selected服薬管理指導料Variant != null && this.Selected服薬管理指導料Variant.ID != null)
			{
				受付.Set薬学管理料回数(this.Selected服薬管理指導料Variant.ID.Value, 1);
			}

			// The map holds every add-on ID shown under any selection during this session, so
			// add-ons that dropped out of the current list are reset to 0 before the visible ones
			// are written.
			foreach (var id in this.服薬管理指導料加算Map.Keys)
			{
				受付.Set薬学管理料回数(id, 0);
			}
			foreach (var check in this._服薬管理指導料加算List)
			{
				受付.Set薬学管理料回数(check.ID, check.IsChecked ? 1 : 0);
			}

			受付.Set薬学管理料回数(薬学管理料Types.調剤管理料, this.Is調剤管理料算定 ? 1 : 0);

			foreach (var check in this.調剤管理料加算List)
			{
				受付.Set薬学管理料回数(check.ID, check.IsChecked ? 1 : 0);
			}

			foreach (var check in this.その他薬学管理料List)
			{
				受付.Set薬学管理料回数(check.ID, check.IsChecked ? 1 : 0);
			}
		}

		/// <summary>
		/// Mutates the shared choice objects; the 臨コ/特例 swap can be repeated without changing an
		/// already converted label.
		/// </summary>
		private void Update服薬管理指導料Texts()
		{
			foreach (var choice in this._服薬管理指導料List)
			{
				choice.UpdateText(this.m_受付.調剤日);
			}
		}

		#region 服薬管理指導料

		/// <summary>
		/// The first entry has a null ID and means （なし）; the last constructor argument is only the
		/// point text shown beside each choice.
		/// </summary>
		private 薬学管理料Choice[] _服薬管理指導料List = new[]
		{
			new 薬学管理料Choice(null, "（なし）", null, "0"),
			new 薬学管理料Choice(薬学管理料Types.調剤済薬剤服薬中患者服薬情報等評価_３月以内再度処方箋_手帳あり, "３月以内再度処方箋・手帳あり", null, "通常45"),
			new 薬学管理料Choice(薬学管理料Types.調剤済薬剤服薬中患者服薬情報等評価_３月以内再度処方箋_手帳なし, "３月以内再度処方箋・手帳なし", null, "通常59"),
			new 薬学管理料Choice(薬学管理料Types.調剤済薬剤服薬中患者服薬情報等評価_３月以内再度処方箋以外, "３月以内再度処方箋以外", null, "通常59"),

			new 薬学管理料Choice(薬学管理料Types.服薬状況等のかかりつけ薬剤師指導料, "かかりつけ薬剤師指導料", null, "76"),
			new 薬学管理料Choice(薬学管理料Types.服薬状況等のかかりつけ薬剤師包括管理料, "かかりつけ薬剤師包括管理料", null, "291"),
			new 薬学管理料Choice(薬学管理料Types.在宅患者訪問薬剤管理指導_単一建物診療患者_１人, "在宅患者訪問薬剤管理指導料（単一建物診療患者１人）", null, "650"),
			new 薬学管理料Choice(薬学管理料Types.在宅患者訪問薬剤管理指導_単一建物診療患者_２人以上９人以下, "在宅患者訪問薬剤管理指導料（単一建物診療患者２人以上９人以下）", null, "320"),
			new 薬学管理料Choice(薬学管理料Types.在宅患者訪問薬剤管理指導_単一建物診療患者_１０人以上, "在宅患者訪問薬剤管理指導料（単一建物診療患者１０人以上）", null, "290"),
			new 薬学管理料Choice(薬学管理料Types.在宅患者オンライン薬剤管理指導, "在宅患者オンライン薬剤管理指導料", null, "59"),
			new 薬学管理料Choice(薬学管理料Types.在宅患者緊急訪問薬剤管理指導_指導に係る疾患の急変に伴うもの, "在宅患者緊急訪問薬剤管理指導料（指導に係る疾患の急変に伴うもの）", null, "500"),
			new 薬学管理料Choice(薬学管理料Types.在宅患者緊急訪問薬剤管理指導_その他, "在宅患者緊急訪問薬剤管理指導料（その他）", null, "200"),
			new 薬学管理料Choice(薬学管理料Types.在宅患者緊急訪問薬剤管理指導_オンライン, "在宅患者緊急オンライン薬剤管理指導料", null, "59"),
			new 薬学管理料Choice(薬学管理料Types.在宅患者緊急時等共同指導料,"在宅患者緊急時等共同指導料", null, "700"),
			new 薬学管理料Choice(薬学管理料Types.新型コロナウイルス_服薬管理指導料_電話_手帳あり, "薬剤服用歴管理指導料(臨コ・電話・手帳あり)","新型コロナウイルス感染症に係る臨時扱い。電話を用いた指導。手帳あり","43"),
			new 薬学管理料Choice(薬学管理料Types.新型コロナウイルス_服薬管理指導料_電話_手帳なし, "薬剤服用歴管理指導料(臨コ・電話・手帳なし)","新型コロナウイルス感染症に係る臨時扱い。電話を用いた指導。手帳なし","57"),
			new 薬学管理料Choice(薬学管理料Types.新型コロナウイルス_服薬管理指導料_電話_３月外, "薬剤服用歴管理指導料(臨コ・電話・３月外)","新型コロナウイルス感染症に係る臨時扱い。電話を用いた指導。３月以内再度処方箋以外","57"),
			new 薬学管理料Choice(薬学管理料Types.新型コロナウイルス_在宅緊急_対面, "在宅患者緊急訪問薬剤管理指導料（対面による場合・臨コ）","新型コロナウイルス感染症に係る臨時扱い。対面による場合","500"),
			new 薬学管理料Choice(薬学管理料Types.新型コロナウイルス_在宅緊急_電話等, "在宅患者緊急訪問薬剤管理指導料（電話等又は家族等・臨コ）","新型コロナウイルス感染症に係る臨時扱い。電話等又は家族等","200"),
			new 薬学管理料Choice(薬学管理料Types.在宅患者緊急オンライン薬剤管理指導_特例_10月以降,"在宅患者緊急オンライン薬剤管理指導料（特例）（１０月以降）", null, "59"),
		};

		/// <summary>
		/// A null ID again means the plain case. This base list is replaced by
		/// _服薬管理指導料特例VariantList once the 調剤日 reaches the first cut-off in 服薬管理指導料VariantList.
		/// </summary>
		private readonly 薬学管理料Choice[] _服薬管理指導料VariantList = new[]
		{
			new 薬学管理料Choice(null, "（通常）", null, "45・59"),
			new 薬学管理料Choice(薬学管理料Types.特養訪問, "特養訪問", "特別養護老人ホームに入所している患者に訪問して行った場合", "45"),
			new 薬学管理料Choice(薬学管理料Types.情報通信機器, "通信機器", "情報通信機器を用いた服薬指導を行った場合", "45・59"),
			new 薬学管理料Choice(薬学管理料Types.特例_他の薬剤師, "特例（他の薬剤師）", "かかりつけ薬剤師と連携する他の薬剤師が対応した場合", "59"),
			new 薬学管理料Choice(薬学管理料Types.特例_他の薬剤師_情報通信機器, "特例（他の薬剤師）・通信機器", "かかりつけ薬剤師と連携する他の薬剤師が対応し、情報通信機器を用いた服薬指導を行った場合", "59"),
		};

		/// <summary>
		/// Used instead of the other variant lists when either かかりつけ choice is selected.
		/// </summary>
		private readonly 薬学管理料Choice[] _かかりつけ薬剤師VariantList = new[]
		{
			new 薬学管理料Choice(null, "（通常）", null ,"-"),
			new 薬学管理料Choice(薬学管理料Types.情報通信機器, "通信機器", "情報通信機器を用いた服薬指導を行った場合", "-"),
		};

		/// <summary>
		/// Built lazily once in 服薬管理指導料VariantList and kept for the life of the dialog.
		/// </summary>
		private 薬学管理料Choice[] _服薬管理指導料特例VariantList;

		/// <summary>
		/// Filtered on every enumeration, so the shown choices follow the 調剤日 of the loaded 受付.
		/// </summary>
		public IEnumerable<I薬学管理料Choice> 服薬管理指導料List => this._服薬管理指導料List.Where(x => this.IsActive服薬管理指導料(x));

		/// <summary>
		/// A choice is hidden when the master has no entry for its code on the 調剤日, when that
		/// entry's 廃止年月日 is earlier than the 調剤日, or when it is one of the listed 特例 codes and the
		/// 調剤日 is before their start.
		/// </summary>
		private bool IsActive服薬管理指導料(薬学管理料Choice choice)
		{
			if (choice.ID == null)
			{
				return true;
			}
			if (this.m_受付 == null)
			{
				return true;
			}

			// Every non-null ID in _服薬管理指導料List has a case in Get服薬管理指導料コード(id), which is why
			// .Value is read without a check.
			var code = this.Get服薬管理指導料コード(choice.ID).Value;
			var 行為 = C調剤行為マスター.FromCode(code, this.m_受付.調剤日);
			if (行為 == null)
			{
				return false;
			}
			else if (行為.廃止年月日 < this.m_受付.調剤日)
			{
				return false;
			}
			switch (code)
			{
				case 薬学管理料コード.特例_薬剤服用歴管理指導科1_情報通信機器_手帳_剤_0日:
				case 薬学管理料コード.特例_薬剤服用歴管理指導科1_情報通信機器_手帳_剤_0日超:
				case 薬学管理料コード.特例_薬剤服用歴管理指導科1_情報通信機器_手帳_剤_7日:
				case 薬学管理料コード.特例_在宅患者緊急オンライン薬剤管理指導料_１０月以降:
					if (this.m_受付.調剤日 < new DateTime(2023, 10, 1))
					{   //１０月以前
						return false;
					}
					break;
			}
			return true;
		}

		public I薬学管理料Choice Selected服薬管理指導料
		{
			get => this.selected服薬管理指導料;
			set
			{
				// Raising 服薬管理指導料VariantList makes a bound view re-read that getter, which moves
				// the variant onto an entry valid for the new choice before the add-on list is
				// rebuilt.
				this.SetProperty(ref this.selected服薬管理指導料, value);
				this.OnPropertyChanged(nameof(this.服薬管理指導料VariantList));
				this.OnPropertyChanged(nameof(this.Is服薬管理指導料VariantEnabled));
				this.Update服薬管理指導料加算List();
			}
		}

		private I薬学管理料Choice selected服薬管理指導料;

		/// <summary>
		/// Besides returning a list, this getter assigns Selected服薬管理指導料Variant, so each read can
		/// rebuild the add-on checks. Example: with variant 特養訪問 and the choice changed to
		/// かかりつけ薬剤師指導料, the list becomes （通常） and 通信機器; 特養訪問 is not in it, so the variant resets to
		/// （通常）.
		/// </summary>
		public IEnumerable<I薬学管理料Choice> 服薬管理指導料VariantList
		{
			get
			{
				薬学管理料Types? selectedValue = this.Selected服薬管理指導料Variant?.ID;
				var list = this._服薬管理指導料VariantList;

				if (this.m_受付?.調剤日 >= new DateTime(2023, 5, 8))
				{
					// The extended list is built from the first 調剤日 that reaches the cut-off and
					// is not rebuilt afterwards.
					if (this._服薬管理指導料特例VariantList == null)
					{
						var variantList = new List<薬学管理料Choice>(this._服薬管理指導料VariantList);
						// Before the last cut-off the list gains a 新型コロナウィルス variant with point
						// text 90・118, or 68・89 from the middle cut-off on, where a second 情報通信機器
						// variant is also added; from the last cut-off on it is a plain copy of
						// the base list.
						if (this.m_受付?.調剤日 < new DateTime(2024, 4, 1))
						{
							var text = "90・118";
							if (this.m_受付?.調剤日 >= new DateTime(2023, 10, 1))
							{
								text = "68・89";
							}
							variantList.Add(new 薬学管理料Choice(薬学管理料Types.新型コロナウィルス, "特例（新型コロナ）", "新型コロナウィルス感染症治療薬の場合", text));
							if (this.m_受付?.調剤日 >= new DateTime(2023, 10, 1))
							{
								variantList.Add(new 薬学管理料Choice(薬学管理料Types.新型コロナウィルス_情報通信機器, "特例（新型コロナ）・通信機器", "新型コロナウィルス感染症治療薬の場合・情報通信機器を用いた服薬指導を行った場合", "68・89"));
							}
						}
						this._服薬管理指導料特例VariantList = variantList.ToArray();
					}
					list = this._服薬管理指導料特例VariantList;
				}

				薬学管理料Choice 服薬管理指導料Variant = null;
				switch (this.Selected服薬管理指導料?.ID)
				{
					case 薬学管理料Types.服薬状況等のかかりつけ薬剤師指導料:
					case 薬学管理料Types.服薬状況等のかかりつけ薬剤師包括管理料:
						list = this._かかりつけ薬剤師VariantList;
						break;
				}
				// A null selectedValue matches the （通常） entry, whose ID is also null, so the plain
				// variant survives list swaps.
				服薬管理指導料Variant = list.FirstOrDefault(x => x.ID == selectedValue);
				if (服薬管理指導料Variant == null)
				{
					服薬管理指導料Variant = list.First();
				}
				this.Selected服薬管理指導料Variant = 服薬管理指導料Variant;

				return list;
			}
		}

		public I薬学管理料Choice Selected服薬管理指導料Variant
		{
			get => this.selected服薬管理指導料Variant;
			set
			{
				this.SetProperty(ref this.selected服薬管理指導料Variant, value);
				this.Update服薬管理指導料加算List();
			}
		}
		private I薬学管理料Choice selected服薬管理指導料Variant;

		/// <summary>
		/// Only the three 調剤済薬剤服薬中患者服薬情報等評価 choices and the two かかりつけ choices take a variant; for
		/// all others the variant control is disabled.
		/// </summary>
		public bool Is服薬管理指導料VariantEnabled
		{
			get
			{
				switch (this.Selected服薬管理指導料?.ID)
				{
					case 薬学管理料Types.調剤済薬剤服薬中患者服薬情報等評価_３月以内再度処方箋_手帳あり:
					case 薬学管理料Types.調剤済薬剤服薬中患者服薬情報等評価_３月以内再度処方箋以外:
					case 薬学管理料Types.調剤済薬剤服薬中患者服薬情報等評価_３月以内再度処方箋_手帳なし:
					case 薬学管理料Types.服薬状況等のかかりつけ薬剤師指導料:
					case 薬学管理料Types.服薬状況等のかかりつけ薬剤師包括管理料:
						return true;
				}
				return false;
			}
		}

		#region 055 服薬管理指導料加算

		/// <summary>
		/// A null code, as with （なし）, gives an empty list. Otherwise the children of the master
		/// entry for that code under the current 改定 are kept if they are 加算点数 rows not abolished
		/// before a fixed cut-off, ordered by 注加算.連番 and then name, and turned into checks.
		/// </summary>
		private void Update服薬管理指導料加算List()
		{
			var code = this.Get服薬管理指導料コード();
			if (!code.HasValue)
			{
				this.服薬管理指導料加算List = new List<I薬学管理料Check>();
				return;
			}
			var root = C調剤行為マスター.FromCode(code.Value, this.改定);
			this.服薬管理指導料加算List = root.Get子List(this.m_受付?.調剤日).Where(x => x.時間加算区分 == 時間加算区分コード.加算点数 && x.廃止年月日 >= new DateTime(2022, 4, 1))
				.OrderBy(x => x.注加算.連番)
				.ThenBy(x => x.漢字名称)
				.Select(x => this.Create服薬管理指導料加算Check(x)).ToList();
			// Restores each add-on's last state by ID, so switching a variant and back keeps what
			// the user ticked; the handler then copies IsChecked into the map on any property
			// change of the check.
			foreach (薬学管理料Check check in this.服薬管理指導料加算List)
			{
				if (this.服薬管理指導料加算Map.ContainsKey(check.ID))
				{
					check.IsChecked = this.服薬管理指導料加算Map[check.ID];
				}
				check.PropertyChanged += (_, e) => this.服薬管理指導料加算Map[check.ID] = check.IsChecked;
			}
		}

		/// <summary>
		/// Keyed by 薬学管理料Types; holds the last checked state of each add-on shown in this session
		/// and also serves SaveToModel as the list of IDs to reset.
		/// </summary>
		private readonly Dictionary<薬学管理料Types, bool> 服薬管理指導料加算Map = new();

		/// <summary>
		/// Resolution runs in three stages: with the config flag set, the outpatient choices (and
		/// the 新型コロナウイルス 電話 choices) go to the 電話等 codes, 特例 ones when the variant is 情報通信機器; then
		/// a variant and choice pair may pick a variant-specific code; otherwise the choice alone
		/// decides. Example: flag off, variant 特養訪問, choice ３月以内再度処方箋_手帳なし gives
		/// 薬剤服用歴管理指導科1_特養訪問_手帳_剤_0日超.
		/// </summary>
		private 薬学管理料コード? Get服薬管理指導料コード()
		{
			if (this.config.薬剤服用歴管理料の特例)
			{
				if (this.Selected服薬管理指導料Variant?.ID == 薬学管理料Types.情報通信機器)
				{
					switch (this.Selected服薬管理指導料?.ID)
					{
						case 薬学管理料Types.調剤済薬剤服薬中患者服薬情報等評価_３月以内再度処方箋_手帳あり:
							return 薬学管理料コード.特例_薬剤服用歴管理指導科1_電話等_手帳_剤_0日;
						case 薬学管理料Types.調剤済薬剤服薬中患者服薬情報等評価_３月以内再度処方箋_手帳なし:
							return 薬学管理料コード.特例_薬剤服用歴管理指導科1_電話等_手帳_剤_0日超;
						case 薬学管理料Types.調剤済薬剤服薬中患者服薬情報等評価_３月以内再度処方箋以外:
							return 薬学管理料コード.特例_薬剤服用歴管理指導科1_電話等_手帳_剤_7日;
					}
				}
				switch (this.Selected服薬管理指導料?.ID)
				{
					case 薬学管理料Types.特養訪問:
					case 薬学管理料Types.新型コロナウイルス_小児特定加算:
						break;
					case 薬学管理料Types.調剤済薬剤服薬中患者服薬情報等評価_３月以内再度処方箋_手帳あり:
						return 薬学管理料コード.薬剤服用歴管理指導科1_電話等_手帳_剤_0日;
					case 薬学管理料Types.調剤済薬剤服薬中患者服薬情報等評価_３月以内再度処方箋_手帳なし:
						return 薬学管理料コード.薬剤服用歴管理指導科1_電話等_手帳_剤_0日超;
					case 薬学管理料Types.調剤済薬剤服薬中患者服薬情報等評価_３月以内再度処方箋以外:
						return 薬学管理料コード.薬剤服用歴管理指導科1_電話等_手帳_剤_7日;
					case 薬学管理料Types.新型コロナウイルス_服薬管理指導料_電話_手帳あり:
						return 薬学管理料コード.特例_新型コロナウイルス_薬剤服用歴管理指導科1_電話等_手帳_剤_0日;
					case 薬学管理料Types.新型コロナウイルス_服薬管理指導料_電話_手帳なし:
						return 薬学管理料コード.特例_新型コロナウイルス_薬剤服用歴管理指導科1_電話等_手帳_剤_0日超;
					case 薬学管理料Types.新型コロナウイルス_服薬管理指導料_電話_３月外:
						return 薬学管理料コード.特例_新型コロナウイルス_薬剤服用歴管理指導科1_電話等_手帳_剤_7日;
				}
			}
			switch (this.Selected服薬管理指導料Variant?.ID)
			{
				case 薬学管理料Types.特養訪問:
					switch (this.Selected服薬管理指導料?.ID)
					{
						case 薬学管理料Types.調剤済薬剤服薬中患者服薬情報等評価_３月以内再度処方箋_手帳あり:
							return 薬学管理料コード.薬剤服用歴管理指導科1_特養訪問_手帳_剤_0日;
						case 薬学管理料Types.調剤済薬剤服薬中患者服薬情報等評価_３月以内再度処方箋_手帳なし:
							return 薬学管理料コード.薬剤服用歴管理指導科1_特養訪問_手帳_剤_0日超;
						case 薬学管理料Types.調剤済薬剤服薬中患者服薬情報等評価_３月以内再度処方箋以外:
							return 薬学管理料コード.薬剤服用歴管理指導科1_特養訪問_手帳_剤_7日;
					}
					break;

				case 薬学管理料Types.情報通信機器:
					switch (this.Selected服薬管理指導料?.ID)
					{
						case 薬学管理料Types.調剤済薬剤服薬中患者服薬情報等評価_３月以内再度処方箋_手帳あり:
							return 薬学管理料コード.薬剤服用歴管理指導科1_情報通信機器_手帳_剤_0日;
						case 薬学管理料Types.調剤済薬剤服薬中患者服薬情報等評価_３月以内再度処方箋_手帳なし:
							return 薬学管理料コード.薬剤服用歴管理指導科1_情報通信機器_手帳_剤_0日超;
						case 薬学管理料Types.調剤済薬剤服薬中患者服薬情報等評価_３月以内再度処方箋以外:
							return 薬学管理料コード.薬剤服用歴管理指導科1_情報通信機器_手帳_剤_7日;
						case 薬学管理料Types.服薬状況等のかかりつけ薬剤師指導料:
							return 薬学管理料コード.薬剤服用歴管理指導科1_情報通信機器_手帳_かかりつけ;
						case 薬学管理料Types.服薬状況等のかかりつけ薬剤師包括管理料:
							return 薬学管理料コード.薬剤服用歴管理指導科1_情報通信機器_手帳_包括;
					}
					break;

				case 薬学管理料Types.特例_他の薬剤師:
					switch (this.Selected服薬管理指導料?.ID)
					{
						case 薬学管理料Types.調剤済薬剤服薬中患者服薬情報等評価_３月以内再度処方箋_手帳あり:
							return 薬学管理料コード.特例_薬剤服用歴管理指導科1_他の薬剤師_手帳_剤_0日;
						case 薬学管理料Types.調剤済薬剤服薬中患者服薬情報等評価_３月以内再度処方箋_手帳なし:
							return 薬学管理料コード.特例_薬剤服用歴管理指導科1_他の薬剤師_手帳_剤_0日超;
						case 薬学管理料Types.調剤済薬剤服薬中患者服薬情報等評価_３月以内再度処方箋以外:
							return 薬学管理料コード.特例_薬剤服用歴管理指導科1_他の薬剤師_手帳_剤_7日;
					}
					break;

				case 薬学管理料Types.新型コロナウィルス:
					switch (this.Selected服薬管理指導料?.ID)
					{
						case 薬学管理料Types.調剤済薬剤服薬中患者服薬情報等評価_３月以内再度処方箋_手帳あり:
							return 薬学管理料コード.新型コロナウィルス_薬剤服用歴管理指導科1_手帳_剤_0日;
						case 薬学管理料Types.調剤済薬剤服薬中患者服薬情報等評価_３月以内再度処方箋_手帳なし:
							return 薬学管理料コード.新型コロナウィルス_薬剤服用歴管理指導科1_手帳_剤_0日超;
						case 薬学管理料Types.調剤済薬剤服薬中患者服薬情報等評価_３月以内再度処方箋以外:
							return 薬学管理料コード.新型コロナウィルス_薬剤服用歴管理指導科1_手帳_剤_7日;
					}
					break;

				case 薬学管理料Types.新型コロナウィルス_情報通信機器:
					switch (this.Selected服薬管理指導料?.ID)
					{
						case 薬学管理料Types.調剤済薬剤服薬中患者服薬情報等評価_３月以内再度処方箋_手帳あり:
							return 薬学管理料コード.特例_薬剤服用歴管理指導科1_情報通信機器_手帳_剤_0日;
						case 薬学管理料Types.調剤済薬剤服薬中患者服薬情報等評価_３月以内再度処方箋_手帳なし:
							return 薬学管理料コード.特例_薬剤服用歴管理指導科1_情報通信機器_手帳_剤_0日超;
						case 薬学管理料Types.調剤済薬剤服薬中患者服薬情報等評価_３月以内再度処方箋以外:
							return 薬学管理料コード.特例_薬剤服用歴管理指導科1_情報通信機器_手帳_剤_7日;
					}
					break;
			}
			// Variant and choice pairs without their own code, such as かかりつけ with 特養訪問, end here
			// and use the code of the choice alone.
			return Get服薬管理指導料コード(this.Selected服薬管理指導料?.ID);
		}

		/// <summary>
		/// Maps a choice ID to its base master code; any other ID, including null for （なし）, gives
		/// null.
		/// </summary>
		private 薬学管理料コード? Get服薬管理指導料コード(薬学管理料Types? id)
		{
			switch (id)
			{
				case 薬学管理料Types.調剤済薬剤服薬中患者服薬情報等評価_３月以内再度処方箋_手帳あり:
					return 薬学管理料コード.薬剤服用歴管理指導科1_通常_手帳_剤_0日;
				case 薬学管理料Types.調剤済薬剤服薬中患者服薬情報等評価_３月以内再度処方箋_手帳なし:
					return 薬学管理料コード.薬剤服用歴管理指導科1_通常_手帳_剤_0日超;
				case 薬学管理料Types.調剤済薬剤服薬中患者服薬情報等評価_３月以内再度処方箋以外:
					return 薬学管理料コード.薬剤服用歴管理指導科1_通常_手帳_剤_7日;
				case 薬学管理料Types.服薬状況等のかかりつけ薬剤師指導料:
					return 薬学管理料コード.薬剤服用歴管理指導科1_かかりつけ;
				case 薬学管理料Types.服薬状況等のかかりつけ薬剤師包括管理料:
					return 薬学管理料コード.薬剤服用歴管理指導科1_包括;
				case 薬学管理料Types.在宅患者訪問薬剤管理指導_単一建物診療患者_１人:
					return 薬学管理料コード.薬剤服用歴管理指導科1_訪問_集合_１人;
				case 薬学管理料Types.在宅患者訪問薬剤管理指導_単一建物診療患者_２人以上９人以下:
					return 薬学管理料コード.薬剤服用歴管理指導科1_訪問_集合_2人上から9人以下;
				case 薬学管理料Types.在宅患者訪問薬剤管理指導_単一建物診療患者_１０人以上:
					return 薬学管理料コード.薬剤服用歴管理指導科1_訪問_集合_10人以上;
				case 薬学管理料Types.在宅患者オンライン薬剤管理指導:
					return 薬学管理料コード.在宅患者オンライン薬剤管理指導料;
				case 薬学管理料Types.在宅患者緊急訪問薬剤管理指導_指導に係る疾患の急変に伴うもの:
					return 薬学管理料コード.在宅患者緊急訪問薬剤管理指導料_指導;
				case 薬学管理料Types.在宅患者緊急訪問薬剤管理指導_その他:
					return 薬学管理料コード.在宅患者緊急訪問薬剤管理指導料_その他;
				case 薬学管理料Types.在宅患者緊急訪問薬剤管理指導_オンライン:
					return 薬学管理料コード.在宅患者緊急オンライン薬剤管理指導料;
				case 薬学管理料Types.在宅患者緊急時等共同指導料:
					return 薬学管理料コード.在宅患者緊急時等共同指導料;
				case 薬学管理料Types.新型コロナウイルス_服薬管理指導料_電話_手帳あり:
					return 薬学管理料コード.新型コロナウイルス_薬剤服用歴管理指導科1_電話等_手帳_剤_0日;
				case 薬学管理料Types.新型コロナウイルス_服薬管理指導料_電話_手帳なし:
					return 薬学管理料コード.新型コロナウイルス_薬剤服用歴管理指導科1_電話等_手帳_剤_0日超;
				case 薬学管理料Types.新型コロナウイルス_服薬管理指導料_電話_３月外:
					return 薬学管理料コード.新型コロナウイルス_薬剤服用歴管理指導科1_電話等_手帳_剤_7日;
				case 薬学管理料Types.新型コロナウイルス_在宅緊急_対面:
					return 薬学管理料コード.新型コロナウイルス_在宅患者緊急訪問薬剤管理指導料_指導;
				case 薬学管理料Types.新型コロナウイルス_在宅緊急_電話等:
					return 薬学管理料コード.新型コロナウイルス_在宅患者緊急訪問薬剤管理指導料_その他;
				case 薬学管理料Types.在宅患者緊急オンライン薬剤管理指導_特例_10月以降:
					return 薬学管理料コード.特例_在宅患者緊急オンライン薬剤管理指導料_１０月以降;
			}
			return null;
		}

		/// <summary>
		/// Groups the current choice as outpatient, home visit or home emergency; with （なし） or any
		/// other choice all three flags stay false and only the check-to-check exclusions apply.
		/// </summary>
		private void UpdateCheckEnables()
		{
			bool is外来 = false;
			bool is在宅訪問 = false;
			bool is在宅緊急 = false;
			switch (this.Selected服薬管理指導料?.ID)
			{
				case 薬学管理料Types.調剤済薬剤服薬中患者服薬情報等評価_３月以内再度処方箋_手帳あり:
				case 薬学管理料Types.調剤済薬剤服薬中患者服薬情報等評価_３月以内再度処方箋以外:
				case 薬学管理料Types.調剤済薬剤服薬中患者服薬情報等評価_３月以内再度処方箋_手帳なし:
					is外来 = true;
					break;
				case 薬学管理料Types.在宅患者訪問薬剤管理指導_単一建物診療患者_１人:
				case 薬学管理料Types.在宅患者訪問薬剤管理指導_単一建物診療患者_２人以上９人以下:
				case 薬学管理料Types.在宅患者訪問薬剤管理指導_単一建物診療患者_１０人以上:
				case 薬学管理料Types.在宅患者オンライン薬剤管理指導:
					is在宅訪問 = true;
					break;
				case 薬学管理料Types.在宅患者緊急訪問薬剤管理指導_指導に係る疾患の急変に伴うもの:
				case 薬学管理料Types.在宅患者緊急時等共同指導料:
				case 薬学管理料Types.在宅患者緊急訪問薬剤管理指導_その他:
				case 薬学管理料Types.在宅患者緊急訪問薬剤管理指導_オンライン:
					is在宅緊急 = true;
					break;
			}

			// 乳幼児服薬指導加算 and 小児特定加算 exclude each other, and 乳幼児服薬指導加算 is also off for home choices.
			this.乳幼児服薬指導加算.IsEnabled = !is在宅訪問 && !is在宅緊急 && !this.小児特定加算.IsChecked;
			this.小児特定加算.IsEnabled = !this.乳幼児服薬指導加算.IsChecked;
			// At most one of the four 重複 checks can be ticked; the outpatient pair is off for home
			// choices and the 在宅 pair is off for outpatient choices. Example: with an outpatient
			// choice, ticking 重複相互加算_残薬 disables the other three.
			this.重複相互加算_残薬以外.IsEnabled = !is在宅訪問 && !is在宅緊急 && !this.重複相互加算_残薬.IsChecked && !this.在宅重複相互_残薬以外.IsChecked && !this.在宅重複相互_残薬.IsChecked;
			this.重複相互加算_残薬.IsEnabled = !is在宅訪問 && !is在宅緊急 && !this.重複相互加算_残薬以外.IsChecked && !this.在宅重複相互_残薬以外.IsChecked && !this.在宅重複相互_残薬.IsChecked;
			this.在宅重複相互_残薬以外.IsEnabled = !is外来 && !this.重複相互加算_残薬.IsChecked && !this.重複相互加算_残薬以外.IsChecked && !this.在宅重複相互_残薬.IsChecked;
			this.在宅重複相互_残薬.IsEnabled = !is外来 && !this.重複相互加算_残薬.IsChecked && !this.重複相互加算_残薬以外.IsChecked && !this.在宅重複相互_残薬以外.IsChecked;
			this.外来服薬支援料１.IsEnabled = !is在宅訪問;
			this.服用薬剤調整支援料２イ.IsEnabled = !this.服用薬剤調整支援料２ロ.IsChecked;
			this.服用薬剤調整支援料２ロ.IsEnabled = !this.服用薬剤調整支援料２イ.IsChecked;

			var checks = new[]
			{
				this.乳幼児服薬指導加算,
				this.小児特定加算,
				this.重複相互加算_残薬以外,
				this.重複相互加算_残薬,
				this.在宅重複相互_残薬以外,
				this.在宅重複相互_残薬,
				this.外来服薬支援料１,
				this.服用薬剤調整支援料２イ,
				this.服用薬剤調整支援料２ロ,
			};
			// A disabled check is forced off so SaveToModel never writes 1 for it; the change
			// re-enters this method through the check's PropertyChanged handler.
			foreach (var check in checks)
			{
				if (!check.IsEnabled)
				{
					check.IsChecked = false;
				}
			}
		}

		/// <summary>
		/// Maps a master add-on row to a checkbox. Several codes share one ID, and the 乳幼児服薬指導加算
		/// and 小児特定加算 rows return the shared fields so their state and exclusion rules carry across
		/// rebuilds.
		/// </summary>
		private 薬学管理料Check Create服薬管理指導料加算Check(C調剤行為マスター 加算)
		{
			switch ((薬学管理料コード)加算.調剤行為コード)
			{
				// 麻薬管理指導加算
				case 薬学管理料コード.麻薬_薬剤服用歴管理指導料1_訪問_集合_１人_麻薬管理指導加算:
				case 薬学管理料コード.麻薬_薬剤服用歴管理指導料_かかりつけ薬剤師_麻薬管理指導加算:
				case 薬学管理料コード.麻薬_薬剤服用歴管理指導料_2:
				case 薬学管理料コード.麻薬_薬剤服用歴管理指導科1_訪問_集合_10人以上_麻薬管理指導加算:
				case 薬学管理料コード.麻薬_薬剤服用歴管理指導料_包括_麻薬管理指導加算:
				case 薬学管理料コード.麻薬_薬剤服用歴管理指導料1_訪問_集合_2人上から9人以下_麻薬管理指導加算:
				case 薬学管理料コード.麻薬_情報通信機器を用いた場合_情報通信機器_包括:
				case 薬学管理料コード.麻薬_情報通信機器を用いた場合_麻薬管理指導加算:
					return new 薬学管理料Check(薬学管理料Types.麻薬管理指導, "麻薬管理指導加算", null, "22");

				case 薬学管理料コード.乳幼児_薬剤服用歴管理指導科1_通常_手帳_剤_0日_乳幼児服薬指導加算:
				case 薬学管理料コード.乳幼児_薬剤服用歴管理指導_かかりつけ_乳幼児服薬指導加算:
				case 薬学管理料コード.乳幼児_情報通信機器を用いた場合_手帳_包括_乳幼児服薬指導加算:
					return this.乳幼児服薬指導加算;

				case 薬学管理料コード.乳幼児加算_手帳_剤_0日以内:
				case 薬学管理料コード.乳幼児加算_手帳_剤_0日超7日以内:
				case 薬学管理料コード.乳幼児加算_手帳_剤_7日超:
					// Both branches use 薬学管理料Types.乳幼児加算 and differ only in the point text, 100 or
					// 12, set by which master row produced the check.
					return new 薬学管理料Check(薬学管理料Types.乳幼児加算, "乳幼児加算", null, "100");
				case 薬学管理料コード.乳幼児加算_かかりつけ:
				case 薬学管理料コード.乳幼児加算_包括:
					return new 薬学管理料Check(薬学管理料Types.乳幼児加算, "乳幼児加算", null, "12");

				case 薬学管理料コード.小児_薬剤服用歴管理指導科1_通常_手帳_剤_0日_小児特定加算:
				case 薬学管理料コード.小児_薬剤服用歴管理指導科1_通常_手帳_剤_0日超5日以内_小児特定加算:
				case 薬学管理料コード.小児_薬剤服用歴管理指導科1_通常_手帳_剤_5日超_小児特定加算:
				case 薬学管理料コード.小児_薬剤服用歴管理指導_かかりつけ_小児特定加算:
				case 薬学管理料コード.小児_情報通信機器を用いた場合_手帳_包括_小児特定加算:
				case 薬学管理料コード.小児_薬剤服用歴管理指導科1_訪問_集合_1人_小児特定加算:
				case 薬学管理料コード.小児_薬剤服用歴管理指導科1_訪問_集合_2人上から9人以下_小児特定加算:
					return this.小児特定加算;

				case 薬学管理料コード.特定薬剤_薬剤服用歴管理指導料1_訪問_集合_１人_特定薬剤管理指導加算:
				case 薬学管理料コード.特定薬剤_薬剤服用歴管理指導料_かかりつけ_特定薬剤管理指導加算:
				case 薬学管理料コード.特定薬剤_情報通信機器を用いた場合_特定薬剤管理指導加算:
					return new 薬学管理料Check(薬学管理料Types.特定薬剤管理指導加算1, "特定薬剤管理指導加算1", null, "10");
				case 薬学管理料コード.特定薬剤_薬剤服用歴管理指導料1_訪問_集合_10人以上_特定薬剤管理指導加算:
				case 薬学管理料コード.特定薬剤_薬剤服用歴管理指導料_包括_特定薬剤管理指導加算:
				case 薬学管理料コード.特定薬剤_薬剤服用歴管理指導料1_訪問_集合_2人上から9人以下_特定薬剤管理指導加算:
					return new 薬学管理料Check(薬学管理料Types.特定薬剤管理指導加算2, "特定薬剤管理指導加算2", null, "100");
				case 薬学管理料コード.吸入薬_薬剤服用歴管理指導科1_訪問_集合_１人_吸入薬指導加算:
				case 薬学管理料コード.吸入薬_情報通信機器を用いた場合_吸入薬指導加算:
					return new 薬学管理料Check(薬学管理料Types.吸入薬指導加算, "吸入薬指導加算", null, "30");
				case 薬学管理料コード.調剤後薬剤_薬剤服用歴管理指導科1_訪問_集合_１人_調剤後薬剤管理指導加算:
				case 薬学管理料コード.調剤後_情報通信機器を用いた場合_調剤後薬剤管理指導加算:
					return new 薬学管理料Check(薬学管理料Types.調剤後薬剤管理指導加算, "調剤後薬剤管理指導加算", null, "60");

				case 薬学管理料コード.持続注射_薬剤服用歴管理指導料1_訪問_集合_１人_麻薬管理指導加算_在宅医療用麻薬持続注射療法加算:
				case 薬学管理料コード.注射_薬剤服用歴管理指導料_かかりつけ_麻薬管理指導加算_在宅医療用麻薬持続注射療法加算:
				case 薬学管理料コード.持続注射_情報通信機器_麻薬管理指導加算_在宅医療用麻薬持続注射療法加算:
					return new 薬学管理料Check(薬学管理料Types.在宅患者医療用麻薬持続注射療法加算, "在宅患者医療用麻薬持続注射療法加算", null, "250");

				case 薬学管理料コード.中心静脈_薬剤服用歴管理指導料1_訪問_集合_１人_麻薬管理指導加算_在宅中心静脈栄養法加算:
				case 薬学管理料コード.中心静脈_薬剤服用歴管理指導料_かかりつけ_麻薬管理指導加算_在宅中心静脈栄養法加算:
				case 薬学管理料コード.中心静脈_情報通信機器_麻薬管理指導加算_在宅中心静脈栄養法加算:
					return new 薬学管理料Check(薬学管理料Types.在宅中心静脈栄養法加算, "在宅中心静脈栄養法加算", null, "150");

				case 薬学管理料コード.新型コロナウイルス_麻薬_薬剤服用歴管理指導料1_訪問_集合_１人_麻薬管理指導加算:
					return new 薬学管理料Check(薬学管理料Types.新型コロナウイルス_麻薬管理指導, "麻薬管理指導加算（臨コ）", "新型コロナウイルス感染症に係る臨時扱い", "22");
				case 薬学管理料コード.新型コロナウイルス_麻薬_特定薬剤_薬剤服用歴管理指導料1_訪問_集合_１人_特定薬剤管理指導加算1:
					return new 薬学管理料Check(薬学管理料Types.新型コロナウイルス_特定薬剤管理指導加算1, "特定薬剤管理指導加算1（臨コ）", "新型コロナウイルス感染症に係る臨時扱い", "10");
				case 薬学管理料コード.新型コロナウイルス_特定薬剤_薬剤服用歴管理指導料1_訪問_集合_１人_特定薬剤管理指導加算2:
					return new 薬学管理料Check(薬学管理料Types.新型コロナウイルス_特定薬剤管理指導加算2, "特定薬剤管理指導加算2（臨コ）", "新型コロナウイルス感染症に係る臨時扱い", "100");
				case 薬学管理料コード.新型コロナウイルス_乳幼児_薬剤服用歴管理指導科1_訪問_集合_１人_乳幼児服薬指導加算:
					return new 薬学管理料Check(薬学管理料Types.新型コロナウイルス_乳幼児服薬指導加算, "乳幼児服薬指導加算（臨コ）", "新型コロナウイルス感染症に係る臨時扱い", "12");
				case 薬学管理料コード.新型コロナウイルス_小児_薬剤服用歴管理指導科1_訪問_集合_１人_小児特定加算:
					return new 薬学管理料Check(薬学管理料Types.新型コロナウイルス_小児特定加算, "小児特定加算（臨コ）", "新型コロナウイルス感染症に係る臨時扱い", "450");
				case 薬学管理料コード.新型コロナウイルス_吸入薬_薬剤服用歴管理指導科1_訪問_集合_１人_吸入薬指導加算:
					return new 薬学管理料Check(薬学管理料Types.新型コロナウイルス_吸入薬指導加算, "吸入薬指導加算（臨コ）", "新型コロナウイルス感染症に係る臨時扱い", "30");
				case 薬学管理料コード.新型コロナウイルス_調剤後薬剤_薬剤服用歴管理指導科1_訪問_集合_１人_調剤後薬剤管理指導加算:
					return new 薬学管理料Check(薬学管理料Types.新型コロナウイルス_調剤後薬剤管理指導加算, "調剤後薬剤管理指導加算（臨コ）", "新型コロナウイルス感染症に係る臨時扱い", "60");

				case 薬学管理料コード.特例_麻薬_薬剤服用歴管理指導料1_訪問_集合_１人_麻薬管理指導加算:
				case 薬学管理料コード.特例_麻薬_情報通信機器_麻薬管理指導加算:
					return new 薬学管理料Check(薬学管理料Types.新型コロナウイルス_麻薬管理指導, "麻薬管理指導加算（特例）", "新型コロナウイルス感染症に係る特例扱い", "22");
				case 薬学管理料コード.特例_特定薬剤_薬剤服用歴管理指導料1_訪問_集合_１人_特定薬剤管理指導加算1:
				case 薬学管理料コード.特例_特定薬剤_情報通信機器_特定薬剤管理指導加算1:
					return new 薬学管理料Check(薬学管理料Types.新型コロナウイルス_特定薬剤管理指導加算1, "特定薬剤管理指導加算1（特例）", "新型コロナウイルス感染症に係る特例扱い", "10");
				case 薬学管理料コード.特例_特定薬剤_薬剤服用歴管理指導料1_訪問_集合_１人_特定薬剤管理指導加算2:
				case 薬学管理料コード.特例_特定薬剤_情報通信機器_特定薬剤管理指導加算2:
					return new 薬学管理料Check(薬学管理料Types.新型コロナウイルス_特定薬剤管理指導加算2, "特定薬剤管理指導加算2（特例）", "新型コロナウイルス感染症に係る特例扱い", "100");
				case 薬学管理料コード.特例_乳幼児_薬剤服用歴管理指導科1_訪問_集合_１人_乳幼児服薬指導加算:
				case 薬学管理料コード.特例_乳幼児_情報通信機器_乳幼児服薬指導加算:
					return new 薬学管理料Check(薬学管理料Types.新型コロナウイルス_乳幼児服薬指導加算, "乳幼児服薬指導加算（特例）", "新型コロナウイルス感染症に係る特例扱い", "12");
				case 薬学管理料コード.特例_小児_薬剤服用歴管理指導科1_訪問_集合_１人_小児特定加算:
					return new 薬学管理料Check(薬学管理料Types.新型コロナウイルス_小児特定加算, "小児特定加算（特例）", "新型コロナウイルス感染症に係る特例扱い", "450");
				case 薬学管理料コード.特例_吸入薬_薬剤服用歴管理指導科1_訪問_集合_１人_吸入薬指導加算:
				case 薬学管理料コード.特例_吸入薬_情報通信機器_吸入薬指導加算:
					return new 薬学管理料Check(薬学管理料Types.新型コロナウイルス_吸入薬指導加算, "吸入薬指導加算（特例）", "新型コロナウイルス感染症に係る特例扱い", "30");
				case 薬学管理料コード.特例_調剤後薬剤_薬剤服用歴管理指導科1_訪問_集合_１人_調剤後薬剤管理指導料:
				case 薬学管理料コード.特例_調剤後薬剤_情報通信機器_調剤後薬剤管理指導料:
					return new 薬学管理料Check(薬学管理料Types.新型コロナウイルス_調剤後薬剤管理指導加算, "調剤後薬剤管理指導加算（特例）", "新型コロナウイルス感染症に係る特例扱い", "60");

				default:
					// An unmapped code throws, which propagates out of the selection setter that
					// triggered the rebuild.
					throw new ArgumentException(((薬学管理料コード)加算.調剤行為コード).ToString());
			}
		}

		public IEnumerable<I薬学管理料Check> 服薬管理指導料加算List
		{
			get => this._服薬管理指導料加算List;
			set => this.SetProperty(ref this._服薬管理指導料加算List, value);
		}
		private IEnumerable<I薬学管理料Check> _服薬管理指導料加算List = null;

		#endregion

		private readonly 薬学管理料Check 乳幼児服薬指導加算 = new(薬学管理料Types.乳幼児服薬指導加算, "乳幼児服薬指導加算", null, "12");

		private readonly 薬学管理料Check 小児特定加算 = new(薬学管理料Types.小児特定加算, "小児特定加算", null, "450");

		private readonly 薬学管理料Check 重複相互加算_残薬以外 = new(薬学管理料Types.重複相互加算_残薬以外, "重複投薬・相互作用等防止加算イ（残薬調整以外）", "残薬調整に係るもの以外の場合", "40");

		private readonly 薬学管理料Check 重複相互加算_残薬 = new(薬学管理料Types.重複相互加算_残薬, "重複投薬・相互作用等防止加算ロ（残薬調整）", "残薬調整に係るものの場合", "30");

		private readonly 薬学管理料Check 在宅重複相互_残薬以外 = new(薬学管理料Types.在宅重複相互_残薬以外, "在宅患者重複投薬・相互作用等防止管理料イ（残薬調整以外）", "残薬調整に係るもの以外の場合", "40");

		private readonly 薬学管理料Check 在宅重複相互_残薬 = new(薬学管理料Types.在宅重複相互_残薬, "在宅患者重複投薬・相互作用等防止管理料ロ（残薬調整）", "残薬調整に係るものの場合", "30");

		private readonly 薬学管理料Check 外来服薬支援料１ = new(薬学管理料Types.外来服薬支援料１, "外来服薬支援料１", null, "185");

		private readonly 薬学管理料Check 服用薬剤調整支援料２イ = new(薬学管理料Types.服用薬剤調整支援料２_イ, "服用薬剤調整支援料２（イ）", "施設基準を満たす場合", "110");

		private readonly 薬学管理料Check 服用薬剤調整支援料２ロ = new(薬学管理料Types.服用薬剤調整支援料２_ロ, "服用薬剤調整支援料２（ロ）", "施設基準を満たさない場合", "90");

		/// <summary>
		/// Built once and cached; it reuses five shared checks so the enable rules also apply here.
		/// </summary>
		public IEnumerable<I薬学管理料Check> その他薬学管理料List
		{
			get
			{
				if (this._その他薬学管理料List == null)
				{
					List<薬学管理料Check> list = new()
					{
						this.外来服薬支援料１,
						new 薬学管理料Check(薬学管理料Types.服用薬剤調整支援料１, "服用薬剤調整支援料１", null, "125"),
						this.服用薬剤調整支援料２イ,
						this.服用薬剤調整支援料２ロ,
						new 薬学管理料Check(薬学管理料Types.退院時共同指導料,"退院時共同指導料", null, "600"),
						new 薬学管理料Check(薬学管理料Types.服薬情報等提供料１,"服薬情報等提供料１", "保険医療機関の求めがあった場合", "30"),
						new 薬学管理料Check(薬学管理料Types.服薬情報等提供料２,"服薬情報等提供料２", "患者若しくはその家族等の求めがあった場合", "20"),
						new 薬学管理料Check(薬学管理料Types.服薬情報等提供料３,"服薬情報等提供料３", "入院前の患者に係る保険医療機関の求めがあった場合", "50"),
						this.在宅重複相互_残薬以外,
						this.在宅重複相互_残薬,
						new 薬学管理料Check(薬学管理料Types.経管投薬支援料,"経管投薬支援料", null, "100"),
						new 薬学管理料Check(薬学管理料Types.在宅患者調剤加算,"在宅患者調剤加算", null, "15"), };

					// The label and tooltip of the 服薬情報等提供料１特例 entry follow the 調剤日 at first
					// build; with no 受付 loaded the comparison is false and the 臨コ wording is used.
					// Both forms share one ID.
					if (this.m_受付?.調剤日 >= new DateTime(2023, 5, 8))
					{
						list.Add(new 薬学管理料Check(薬学管理料Types.服薬情報等提供料１特例,"服薬情報等提供料１（特例）", "新型コロナウイルス感染症に係る特例扱い。保険医療機関の求めがあった場合", "30"));
					}
					else
					{
						list.Add(new 薬学管理料Check(薬学管理料Types.服薬情報等提供料１特例,"服薬情報等提供料１（臨コ）", "新型コロナウイルス感染症に係る臨時扱い。保険医療機関の求めがあった場合", "30"));
					}

					this._その他薬学管理料List = list.ToArray();
				}
				return this._その他薬学管理料List;
			}
		}
		private 薬学管理料Check[] _その他薬学管理料List;

		#endregion

		public ICommand CloseCommand { get => this.closeCommand; }
		private readonly RelayCommand<bool> closeCommand;

		/// <summary>
		/// Cancel (false) can always run; OK needs HasErrors to be false.
		/// </summary>
		private bool CanExecuteClose(bool dialogResult)
		{
			return !dialogResult || !this.HasErrors;
		}

		private void ExecuteClose(bool dialogResult)
		{
			if (dialogResult)
			{
				// Even when OK can run, the first error message is shown and the dialog stays
				// open.
				if (this.GetFirstError() is string message)
				{
					this.Messenger.Send(new MessageBoxMessage(message), this.Token);
					return;
				}
			}

			// Both messages go out under this view model's Token, so only the listener registered
			// for that token receives them.
			this.Messenger.Send(new DialogResultMessage(dialogResult), this.Token);
		}

		#region

		/// <summary>
		/// Without a loaded 受付 the R04改定 master is used; otherwise the revision comes from the 調剤日.
		/// </summary>
		private 改定 改定 => this.m_受付 == null ? 改定.R04改定 : Util.Get改定(this.m_受付.調剤日);

		private bool is調剤管理料算定;
		public bool Is調剤管理料算定
		{
			get => this.is調剤管理料算定;
			set => this.SetProperty(ref this.is調剤管理料算定, value);
		}

		/// <summary>
		/// Built lazily from the children of the 在宅患者調剤加算 master entry, skipping names containing
		/// 在宅基幹 and rows that are not 加算点数; rows with no mapping become null and are dropped.
		/// LoadFromModel clears the cache so it is rebuilt for each 受付.
		/// </summary>
		public IEnumerable<I薬学管理料Check> 調剤管理料加算List
		{
			get
			{
				if (this._調剤管理料加算List == null)
				{
					var root = C調剤行為マスター.FromCode(薬学管理料コード.在宅患者調剤加算, this.改定);
					this._調剤管理料加算List = root.子List
						.Where(x => !x.漢字名称.Contains("在宅基幹") && x.時間加算区分 == 時間加算区分コード.加算点数)
						.OrderBy(x => x.注加算.連番).ThenBy(x => this.調剤管理料加算Order(x.漢字名称))
						.Select(x => this.Create調剤管理料加算Check(x))
						.Where(x => (x != null))
						.ToList();
				}
				return this._調剤管理料加算List;
			}
		}
		private IEnumerable<I薬学管理料Check> _調剤管理料加算List = null;

		/// <summary>
		/// Produces only a sort key for ThenBy; the displayed text is unchanged. Example: a name
		/// starting with 調剤管理加算 and containing ２回目以降 gets ロ inserted after that prefix, so it sorts
		/// after the イ entry.
		/// </summary>
		private string 調剤管理料加算Order(string name)
		{
			if (!name.StartsWith("調剤管理加算"))
			{
				return name;
			}

			if (name.Contains("始めて"))
			{
				name = name.Replace("調剤管理加算", "調剤管理加算イ");
			}
			if (name.Contains("２回目以降"))
			{
				name = name.Replace("調剤管理加算", "調剤管理加算ロ");
			}
			return name;
		}

		/// <summary>
		/// The point text defaults to the master value from Get点数. The two 重複 rows return the
		/// shared fields that UpdateCheckEnables governs.
		/// </summary>
		private 薬学管理料Check Create調剤管理料加算Check(C調剤行為マスター 加算)
		{
			var 点数 = 加算.Get点数().ToString();
			switch ((薬学管理料コード)加算.調剤行為コード)
			{
				case 薬学管理料コード.麻薬_在宅患者調剤加算_重複投薬_残薬以外:
				case 薬学管理料コード.新型_在宅患者調剤加算_重複投薬_残薬以外:
					return this.重複相互加算_残薬以外;
				case 薬学管理料コード.麻薬_在宅患者調剤加算_重複投薬_残薬:
				case 薬学管理料コード.新型_在宅患者調剤加算_重複投薬_残薬:
					return this.重複相互加算_残薬;

				case 薬学管理料コード.麻薬_調剤管理加算_初めて:
				case 薬学管理料コード.新型_調剤管理加算_初めて:
					return new 薬学管理料Check(薬学管理料Types.調剤管理加算_初めて, "調剤管理加算イ（初めて処方箋を持参した場合）", "初めて処方箋を持参した場合", "3");

				case 薬学管理料コード.麻薬_調剤管理加算_２回目以降:
				case 薬学管理料コード.新型_調剤管理加算_２回目以降:
					return new 薬学管理料Check(薬学管理料Types.調剤管理加算_追加, "調剤管理加算ロ（２回目以降・変更追加した場合）", "２回目以降に処方箋を持参した場合であって処方内容の変更により薬剤の変更又は追加があった場合", "3");

				case 薬学管理料コード.麻薬_調剤管理加算_オンライン資格確認あり_医療情報取得加算_あり:
				case 薬学管理料コード.新型__調剤管理加算_オンライン資格確認あり_医療情報取得_あり:
					return new 薬学管理料Check(薬学管理料Types.電子的保健医療情報活用加算, "電子的保健医療情報活用加算", null, "3");

				case 薬学管理料コード.麻薬_調剤管理加算_オンライン資格確認あり_医療情報取得加算_なし:
				case 薬学管理料コード.新型__調剤管理加算_オンライン資格確認あり_医療情報取得_なし:
					return new 薬学管理料Check(薬学管理料Types.電子的保健医療情報活用加算薬剤情報困難, "電子的保健医療情報活用加算（薬剤情報が困難な場合）", null, "1");

				case 薬学管理料コード.臨時_医療情報_体制_情報通信機器_保医発_イ_麻薬:
				case 薬学管理料コード.臨時_医療情報_体制_情報通信機器_保医発_イ:
					// For the 特例 target the point text is overridden to 4; otherwise the master
					// value is kept.
					if (C調剤基本料加算.Is地域支援体制加算特例対象(this.m_受付))
					{
						点数 = "4";
					}
					return new 薬学管理料Check(薬学管理料Types.医療情報_体制_情報通信機器_１, "医療情報・システム基盤整備体制充実加算１", null, 点数);
				case 薬学管理料コード.臨時_医療情報_体制_情報通信機器_保医発_ハ_麻薬:
				case 薬学管理料コード.臨時_医療情報_体制_情報通信機器_保医発_ハ:
					return new 薬学管理料Check(薬学管理料Types.医療情報_体制_情報通信機器_２, "医療情報・システム基盤整備体制充実加算２", null, "1");

				default:
					// Unmapped rows show an error dialog on each rebuild and return null, which
					// the Where clause in 調剤管理料加算List drops.
					RPPMAN.Views.ErrorDialog.Show("調剤管理料加算「{0}」({1})に対する判定が実装されていません。", 加算.漢字名称, 加算.調剤行為コード);
					return null;
			}
		}

		#endregion

		/// <summary>
		/// The display text is mutable so UpdateText can switch wording; ToString returns it, which
		/// is what a bound list shows.
		/// </summary>
		public class 薬学管理料Choice : I薬学管理料Choice
		{
			private string text;

			public 薬学管理料Types? ID { get; }

			public string ToolTip { get; private set; }

			public string 点数 { get; }

			public 薬学管理料Choice(薬学管理料Types? id, string text, string toolTip = null, string 点数 = "-")
			{
				this.ID = id;
				this.text = text;
				this.ToolTip = toolTip;
				this.点数 = 点数;
			}

			public override string ToString()
			{
				return this.text;
			}

			/// <summary>
			/// Replaces every 臨コ with 特例 on or after the cut-off, or the reverse before it, and
			/// does the same for the tooltip wording.
			/// </summary>
			public void UpdateText(DateTime 調剤日)
			{
				if (調剤日 >= new DateTime(2023, 5, 8))
				{
					this.text = this.text.Replace("臨コ", "特例");
					if (this.ToolTip != null)
					{
						this.ToolTip = this.ToolTip.Replace("臨時扱い", "特例扱い");
					}
				}
				else
				{
					this.text = this.text.Replace("特例", "臨コ");
					if (this.ToolTip != null)
					{
						this.ToolTip = this.ToolTip.Replace("特例扱い", "臨時扱い");
					}
				}
			}
		}

		/// <summary>
		/// A checkbox item with its own change notification; constructed with a null messenger, and
		/// IsEnabled starts true until UpdateCheckEnables decides otherwise.
		/// </summary>
		public class 薬学管理料Check : ViewModelBase, I薬学管理料Check
		{
			public 薬学管理料Types ID { get; }

			public string Text { get; }

			public string ToolTip { get; }

			public string 点数 { get; }

			public 薬学管理料Check(薬学管理料Types id, string text, string toolTip = null, string 点数 = "-") : base(null)
			{
				this.ID = id;
				this.Text = text;
				this.ToolTip = toolTip;
				this.点数 = 点数;
				this.IsEnabled = true;
			}

			private bool isChecked;
			public bool IsChecked
			{
				get => this.isChecked;
				set => this.SetProperty(ref this.isChecked, value);
			}

			private bool isEnabled;
			public bool IsEnabled
			{
				get => this.isEnabled;
				set => this.SetProperty(ref this.isEnabled, value);
			}
		}
	}
}
