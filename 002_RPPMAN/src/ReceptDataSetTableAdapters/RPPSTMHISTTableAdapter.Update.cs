using System;
using System.Data;

namespace RPPMAN.ReceptDataSetTableAdapters
{
    [System.ComponentModel.DesignerCategory("code")]
    [System.ComponentModel.ToolboxItem(true)]
    [System.ComponentModel.DataObject(true)]
    [System.ComponentModel.Designer("Microsoft.VSDesigner.DataSource.Design.TableAdapterDesigner, Microsoft.VSDesigner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [System.ComponentModel.Design.HelpKeyword("vs.data.TableAdapter")]
    public partial class RPPSTMHISTTableAdapter : System.ComponentModel.Component
    {
        /// <summary>
        /// 更新コマンドの値パラメータを設定する。null は DBNull として渡す。
        /// </summary>
        private void SetUpdateValue(int index, object value)
        {
            Adapter.UpdateCommand.Parameters[index].Value = value ?? DBNull.Value;
        }

        /// <summary>
        /// 更新コマンドの元値パラメータ (IsNull フラグと値の組) を設定する。
        /// </summary>
        private void SetUpdateOriginal(int index, object value)
        {
            Adapter.UpdateCommand.Parameters[index].Value = value == null ? 1 : 0;
            Adapter.UpdateCommand.Parameters[index + 1].Value = value ?? DBNull.Value;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        [System.ComponentModel.Design.HelpKeyword("vs.data.TableAdapter")]
        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Update, true)]
        public virtual int Update(int stmcode, string stmday, string yakpaychk, string tenc, string tenchk, string yakpay, string info, string houmax, string sidomax, string hounisu, string timfg, string manual, string hutan, string dpaychk, string pbchk, Nullable<short> patcod, Nullable<int> printfg, string patank, string patknj, string patbdy, string patsex, string pattel, string patad1, string patad2, string kennum, string knpnam, string ntenum, string ntekbn, Nullable<short> payrte1, Nullable<short> payrte2, string pbcpy1, string pbcrv1, string pbcbab, string limday, string mfkchk, string inflev, string ropayrte, string skpayrte, string grpcod, string papcod, string patgrp, Nullable<int> split, string pbcpy2, string pbcpy3, string pbcpy4, string pbcrv2, string pbcrv3, string pbcrv4, string tokki, Nullable<int> collected_amount, int 一部負担金区分, bool 多数回該当, string 時間加算日時, Nullable<int> 先発理由code, string 先発理由text, string eda, string nsips_code, Nullable<int> 減免割合, int 減免区分, Nullable<int> 減免金額, Nullable<byte> pbcpayrte1, Nullable<byte> pbcpayrte2, Nullable<byte> pbcpayrte3, Nullable<byte> pbcpayrte4, int Original_stmcode, string Original_stmday, string Original_yakpaychk, string Original_tenc, string Original_tenchk, string Original_yakpay, string Original_info, string Original_houmax, string Original_sidomax, string Original_hounisu, string Original_timfg, string Original_manual, string Original_hutan, string Original_dpaychk, string Original_pbchk, Nullable<short> Original_patcod, Nullable<int> Original_printfg, string Original_patank, string Original_patknj, string Original_patbdy, string Original_patsex, string Original_pattel, string Original_patad1, string Original_patad2, string Original_kennum, string Original_knpnam, string Original_ntenum, string Original_ntekbn, Nullable<short> Original_payrte1, Nullable<short> Original_payrte2, string Original_pbcpy1, string Original_pbcrv1, string Original_pbcbab, string Original_limday, string Original_mfkchk, string Original_inflev, string Original_ropayrte, string Original_skpayrte, string Original_grpcod, string Original_papcod, string Original_patgrp, Nullable<int> Original_split, string Original_pbcpy2, string Original_pbcpy3, string Original_pbcpy4, string Original_pbcrv2, string Original_pbcrv3, string Original_pbcrv4, string Original_tokki, Nullable<int> Original_collected_amount, int Original_一部負担金区分, bool Original_多数回該当, string Original_時間加算日時, Nullable<int> Original_先発理由code, string Original_先発理由text, string Original_eda, string Original_nsips_code, Nullable<int> Original_減免割合, int Original_減免区分, Nullable<int> Original_減免金額, Nullable<byte> Original_pbcpayrte1, Nullable<byte> Original_pbcpayrte2, Nullable<byte> Original_pbcpayrte3, Nullable<byte> Original_pbcpayrte4)
        {
            //新しい値
            SetUpdateValue(0, stmcode);
            SetUpdateValue(1, stmday);
            SetUpdateValue(2, yakpaychk);
            SetUpdateValue(3, tenc);
            SetUpdateValue(4, tenchk);
            SetUpdateValue(5, yakpay);
            SetUpdateValue(6, info);
            SetUpdateValue(7, houmax);
            SetUpdateValue(8, sidomax);
            SetUpdateValue(9, hounisu);
            SetUpdateValue(10, timfg);
            SetUpdateValue(11, manual);
            SetUpdateValue(12, hutan);
            SetUpdateValue(13, dpaychk);
            SetUpdateValue(14, pbchk);
            SetUpdateValue(15, patcod);
            SetUpdateValue(16, printfg);
            SetUpdateValue(17, patank);
            SetUpdateValue(18, patknj);
            SetUpdateValue(19, patbdy);
            SetUpdateValue(20, patsex);
            SetUpdateValue(21, pattel);
            SetUpdateValue(22, patad1);
            SetUpdateValue(23, patad2);
            SetUpdateValue(24, kennum);
            SetUpdateValue(25, knpnam);
            SetUpdateValue(26, ntenum);
            SetUpdateValue(27, ntekbn);
            SetUpdateValue(28, payrte1);
            SetUpdateValue(29, payrte2);
            SetUpdateValue(30, pbcpy1);
            SetUpdateValue(31, pbcrv1);
            SetUpdateValue(32, pbcbab);
            SetUpdateValue(33, limday);
            SetUpdateValue(34, mfkchk);
            SetUpdateValue(35, inflev);
            SetUpdateValue(36, ropayrte);
            SetUpdateValue(37, skpayrte);
            SetUpdateValue(38, grpcod);
            SetUpdateValue(39, papcod);
            SetUpdateValue(40, patgrp);
            SetUpdateValue(41, split);
            SetUpdateValue(42, pbcpy2);
            SetUpdateValue(43, pbcpy3);
            SetUpdateValue(44, pbcpy4);
            SetUpdateValue(45, pbcrv2);
            SetUpdateValue(46, pbcrv3);
            SetUpdateValue(47, pbcrv4);
            SetUpdateValue(48, tokki);
            SetUpdateValue(49, collected_amount);
            SetUpdateValue(50, 一部負担金区分);
            SetUpdateValue(51, 多数回該当);
            if (時間加算日時 == null)
            {
                throw new ArgumentNullException("時間加算日時");
            }
            SetUpdateValue(52, 時間加算日時);
            SetUpdateValue(53, 先発理由code);
            if (先発理由text == null)
            {
                throw new ArgumentNullException("先発理由text");
            }
            SetUpdateValue(54, 先発理由text);
            SetUpdateValue(55, eda);
            SetUpdateValue(56, nsips_code);
            SetUpdateValue(57, 減免割合);
            SetUpdateValue(58, 減免区分);
            SetUpdateValue(59, 減免金額);
            SetUpdateValue(60, pbcpayrte1);
            SetUpdateValue(61, pbcpayrte2);
            SetUpdateValue(62, pbcpayrte3);
            SetUpdateValue(63, pbcpayrte4);

            //元の値 (同時実行チェック用)
            SetUpdateValue(64, Original_stmcode);
            SetUpdateOriginal(65, Original_stmday);
            SetUpdateOriginal(67, Original_yakpaychk);
            SetUpdateOriginal(69, Original_tenc);
            SetUpdateOriginal(71, Original_tenchk);
            SetUpdateOriginal(73, Original_yakpay);
            SetUpdateOriginal(75, Original_info);
            SetUpdateOriginal(77, Original_houmax);
            SetUpdateOriginal(79, Original_sidomax);
            SetUpdateOriginal(81, Original_hounisu);
            SetUpdateOriginal(83, Original_timfg);
            SetUpdateOriginal(85, Original_manual);
            SetUpdateOriginal(87, Original_hutan);
            SetUpdateOriginal(89, Original_dpaychk);
            SetUpdateOriginal(91, Original_pbchk);
            SetUpdateOriginal(93, Original_patcod);
            SetUpdateOriginal(95, Original_printfg);
            SetUpdateOriginal(97, Original_patank);
            SetUpdateOriginal(99, Original_patknj);
            SetUpdateOriginal(101, Original_patbdy);
            SetUpdateOriginal(103, Original_patsex);
            SetUpdateOriginal(105, Original_pattel);
            SetUpdateOriginal(107, Original_patad1);
            SetUpdateOriginal(109, Original_patad2);
            SetUpdateOriginal(111, Original_kennum);
            SetUpdateOriginal(113, Original_knpnam);
            SetUpdateOriginal(115, Original_ntenum);
            SetUpdateOriginal(117, Original_ntekbn);
            SetUpdateOriginal(119, Original_payrte1);
            SetUpdateOriginal(121, Original_payrte2);
            SetUpdateOriginal(123, Original_pbcpy1);
            SetUpdateOriginal(125, Original_pbcrv1);
            SetUpdateOriginal(127, Original_pbcbab);
            SetUpdateOriginal(129, Original_limday);
            SetUpdateOriginal(131, Original_mfkchk);
            SetUpdateOriginal(133, Original_inflev);
            SetUpdateOriginal(135, Original_ropayrte);
            SetUpdateOriginal(137, Original_skpayrte);
            SetUpdateOriginal(139, Original_grpcod);
            SetUpdateOriginal(141, Original_papcod);
            SetUpdateOriginal(143, Original_patgrp);
            SetUpdateOriginal(145, Original_split);
            SetUpdateOriginal(147, Original_pbcpy2);
            SetUpdateOriginal(149, Original_pbcpy3);
            SetUpdateOriginal(151, Original_pbcpy4);
            SetUpdateOriginal(153, Original_pbcrv2);
            SetUpdateOriginal(155, Original_pbcrv3);
            SetUpdateOriginal(157, Original_pbcrv4);
            SetUpdateOriginal(159, Original_tokki);
            SetUpdateOriginal(161, Original_collected_amount);
            SetUpdateOriginal(163, Original_一部負担金区分);
            SetUpdateOriginal(165, Original_多数回該当);
            if (Original_時間加算日時 == null)
            {
                throw new ArgumentNullException("Original_時間加算日時");
            }
            SetUpdateOriginal(167, Original_時間加算日時);
            SetUpdateOriginal(169, Original_先発理由code);
            if (Original_先発理由text == null)
            {
                throw new ArgumentNullException("Original_先発理由text");
            }
            SetUpdateOriginal(171, Original_先発理由text);
            SetUpdateOriginal(173, Original_eda);
            SetUpdateOriginal(175, Original_nsips_code);
            SetUpdateOriginal(177, Original_減免割合);
            SetUpdateOriginal(179, Original_減免区分);
            SetUpdateOriginal(181, Original_減免金額);
            SetUpdateOriginal(183, Original_pbcpayrte1);
            SetUpdateOriginal(185, Original_pbcpayrte2);
            SetUpdateOriginal(187, Original_pbcpayrte3);
            SetUpdateOriginal(189, Original_pbcpayrte4);

            ConnectionState previousState = Adapter.UpdateCommand.Connection.State;
            if ((Adapter.UpdateCommand.Connection.State & ConnectionState.Open) != ConnectionState.Open)
            {
                Adapter.UpdateCommand.Connection.Open();
            }
            try
            {
                return Adapter.UpdateCommand.ExecuteNonQuery();
            }
            finally
            {
                if (previousState == ConnectionState.Closed)
                {
                    Adapter.UpdateCommand.Connection.Close();
                }
            }
        }
    }
}
