using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.Records;

namespace RPPMAN.Views.Controls
{
	/// <summary>
	/// レセプト特記事項をチェックで選ぶコントロール。Valueはチェックしたコードを表の順に並べた一覧です。
	/// </summary>
	public class レセプト特記事項Control : UserControl, INotifyPropertyChanged
	{
		private IContainer components;
		private CheckedListBox checkedListBox1;
		private bool m_updating;

		public event PropertyChangedEventHandler PropertyChanged;

		public レセプト特記事項Control()
		{
			InitializeComponent();

			// 同じ値に別名を持つコードがあるため、値ごとに1つだけ並べる
			foreach (var code in Enum.GetValues(typeof(レセプト特記事項コード)).Cast<レセプト特記事項コード>().Distinct())
			{
				if (code == レセプト特記事項コード.NONE)
					continue;
				checkedListBox1.Items.Add(new Item(code));
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Iレセプト特記事項List Value
		{
			get
			{
				return new Cレセプト特記事項List(checkedListBox1.CheckedItems.Cast<Item>().Select(item => item.Code));
			}
			set
			{
				m_updating = true;
				try
				{
					for (var i = 0; i < checkedListBox1.Items.Count; i++)
					{
						var code = ((Item)checkedListBox1.Items[i]).Code;
						checkedListBox1.SetItemChecked(i, value != null && value.Contains(code));
					}
				}
				finally
				{
					m_updating = false;
				}
			}
		}

		private void checkedListBox1_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (m_updating)
				return;
			// ItemCheckはチェックが変わる前に来るため、変わった後で知らせる
			BeginInvokeIfCreated(() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value))));
		}

		private void BeginInvokeIfCreated(Action action)
		{
			if (IsHandleCreated)
				BeginInvoke(action);
			else
				action();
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
			checkedListBox1 = new CheckedListBox();
			SuspendLayout();
			//
			// checkedListBox1
			//
			checkedListBox1.CheckOnClick = true;
			checkedListBox1.Dock = DockStyle.Fill;
			checkedListBox1.FormattingEnabled = true;
			checkedListBox1.IntegralHeight = false;
			checkedListBox1.Location = new Point(0, 0);
			checkedListBox1.Name = "checkedListBox1";
			checkedListBox1.Size = new Size(219, 136);
			checkedListBox1.TabIndex = 0;
			checkedListBox1.ItemCheck += new ItemCheckEventHandler(checkedListBox1_ItemCheck);
			//
			// レセプト特記事項Control
			//
			AutoScaleMode = AutoScaleMode.None;
			Controls.Add(checkedListBox1);
			Name = "レセプト特記事項Control";
			Size = new Size(219, 136);
			ResumeLayout(false);
		}

		private class Item
		{
			internal Item(レセプト特記事項コード code)
			{
				Code = code;
			}

			internal レセプト特記事項コード Code { get; }

			public override string ToString()
			{
				return string.Format("{0:00} {1}", (int)Code, Code.宣言名());
			}
		}
	}
}
