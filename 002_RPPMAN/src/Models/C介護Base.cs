/*
 * Wraps one XmlElement and exposes its child elements as text values looked up by tag name. Reads
 * give an empty string, or DateTime.MinValue for dates, when a tag is missing or unparseable.
 * Writes create the tag under the wrapped element if needed and then raise PropertyChanged with
 * the tag name. Subclasses say through Is日付項目 which tags are dates, and CopyTo copies every other
 * child's content into another instance.
 */
using System;
using System.Linq;
using System.Xml;
using System.ComponentModel;
using RPPMAN.ModelInterfaces;
namespace RPPMAN.Models
{
    public abstract class C介護Base : INotifyPropertyChanged
    {
        protected readonly XmlElement element;
        public XmlElement XmlElement { get { return element; } }
        protected C介護Base(XmlElement element)
        {
            this.element = element;
        }
        protected string GetString(string name)
        {
            // GetElementsByTagName searches all descendants in document order, so a nested element
            // with the same tag is returned if it comes first.
            var item = element.GetElementsByTagName(name).OfType<XmlElement>().FirstOrDefault();
            if (item == null)
            {
                return "";
            }
            else
            {
                return item.InnerText;
            }
        }
        protected void SetString(string name, string value)
        {
            var item = element.GetElementsByTagName(name).OfType<XmlElement>().FirstOrDefault();
            if (item == null)
            {
                // A missing tag is created through the owning XmlDocument and appended as the last
                // direct child before its text is set.
                item = element.OwnerDocument.CreateElement(name);
                element.AppendChild(item);
            }
            item.InnerText = value;
            OnPropertyChanged(name);
        }
        internal DateTime GetDate(string name)
        {
            DateTime dt;
            if (Util.TryParseShortDate(GetString(name), out dt))
            {
                return dt;
            }
            else
            {
                // An empty or unparseable value gives DateTime.MinValue rather than an exception.
                return DateTime.MinValue;
            }
        }
        internal void SetDate(string name, DateTime date)
        {
            SetString(name, Util.DateToShortString(date));
        }
        internal void SetMonth(string name, DateTime month)
        {
            SetString(name, Util.DateToShortMonthString(month));
        }
        protected abstract bool Is日付項目(string name);
        /// <summary>
        /// Only the source's direct children are walked, and date tags in dest are left untouched.
        /// InnerXml carries nested markup along, and dest raises no PropertyChanged.
        /// </summary>
        internal void CopyTo(C介護Base dest)
        {
            foreach (var elm in element.ChildNodes.OfType<XmlElement>())
            {
                if (!Is日付項目(elm.Name))
                {
                    var item = dest.element.GetElementsByTagName((elm as XmlElement).Name).OfType<XmlElement>().FirstOrDefault();
                    if (item == null)
                    {
                        item = dest.element.OwnerDocument.CreateElement((elm as XmlElement).Name);
                        item = dest.element.AppendChild(item) as XmlElement;
                    }
                    item.InnerXml = (elm as XmlElement).InnerXml;
                }
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }
        public void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }
    }
}
