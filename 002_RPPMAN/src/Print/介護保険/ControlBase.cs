/*
 * Lets derived WPF user controls bind their non-underscore private instance fields to the
 * same-named child elements of an XML element. SetBindings, called from the derived constructor,
 * binds each field control's value property with an XPath equal to the field name, all in binding
 * group "All". BindTo then points DataContext at the element through a positional XPath and
 * creates any missing child elements. CommitEdit writes the group's pending edits back to the XML.
 */
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml;
using RPPMAN.Xaml;

namespace RPPMAN.Print.介護保険;

public class 介護保険ControlBase : UserControl
{
    private static readonly CheckedConverter checkedConverter = new();

    /// <summary>
    /// Builds combo items: first a blank collapsed entry, then every label. Only the last label has
    /// Visibility_TextBoxName collapsed. For example, Items("男", "女") yields blank, 男 (text box
    /// visible) and 女 (text box collapsed). At least one label is required, because the last label
    /// is read by index.
    /// </summary>
    protected class Items : IEnumerable
    {
        private readonly string[] items;
        public Items(params string[] items) => this.items = items;

        public IEnumerator GetEnumerator()
        {
            yield return new { Label = "", Visibility = Visibility.Collapsed, Visibility_TextBoxName = Visibility.Collapsed };

            for (int i = 0; i < items.Length - 1; i++)
            {
                yield return new { Label = items[i], Visibility = Visibility.Visible, Visibility_TextBoxName = Visibility.Visible };
            }

            yield return new { Label = items[items.Length - 1], Visibility = Visibility.Visible, Visibility_TextBoxName = Visibility.Collapsed };
        }
    }

    internal void CommitEdit() => BindingGroup.CommitEdit();

    protected void BindTo(XmlElement xmlElement)
    {
        DataContext = new XmlDataProvider
        {
            Document = xmlElement.OwnerDocument,
            XPath = FindXPath(xmlElement),
        };

        SetupXmlChildren(xmlElement);
    }

    private static string FindXPath(XmlElement element)
    {
        var document = element.OwnerDocument;
        var documentElement = document.DocumentElement;
        var parent = element.ParentNode;

        // Counts earlier siblings that have the same element name, giving a 1-based position. For
        // example, the third <薬> under the root becomes "root/薬[3]".
        var index = parent.ChildNodes.OfType<XmlElement>()
            .Where(e => e.Name == element.Name)
            .TakeWhile(e => e != element)
            .Count();

        // Recurses up through the parents until the document element is reached.
        var xpath = ReferenceEquals(parent, documentElement)
            ? $"{documentElement.Name}/{element.Name}[{index + 1}]"
            : $"{FindXPath(parent as XmlElement)}/{element.Name}[{index + 1}]";

        document.SelectNodes(xpath);

        return xpath;
    }

    private void SetupXmlChildren(XmlElement element)
    {
        foreach (var fieldInfo in GetType().GetFields(
            BindingFlags.Instance
            | BindingFlags.DeclaredOnly // 親クラスで定義されたフィールドを対象としない
            | BindingFlags.NonPublic))
        {
            // "_" で始まるフィールドはUI要素
            if (fieldInfo.Name.StartsWith("_")) { continue; }

            // EditableItemControl(s)が定義するフィールドは必要に応じてXMLを作成
            if (element.GetElementsByTagName(fieldInfo.Name).Count <= 0)
            {
                var xmlElement = element.OwnerDocument.CreateElement(fieldInfo.Name);
                element.AppendChild(xmlElement);
            }
        }
    }

    protected void SetBindings()
    {
        foreach (var fieldInfo in GetType().GetFields(
            BindingFlags.Instance
            | BindingFlags.DeclaredOnly // 親クラスで定義されたフィールドを対象としない
            | BindingFlags.NonPublic))
        {
            // "_" で始まるフィールドはUI要素
            if (fieldInfo.Name.StartsWith("_")) { continue; }

            var control = fieldInfo.GetValue(this);

            // A relative XPath, resolved against the XmlDataProvider set as DataContext by BindTo.
            Binding binding = new()
            {
                XPath = fieldInfo.Name,
                BindingGroupName = "All",
            };

            if (control is FrameworkElement fe)
            {
                fe.Name = "";
            }

            switch (control)
            {
                case TextBox textBox:
                    textBox.SetBinding(TextBox.TextProperty, binding);
                    break;

                case CheckBox checkBox:
                    // The converter translates between the XML text and the bool IsChecked value.
                    binding.Converter = checkedConverter;
                    checkBox.SetBinding(CheckBox.IsCheckedProperty, binding);
                    break;

                // ComboBox derives from ItemsControl, so this case must stay ahead of the
                // ItemsControl case.
                case ComboBox comboBox:
                    comboBox.SetBinding(ComboBox.SelectedValueProperty, binding);
                    break;

                case ItemsControl itemsControl:
                    // A field named 薬List, for example, binds ItemsSource to its 薬List/薬 child
                    // elements.
                    binding = new Binding
                    {
                        XPath = $"{fieldInfo.Name}/{fieldInfo.Name.Replace("List", "")}",
                        BindingGroupName = "All",
                    };
                    itemsControl.SetBinding(ItemsControl.ItemsSourceProperty, binding);
                    break;
            }
        }
    }
}
