/*
 * Convenience overloads that climb from a detail row up the parent chain to the history and
 * patient rows, then call the four-argument AddWarning on the model set.
 */
#nullable disable

using RPPMAN.ReceptDataSetInterfaces;

namespace RPPMAN.ModelInterfaces
{
	public static class ModelSetExtension
	{
		public static void AddWarning(this IModelSet self, string message, IRPPSTMPHYRow phy)
		{
			// Walks info, then hospital, then history, so each of these parent links must be set.
			IRPPSTMHISTRow hist = phy.RPPSTMINFORow.RPPSTMBYOINRow.RPPSTMHISTRow;
			IPATMASRow person = hist.PATMASRow;
			self.AddWarning(message, person, hist, phy);
		}
		public static void AddWarning(this IModelSet self, string message, IRPPSTMINFORow info)
		{
			AddWarning(self, message, info.RPPSTMBYOINRow);
		}
		public static void AddWarning(this IModelSet self, string message, IRPPSTMHISTRow hist)
		{
			// Rows above the detail level pass null for the detail row, and a bare patient passes
			// null for both history and detail.
			self.AddWarning(message, hist.PATMASRow, hist, null);
		}
		public static void AddWarning(this IModelSet self, string message, IRPPSTMBYOINRow byoin)
		{
			AddWarning(self, message, byoin.RPPSTMHISTRow);
		}
		public static void AddWarning(this IModelSet self, string message, IPATMASRow person)
		{
			self.AddWarning(message, person, null, null);
		}
	}
}
