/*
 * Serializes a record as one CSV line by reflection: public properties carrying FieldAttribute
 * become NsipsFields, placed by their 1-based Index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace RPPMAN.Models.Nsips
{
	public abstract class NsipsRecord
	{
		public string Text
		{
			get
			{
				var fields = this.GetFields();
				// Unused positions stay null and join as empty; a record without fields makes Max
				// throw.
				string[] valueArray = new string[fields.Max(x => x.Index)];
				foreach (var field in fields)
				{
					valueArray[field.Index - 1] = field.Text;
				}
				return String.Join(",", valueArray) + "\r\n";
			}
		}

		public IEnumerable<NsipsField> GetFields()
		{
			var type = this.GetType();
			foreach (PropertyInfo info in type.GetProperties())
			{
				var attributes = info.GetCustomAttributes(typeof(FieldAttribute), false);
				if (attributes.Length != 0)
					yield return new NsipsField(this, info, (FieldAttribute)attributes[0]);
			}
			yield break;
		}
	}
}
