/*
 * Collects CheckResultBody objects for display. Header properties such as the insurer number and
 * the dates come from the first body added. CheckResultList flattens every body's results into
 * CheckResultViewModels, in the order they were added. When 受付 is set, it then appends one
 * 相互作用ViewModel per entry from Get全相互作用().
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models.PrescriptionProtocol;

namespace RPPMAN.ViewModels.電子処方せん
{
    public class CheckResultBodyViewModel : ViewModelBase, ICheckResultBodyViewModel
    {
        private ICheckResultViewModel selectedItem;

        private readonly List<CheckResultBody> list = new List<CheckResultBody>();

        public CheckResultBodyViewModel(IMessenger messenger) : base(messenger)
        {
        }

        /// <summary>
        /// With no bodies added, these text properties return null and the two dates return "".
        /// </summary>
        public string InsurerNumber => list.FirstOrDefault()?.InsurerNumber;
        public string InsuredIdentificationNumber => list.FirstOrDefault()?.InsuredIdentificationNumber;
        public string CheckDate => FormatOptionDate(list.FirstOrDefault()?.CheckDate);
        public string TargetDate => FormatOptionDate(list.FirstOrDefault()?.TargetDate);
        public string TargetMedicalInstitutionName => list.FirstOrDefault()?.TargetMedicalInstitutionName;
        public I受付 受付 { get; set; }
        /// <summary>
        /// This is an iterator, so every enumeration builds new view model objects rather than
        /// reusing earlier ones.
        /// </summary>
        public IEnumerable<ICheckResultViewModel> CheckResultList
        {
            get
            {
                foreach (var body in list)
                {
                    foreach (var result in body.CheckResultList)
                    {
                        yield return new CheckResultViewModel(Messenger, result);
                    }
                }
                if (受付 != null)
                {
                    foreach (var item in 受付.Get全相互作用())
                    {
                        yield return new 相互作用ViewModel(Messenger, item);
                    }
                }
            }
        }
        public ICheckResultViewModel SelectedItem
        {
            get => selectedItem;
            set => SetProperty(ref selectedItem, value);
        }

        /// <summary>
        /// Appends the body; only the first body ever added supplies the header values.
        /// </summary>
        public void Add(CheckResultBody item)
        {
            list.Add(item);
        }

        /// <summary>
        /// The era text comes from the 和暦 culture with "ggyy" and is embedded in the pattern
        /// yyyy年(&lt;era&gt;年)MM月dd日. The year, month and day are then formatted with the 西暦
        /// culture.
        /// </summary>
        private string FormatDate(DateTime date)
        {
            string era = date.ToString("ggyy", Util.Get和暦Culture());
            string format = string.Format("yyyy年({0}年)MM月dd日", era);
            return date.ToString(format, Util.Get西暦Culture());
        }

        /// <summary>
        /// A null date formats as an empty string rather than a placeholder.
        /// </summary>
        private string FormatOptionDate(DateTime? date)
        {
            if (date != null)
                return FormatDate(date.Value);
            return "";
        }
    }
}
