/*
 * Fills a detail dialog with an electronic prescription and its dispensing result. SetData stores
 * both ids, parses the prescription CSV text with PrescriptionCSV.Parse and flattens it into
 * display rows. It also groups the lines of the dispensing text into rows. Both sequences are
 * materialized with ToList, so their iterators run once. CloseCommand sends a DialogResultMessage
 * carrying its bool parameter on this view model's Token.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.Models.PrescriptionCSV;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.PrescriptionCSV;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;
using RPPMAN.ViewModels.Input;
using RPPMAN.ViewModels.Input.処方せん取込;
using static RPPMAN.Models.RPPCFG;
using static RPPMAN.ModelInterfaces.ConfigExtension;

namespace RPPMAN.ViewModels.電子処方せん
{
	public class 電子処方せん明細DialogViewModel : ViewModelBase, I電子処方せん明細DialogViewModel
	{
		private readonly IEditDataFactory editDataFactory;

		public 電子処方せん明細DialogViewModel(IMessenger messenger, IEditDataFactory editDataFactory) : base(messenger)
		{
			this.CloseCommand = new RelayCommand<bool>(this.ExecuteClose, this.CanExecuteClose);
			this.editDataFactory = editDataFactory;
		}

		public void SetData(string prescriptionId, string prescriptionText, string dispensingResultId, string dispensingText)
		{
			this.PrescriptionId = prescriptionId;
			IPrescriptionCSV 処方せん = PrescriptionCSV.Parse(prescriptionText, editDataFactory);
			this.PrescriptionItems = 処方せんItems(処方せん).ToList();
			this.DispensingResultId = dispensingResultId;
			this.DispensingItems = 調剤結果Items(dispensingText).ToList();
		}

		string prescriptionId;
		public string PrescriptionId
		{
			// A null id shows the 電子データなし placeholder; DispensingResultId has no such fallback.
			get { return this.prescriptionId ?? @"（電子データなし）"; }
			private set { SetProperty(ref this.prescriptionId, value); }
		}

		string dispensingResultId;
		public string DispensingResultId
		{
			get { return this.dispensingResultId; }
			private set { SetProperty(ref this.dispensingResultId, value); }
		}

		IEnumerable<I処方せんItemViewModel> prescriptionItems;
		public IEnumerable<I処方せんItemViewModel> PrescriptionItems
		{
			get { return this.prescriptionItems; }
			private set { SetProperty(ref this.prescriptionItems, value); }
		}

		IEnumerable<IDispensingItemViewModel> dispensingItems;
		public IEnumerable<IDispensingItemViewModel> DispensingItems
		{
			get { return this.dispensingItems; }
			private set { SetProperty(ref this.dispensingItems, value); }
		}

		public ICommand CloseCommand { get; }

		private bool CanExecuteClose(bool dialogResult) => true;
		private void ExecuteClose(bool dialogResult)
		{
			this.Messenger.Send(new DialogResultMessage(dialogResult), this.Token);
		}
		/// <summary>
		/// A null parse result gives no rows. Otherwise the order is patient, then prescription,
		/// then for each 剤 its own row, each 薬品 followed by its 薬品補足 rows, then that 剤's 用法補足 rows,
		/// and finally all 備考 rows.
		/// </summary>
		private IEnumerable<I処方せんItemViewModel> 処方せんItems(IPrescriptionCSV 処方せん)
		{
			if (処方せん == null)
				yield break;

			yield return new 患者ViewModel(処方せん, null, null, this.Messenger);
			yield return new 処方せんViewModel(処方せん, null, null, this.Messenger);
			foreach (I剤情報 剤 in 処方せん.剤List)
			{
				yield return new 剤ViewModel(剤, null, this.Messenger);
				foreach (I薬品情報 薬品 in 剤.薬品情報List)
				{
					yield return new 薬品ViewModel(薬品, null, this.Messenger);
					foreach (I薬品補足Record r in 薬品.薬品補足List)
						yield return new 薬品補足ViewModel(r, this.Messenger);
				}
				foreach (I用法補足Record r in 剤.用法補足List)
					yield return new 用法補足ViewModel(r, this.Messenger);
			}
			foreach (I備考Record r in 処方せん.備考List)
				yield return new 備考ViewModel(r, this.Messenger);
		}

		/// <summary>
		/// Lines are split on '\n', and those for which ParseLine returns null are skipped. Each
		/// non-additional line closes the group in progress into one row and starts a new group.
		/// That row's texts are joined with CRLF under the RP番号 of the group's last line.
		/// Additional lines join the current group.
		/// </summary>
		private IEnumerable<IDispensingItemViewModel> 調剤結果Items(string dispensingText)
		{
			if (dispensingText == null)
				yield break;

			List<string> texts = new List<string>();
			string lastRp = null;
			bool 疑義照会結果found = false;
			string[] lines = dispensingText.Split('\n');
			foreach (string text in lines)
			{
				IDispensingItemViewModel item = DispensingItemViewModel.ParseLine(text, this.Messenger);
				if (item == null)
					continue;

				bool isAdditional = item.IsAdditional;
				// Only the first 511 line keeps its own IsAdditional; every later 511 line is
				// forced to join the current group.
				if (text.StartsWith(@"511,"))
				{
					if (疑義照会結果found)
						isAdditional = true;
					else
						疑義照会結果found = true;
				}

				if (!isAdditional && texts.Any())
				{
					yield return new DispensingItemViewModel(this.Messenger, (lastRp, string.Join("\r\n", texts), false));
					texts.Clear();
				}
				texts.Add(item.Text);
				lastRp = item.RP番号;
			}
			// Emits the last group, which has no following line to close it.
			if (texts.Any())
				yield return new DispensingItemViewModel(this.Messenger, (lastRp, string.Join("\r\n", texts), false));
		}
	}
}
