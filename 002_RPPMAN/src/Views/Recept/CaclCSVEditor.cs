/*
 * Adapts receipt data types to the WinForms PropertyGrid. CALCCSVTypeDescriptionProvider registers
 * itself for five types and returns one custom type descriptor for each. Those descriptors supply
 * the converters that turn values into text and back, and the drop-down editors used to change
 * them. For ReceptRecord, the converter turns each record field into a property descriptor that
 * reads and writes the field's Data, so the grid lists the fields as rows. AddProviders must run
 * before the grid inspects these types, and RemoveProviders or Dispose undoes the registration.
 */
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;
using RPPMAN.Records;
using RPPMAN.RecordInterfaces;
using RPPMAN.Enums;
using RPPMAN.Views.Controls;
using System;
using System.ComponentModel;
using System.Diagnostics.Eventing.Reader;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace RPPMAN.Views.Recept
{
    /// <summary>
    /// Each TypeDescriptor query for a registered type reaches GetTypeDescriptor, which hands back
    /// one shared descriptor instance per type.
    /// </summary>
    public class CALCCSVTypeDescriptionProvider : TypeDescriptionProvider, IDisposable
    {
        /// <summary>
        /// TypeDescriptor.AddProvider puts this provider ahead of the ones already registered for
        /// each type, so its descriptors are consulted first.
        /// </summary>
        public void AddProviders()
        {
            TypeDescriptor.AddProvider(this, typeof(Iレセプト特記事項List));
            TypeDescriptor.AddProvider(this, typeof(Iレセプト種別));
            TypeDescriptor.AddProvider(this, typeof(用法コード));
            TypeDescriptor.AddProvider(this, typeof(I負担区分));

            TypeDescriptor.AddProvider(this, typeof(ReceptRecord));
        }

        /// <summary>
        /// Removes the same five registrations that AddProviders made; Dispose calls it.
        /// </summary>
        public void RemoveProviders()
        {
            TypeDescriptor.RemoveProvider(this, typeof(Iレセプト特記事項List));
            TypeDescriptor.RemoveProvider(this, typeof(Iレセプト種別));
            TypeDescriptor.RemoveProvider(this, typeof(用法コード));
            TypeDescriptor.RemoveProvider(this, typeof(I負担区分));

            TypeDescriptor.RemoveProvider(this, typeof(ReceptRecord));
        }

        /// <summary>
        /// Descriptors are created once with the provider and reused by every query, so their
        /// converters and editors, including cached editor controls, live as long as the provider.
        /// </summary>
        readonly Cレセプト特記事項ListTypeDescriptor レセプト特記事項ListDescriptor = new Cレセプト特記事項ListTypeDescriptor();
        readonly Cレセプト種別TypeDescriptor レセプト種別Descriptor = new Cレセプト種別TypeDescriptor();
        readonly C用法コードTypeDescriptor 用法コードDescriptor = new C用法コードTypeDescriptor();
        readonly C負担区分TypeDescriptor 負担区分Descriptor = new C負担区分TypeDescriptor();

        readonly ReceptRecordTypeDescriptor receptRecordDescriptor = new ReceptRecordTypeDescriptor();


        /// <summary>
        /// Tests run in a fixed order and the first assignable type wins, so implementers and
        /// subclasses get the same descriptor as the declared type. Example: a class implementing
        /// I負担区分 receives 負担区分Descriptor.
        /// </summary>
        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            if (typeof(Iレセプト特記事項List).IsAssignableFrom(objectType))
                return レセプト特記事項ListDescriptor;
            if (typeof(Iレセプト種別).IsAssignableFrom(objectType))
                return レセプト種別Descriptor;
            if (typeof(用法コード).IsAssignableFrom(objectType))
                return 用法コードDescriptor;
            if (typeof(I負担区分).IsAssignableFrom(objectType))
                return 負担区分Descriptor;

            if (typeof(ReceptRecord).IsAssignableFrom(objectType))
                return receptRecordDescriptor;

            // Types not matched above fall through to the base provider.
            return base.GetTypeDescriptor(objectType, instance);
        }

        public void Dispose()
        {
            RemoveProviders();

        }
    }

    /// <summary>
    /// Shows a レセプト特記事項Control below the grid cell and returns the list it holds once the drop-down
    /// closes.
    /// </summary>
    public class Cレセプト特記事項Editor : UITypeEditor, IDisposable
    {
        private レセプト特記事項Control m_ui;
        public override UITypeEditorEditStyle GetEditStyle(
            ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
        public override Object EditValue(ITypeDescriptorContext context,
            IServiceProvider provider, Object value)
        {
            // The control is built on the first edit and reused afterwards; Dispose releases it.
            if (m_ui == null)
                m_ui = new レセプト特記事項Control();
            m_ui.Value = (Iレセプト特記事項List)value;
            (provider.GetService(
                typeof(IWindowsFormsEditorService))
                as IWindowsFormsEditorService)
                .DropDownControl(m_ui);
            // DropDownControl blocks until the drop-down closes, so this reads what the user left
            // in the control, and the grid stores the returned object.
            return m_ui.Value;
        }
        public void Dispose()
        {
            m_ui?.Dispose();
        }

    }

    /// <summary>
    /// Returns the same converter and editor instances on every call, and returns the editor
    /// whatever editorBaseType asks for.
    /// </summary>
    public class Cレセプト特記事項ListTypeDescriptor : CustomTypeDescriptor
    {
        readonly Cレセプト特記事項Converter converter = new Cレセプト特記事項Converter();
        readonly Cレセプト特記事項Editor editor = new Cレセプト特記事項Editor();

        public override TypeConverter GetConverter()
        {
            return converter;
        }

        public override object GetEditor(Type editorBaseType)
        {
            return editor;
        }

    }

    /// <summary>
    /// A drop-down editor for receipt type values that works like Cレセプト特記事項Editor but casts the
    /// incoming value to Models.Cレセプト種別.
    /// </summary>
    class Cレセプト種別Editor : UITypeEditor, IDisposable
    {
        レセプト種別Control m_ui;

        public override UITypeEditorEditStyle GetEditStyle(
            ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override Object EditValue(ITypeDescriptorContext context,
            IServiceProvider provider, Object value)
        {
            if (m_ui == null)
                m_ui = new レセプト種別Control();
            m_ui.Value = (Models.Cレセプト種別)value;
            (provider.GetService(
                typeof(IWindowsFormsEditorService))
                as IWindowsFormsEditorService)
                .DropDownControl(m_ui);
            return m_ui.Value;
        }

        public void Dispose()
        {
            m_ui?.Dispose();
        }
    }

    public class Cレセプト種別TypeDescriptor : CustomTypeDescriptor
    {
        readonly Cレセプト種別Converter converter = new Cレセプト種別Converter();
        readonly Cレセプト種別Editor editor = new Cレセプト種別Editor();

        public override TypeConverter GetConverter()
        {
            return converter;
        }

        public override object GetEditor(Type editorBaseType)
        {
            return editor;
        }


    }

    /// <summary>
    /// Supplies only a converter and no editor, so the grid's choice list comes from the
    /// converter's standard values.
    /// </summary>
    public class C用法コードTypeDescriptor : CustomTypeDescriptor
    {
        readonly 用法コードConverter converter = new 用法コードConverter();

        public override TypeConverter GetConverter()
        {
            return converter;
        }
    }

    /// <summary>
    /// A drop-down editor that shows the flags of a C負担区分 as a column of check boxes.
    /// </summary>
    class C負担区分Editor : UITypeEditor, IDisposable
    {
        EditorControl m_ui;

        public override UITypeEditorEditStyle GetEditStyle(
            ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        

        public override Object EditValue(ITypeDescriptorContext context,
            IServiceProvider provider, Object value)
        {
            if (m_ui == null)
                m_ui = new EditorControl();
            m_ui.Value = (Records.C負担区分)value;
            (provider.GetService(
                typeof(IWindowsFormsEditorService))
                as IWindowsFormsEditorService)
                .DropDownControl(m_ui);
            return m_ui.Value;
        }

        public void Dispose()
        {
            m_ui?.Dispose();
        }

        /// <summary>
        /// A panel with one check box for each 負担区分Flags member apart from three excluded ones.
        /// m_flags keeps the flags loaded last.
        /// </summary>
        class EditorControl : Panel
        {
            負担区分Flags m_flags;

            internal EditorControl()
            {
                AutoSize = true;
                Padding = new Padding(2);

                foreach (var item in Enum.GetValues(typeof(負担区分Flags)))
                {
                    switch ((負担区分Flags)item)
                    {
                        // These three members get no box, so they cannot be changed here and pass
                        // through unchanged from the incoming value.
                        case 負担区分Flags.NONE:
                        case 負担区分Flags.法別番号:
                        case 負担区分Flags.受給者番号:
                            continue;
                    }
                    // Tag carries the flag, so Value maps each box back to its flag without
                    // parsing the box's text.
                    var checkBox = new CheckBox()
                    {
                        Dock = DockStyle.Bottom,
                        Text = item.ToString(),
                        AutoSize = true,
                        Tag = item
                    };
                    Controls.Add(checkBox);
                }
            }

            internal Records.C負担区分 Value
            {
                get 
                {
                    // Starts from the incoming value and applies the check boxes over it, so any
                    // flag without a box keeps the state it had.
                    負担区分Flags lFlags = m_flags;

                    foreach (var control in Controls)
                    {
                        if (control is CheckBox checkBox)
                        {
                            // Clears the box's flag first and sets it again only if the box is
                            // checked, so an unchecked box removes a flag that was set. Example:
                            // incoming flags hold 法別番号 and a boxed flag A; unchecking A leaves
                            // only 法別番号.
                            lFlags &= ~(負担区分Flags)checkBox.Tag;
                            if (checkBox.Checked)
                                lFlags = Records.C負担区分.Set(lFlags, (負担区分Flags)checkBox.Tag);
                        }
                    }

                    return Records.C負担区分.Get(lFlags);
                }
                set
                {
                    Records.C負担区分 That = value;
                    // A null value loads as flags 0.
                    負担区分Flags lFlags = 0;
                    if (That != null)
                        lFlags = That.Flags;
                    m_flags = lFlags;
                    foreach (var control in Controls)
                    {
                        if (control is CheckBox checkBox)
                        {
                            checkBox.Checked = Records.C負担区分.IsSet(lFlags, (負担区分Flags)checkBox.Tag);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pairs C負担区分Converter for display text with the check-box editor; both instances are shared
    /// by every query.
    /// </summary>
    public class C負担区分TypeDescriptor : CustomTypeDescriptor
    {
        readonly C負担区分Converter converter = new C負担区分Converter();
        readonly C負担区分Editor editor = new C負担区分Editor();

        public override TypeConverter GetConverter()
        {
            return converter;
        }

        public override object GetEditor(Type editorBaseType)
        {
            return editor;
        }
    }

    /// <summary>
    /// TypeDescriptor.AddProvider() および TypeDescriptor.RemoveProvider() で登録します。
    /// 
    /// ReceptRecord (IReceiptRecord を実装したクラス) で宣言されているフィールド属性情報を、
    /// PropertyGrid で表示できるように橋渡しをします
    /// </summary>
    public class ReceptRecordConverter : TypeConverter
    {
        /// <summary>
        /// Returning true makes the grid expand a ReceptRecord into the properties that
        /// GetProperties builds.
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(
            ITypeDescriptorContext context, object value, System.Attribute[] attributes)
        {
            var receptRecord = value as ReceptRecord;
            var rtn = new PropertyDescriptorCollection(null);

            foreach (var field in receptRecord.GetFields())
            {
                // Fields whose name contains 予備 are left out of the grid.
                if (field.Name.IndexOf("予備") < 0)
                    rtn.Add(new ReceptRecordPropertyDescriptor(field));
            }

            return rtn;
        }
    }

    /// <summary>
    /// Maps one ReceptRecord field to a grid property named after that field, with no attributes,
    /// reading and writing the field's Data.
    /// </summary>
    public class ReceptRecordPropertyDescriptor : PropertyDescriptor
    {
        readonly ReceptRecord.Field m_field;

        internal ReceptRecordPropertyDescriptor(ReceptRecord.Field field) : base(field.Name, null)
        {
            m_field = field;
        }

        /// <summary>
        /// Returning false here and from CanResetValue, with an empty ResetValue, stops the grid
        /// from offering a reset and from showing values as changed.
        /// </summary>
        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        /// <summary>
        /// A value that is already of the property's type, or is null, is stored as is. Anything
        /// else goes through its string form to the property type's converter. Example: for an int
        /// field, the string "12" is passed to the int converter and stored as 12.
        /// </summary>
        public override void SetValue(object component, object value)
        {
            if (m_field.PropertyInfo.PropertyType.IsInstanceOfType(value) || value == null)
            {
                m_field.Data = value;
            }
            else
            {
                m_field.Data = TypeDescriptor.GetConverter(
                    m_field.PropertyInfo.PropertyType).ConvertFromString(
                        value.ToString());
            }
        }

        public override void ResetValue(object component)
        {
        }

        /// <summary>
        /// The component argument is not used, so the descriptor reads the field it was built with.
        /// </summary>
        public override object GetValue(object component)
        {
            return m_field.Data;
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        /// <summary>
        /// The grid picks the converter and editor for the row from this type, which is how the
        /// descriptors registered above take effect for field values.
        /// </summary>
        public override Type PropertyType => m_field.PropertyInfo.PropertyType;

        /// <summary>
        /// The row is read-only when the property has no setter. Otherwise the first
        /// ReadOnlyAttribute declared on the property decides, and with no such attribute the row
        /// is editable.
        /// </summary>
        public override bool IsReadOnly
        {
            get
            {
                if (!m_field.PropertyInfo.CanWrite)
                    return true;
                var attrs = m_field.PropertyInfo.GetCustomAttributes(
                    typeof(ReadOnlyAttribute), false);
                
                if (attrs == null)
                    return false;
                if (attrs.Length < 1)
                    return false;

                return (attrs[0] as ReadOnlyAttribute).IsReadOnly;

            }
        }

        public override Type ComponentType => m_field.PropertyInfo.DeclaringType;
    }

    /// <summary>
    /// Supplies only the converter, which is what expands a ReceptRecord into field rows.
    /// </summary>
    public class ReceptRecordTypeDescriptor : CustomTypeDescriptor
    {
        readonly ReceptRecordConverter converter = new ReceptRecordConverter();
        public override TypeConverter GetConverter()
        {
            return converter;
        }
    }

    /// <summary>
    /// Converts 用法コード to and from the text shown in the grid, with なし shown as an empty string.
    /// </summary>
    class 用法コードConverter : EnumConverter
    {
        public 用法コードConverter() : base(typeof(用法コード))
        {

        }

        public override object ConvertTo(ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture,
            object value, Type destinationType)
        {
            if ((用法コード)value == 用法コード.なし)
                return "";
            // Drops the first character of the value's 宣言名() for display.
            return ((用法コード)value).宣言名().Substring(1);
        }

        // The enum also carries some codes under a second name; each code is offered once.
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(System.Linq.Enumerable.ToArray(
                System.Linq.Enumerable.Distinct(System.Linq.Enumerable.Cast<object>(base.GetStandardValues(context)))));
        }

        public override object ConvertFrom(ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture,
            object value)
        {
            if (value == null)
                return 用法コード.なし;
            if (string.IsNullOrEmpty(value.ToString()))
                return 用法コード.なし;
            // Puts a v in front of the text before the base enum parse. Example: typing 12 makes
            // the base converter parse v12, while null or empty text gives なし.
            return base.ConvertFrom(context, culture, "v" + value?.ToString());
        }
    }
}
