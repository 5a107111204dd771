using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace OQS
{
	/// <summary>
	/// The stand-in's register, one XML data file: insured persons (Person), issued prescriptions
	/// (Prescription, with their state) and the dispensing results registered by pharmacies
	/// (DispensingResult). Every change is saved at once. Dates are yyyyMMdd, times
	/// yyyyMMddHHmmss.
	/// </summary>
	class Register
	{
		readonly string path;
		readonly XDocument doc;

		public Register(string path)
		{
			this.path = path;
			doc = XDocument.Load(path);
		}

		XElement Root => doc.Root;

		public IEnumerable<XElement> Persons => Root.Elements("Person");

		public IEnumerable<XElement> Prescriptions => Root.Elements("Prescription");

		public IEnumerable<XElement> Results => Root.Elements("DispensingResult");

		public XElement Person(string id) => Persons.FirstOrDefault(x => Attr(x, "Id") == id);

		public XElement Prescription(string id) => Prescriptions.FirstOrDefault(x => Attr(x, "Id") == id);

		public XElement Result(string id) => Results.FirstOrDefault(x => Attr(x, "Id") == id);

		public void Add(XElement element) => Root.Add(element);

		/// <summary>
		/// 一時ファイルに書いてから置き換える
		/// </summary>
		public void Save()
		{
			var tmp = path + ".tmp";
			using (var writer = XmlWriter.Create(tmp, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true }))
			{
				doc.Save(writer);
			}
			File.Copy(tmp, path, true);
			File.Delete(tmp);
		}

		public static string Attr(XElement e, string name) => (string)e.Attribute(name) ?? "";

		public static DateTime? Date(XElement e, string name)
		{
			var s = Attr(e, name);
			return s.Length == 0 ? (DateTime?)null : DateTime.ParseExact(s, "yyyyMMdd", CultureInfo.InvariantCulture);
		}

		public static DateTime? Time(XElement e, string name)
		{
			var s = Attr(e, name);
			return s.Length == 0 ? (DateTime?)null : DateTime.ParseExact(s, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
		}
	}
}
