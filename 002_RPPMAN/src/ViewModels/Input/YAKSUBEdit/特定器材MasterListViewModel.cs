/*
 * Fills an observable collection with one 特定器材MasterViewModel for each entry in C特定器材マスター.List at
 * construction time.
 */
using RPPMAN.Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace RPPMAN.ViewModels.Input.YAKSUBEdit
{
    public class 特定器材MasterListViewModel : ObservableCollection<特定器材MasterViewModel>
    {
        public 特定器材MasterListViewModel()
        {
            foreach (var x in C特定器材マスター.List)
                Add(new 特定器材MasterViewModel(x));
        }
    }
}
