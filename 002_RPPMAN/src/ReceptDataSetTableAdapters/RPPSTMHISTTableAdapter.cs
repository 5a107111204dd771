/*
 * Copies 64 insert arguments into the adapter's insert command and runs it once against the
 * database, returning what ExecuteNonQuery reports. Each argument goes into the parameter slot
 * with the same position as the argument, so argument order must match the order of the command's
 * parameter collection. Null strings and empty nullable values become DBNull. Two string arguments
 * have no null path and throw instead. The connection is opened only when needed and closed
 * afterwards only if this method found it closed, so a caller that already holds an open
 * connection keeps it open.
 */
namespace RPPMAN.ReceptDataSetTableAdapters {

    public partial class RPPSTMHISTTableAdapter : global::System.ComponentModel.Component {
        
        /// <summary>
        ///Insert Command
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Insert, true)]
        public virtual int Insert(int stmcode, string stmday, string yakpaychk, string tenc, string tenchk, string yakpay, string info, string houmax, string sidomax, string hounisu, string timfg, string manual, string hutan, string dpaychk, string pbchk, global::System.Nullable<short> patcod, global::System.Nullable<int> printfg, string patank, string patknj, string patbdy, string patsex, string pattel, string patad1, string patad2, string kennum, string knpnam, string ntenum, string ntekbn, global::System.Nullable<short> payrte1, global::System.Nullable<short> payrte2, string pbcpy1, string pbcrv1, string pbcbab, string limday, string mfkchk, string inflev, string ropayrte, string skpayrte, string grpcod, string papcod, string patgrp, global::System.Nullable<int> split, string pbcpy2, string pbcpy3, string pbcpy4, string pbcrv2, string pbcrv3, string pbcrv4, string tokki, global::System.Nullable<int> collected_amount, int 一部負担金区分, bool 多数回該当, string 時間加算日時, global::System.Nullable<int> 先発理由code, string 先発理由text, string eda, string nsips_code, global::System.Nullable<int> 減免割合, int 減免区分, global::System.Nullable<int> 減免金額, global::System.Nullable<byte> pbcpayrte1, global::System.Nullable<byte> pbcpayrte2, global::System.Nullable<byte> pbcpayrte3, global::System.Nullable<byte> pbcpayrte4) {
            // Parameters are addressed by position rather than by name, so slot 0 through slot 63
            // must line up one-to-one with the command's parameter collection; inserting, removing
            // or reordering a parameter there without changing these indexes would silently store
            // values in the wrong columns. stmcode is a plain int with no null path, so it is
            // always written as a value.
            this.Adapter.InsertCommand.Parameters[0].Value = ((int)(stmcode));
            // Every optional string follows this shape: a null reference becomes DBNull.Value so
            // the column receives SQL NULL, while any non-null string, including an empty one, is
            // passed through unchanged. For example, stmday = null stores NULL, but stmday = ""
            // stores an empty string.
            if ((stmday == null)) {
                this.Adapter.InsertCommand.Parameters[1].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[1].Value = ((string)(stmday));
            }
            if ((yakpaychk == null)) {
                this.Adapter.InsertCommand.Parameters[2].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[2].Value = ((string)(yakpaychk));
            }
            if ((tenc == null)) {
                this.Adapter.InsertCommand.Parameters[3].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[3].Value = ((string)(tenc));
            }
            if ((tenchk == null)) {
                this.Adapter.InsertCommand.Parameters[4].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[4].Value = ((string)(tenchk));
            }
            if ((yakpay == null)) {
                this.Adapter.InsertCommand.Parameters[5].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[5].Value = ((string)(yakpay));
            }
            if ((info == null)) {
                this.Adapter.InsertCommand.Parameters[6].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[6].Value = ((string)(info));
            }
            if ((houmax == null)) {
                this.Adapter.InsertCommand.Parameters[7].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[7].Value = ((string)(houmax));
            }
            if ((sidomax == null)) {
                this.Adapter.InsertCommand.Parameters[8].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[8].Value = ((string)(sidomax));
            }
            if ((hounisu == null)) {
                this.Adapter.InsertCommand.Parameters[9].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[9].Value = ((string)(hounisu));
            }
            if ((timfg == null)) {
                this.Adapter.InsertCommand.Parameters[10].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[10].Value = ((string)(timfg));
            }
            if ((manual == null)) {
                this.Adapter.InsertCommand.Parameters[11].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[11].Value = ((string)(manual));
            }
            if ((hutan == null)) {
                this.Adapter.InsertCommand.Parameters[12].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[12].Value = ((string)(hutan));
            }
            if ((dpaychk == null)) {
                this.Adapter.InsertCommand.Parameters[13].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[13].Value = ((string)(dpaychk));
            }
            if ((pbchk == null)) {
                this.Adapter.InsertCommand.Parameters[14].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[14].Value = ((string)(pbchk));
            }
            // Nullable value types use HasValue with the branches the other way round from the
            // string blocks: a value is unwrapped and cast to the column's CLR type, otherwise
            // DBNull is written. For example, patcod = 12 stores (short)12, and patcod = null
            // stores NULL.
            if ((patcod.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[15].Value = ((short)(patcod.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[15].Value = global::System.DBNull.Value;
            }
            // printfg follows the same nullable pattern but as an int, so a value of 0 is stored
            // as 0 and only a missing value becomes NULL.
            if ((printfg.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[16].Value = ((int)(printfg.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[16].Value = global::System.DBNull.Value;
            }
            if ((patank == null)) {
                this.Adapter.InsertCommand.Parameters[17].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[17].Value = ((string)(patank));
            }
            if ((patknj == null)) {
                this.Adapter.InsertCommand.Parameters[18].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[18].Value = ((string)(patknj));
            }
            if ((patbdy == null)) {
                this.Adapter.InsertCommand.Parameters[19].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[19].Value = ((string)(patbdy));
            }
            if ((patsex == null)) {
                this.Adapter.InsertCommand.Parameters[20].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[20].Value = ((string)(patsex));
            }
            if ((pattel == null)) {
                this.Adapter.InsertCommand.Parameters[21].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[21].Value = ((string)(pattel));
            }
            if ((patad1 == null)) {
                this.Adapter.InsertCommand.Parameters[22].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[22].Value = ((string)(patad1));
            }
            if ((patad2 == null)) {
                this.Adapter.InsertCommand.Parameters[23].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[23].Value = ((string)(patad2));
            }
            if ((kennum == null)) {
                this.Adapter.InsertCommand.Parameters[24].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[24].Value = ((string)(kennum));
            }
            if ((knpnam == null)) {
                this.Adapter.InsertCommand.Parameters[25].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[25].Value = ((string)(knpnam));
            }
            if ((ntenum == null)) {
                this.Adapter.InsertCommand.Parameters[26].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[26].Value = ((string)(ntenum));
            }
            if ((ntekbn == null)) {
                this.Adapter.InsertCommand.Parameters[27].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[27].Value = ((string)(ntekbn));
            }
            // The two payrte values are nullable shorts, so a caller must keep them within the
            // short range before calling; the cast here only unwraps the value and does not narrow
            // it.
            if ((payrte1.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[28].Value = ((short)(payrte1.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[28].Value = global::System.DBNull.Value;
            }
            if ((payrte2.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[29].Value = ((short)(payrte2.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[29].Value = global::System.DBNull.Value;
            }
            if ((pbcpy1 == null)) {
                this.Adapter.InsertCommand.Parameters[30].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[30].Value = ((string)(pbcpy1));
            }
            if ((pbcrv1 == null)) {
                this.Adapter.InsertCommand.Parameters[31].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[31].Value = ((string)(pbcrv1));
            }
            if ((pbcbab == null)) {
                this.Adapter.InsertCommand.Parameters[32].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[32].Value = ((string)(pbcbab));
            }
            if ((limday == null)) {
                this.Adapter.InsertCommand.Parameters[33].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[33].Value = ((string)(limday));
            }
            if ((mfkchk == null)) {
                this.Adapter.InsertCommand.Parameters[34].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[34].Value = ((string)(mfkchk));
            }
            if ((inflev == null)) {
                this.Adapter.InsertCommand.Parameters[35].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[35].Value = ((string)(inflev));
            }
            if ((ropayrte == null)) {
                this.Adapter.InsertCommand.Parameters[36].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[36].Value = ((string)(ropayrte));
            }
            if ((skpayrte == null)) {
                this.Adapter.InsertCommand.Parameters[37].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[37].Value = ((string)(skpayrte));
            }
            if ((grpcod == null)) {
                this.Adapter.InsertCommand.Parameters[38].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[38].Value = ((string)(grpcod));
            }
            if ((papcod == null)) {
                this.Adapter.InsertCommand.Parameters[39].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[39].Value = ((string)(papcod));
            }
            if ((patgrp == null)) {
                this.Adapter.InsertCommand.Parameters[40].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[40].Value = ((string)(patgrp));
            }
            // split is a nullable int written the same way: split = 3 stores 3, and split = null
            // stores NULL.
            if ((split.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[41].Value = ((int)(split.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[41].Value = global::System.DBNull.Value;
            }
            if ((pbcpy2 == null)) {
                this.Adapter.InsertCommand.Parameters[42].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[42].Value = ((string)(pbcpy2));
            }
            if ((pbcpy3 == null)) {
                this.Adapter.InsertCommand.Parameters[43].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[43].Value = ((string)(pbcpy3));
            }
            if ((pbcpy4 == null)) {
                this.Adapter.InsertCommand.Parameters[44].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[44].Value = ((string)(pbcpy4));
            }
            if ((pbcrv2 == null)) {
                this.Adapter.InsertCommand.Parameters[45].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[45].Value = ((string)(pbcrv2));
            }
            if ((pbcrv3 == null)) {
                this.Adapter.InsertCommand.Parameters[46].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[46].Value = ((string)(pbcrv3));
            }
            if ((pbcrv4 == null)) {
                this.Adapter.InsertCommand.Parameters[47].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[47].Value = ((string)(pbcrv4));
            }
            if ((tokki == null)) {
                this.Adapter.InsertCommand.Parameters[48].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[48].Value = ((string)(tokki));
            }
            // collected_amount is unwrapped only when present, so an amount of 0 is stored as 0
            // and stays distinct from NULL.
            if ((collected_amount.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[49].Value = ((int)(collected_amount.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[49].Value = global::System.DBNull.Value;
            }
            // 一部負担金区分 and 多数回該当 are non-nullable, so these slots can never receive NULL from this
            // method; false for 多数回該当 is stored as false, not as a missing value.
            this.Adapter.InsertCommand.Parameters[50].Value = ((int)(一部負担金区分));
            this.Adapter.InsertCommand.Parameters[51].Value = ((bool)(多数回該当));
            // Unlike the other strings, a null 時間加算日時 raises ArgumentNullException instead of
            // storing NULL. By the time it throws, slots 0 to 51 have already been overwritten, so
            // the command keeps a mix of values from this call and the previous one. Nothing is
            // sent to the database, because the connection and execution steps further down are
            // never reached.
            if ((時間加算日時 == null)) {
                throw new global::System.ArgumentNullException("時間加算日時");
            }
            else {
                this.Adapter.InsertCommand.Parameters[52].Value = ((string)(時間加算日時));
            }
            // 先発理由code is optional and becomes NULL when absent, even though the 先発理由text that
            // follows it is required.
            if ((先発理由code.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[53].Value = ((int)(先発理由code.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[53].Value = global::System.DBNull.Value;
            }
            // A null 先発理由text also throws ArgumentNullException before execution. Slot 53 has
            // already been set at this point, so callers must not reuse the command's parameter
            // values after this exception. Passing an empty string is the only way to skip the
            // text without throwing.
            if ((先発理由text == null)) {
                throw new global::System.ArgumentNullException("先発理由text");
            }
            else {
                this.Adapter.InsertCommand.Parameters[54].Value = ((string)(先発理由text));
            }
            // eda and nsips_code go back to the optional string pattern, where null becomes NULL.
            if ((eda == null)) {
                this.Adapter.InsertCommand.Parameters[55].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[55].Value = ((string)(eda));
            }
            if ((nsips_code == null)) {
                this.Adapter.InsertCommand.Parameters[56].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[56].Value = ((string)(nsips_code));
            }
            // 減免割合 is optional, and 減免区分 right after it is mandatory. A caller can therefore give
            // 減免区分 while leaving 減免割合 or 減免金額 as NULL.
            if ((減免割合.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[57].Value = ((int)(減免割合.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[57].Value = global::System.DBNull.Value;
            }
            // 減免区分 is a plain int, so it is always stored as a value, and 0 is stored as 0.
            this.Adapter.InsertCommand.Parameters[58].Value = ((int)(減免区分));
            // 減免金額 follows the nullable int pattern, so 0 and NULL stay distinct in the stored
            // row.
            if ((減免金額.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[59].Value = ((int)(減免金額.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[59].Value = global::System.DBNull.Value;
            }
            // The four pbcpayrte values are nullable bytes, so a caller can only pass 0 to 255 in
            // each. A missing value becomes NULL rather than 0.
            if ((pbcpayrte1.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[60].Value = ((byte)(pbcpayrte1.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[60].Value = global::System.DBNull.Value;
            }
            if ((pbcpayrte2.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[61].Value = ((byte)(pbcpayrte2.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[61].Value = global::System.DBNull.Value;
            }
            if ((pbcpayrte3.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[62].Value = ((byte)(pbcpayrte3.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[62].Value = global::System.DBNull.Value;
            }
            if ((pbcpayrte4.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[63].Value = ((byte)(pbcpayrte4.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[63].Value = global::System.DBNull.Value;
            }
            // The state is recorded before any Open call so the finally block can tell a
            // connection this method opened from one the caller already had open.
            global::System.Data.ConnectionState previousConnectionState = this.Adapter.InsertCommand.Connection.State;
            // ConnectionState is a flags enum, so the Open bit is tested with a bitwise AND
            // instead of an equality check. Open is called only when that bit is clear, which
            // avoids an error from opening a connection that is already open.
            if (((this.Adapter.InsertCommand.Connection.State & global::System.Data.ConnectionState.Open) 
                        != global::System.Data.ConnectionState.Open)) {
                this.Adapter.InsertCommand.Connection.Open();
            }
            int returnValue;
            try {
                // ExecuteNonQuery returns the number of rows affected, so a successful single-row
                // insert normally yields 1. Any database exception passes straight to the caller
                // after the finally block has run.
                returnValue = this.Adapter.InsertCommand.ExecuteNonQuery();
            }
            finally {
                // The connection is closed only when it was Closed on entry. Example: a closed
                // connection is opened, used and closed again, while a connection the caller had
                // open stays open for the caller's later commands. Because this runs in finally,
                // the close also happens when the insert throws.
                if ((previousConnectionState == global::System.Data.ConnectionState.Closed)) {
                    this.Adapter.InsertCommand.Connection.Close();
                }
            }
            // The caller receives the raw affected-row count. This method does not check it, so a
            // result of 0 is passed back without any error.
            return returnValue;
        }
    }
}
#pragma warning restore 1591
