/*
 * Reads the reduction rate and reduction amount text fields as integers, returning null when the
 * text is null, empty or not a whole number.
 */
#nullable disable

namespace RPPMAN.ModelInterfaces
{
	public static class PersonModelBaseExtension
	{
		public static int? Get減免割合(this IPersonModelBase self)
		{
			int i;
			if (int.TryParse(self.減免割合, out i)) { return i; }
			return null;
		}

		public static int? Get減免金額(this IPersonModelBase self)
		{
			int i;
			if (int.TryParse(self.減免金額, out i)) { return i; }
			return null;
		}
	}
}
