/*
 * A Windows Forms dialog that offers earlier entries for a WPF text box. Setting Target reads the
 * text box's XPath binding and its XML data context, and fills the list with the distinct
 * non-blank texts of every element of that name. OK or a double click then puts the chosen text
 * into the text box. Until Target is set the list is empty and Accept does nothing.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Forms;
using System.Xml;

namespace RPPMAN.Print.介護保険;

/// <summary>
/// 履歴入力。入力中の欄(Target)と同じ項目に、この患者の記録で入力したことのある文を一覧し、
/// 選んだ文を入力欄のカーソル位置に入れる。
/// </summary>
public class 履歴入力Dialog : Form
{
    private readonly System.Windows.Forms.ListBox listBox履歴 = new();
    private readonly System.Windows.Forms.Button buttonOK = new();
    private readonly System.Windows.Forms.Button buttonCancel = new();
    /// <summary>
    /// Null whenever the element given to Target is not a WPF TextBox.
    /// </summary>
    private System.Windows.Controls.TextBox target;

    public 履歴入力Dialog()
    {
        Text = "履歴入力";
        StartPosition = FormStartPosition.CenterParent;
        ClientSize = new System.Drawing.Size(560, 360);
        MinimizeBox = false;
        MaximizeBox = false;
        ShowInTaskbar = false;

        buttonOK.Text = "OK";
        buttonOK.AutoSize = true;
        // The OK button has no DialogResult of its own, so the dialog closes with OK only when
        // Accept sets one.
        buttonOK.Click += (_, e) => Accept();
        buttonCancel.Text = "キャンセル";
        buttonCancel.DialogResult = DialogResult.Cancel;
        buttonCancel.AutoSize = true;
        var buttons = new FlowLayoutPanel
        {
            Dock = DockStyle.Bottom,
            FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft,
            AutoSize = true,
        };
        // In a RightToLeft flow the first control added sits rightmost, so Cancel ends up right of
        // OK.
        buttons.Controls.Add(buttonCancel);
        buttons.Controls.Add(buttonOK);

        listBox履歴.Dock = DockStyle.Fill;
        listBox履歴.IntegralHeight = false;
        listBox履歴.SelectedIndexChanged += (_, e) => buttonOK.Enabled = listBox履歴.SelectedItem != null;
        listBox履歴.DoubleClick += (_, e) => Accept();

        // Docking is laid out from the last control added back to the first, so the bottom panel
        // takes its room before the list fills the rest.
        Controls.Add(listBox履歴);
        Controls.Add(buttons);
        AcceptButton = buttonOK;
        CancelButton = buttonCancel;
        buttonOK.Enabled = false;
    }

    /// <summary>
    /// 入力先。XPathでバインドしたテキストボックスのときだけ履歴を出す。
    /// </summary>
    public IInputElement Target
    {
        get => target;
        set
        {
            target = value as System.Windows.Controls.TextBox;
            // Cleared first, so a new target never shows the previous target's entries.
            listBox履歴.Items.Clear();
            // Only the binding's XPath names the element; a Path binding or no binding leaves name
            // null and the list empty.
            string name = target == null ? null : BindingOperations.GetBinding(target, System.Windows.Controls.TextBox.TextProperty)?.XPath;
            XmlDocument document = target?.DataContext switch
            {
                XmlDataProvider provider => provider.Document,
                XmlNode node => node.OwnerDocument,
                _ => null,
            };
            if (string.IsNullOrEmpty(name) || document == null)
            {
                return;
            }
            // 同じ名前の要素は、この患者の全ての記録の同じ項目
            foreach (string text in document.GetElementsByTagName(name).OfType<XmlElement>()
                .Select(x => x.InnerText)
                .Where(x => !string.IsNullOrWhiteSpace(x))
                .Distinct())
            {
                listBox履歴.Items.Add(text);
            }
        }
    }

    private void Accept()
    {
        if (listBox履歴.SelectedItem is not string text || target == null)
        {
            return;
        }
        target.SelectedText = text;
        // After SelectedText the new text is the selection, so the caret moves to its end:
        // inserting "abc" at 5 gives start 5, length 3, caret 8.
        target.CaretIndex = target.SelectionStart + target.SelectionLength;
        DialogResult = DialogResult.OK;
    }
}
