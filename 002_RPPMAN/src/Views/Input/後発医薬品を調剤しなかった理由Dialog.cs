/*
 * Edits the stored reason code and free text of a reception record through four radio buttons and
 * a text box. LoadFromModel keeps a reference to the model and fills the controls from it, and
 * SaveToModel later writes the controls back into that same kept model. The OK button is enabled
 * only while a radio button is checked.
 */
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using System;
using System.Linq;
using System.Windows.Forms;

namespace RPPMAN.Views.Input {
	public partial class 後発医薬品を調剤しなかった理由Dialog : InputDialogBase<I受付> {
		I受付 m_受付;
		public 後発医薬品を調剤しなかった理由Dialog() {
			InitializeComponent();

			var uiStyle = new UIStyle(this);
			Disposed += (_, e) => uiStyle.Dispose();
		}
		public override void LoadFromModel(I受付 model) {
			m_受付 = model;

			// Clearing every button first means a stored code that matches no case leaves nothing
			// checked, so OK starts disabled.
			foreach (var radioButton in Controls.OfType<RadioButton>()) {
				radioButton.Checked = false;
			}
			// Each button accepts two codes, but SaveToModel writes only the second of each pair,
			// so a stored 820000167 is saved back as 820100373.
			switch (m_受付.先発理由Code) {
			case (コメントコード)820000167:
			case (コメントコード)820100373:
				radioButton患者の意向.Checked = true;
				break;
			case (コメントコード)820000168:
			case (コメントコード)820100374:
				radioButton保険薬局の備蓄.Checked = true;
				break;
			case (コメントコード)820000169:
			case (コメントコード)820100375:
				radioButton後発医薬品なし.Checked = true;
				break;
			case (コメントコード)820000170:
			case (コメントコード)820100376:
				radioButtonその他.Checked = true;
				break;
			}
			textBoxその他内容.Text = m_受付.先発理由Text;
			UpdateOkButtonEnabled();
		}
		public override void SaveToModel(I受付 model) {
			Logger.Assert(m_受付 == model);

			// The code stays 0 when no button is checked.
			m_受付.先発理由Code = 0;
			if (radioButton患者の意向.Checked) {
				m_受付.先発理由Code = (コメントコード)820100373;
			}
			if (radioButton保険薬局の備蓄.Checked) {
				m_受付.先発理由Code = (コメントコード)820100374;
			}
			if (radioButton後発医薬品なし.Checked) {
				m_受付.先発理由Code = (コメントコード)820100375;
			}
			if (radioButtonその他.Checked) {
				m_受付.先発理由Code = (コメントコード)820100376;
			}
			// The text is saved whichever button is checked, not only for その他.
			m_受付.先発理由Text = textBoxその他内容.Text;
		}
		private void radioButton_CheckedChanged(object sender, EventArgs e) {
			UpdateOkButtonEnabled();
		}
		void UpdateOkButtonEnabled() {
			// This runs after every load and on every CheckedChanged event of the four buttons.
			buttonOK.Enabled = Controls.OfType<RadioButton>().Any(radioButton => radioButton.Checked);
		}
	}
}
