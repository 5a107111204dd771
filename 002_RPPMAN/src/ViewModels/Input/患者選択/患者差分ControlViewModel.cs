/*
 * Computes and caches the field-by-field differences between a patient and one
 * qualification-confirmation result, and presets which of them are applied. DiffList is built on
 * first read once a result is set. Setting 患者 or SelectedResult drops the cache and raises
 * DiffList, so the next read recomputes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models.資格確認;

namespace RPPMAN.ViewModels.Input.患者選択
{
	public class 患者差分ControlViewModel : ViewModelBase, I患者差分ControlViewModel, IDisposable
	{
		IEnumerable<I患者DiffViewModel> diffList;

		public IEnumerable<I患者DiffViewModel> DiffList
		{
			get
			{
				// Stays null while no result is selected.
				if (diffList == null && SelectedResult != null)
				{
					diffList = 患者DiffViewModel.Calc(患者, SelectedResult, Messenger);
					SetApplyChecks();
				}
				return diffList;
			}
		}

		RPPMAN.ModelInterfaces.I患者 _患者;
		public RPPMAN.ModelInterfaces.I患者 患者
		{
			get => _患者;
			set
			{
				SetProperty(ref _患者, value);
				diffList = null;
				OnPropertyChanged(nameof(DiffList));
			}
		}

		RPPMAN.Models.資格確認.ResultOfQualificationConfirmation selectedResult;
		public ResultOfQualificationConfirmation SelectedResult
		{
			get => selectedResult;
			set
			{
				SetProperty(ref selectedResult, value);
				diffList = null;
				OnPropertyChanged(nameof(DiffList));
			}
		}

		private readonly IConfig config;

		public 患者差分ControlViewModel(IConfig config, IMessenger messenger) : base(messenger)
		{
			this.config = config;
		}

		public void Dispose()
		{
		}

		/// <summary>
		/// A difference is checked unless its Name is in the configured exclusion list. Rows with
		/// no difference are always left unchecked.
		/// </summary>
		void SetApplyChecks()
		{
			var list = this.config.資格確認反映除外;
			foreach (var vm in diffList)
			{
				if (vm.HasDiff)
				{
					vm.IsApply = !list.Contains(vm.Name);
				}
				else
				{
					vm.IsApply = false;
				}
			}
		}
	}
}
