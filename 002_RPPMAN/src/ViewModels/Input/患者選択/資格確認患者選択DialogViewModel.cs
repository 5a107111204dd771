/*
 * Drives the dialog where a patient is picked, created or edited to match a
 * qualification-confirmation result. Set資格確認結果 stores the response and builds the qualification
 * list. Selecting a qualification clears the search, filters the patient view to that birthdate
 * and tries to auto-select a single matching patient. Selected is the current item of a filtered
 * ICollectionView over the patient list, and its 患者 feeds the embedded edit control. IsEditing
 * gates the commands, and closing with true may open the result-reflect dialog before the dialog
 * result is sent.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models.資格確認;
using RPPMAN.Views.Input;
using SimpleInjector;
using SimpleInjector.Lifestyles;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Forms;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using RPPMAN.Views;

namespace RPPMAN.ViewModels.Input.患者選択
{
	public class 資格確認患者選択DialogViewModel : ViewModelBase, I資格確認患者選択DialogViewModel
	{
		private readonly Func<IMedicalTicketDialogViewModel> createMedicalTicketDialogViewModel;

		private 資格確認Response response;
		private IEnumerable<I資格ViewModel> _資格List;

		public 資格確認患者選択DialogViewModel(IMessenger messenger, Func<IMedicalTicketDialogViewModel> createMedicalTicketDialogViewModel) : base(messenger)
		{
			this.createMedicalTicketDialogViewModel = createMedicalTicketDialogViewModel;

			_患者List = new 患者ViewModelList(Messenger);

			患者新規Command = new RelayCommand(Execute患者新規, CanExecute患者新規);
			患者編集Command = new RelayCommand(Execute患者編集, CanExecute患者編集);
			患者登録Command = new RelayCommand(Execute患者登録, CanExecute患者登録);
			患者中止Command = new RelayCommand(Execute患者中止, CanExecute患者中止);

			CloseCommand = new RelayCommand<bool>(ExecuteClose, CanExecuteClose);

			EditCommand = new RelayCommand(ExecuteEdit, CanExecuteEdit);
			CancelCommand = new RelayCommand(ExecuteCancel, CanExecuteCancel);

			ShowTicketCommand = new RelayCommand(ExecuteShowTicket, CanExecuteShowTicket);

			editControl.基準日 = DateTime.Today;
			IsEditing = false;

			_患者ListView = CollectionViewSource.GetDefaultView(_患者List);
			// Every selection change resets the "no patient" error, which blocks closing with true
			// through HasErrors. A null 患者 here also clears the edit control.
			_患者ListView.CurrentChanged += (_, e) =>
			{
				OnPropertyChanged(nameof(Selected));
				ClearError(nameof(Selected));
				if (Selected?.患者 == null)
				{
					SetError("患者が選択されていません。", nameof(Selected));
				}
				editControl.DataSource = Selected?.患者;
				NotifyCanExecuteChanged(患者編集Command);
				NotifyCanExecuteChanged(EditCommand);
			};

			// Typing into Search refilters at once. Setting Search to its current value raises
			// nothing, so callers that must refilter also call ExecuteSearch directly.
			PropertyChanged += (_, e) =>
			{
				if (e.PropertyName == nameof(Search))
				{
					ExecuteSearch();
				}
			};

			ErrorsChanged += (_, e) =>
			{
				NotifyCanExecuteChanged(CloseCommand);
			};
		}

		public void Dispose()
		{
		}

		public void Set資格確認結果(資格確認Response res, IEnumerable<ResultOfQualificationConfirmation> resultList)
		{
			// Response is set first so the validity properties are current before the list setter
			// selects a qualification and starts patient matching.
			Response = res;
			資格List = 資格ViewModel.ListFromResult(resultList);
		}

		private 資格確認Response Response
		{
			get => response;
			set
			{
				SetProperty(ref response, value);
				OnPropertyChanged(nameof(Validity));
				OnPropertyChanged(nameof(IsValid));
				OnPropertyChanged(nameof(IsMultiple));
			}
		}

		public IEnumerable<I資格ViewModel> 資格List
		{
			get => _資格List;
			private set
			{
				SetProperty(ref _資格List, value);
				// Selecting the first result runs SelectMatching患者.
				Selected資格 = value.FirstOrDefault();
			}
		}

		/// <summary>
		/// Null at any step of the response path yields the fallback text. One enum value gets
		/// custom text, and every other value uses its enum name.
		/// </summary>
		public string Validity => Response?.Body?.QualificationValidity?.Let(v =>
		{
			return v switch
			{
				RPPMAN.Models.資格確認.資格有効性.無効_新しい資格あり => "無効（新しい資格あり）",
				_ => v.ToString(),
			};
		}) ?? "エラー";

		public bool IsValid => Response?.Body?.QualificationValidity is RPPMAN.Models.資格確認.資格有効性.有効;

		public bool IsMultiple => Response?.Body?.QualificationValidity is RPPMAN.Models.資格確認.資格有効性.複数該当;

		private I資格ViewModel selected資格;
		public I資格ViewModel Selected資格
		{
			get => selected資格;
			set
			{
				SetProperty(ref selected資格, value);
				NotifyCanExecuteChanged(ShowTicketCommand);
				SelectMatching患者();
			}
		}

		private string search;
		public string Search
		{
			get => search;
			set => SetProperty(ref search, value);
		}

		private readonly 患者ViewModelList _患者List;
		private readonly ICollectionView _患者ListView;

		public IEnumerable<I患者ViewModel> List => _患者List;

		public I患者マスタ 患者マスタ
		{
			get => _患者List.患者マスタ;
			set => _患者List.患者マスタ = value;
		}

		public I患者ViewModel Selected
		{
			get => (I患者ViewModel)_患者ListView.CurrentItem;
			set => _患者ListView.MoveCurrentTo(value);
		}

		private void ExecuteSearch(RPPMAN.ModelInterfaces.I患者 新規患者 = null)
		{
			var input = Search;
			// The search text is captured now, but Selected, Selected資格 and 新規患者 are read each
			// time the view evaluates an item. Items that are not 患者ViewModel, such as the
			// new-patient marker, the current selection and the just-added patient always stay
			// visible. Every other item must share the qualification's birthdate and, if text was
			// typed, contain it in 氏名 or カナ.
			_患者ListView.Filter = x =>
			{
				if (x is not 患者ViewModel vm)
				{
					return true;
				}
				if (vm.ID == Selected?.ID)
				{
					return true;
				}
				if (新規患者 != null && 新規患者 == vm.患者)
				{
					return true;
				}
				if (vm.生年月日 != Selected資格?.Data.Birthdate)
				{
					return false;
				}
				if (string.IsNullOrEmpty(input))
				{
					return true;
				}
				if (Util.Contains(vm.氏名, input))
				{
					return true;
				}
				if (Util.Contains(vm.カナ, input))
				{
					return true;
				}
				return false;
			};
		}

		private readonly RPPMAN.Views.患者編集Control editControl = new();
		public Control EditControl => editControl;

		private bool isEditing;
		public bool IsEditing
		{
			get => isEditing;
			set
			{
				SetProperty(ref isEditing, value);
				editControl.IsEdit = value;

				NotifyCanExecuteChanged(患者新規Command);
				NotifyCanExecuteChanged(患者編集Command);
				NotifyCanExecuteChanged(患者登録Command);
				NotifyCanExecuteChanged(患者中止Command);
				NotifyCanExecuteChanged(EditCommand);
				NotifyCanExecuteChanged(CloseCommand);

			}
		}

		public ICommand 患者新規Command { get; }

		private bool CanExecute患者新規()
		{
			return !IsEditing;
		}

		private void Execute患者新規()
		{
			// 新規患者情報を作成
			var 新規患者 = _患者List.AddNew();
			// 資格情報を反映
			if (Selected資格 != null)
			{
				新規患者.Apply資格確認(Selected資格.Data, Messenger);
			}
			// テキストフィールドをクリア
			Search = "";
			// 新規患者を絞り込みから除外
			ExecuteSearch(新規患者);
			// 新規患者マーカーを一番後ろに、現在位置を一つ戻して、キャレットを新規患者に持ってくる
			_患者ListView.MoveCurrentToLast();
			_患者ListView.MoveCurrentToPrevious();

			IsEditing = true;
		}

		public ICommand 患者編集Command { get; }
		public ICommand EditCommand { get; }

		/// <summary>
		/// Edit means "create" when the marker row is selected and "edit" otherwise.
		/// </summary>
		private bool CanExecuteEdit()
		{
			if (Selected is 新規患者MarkerViewModel)
			{
				return CanExecute患者新規();
			}
			else
			{
				return CanExecute患者編集();
			}
		}

		private void ExecuteEdit()
		{
			if (Selected is 新規患者MarkerViewModel)
			{
				Execute患者新規();
			}
			else
			{
				Execute患者編集();
			}
		}

		private bool CanExecute患者編集()
		{
			return !IsEditing && Selected?.患者 != null;
		}

		private void Execute患者編集()
		{
			IsEditing = true;
		}

		public ICommand 患者登録Command { get; }

		private bool CanExecute患者登録()
		{
			return IsEditing && !患者HasError();
		}

		private void Execute患者登録()
		{
			// A failed WinForms validation keeps the dialog in editing mode with nothing saved.
			if (!editControl.ValidateChildren())
			{
				return;
			}

			// 依存フィールドを計算
			Selected.患者.Calc依存フィールド();

			// 保存
			_患者List.SaveChanges();

			IsEditing = false;
		}

		public ICommand 患者中止Command { get; }

		private bool CanExecute患者中止()
		{
			return IsEditing;
		}

		private void Execute患者中止()
		{
			_患者List.RejectChanges();
			IsEditing = false;
		}

		public ICommand CancelCommand { get; }

		/// <summary>
		/// Cancel discards the edit while editing and otherwise closes the dialog with false.
		/// </summary>
		private bool CanExecuteCancel()
		{
			if (IsEditing)
			{
				return CanExecute患者中止();
			}
			else
			{
				return CanExecuteClose(false);
			}
		}

		private void ExecuteCancel()
		{
			if (IsEditing)
			{
				Execute患者中止();
			}
			else
			{
				ExecuteClose(false);
			}
		}

		public ICommand CloseCommand { get; }

		/// <summary>
		/// Uses the field directly. Closing is never allowed mid-edit, closing with false is
		/// otherwise always allowed, and closing with true also requires no validation errors.
		/// </summary>
		bool CanExecuteClose(bool dialogResult)
		{
			if (isEditing)
			{
				return false;
			}

			if (!dialogResult)
			{
				// trueでない場合は編集中かどうかだけ確認すればいい
				return true;
			}

			return !HasErrors;
		}

		void ExecuteClose(bool dialogResult)
		{
			// Only the selected qualification is passed to the reflect dialog, inside a
			// thread-scoped container scope. Changes are saved only if there are differences and
			// the user confirms. The dialog result message is sent in every case, even when
			// reflecting is skipped or canceled.
			if (dialogResult && Selected資格 != null)
			{
				using (ThreadScopedLifestyle.BeginScope(Ioc.Default.GetService<SimpleInjector.Container>()))
				{
					var dialog = Ioc.Default.GetService<Func<I資格確認結果反映Dialog>>().Invoke();
					dialog.患者 = Selected.患者;
					dialog.Set資格確認結果(Response, new[] { Selected資格.Data });
					if (dialog.HasDiff)
					{
						if (dialog.ShowDialog() == true)
						{
							// 資格情報を反映
							Selected.患者.Apply資格確認(dialog.ApplyDiffList);
							// 依存フィールドを計算
							Selected.患者.Calc依存フィールド();
							// 保存
							_患者List.SaveChanges();
						}
					}
				}
			}
			Messenger.Send(new DialogResultMessage(dialogResult), Token);
		}

		bool 患者HasError()
		{
			return false;
		}

		private void SelectMatching患者()
		{
			// The current position is cleared first because the filter always keeps the current
			// selection visible, so an earlier patient would otherwise survive the refilter.
			_患者ListView.MoveCurrentToPosition(-1);
			Search = "";
			ExecuteSearch();
			var 患者 = FindMatching患者();
			if (患者 == null)
			{
				return;
			}
			// The match is looked up in the filtered view, so it must have passed the birthdate
			// filter to be selected.
			var vm = _患者ListView.OfType<I患者ViewModel>().FirstOrDefault(x => x.患者 != null && x.患者.ID == 患者.ID);
			_患者ListView.MoveCurrentTo(vm);
		}

		private RPPMAN.ModelInterfaces.I患者 FindMatching患者()
		{
			var result = Selected資格?.Data;
			if (result == null)
			{
				return null;
			}
			// Predicates are applied in order as a narrowing chain. A predicate that would leave
			// no patients is skipped and the previous set kept, and count records how many were
			// applied. For example, three patients share the insurer numbers and none has the
			// branch number, so that predicate is skipped; the birthdate then leaves one, giving
			// count 2.
			var f = new Func<I患者, bool>[]
			{
				x => Util.EqualsIgnoreKind(x.保険者番号, result.InsurerNumber?.Trim())
					&& Util.EqualsIgnoreKind(x.被保険者記号, result.InsuredCardSymbol)
					&& Util.EqualsIgnoreKind(x.被保険者番号, result.InsuredIdentificationNumber),
				x => Util.EqualsIgnoreKind(x.枝番, result.InsuredBranchNumber),
				x => x.生年月日 == result.Birthdate,
				x => Util.EqualsIgnoreKind(x.氏名, result.Name),
				x => Util.EqualsIgnoreKind(x.フリガナ, result.NameKana),
			};
			var list = 患者マスタ.Items;
			var ls = list;
			int count = 0;
			foreach (var pred in f)
			{
				list = list.Where(pred);
				if (!list.Any())
				{
					list = ls;
				}
				else
				{
					ls = list;
					count++;
				}
			}
			// A patient is returned only when exactly one remains after at least two predicates
			// applied. An empty master skips every predicate and returns null.
			if (list.Count() == 1 && count >= 2)
			{
				return list.First();
			}
			return null;
		}

		public ICommand ShowTicketCommand { get; }

		private bool CanExecuteShowTicket()
		{
			// The ticket button is enabled only when the selected qualification has at least one
			// public-expense result.
			return Selected資格?.Data.PublicExpenseResultList?.Any() == true;
		}

		private void ExecuteShowTicket()
		{
			var vm = createMedicalTicketDialogViewModel.Invoke();
			vm.SetData(Selected資格.Data.PublicExpenseResultList);
			// The child view model is made by the injected factory, and the view receives it
			// through a message sent with this view model's Token.
			var message = new ShowChildScreenMessage<IMedicalTicketDialogViewModel>(vm);
			Messenger.Send(message, Token);
		}
	}
}
