#pragma warning disable 1591

namespace RPPMAN.ReceptDataSetTableAdapters {
    
    
    public partial class RPPSTMHISTTableAdapter : global::System.ComponentModel.Component {

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Update, true)]
        public virtual int Update(string stmday, string yakpaychk, string tenc, string tenchk, string yakpay, string info, string houmax, string sidomax, string hounisu, string timfg, string manual, string hutan, string dpaychk, string pbchk, System.Nullable<short> patcod, System.Nullable<int> printfg, string patank, string patknj, string patbdy, string patsex, string pattel, string patad1, string patad2, string kennum, string knpnam, string ntenum, string ntekbn, System.Nullable<short> payrte1, System.Nullable<short> payrte2, string pbcpy1, string pbcrv1, string pbcbab, string limday, string mfkchk, string inflev, string ropayrte, string skpayrte, string grpcod, string papcod, string patgrp, System.Nullable<int> split, string pbcpy2, string pbcpy3, string pbcpy4, string pbcrv2, string pbcrv3, string pbcrv4, string tokki, System.Nullable<int> collected_amount, int 一部負担金区分, bool 多数回該当, string 時間加算日時, System.Nullable<int> 先発理由code, string 先発理由text, string eda, string nsips_code, System.Nullable<int> 減免割合, int 減免区分, System.Nullable<int> 減免金額, System.Nullable<byte> pbcpayrte1, System.Nullable<byte> pbcpayrte2, System.Nullable<byte> pbcpayrte3, System.Nullable<byte> pbcpayrte4, int Original_stmcode, string Original_stmday, string Original_yakpaychk, string Original_tenc, string Original_tenchk, string Original_yakpay, string Original_info, string Original_houmax, string Original_sidomax, string Original_hounisu, string Original_timfg, string Original_manual, string Original_hutan, string Original_dpaychk, string Original_pbchk, System.Nullable<short> Original_patcod, System.Nullable<int> Original_printfg, string Original_patank, string Original_patknj, string Original_patbdy, string Original_patsex, string Original_pattel, string Original_patad1, string Original_patad2, string Original_kennum, string Original_knpnam, string Original_ntenum, string Original_ntekbn, System.Nullable<short> Original_payrte1, System.Nullable<short> Original_payrte2, string Original_pbcpy1, string Original_pbcrv1, string Original_pbcbab, string Original_limday, string Original_mfkchk, string Original_inflev, string Original_ropayrte, string Original_skpayrte, string Original_grpcod, string Original_papcod, string Original_patgrp, System.Nullable<int> Original_split, string Original_pbcpy2, string Original_pbcpy3, string Original_pbcpy4, string Original_pbcrv2, string Original_pbcrv3, string Original_pbcrv4, string Original_tokki, System.Nullable<int> Original_collected_amount, int Original_一部負担金区分, bool Original_多数回該当, string Original_時間加算日時, System.Nullable<int> Original_先発理由code, string Original_先発理由text, string Original_eda, string Original_nsips_code, System.Nullable<int> Original_減免割合, int Original_減免区分, System.Nullable<int> Original_減免金額, System.Nullable<byte> Original_pbcpayrte1, System.Nullable<byte> Original_pbcpayrte2, System.Nullable<byte> Original_pbcpayrte3, System.Nullable<byte> Original_pbcpayrte4) {
            return this.Update(Original_stmcode, stmday, yakpaychk, tenc, tenchk, yakpay, info, houmax, sidomax, hounisu, timfg, manual, hutan, dpaychk, pbchk, patcod, printfg, patank, patknj, patbdy, patsex, pattel, patad1, patad2, kennum, knpnam, ntenum, ntekbn, payrte1, payrte2, pbcpy1, pbcrv1, pbcbab, limday, mfkchk, inflev, ropayrte, skpayrte, grpcod, papcod, patgrp, split, pbcpy2, pbcpy3, pbcpy4, pbcrv2, pbcrv3, pbcrv4, tokki, collected_amount, 一部負担金区分, 多数回該当, 時間加算日時, 先発理由code, 先発理由text, eda, nsips_code, 減免割合, 減免区分, 減免金額, pbcpayrte1, pbcpayrte2, pbcpayrte3, pbcpayrte4, Original_stmcode, Original_stmday, Original_yakpaychk, Original_tenc, Original_tenchk, Original_yakpay, Original_info, Original_houmax, Original_sidomax, Original_hounisu, Original_timfg, Original_manual, Original_hutan, Original_dpaychk, Original_pbchk, Original_patcod, Original_printfg, Original_patank, Original_patknj, Original_patbdy, Original_patsex, Original_pattel, Original_patad1, Original_patad2, Original_kennum, Original_knpnam, Original_ntenum, Original_ntekbn, Original_payrte1, Original_payrte2, Original_pbcpy1, Original_pbcrv1, Original_pbcbab, Original_limday, Original_mfkchk, Original_inflev, Original_ropayrte, Original_skpayrte, Original_grpcod, Original_papcod, Original_patgrp, Original_split, Original_pbcpy2, Original_pbcpy3, Original_pbcpy4, Original_pbcrv2, Original_pbcrv3, Original_pbcrv4, Original_tokki, Original_collected_amount, Original_一部負担金区分, Original_多数回該当, Original_時間加算日時, Original_先発理由code, Original_先発理由text, Original_eda, Original_nsips_code, Original_減免割合, Original_減免区分, Original_減免金額, Original_pbcpayrte1, Original_pbcpayrte2, Original_pbcpayrte3, Original_pbcpayrte4);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual global::System.Nullable<int> GetMaxStmcode() {
            global::System.Data.OleDb.OleDbCommand command = this.CommandCollection[4];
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

#pragma warning restore 1591
