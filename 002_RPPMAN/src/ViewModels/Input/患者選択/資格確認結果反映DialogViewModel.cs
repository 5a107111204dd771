/*
 * Backs the dialog that shows the differences between a patient and a qualification result and
 * lets the user choose which to apply. The caller sets 患者 and calls Set資格確認結果. Both forward into
 * the owned 患者差分ControlViewModel, which computes the differences. After the dialog closes, reading
 * ApplyDiffList records the user's choices in the config exclusion list and yields the checked
 * differences.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models.資格確認;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace RPPMAN.ViewModels.Input.患者選択
{
	public class 資格確認結果反映DialogViewModel : ViewModelBase, I資格確認結果反映DialogViewModel
	{
		private readonly RPPMAN.ModelInterfaces.IConfig config;
		private readonly Func<IMedicalTicketDialogViewModel> createMedicalTicketDialogViewModel;

		public 資格確認結果反映DialogViewModel(IMessenger messenger, IConfig config, Func<IMedicalTicketDialogViewModel> createMedicalTicketDialogViewModel) : base(messenger)
		{
			this.config = config;
			this.createMedicalTicketDialogViewModel = createMedicalTicketDialogViewModel;

			this.患者差分ControlViewModel = new 患者差分ControlViewModel(config, Messenger);

			CloseCommand = new RelayCommand<bool>(ExecuteClose, CanExecuteClose);
			CancelCommand = new RelayCommand(ExecuteCancel, CanExecuteCancel);

			ShowTicketCommand = new RelayCommand(ExecuteShowTicket, CanExecuteShowTicket);
		}

		public void Dispose()
		{
		}

		public I患者差分ControlViewModel 患者差分ControlViewModel { get; }

		private 資格確認Response response;
		private IEnumerable<I資格ViewModel> _資格List;

		public void Set資格確認結果(資格確認Response res, IEnumerable<ResultOfQualificationConfirmation> resultList)
		{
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
				OnPropertyChanged(nameof(資格ListVisible));
				Selected資格 = value.FirstOrDefault();
			}
		}

		/// <summary>
		/// The qualification picker is shown only for two or more results. A single result keeps it
		/// hidden.
		/// </summary>
		public bool 資格ListVisible => _資格List != null && _資格List.Count() >= 2;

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

		private RPPMAN.ModelInterfaces.I患者 _患者;
		public RPPMAN.ModelInterfaces.I患者 患者
		{
			get => _患者;
			set
			{
				SetProperty(ref _患者, value);
				this.患者差分ControlViewModel.患者 = value;
			}
		}

		I資格ViewModel selected資格;
		public I資格ViewModel Selected資格
		{
			get => selected資格;
			set
			{
				SetProperty(ref selected資格, value);
				NotifyCanExecuteChanged(ShowTicketCommand);
				// Handing the result on drops the diff control's cached list, so the differences
				// are recalculated for this qualification.
				this.患者差分ControlViewModel.SelectedResult = value?.Data;
			}
		}

		public IEnumerable<I患者DiffViewModel> ApplyDiffList
		{
			get
			{
				// Each read rewrites the exclusion list: an unchecked difference adds its Name and
				// a checked one removes it. Either way, the next comparison presets that row the
				// same way. Rows without a difference are untouched.
				var list = this.config.資格確認反映除外;
				var 差分List = this.患者差分ControlViewModel.DiffList.Where(x => x.HasDiff);
				foreach (var x in 差分List)
				{
					if (x.IsApply)
					{
						list.Remove(x.Name);
					}
					else
					{
						list.Add(x.Name);
					}
				}
				this.config.資格確認反映除外 = list;
				// Both filters are lazy queries over the cached DiffList, so the returned rows are
				// the same objects the user checked.
				return 差分List.Where(x => x.IsApply);
			}
		}

		public bool HasDiff
		{
			get
			{
				return this.患者差分ControlViewModel.DiffList.Where(x => x.HasDiff).Any();
			}
		}

		public ICommand CloseCommand { get; }

		public ICommand CancelCommand { get; }
		private bool CanExecuteCancel()
		{
			return CanExecuteClose(false);
		}
		private void ExecuteCancel()
		{
			ExecuteClose(false);
		}

		/// <summary>
		/// Closing here is never blocked, and the flag is just sent with this view model's Token.
		/// </summary>
		bool CanExecuteClose(bool dialogResult)
		{
			return true;
		}

		void ExecuteClose(bool dialogResult)
		{
			Messenger.Send(new DialogResultMessage(dialogResult), Token);
		}

		public ICommand ShowTicketCommand { get; }

		private bool CanExecuteShowTicket()
		{
			return Selected資格?.Data.PublicExpenseResultList?.Any() == true;
		}

		private void ExecuteShowTicket()
		{
			var vm = createMedicalTicketDialogViewModel.Invoke();
			vm.SetData(Selected資格.Data.PublicExpenseResultList);
			var message = new ShowChildScreenMessage<IMedicalTicketDialogViewModel>(vm);
			Messenger.Send(message, Token);
		}
	}
}
