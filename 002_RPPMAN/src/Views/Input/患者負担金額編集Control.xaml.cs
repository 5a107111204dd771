/*
 * Hosts a payment-amount editing view model, binds it as the DataContext and passes load and save
 * calls straight to it. It also gives the view model a validity check and renames two columns
 * whenever 国公費種別 changes.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using RPPMAN.ViewModels.Input.患者負担金額編集;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Views.Input {
	public partial class 患者負担金額編集Control : UserControl {
		readonly I患者負担金額編集ViewModel viewModel;
		public 患者負担金額編集Control(I患者負担金額編集ViewModel viewModel) {
			InitializeComponent();
			this.viewModel = viewModel;
			this.DataContext = viewModel;

			this.viewModel.PropertyChanged += ViewModel_PropertyChanged;
			// The view model calls this to learn whether any control under this one has a WPF
			// validation error.
			this.viewModel.IsUIValid = () => this.IsValid(this);
		}
		public void SaveToModel(I受付 model) {
			viewModel.SaveToModel(model);
		}
		public void LoadFromModel(I受付 model) {
			viewModel.LoadFromModel(model);
		}
		bool IsValid(DependencyObject obj) {
			// The dependency object is valid if it has no errors and all of its children are valid.
			return !Validation.GetHasError(obj) && LogicalTreeHelper.GetChildren(obj).OfType<DependencyObject>().All(IsValid);
		}
		void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			// If 国公費種別 becomes "X", the headers become "X公費負担" and "X公費累積".
			if (e.PropertyName == nameof(viewModel.国公費種別)) {
				国公費負担金額Column.Header = viewModel.国公費種別 + "公費負担";
				国公費累積金額Column.Header = viewModel.国公費種別 + "公費累積";
			}
		}
	}
}
