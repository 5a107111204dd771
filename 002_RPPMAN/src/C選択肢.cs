/*
 * Holds a value together with the label shown for it and an optional tooltip. ToString returns the
 * label, so list controls display it, and Util.SetToolTip reads ToolTip for each row.
 */
namespace RPPMAN
{
	public class C選択肢<T>
	{
		private readonly T m_value;
		private readonly string m_label;
		private readonly string m_tooltip;

		public T Value { get { return m_value; } }

		public string Label { get { return m_label; } }

		public string ToolTip { get { return m_tooltip; } }

		public override string ToString()
		{
			return m_label;
		}

		internal C選択肢(T value, string label)
			: this(value, label, null)
		{
		}

		internal C選択肢(T value, string label, string tooltip)
		{
			this.m_value = value;
			this.m_label = label;
			this.m_tooltip = tooltip;
		}
	}
}
