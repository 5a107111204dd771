/*
 * Shows three drop-down lists beside a fixed "4 調剤" label and combines their choices into one
 * Cレセプト種別. Each list is bound to a static array of C選択肢 entries. Value reads all three selections
 * into a new Cレセプト種別, or selects the entries matching a given one. The constructor builds the
 * child controls before it binds their data sources.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using RPPMAN.Enums;
using RPPMAN.Models;

namespace RPPMAN.Views.Controls
{
	public class レセプト種別Control : UserControl
	{
		private static readonly C選択肢<保険種別1コード>[] m_保険種別1選択肢 = new[]
		{
			new C選択肢<保険種別1コード>(保険種別1コード.社_国, "1 社・国"),
			new C選択肢<保険種別1コード>(保険種別1コード.公費, "2 公費"),
			new C選択肢<保険種別1コード>(保険種別1コード.後期, "3 後期"),
			new C選択肢<保険種別1コード>(保険種別1コード.退職, "4 退職"),
		};
		private static readonly C選択肢<int>[] m_保険種別2選択肢 = new[]
		{
			new C選択肢<int>(1, "1 単独"),
			new C選択肢<int>(2, "2 ２併"),
			new C選択肢<int>(3, "3 ３併"),
		};
		private static readonly C選択肢<本人_家族コード>[] m_本人家族選択肢 = new[]
		{
			new C選択肢<本人_家族コード>(本人_家族コード.本人_外, "2 本外"),
			new C選択肢<本人_家族コード>(本人_家族コード.六歳外未就学者, "4 六外"),
			new C選択肢<本人_家族コード>(本人_家族コード.家族_外, "6 家外"),
			new C選択肢<本人_家族コード>(本人_家族コード.高齢者一部負担, "8 高外一"),
			new C選択肢<本人_家族コード>(本人_家族コード.高齢者７割, "0 高外７"),
		};

		private IContainer components;
		private Label label1;
		private ComboBox comboBox保険種別1;
		private ComboBox comboBox保険種別2;
		private ComboBox comboBox本人家族;

		internal Cレセプト種別 Value
		{
			// Each cast unboxes the selected entry's bound value, so every list must have a
			// selection when this is read.
			get => new Cレセプト種別(
				(保険種別1コード)comboBox保険種別1.SelectedValue,
				(int)comboBox保険種別2.SelectedValue,
				(本人_家族コード)comboBox本人家族.SelectedValue
			);
			set
			{
				comboBox保険種別1.SelectedValue = value.保険種別1;
				comboBox保険種別2.SelectedValue = value.公的負担者数;
				comboBox本人家族.SelectedValue = value.本人_家族;
			}
		}

		public レセプト種別Control()
		{
			InitializeComponent();

			// InitializeComponent has already set DisplayMember to "Label" and ValueMember to
			// "Value", so each list shows an entry's label and reports its value.
			comboBox保険種別1.DataSource = m_保険種別1選択肢;
			comboBox保険種別2.DataSource = m_保険種別2選択肢;
			comboBox本人家族.DataSource = m_本人家族選択肢;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			label1 = new Label();
			comboBox保険種別1 = new ComboBox();
			comboBox保険種別2 = new ComboBox();
			comboBox本人家族 = new ComboBox();
			SuspendLayout();
			//
			// label1
			//
			label1.AutoSize = true;
			label1.Location = new Point(3, 6);
			label1.Name = "label1";
			label1.Size = new Size(39, 12);
			label1.TabIndex = 0;
			label1.Text = "4 調剤";
			//
			// comboBox保険種別1
			//
			comboBox保険種別1.DisplayMember = "Label";
			comboBox保険種別1.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBox保険種別1.FormattingEnabled = true;
			comboBox保険種別1.Location = new Point(48, 3);
			comboBox保険種別1.Name = "comboBox保険種別1";
			comboBox保険種別1.Size = new Size(65, 20);
			comboBox保険種別1.TabIndex = 1;
			comboBox保険種別1.ValueMember = "Value";
			//
			// comboBox保険種別2
			//
			comboBox保険種別2.DisplayMember = "Label";
			comboBox保険種別2.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBox保険種別2.FormattingEnabled = true;
			comboBox保険種別2.Location = new Point(119, 3);
			comboBox保険種別2.Name = "comboBox保険種別2";
			comboBox保険種別2.Size = new Size(65, 20);
			comboBox保険種別2.TabIndex = 2;
			comboBox保険種別2.ValueMember = "Value";
			//
			// comboBox本人家族
			//
			comboBox本人家族.DisplayMember = "Label";
			comboBox本人家族.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBox本人家族.FormattingEnabled = true;
			comboBox本人家族.Location = new Point(190, 3);
			comboBox本人家族.Name = "comboBox本人家族";
			comboBox本人家族.Size = new Size(69, 20);
			comboBox本人家族.TabIndex = 3;
			comboBox本人家族.ValueMember = "Value";
			//
			// レセプト種別Control
			//
			AutoScaleDimensions = new SizeF(6F, 12F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(comboBox本人家族);
			Controls.Add(comboBox保険種別2);
			Controls.Add(comboBox保険種別1);
			Controls.Add(label1);
			Name = "レセプト種別Control";
			Size = new Size(265, 28);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
