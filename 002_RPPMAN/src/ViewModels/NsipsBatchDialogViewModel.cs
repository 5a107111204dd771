/*
 * Item view models for the Nsips settings. Two of the classes pair an enum value with a label that
 * their ToString returns as display text. NsipsTargetViewModel is a row in an ObservableCollection
 * shared with ConfigDialogViewModel. Each row listens to that collection and recomputes its Index
 * on every change, which in turn re-announces Folder and re-evaluates the Up and Down commands. Up
 * and Down reorder rows by swapping neighbours through indexed assignment, and Delete removes the
 * row from the collection.
 */
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.ModelInterfaces;
using System.Collections.ObjectModel;

namespace RPPMAN.ViewModels
{
    public class NsipsEncodingViewModel : ViewModelBase, INsipsEncodingViewModel
    {
        private readonly string label;
        public Models.Nsips.NsipsEncodeMode Mode { get; }
        public NsipsEncodingViewModel(Models.Nsips.NsipsEncodeMode mode, string label, IMessenger messenger) : base(messenger)
        {
            this.Mode = mode;
            this.label = label;
        }
        /// <summary>
        /// Returns the label given at construction, so a list control that renders items with
        /// ToString shows it.
        /// </summary>
        public override string ToString()
        {
            return this.label;
        }
    }

    public class Nsips一包化方向ViewModel : ViewModelBase, INsips一包化方向ViewModel
    {
        private readonly string label;
        public Models.Nsips.Nsips一包化区分 一包化方向 { get; }
        public Nsips一包化方向ViewModel(Models.Nsips.Nsips一包化区分 一包化方向, string label, IMessenger messenger) : base(messenger)
        {
            this.一包化方向 = 一包化方向;
            this.label = label;
        }
        public override string ToString()
        {
            return this.label;
        }
    }

    public class NsipsTargetViewModel : ViewModelBase, INsipsTargetViewModel, ModelInterfaces.INsipsTarget
    {
        private readonly ConfigDialogViewModel outer;
        private readonly ObservableCollection<INsipsTargetViewModel> list;
        private int index;
        public NsipsTargetViewModel(ConfigDialogViewModel outer, ObservableCollection<INsipsTargetViewModel> list, IMessenger messenger) : base(messenger)
        {
            this.outer = outer;
            this.list = list;
            // Any change to the list, including this item's own moves, recomputes Index. After the
            // item is removed, IndexOf returns -1.
            list.CollectionChanged += (_, e) =>
            {
                this.Index = list.IndexOf(this);
            };
            this.UpCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(ExecuteUp, CanExecuteUp);
            this.DownCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(ExecuteDown, CanExecuteDown);
            this.OpenCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(ExecuteOpen);
            this.DeleteCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(ExecuteDelete);
        }
        /// <summary>
        /// Copies only IsEnabled and Name from the existing target. Index is filled in by the
        /// CollectionChanged handler once the list changes.
        /// </summary>
        public NsipsTargetViewModel(ConfigDialogViewModel outer, ObservableCollection<INsipsTargetViewModel> list, ModelInterfaces.INsipsTarget target, IMessenger messenger) : this(outer, list, messenger)
        {
            this.IsEnabled = target.IsEnabled;
            this.Name = target.Name;
        }
        /// <summary>
        /// Changing Index re-announces Folder, which is read through GetFolder, and refreshes both
        /// move commands, since their answers depend on position.
        /// </summary>
        public int Index { get { return this.index; } private set { SetProperty(ref this.index, value); OnPropertyChanged(nameof(Folder)); NotifyCanExecuteChanged(this.UpCommand); NotifyCanExecuteChanged(this.DownCommand); } }
        public string Folder { get { return ((ModelInterfaces.INsipsTarget)this).GetFolder(); } }
        private bool isEnabled;
        public bool IsEnabled { get { return this.isEnabled; } set { SetProperty(ref this.isEnabled, value); } }
        private string name;
        public string Name { get { return this.name; } set { SetProperty(ref this.name, value); } }
        public System.Windows.Input.ICommand UpCommand { get; }
        public System.Windows.Input.ICommand DownCommand { get; }
        public System.Windows.Input.ICommand OpenCommand { get; }
        public System.Windows.Input.ICommand DeleteCommand { get; }
        private bool CanExecuteUp()
        {
            return this.Index > 0;
        }
        /// <summary>
        /// At index 2: the neighbour at 1 is saved, this row is written to 1, and the neighbour is
        /// written to 2. Each assignment raises a Replace change. Between the two writes the row
        /// sits at both 1 and 2, and IndexOf returns 1.
        /// </summary>
        private void ExecuteUp()
        {
            int i = this.Index;
            INsipsTargetViewModel target = this.list[i - 1];
            this.list[i - 1] = this;
            this.list[i] = target;
        }
        private bool CanExecuteDown()
        {
            // The last row, at Count - 1, cannot move down.
            return this.Index < this.list.Count - 1;
        }
        private void ExecuteDown()
        {
            int i = this.Index;
            INsipsTargetViewModel target = this.list[i + 1];
            this.list[i + 1] = this;
            this.list[i] = target;
        }
        private void ExecuteOpen()
        {
            // Builds the folder path under the dialog's NsipsFolder, creates the directory if it
            // is missing, and then starts a process on that path.
            string target = System.IO.Path.Combine(this.outer.NsipsFolder, this.Folder);
            if (!System.IO.Directory.Exists(target))
            {
                System.IO.Directory.CreateDirectory(target);
            }
            System.Diagnostics.Process.Start(target);
        }
        private void ExecuteDelete()
        {
            // Removal sets Index to -1 through the handler. DownCommand is refreshed again
            // explicitly after the removal.
            this.list.Remove(this);
            NotifyCanExecuteChanged(this.DownCommand);
        }
    }
}
