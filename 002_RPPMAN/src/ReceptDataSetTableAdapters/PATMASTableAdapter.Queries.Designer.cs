namespace RPPMAN.ReceptDataSetTableAdapters {
    
    
    /// <summary>
    ///Represents the connection and commands used to retrieve and save data.
    ///</summary>
    public partial class PATMASTableAdapter : global::System.ComponentModel.Component {
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Update, true)]
        public virtual int Update(string patank, string patknj, string patbdy, string patsex, string pattel, string patad1, string patad2, string kennum, string knpnam, string ntenum, string ntekbn, global::System.Nullable<short> payrte1, global::System.Nullable<short> payrte2, string pbcpy1, string pbcrv1, string pbcbab, string limday, string mfkchk, string inflev, string ropayrte, string skpayrte, string grpcod, string papcod, string mermo, string patgrp, global::System.Nullable<int> yprint, int sabun, string pbcpy2, string pbcpy3, string pbcpy4, string pbcrv2, string pbcrv3, string pbcrv4, string tokki, int 一部負担金区分, bool 多数回該当, string Comment, bool 高齢者負担割合確認済, bool 先発品印字, string eda, global::System.Nullable<System.DateTime> confirm_date, global::System.Nullable<int> confirm_result, global::System.Nullable<int> 減免割合, int 減免区分, global::System.Nullable<int> 減免金額, global::System.Nullable<byte> pbcpayrte1, global::System.Nullable<byte> pbcpayrte2, global::System.Nullable<byte> pbcpayrte3, global::System.Nullable<byte> pbcpayrte4, global::System.Nullable<int> Original_patcod, string Original_patank, string Original_patknj, string Original_patbdy, string Original_patsex, string Original_pattel, string Original_patad1, string Original_patad2, string Original_kennum, string Original_knpnam, string Original_ntenum, string Original_ntekbn, global::System.Nullable<short> Original_payrte1, global::System.Nullable<short> Original_payrte2, string Original_pbcpy1, string Original_pbcrv1, string Original_pbcbab, string Original_limday, string Original_mfkchk, string Original_inflev, string Original_ropayrte, string Original_skpayrte, string Original_grpcod, string Original_papcod, string Original_mermo, string Original_patgrp, global::System.Nullable<int> Original_yprint, int Original_sabun, string Original_pbcpy2, string Original_pbcpy3, string Original_pbcpy4, string Original_pbcrv2, string Original_pbcrv3, string Original_pbcrv4, string Original_tokki, int Original_一部負担金区分, bool Original_多数回該当, bool Original_高齢者負担割合確認済, bool Original_先発品印字, string Original_eda, global::System.Nullable<System.DateTime> Original_confirm_date, global::System.Nullable<int> Original_confirm_result, global::System.Nullable<int> Original_減免割合, int Original_減免区分, global::System.Nullable<int> Original_減免金額, global::System.Nullable<byte> Original_pbcpayrte1, global::System.Nullable<byte> Original_pbcpayrte2, global::System.Nullable<byte> Original_pbcpayrte3, global::System.Nullable<byte> Original_pbcpayrte4) {
            return this.Update(Original_patcod, patank, patknj, patbdy, patsex, pattel, patad1, patad2, kennum, knpnam, ntenum, ntekbn, payrte1, payrte2, pbcpy1, pbcrv1, pbcbab, limday, mfkchk, inflev, ropayrte, skpayrte, grpcod, papcod, mermo, patgrp, yprint, sabun, pbcpy2, pbcpy3, pbcpy4, pbcrv2, pbcrv3, pbcrv4, tokki, 一部負担金区分, 多数回該当, Comment, 高齢者負担割合確認済, 先発品印字, eda, confirm_date, confirm_result, 減免割合, 減免区分, 減免金額, pbcpayrte1, pbcpayrte2, pbcpayrte3, pbcpayrte4, Original_patcod, Original_patank, Original_patknj, Original_patbdy, Original_patsex, Original_pattel, Original_patad1, Original_patad2, Original_kennum, Original_knpnam, Original_ntenum, Original_ntekbn, Original_payrte1, Original_payrte2, Original_pbcpy1, Original_pbcrv1, Original_pbcbab, Original_limday, Original_mfkchk, Original_inflev, Original_ropayrte, Original_skpayrte, Original_grpcod, Original_papcod, Original_mermo, Original_patgrp, Original_yprint, Original_sabun, Original_pbcpy2, Original_pbcpy3, Original_pbcpy4, Original_pbcrv2, Original_pbcrv3, Original_pbcrv4, Original_tokki, Original_一部負担金区分, Original_多数回該当, Original_高齢者負担割合確認済, Original_先発品印字, Original_eda, Original_confirm_date, Original_confirm_result, Original_減免割合, Original_減免区分, Original_減免金額, Original_pbcpayrte1, Original_pbcpayrte2, Original_pbcpayrte3, Original_pbcpayrte4);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual global::System.Nullable<int> GetMaxPatcod() {
            global::System.Data.OleDb.OleDbCommand command = this.CommandCollection[3];
            global::System.Data.ConnectionState previousConnectionState = command.Connection.State;
            if (((command.Connection.State & global::System.Data.ConnectionState.Open) 
                        != global::System.Data.ConnectionState.Open)) {
                command.Connection.Open();
            }
            object returnValue;
            try {
                returnValue = command.ExecuteScalar();
            }
            finally {
                if ((previousConnectionState == global::System.Data.ConnectionState.Closed)) {
                    command.Connection.Close();
                }
            }
            if (((returnValue == null) 
                        || (returnValue.GetType() == typeof(global::System.DBNull)))) {
                return new global::System.Nullable<int>();
            }
            else {
                return new global::System.Nullable<int>(((int)(returnValue)));
            }
        }
    }
}
