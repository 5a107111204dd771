/*
 * Person fields shared by IPATMASRow and IRPPSTMHISTRow, since both extend this interface, so code
 * that needs only these fields can take either row type. Most fields are strings. The byte and int
 * fields that may be empty each come with an Is…Null/Set…Null pair, because a value-typed property
 * can't itself hold null.
 */
using System;

namespace RPPMAN.ReceptDataSetInterfaces
{
	public interface IPersonRow : IDataRow
	{
		string patank { get; set; }
		string patknj { get; set; }
		/// <summary>
		/// Follows the Try pattern: result carries a usable DateTime only when the call returns
		/// true.
		/// </summary>
		bool TryGet生年月日(out DateTime result);
		string patbdy { get; set; }
		string pattel { get; set; }
		string patsex { get; set; }
		string patad1 { get; set; }
		string patad2 { get; set; }
		string ntekbn { get; set; }
		string knpnam { get; set; }
		string inflev { get; set; }
		string patgrp { get; set; }
		string kennum { get; set; }
		string ntenum { get; set; }
		/// <summary>
		/// pbcpy, pbcrv and pbcpayrte repeat as four numbered sets. Each byte pbcpayrte has its own
		/// Null pair, so call Is…Null before reading it.
		/// </summary>
		string pbcpy1 { get; set; }
		string pbcrv1 { get; set; }
		bool Ispbcpayrte1Null();
		void Setpbcpayrte1Null();
		byte pbcpayrte1 { get; set; }
		string pbcpy2 { get; set; }
		string pbcrv2 { get; set; }
		bool Ispbcpayrte2Null();
		void Setpbcpayrte2Null();
		byte pbcpayrte2 { get; set; }
		string pbcpy3 { get; set; }
		string pbcrv3 { get; set; }
		bool Ispbcpayrte3Null();
		void Setpbcpayrte3Null();
		byte pbcpayrte3 { get; set; }
		string pbcpy4 { get; set; }
		string pbcrv4 { get; set; }
		bool Ispbcpayrte4Null();
		void Setpbcpayrte4Null();
		byte pbcpayrte4 { get; set; }
		string pbcbab { get; set; }
		short payrte1 { get; set; }
		short payrte2 { get; set; }
		string skpayrte { get; set; }
		string ropayrte { get; set; }
		string mfkchk { get; set; }
		string grpcod { get; set; }
		string papcod { get; set; }
		string tokki { get; set; }
		int 一部負担金区分 { get; set; }
		bool 多数回該当 { get; set; }
		int 減免区分 { get; set; }
		/// <summary>
		/// 減免割合 and 減免金額 are ints that may be empty and have Null pairs. 減免区分 has no pair and is
		/// read as a plain int.
		/// </summary>
		bool Is減免割合Null();
		void Set減免割合Null();
		int 減免割合 { get; set; }
		bool Is減免金額Null();
		void Set減免金額Null();
		int 減免金額 { get; set; }
		string eda { get; set; }
	}
}
