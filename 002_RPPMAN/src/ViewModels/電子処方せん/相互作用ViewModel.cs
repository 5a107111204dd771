/*
 * Adapts one interaction finding (I相互作用) to the generic check-result shape, mapping its fields
 * onto the message properties with the fixed category "相互作用".
 */
using RPPMAN.ModelInterfaces;
using System.Collections.Generic;
using CommunityToolkit.Mvvm.Messaging;

namespace RPPMAN.ViewModels.電子処方せん
{
    public class 相互作用ViewModel : ViewModelBase, ICheckResultViewModel
    {
        public 相互作用ViewModel(IMessenger messenger, I相互作用 相互作用)
            : base(messenger)
        {
            this.相互作用 = 相互作用;
        }

        /// <summary>
        /// The ID is the 症状コード, so two findings with the same code share a MessageId.
        /// </summary>
        public string MessageId => this.相互作用.症状コード;
        public string MessageCategory => "相互作用";
        public string PharmaceuticalsIngredientName => this.相互作用.医薬品名称;
        public string PastDate => this.相互作用.Other調剤日;
        public string PastPharmaceuticalName => this.相互作用.Other医薬品名称;
        public string Message => this.相互作用.症状;
        
        /// <summary>
        /// An iterator: each enumeration creates five new detail rows in this order, and the label
        /// "医薬品" appears twice, first for this drug and then for the other one.
        /// </summary>
        public IEnumerable<ICheckResultDetailItemViewModel> Details
        {
            get
            {
                yield return new CheckResultDetailItemViewModel(this.Messenger, "医薬品", this.相互作用.医薬品名称);
                yield return new CheckResultDetailItemViewModel(this.Messenger, "調剤日", this.相互作用.Other調剤日);
                yield return new CheckResultDetailItemViewModel(this.Messenger, "医薬品", this.相互作用.Other医薬品名称);
                yield return new CheckResultDetailItemViewModel(this.Messenger, "症状コード", this.相互作用.症状コード);
                yield return new CheckResultDetailItemViewModel(this.Messenger, "症状", this.相互作用.症状);
            }
        }

        private readonly I相互作用 相互作用;
    }
}
