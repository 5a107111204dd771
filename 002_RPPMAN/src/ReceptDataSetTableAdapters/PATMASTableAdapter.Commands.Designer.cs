#pragma warning disable 1591

namespace RPPMAN.ReceptDataSetTableAdapters {


    /// <summary>
    ///Represents the connection and commands used to retrieve and save data.
    ///</summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.ComponentModel.DataObjectAttribute(true)]
    [global::System.ComponentModel.DesignerAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterDesigner, Microsoft.VSDesigner" +
        ", Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
    public partial class PATMASTableAdapter : global::System.ComponentModel.Component {

        private global::System.Data.OleDb.OleDbDataAdapter _adapter;

        private global::System.Data.OleDb.OleDbConnection _connection;

        private global::System.Data.OleDb.OleDbTransaction _transaction;

        private global::System.Data.OleDb.OleDbCommand[] _commandCollection;

        private bool _clearBeforeFill;

        /// <summary>
        ///The columns of PATMAS in the order of the SELECT, INSERT and UPDATE commands.
        ///</summary>
        private static readonly TableAdapterColumn[] _columns = new TableAdapterColumn[] {
                new TableAdapterColumn("patcod", global::System.Data.OleDb.OleDbType.Integer, TableAdapterColumn.Key),
                new TableAdapterColumn("patank", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("patknj", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("patbdy", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("patsex", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("pattel", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("patad1", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("patad2", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("kennum", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("knpnam", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("ntenum", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("ntekbn", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("payrte1", global::System.Data.OleDb.OleDbType.SmallInt, 0),
                new TableAdapterColumn("payrte2", global::System.Data.OleDb.OleDbType.SmallInt, 0),
                new TableAdapterColumn("pbcpy1", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("pbcrv1", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("pbcbab", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("limday", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("mfkchk", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("inflev", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("ropayrte", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("skpayrte", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("grpcod", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("papcod", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("mermo", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("patgrp", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("yprint", global::System.Data.OleDb.OleDbType.Integer, 0),
                new TableAdapterColumn("sabun", global::System.Data.OleDb.OleDbType.Integer, 0),
                new TableAdapterColumn("pbcpy2", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("pbcpy3", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("pbcpy4", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("pbcrv2", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("pbcrv3", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("pbcrv4", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("tokki", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("一部負担金区分", global::System.Data.OleDb.OleDbType.Integer, 0),
                new TableAdapterColumn("多数回該当", global::System.Data.OleDb.OleDbType.Boolean, 0),
                new TableAdapterColumn("Comment", global::System.Data.OleDb.OleDbType.LongVarWChar, TableAdapterColumn.Memo),
                new TableAdapterColumn("高齢者負担割合確認済", global::System.Data.OleDb.OleDbType.Boolean, 0),
                new TableAdapterColumn("先発品印字", global::System.Data.OleDb.OleDbType.Boolean, 0),
                new TableAdapterColumn("eda", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("confirm_date", global::System.Data.OleDb.OleDbType.Date, 0),
                new TableAdapterColumn("confirm_result", global::System.Data.OleDb.OleDbType.Integer, 0),
                new TableAdapterColumn("減免割合", global::System.Data.OleDb.OleDbType.Integer, 0),
                new TableAdapterColumn("減免区分", global::System.Data.OleDb.OleDbType.Integer, 0),
                new TableAdapterColumn("減免金額", global::System.Data.OleDb.OleDbType.Integer, 0),
                new TableAdapterColumn("pbcpayrte1", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0),
                new TableAdapterColumn("pbcpayrte2", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0),
                new TableAdapterColumn("pbcpayrte3", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0),
                new TableAdapterColumn("pbcpayrte4", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0),
        };

        public PATMASTableAdapter() {
            this.ClearBeforeFill = true;
        }

        protected internal global::System.Data.OleDb.OleDbDataAdapter Adapter {
            get {
                if ((this._adapter == null)) {
                    this.InitAdapter();
                }
                return this._adapter;
            }
        }

        internal global::System.Data.OleDb.OleDbConnection Connection {
            get {
                if ((this._connection == null)) {
                    this.InitConnection();
                }
                return this._connection;
            }
            set {
                this._connection = value;
                if ((this.Adapter.InsertCommand != null)) {
                    this.Adapter.InsertCommand.Connection = value;
                }
                if ((this.Adapter.DeleteCommand != null)) {
                    this.Adapter.DeleteCommand.Connection = value;
                }
                if ((this.Adapter.UpdateCommand != null)) {
                    this.Adapter.UpdateCommand.Connection = value;
                }
                for (int i = 0; (i < this.CommandCollection.Length); i = (i + 1)) {
                    if ((this.CommandCollection[i] != null)) {
                        ((global::System.Data.OleDb.OleDbCommand)(this.CommandCollection[i])).Connection = value;
                    }
                }
            }
        }

        internal global::System.Data.OleDb.OleDbTransaction Transaction {
            get {
                return this._transaction;
            }
            set {
                this._transaction = value;
                for (int i = 0; (i < this.CommandCollection.Length); i = (i + 1)) {
                    this.CommandCollection[i].Transaction = this._transaction;
                }
                if (((this.Adapter != null) 
                            && (this.Adapter.DeleteCommand != null))) {
                    this.Adapter.DeleteCommand.Transaction = this._transaction;
                }
                if (((this.Adapter != null) 
                            && (this.Adapter.InsertCommand != null))) {
                    this.Adapter.InsertCommand.Transaction = this._transaction;
                }
                if (((this.Adapter != null) 
                            && (this.Adapter.UpdateCommand != null))) {
                    this.Adapter.UpdateCommand.Transaction = this._transaction;
                }
            }
        }

        protected global::System.Data.OleDb.OleDbCommand[] CommandCollection {
            get {
                if ((this._commandCollection == null)) {
                    this.InitCommandCollection();
                }
                return this._commandCollection;
            }
        }

        public bool ClearBeforeFill {
            get {
                return this._clearBeforeFill;
            }
            set {
                this._clearBeforeFill = value;
            }
        }

        private void InitAdapter() {
            this._adapter = new global::System.Data.OleDb.OleDbDataAdapter();
            this._adapter.TableMappings.Add(TableAdapterColumn.CreateTableMapping("PATMAS", _columns));
            this._adapter.DeleteCommand = TableAdapterColumn.CreateDeleteCommand(this.Connection, "DELETE FROM `PATMAS` WHERE ((`patcod` = ?) AND ((? = 1 AND `patank` IS NULL) OR " +
                    "(`patank` = ?)) AND ((? = 1 AND `patknj` IS NULL) OR (`patknj` = ?)) AND ((? = " +
                    "1 AND `patbdy` IS NULL) OR (`patbdy` = ?)) AND ((? = 1 AND `patsex` IS NULL) OR " +
                    "(`patsex` = ?)) AND ((? = 1 AND `pattel` IS NULL) OR (`pattel` = ?)) AND ((? = " +
                    "1 AND `patad1` IS NULL) OR (`patad1` = ?)) AND ((? = 1 AND `patad2` IS NULL) OR " +
                    "(`patad2` = ?)) AND ((? = 1 AND `kennum` IS NULL) OR (`kennum` = ?)) AND ((? = " +
                    "1 AND `knpnam` IS NULL) OR (`knpnam` = ?)) AND ((? = 1 AND `ntenum` IS NULL) OR " +
                    "(`ntenum` = ?)) AND ((? = 1 AND `ntekbn` IS NULL) OR (`ntekbn` = ?)) AND ((? = " +
                    "1 AND `payrte1` IS NULL) OR (`payrte1` = ?)) AND ((? = 1 AND `payrte2` IS NULL) " +
                    "OR (`payrte2` = ?)) AND ((? = 1 AND `pbcpy1` IS NULL) OR (`pbcpy1` = ?)) AND " +
                    "((? = 1 AND `pbcrv1` IS NULL) OR (`pbcrv1` = ?)) AND ((? = 1 AND `pbcbab` IS " +
                    "NULL) OR (`pbcbab` = ?)) AND ((? = 1 AND `limday` IS NULL) OR (`limday` = ?)) " +
                    "AND ((? = 1 AND `mfkchk` IS NULL) OR (`mfkchk` = ?)) AND ((? = 1 AND `inflev` " +
                    "IS NULL) OR (`inflev` = ?)) AND ((? = 1 AND `ropayrte` IS NULL) OR (`ropayrte` " +
                    "= ?)) AND ((? = 1 AND `skpayrte` IS NULL) OR (`skpayrte` = ?)) AND ((? = 1 AND " +
                    "`grpcod` IS NULL) OR (`grpcod` = ?)) AND ((? = 1 AND `papcod` IS NULL) OR " +
                    "(`papcod` = ?)) AND ((? = 1 AND `mermo` IS NULL) OR (`mermo` = ?)) AND ((? = 1 " +
                    "AND `patgrp` IS NULL) OR (`patgrp` = ?)) AND ((? = 1 AND `yprint` IS NULL) OR " +
                    "(`yprint` = ?)) AND ((? = 1 AND `sabun` IS NULL) OR (`sabun` = ?)) AND ((? = 1 " +
                    "AND `pbcpy2` IS NULL) OR (`pbcpy2` = ?)) AND ((? = 1 AND `pbcpy3` IS NULL) OR " +
                    "(`pbcpy3` = ?)) AND ((? = 1 AND `pbcpy4` IS NULL) OR (`pbcpy4` = ?)) AND ((? = " +
                    "1 AND `pbcrv2` IS NULL) OR (`pbcrv2` = ?)) AND ((? = 1 AND `pbcrv3` IS NULL) OR " +
                    "(`pbcrv3` = ?)) AND ((? = 1 AND `pbcrv4` IS NULL) OR (`pbcrv4` = ?)) AND ((? = " +
                    "1 AND `tokki` IS NULL) OR (`tokki` = ?)) AND ((? = 1 AND `一部負担金区分` IS NULL) OR " +
                    "(`一部負担金区分` = ?)) AND ((? = 1 AND `多数回該当` IS NULL) OR (`多数回該当` = ?)) AND ((? = 1 " +
                    "AND `高齢者負担割合確認済` IS NULL) OR (`高齢者負担割合確認済` = ?)) AND ((? = 1 AND `先発品印字` IS " +
                    "NULL) OR (`先発品印字` = ?)) AND ((? = 1 AND `eda` IS NULL) OR (`eda` = ?)) AND ((? " +
                    "= 1 AND `confirm_date` IS NULL) OR (`confirm_date` = ?)) AND ((? = 1 AND " +
                    "`confirm_result` IS NULL) OR (`confirm_result` = ?)) AND ((? = 1 AND `減免割合` IS " +
                    "NULL) OR (`減免割合` = ?)) AND ((? = 1 AND `減免区分` IS NULL) OR (`減免区分` = ?)) AND ((? " +
                    "= 1 AND `減免金額` IS NULL) OR (`減免金額` = ?)) AND ((? = 1 AND `pbcpayrte1` IS NULL) " +
                    "OR (`pbcpayrte1` = ?)) AND ((? = 1 AND `pbcpayrte2` IS NULL) OR (`pbcpayrte2` = " +
                    "?)) AND ((? = 1 AND `pbcpayrte3` IS NULL) OR (`pbcpayrte3` = ?)) AND ((? = 1 " +
                    "AND `pbcpayrte4` IS NULL) OR (`pbcpayrte4` = ?)))", _columns);
            this._adapter.InsertCommand = TableAdapterColumn.CreateInsertCommand(this.Connection, "INSERT INTO `PATMAS` (`patcod`, `patank`, `patknj`, `patbdy`, `patsex`, " +
                    "`pattel`, `patad1`, `patad2`, `kennum`, `knpnam`, `ntenum`, `ntekbn`, " +
                    "`payrte1`, `payrte2`, `pbcpy1`, `pbcrv1`, `pbcbab`, `limday`, `mfkchk`, " +
                    "`inflev`, `ropayrte`, `skpayrte`, `grpcod`, `papcod`, `mermo`, `patgrp`, " +
                    "`yprint`, `sabun`, `pbcpy2`, `pbcpy3`, `pbcpy4`, `pbcrv2`, `pbcrv3`, `pbcrv4`, " +
                    "`tokki`, `一部負担金区分`, `多数回該当`, `Comment`, `高齢者負担割合確認済`, `先発品印字`, `eda`, " +
                    "`confirm_date`, `confirm_result`, `減免割合`, `減免区分`, `減免金額`, `pbcpayrte1`, " +
                    "`pbcpayrte2`, `pbcpayrte3`, `pbcpayrte4`) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, " +
                    "?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, " +
                    "?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", _columns);
            this._adapter.UpdateCommand = TableAdapterColumn.CreateUpdateCommand(this.Connection, "UPDATE `PATMAS` SET `patcod` = ?, `patank` = ?, `patknj` = ?, `patbdy` = ?, " +
                    "`patsex` = ?, `pattel` = ?, `patad1` = ?, `patad2` = ?, `kennum` = ?, `knpnam` " +
                    "= ?, `ntenum` = ?, `ntekbn` = ?, `payrte1` = ?, `payrte2` = ?, `pbcpy1` = ?, " +
                    "`pbcrv1` = ?, `pbcbab` = ?, `limday` = ?, `mfkchk` = ?, `inflev` = ?, " +
                    "`ropayrte` = ?, `skpayrte` = ?, `grpcod` = ?, `papcod` = ?, `mermo` = ?, " +
                    "`patgrp` = ?, `yprint` = ?, `sabun` = ?, `pbcpy2` = ?, `pbcpy3` = ?, `pbcpy4` = " +
                    "?, `pbcrv2` = ?, `pbcrv3` = ?, `pbcrv4` = ?, `tokki` = ?, `一部負担金区分` = ?, " +
                    "`多数回該当` = ?, `Comment` = ?, `高齢者負担割合確認済` = ?, `先発品印字` = ?, `eda` = ?, " +
                    "`confirm_date` = ?, `confirm_result` = ?, `減免割合` = ?, `減免区分` = ?, `減免金額` = ?, " +
                    "`pbcpayrte1` = ?, `pbcpayrte2` = ?, `pbcpayrte3` = ?, `pbcpayrte4` = ? WHERE " +
                    "((`patcod` = ?) AND ((? = 1 AND `patank` IS NULL) OR (`patank` = ?)) AND ((? = " +
                    "1 AND `patknj` IS NULL) OR (`patknj` = ?)) AND ((? = 1 AND `patbdy` IS NULL) OR " +
                    "(`patbdy` = ?)) AND ((? = 1 AND `patsex` IS NULL) OR (`patsex` = ?)) AND ((? = " +
                    "1 AND `pattel` IS NULL) OR (`pattel` = ?)) AND ((? = 1 AND `patad1` IS NULL) OR " +
                    "(`patad1` = ?)) AND ((? = 1 AND `patad2` IS NULL) OR (`patad2` = ?)) AND ((? = " +
                    "1 AND `kennum` IS NULL) OR (`kennum` = ?)) AND ((? = 1 AND `knpnam` IS NULL) OR " +
                    "(`knpnam` = ?)) AND ((? = 1 AND `ntenum` IS NULL) OR (`ntenum` = ?)) AND ((? = " +
                    "1 AND `ntekbn` IS NULL) OR (`ntekbn` = ?)) AND ((? = 1 AND `payrte1` IS NULL) " +
                    "OR (`payrte1` = ?)) AND ((? = 1 AND `payrte2` IS NULL) OR (`payrte2` = ?)) AND " +
                    "((? = 1 AND `pbcpy1` IS NULL) OR (`pbcpy1` = ?)) AND ((? = 1 AND `pbcrv1` IS " +
                    "NULL) OR (`pbcrv1` = ?)) AND ((? = 1 AND `pbcbab` IS NULL) OR (`pbcbab` = ?)) " +
                    "AND ((? = 1 AND `limday` IS NULL) OR (`limday` = ?)) AND ((? = 1 AND `mfkchk` " +
                    "IS NULL) OR (`mfkchk` = ?)) AND ((? = 1 AND `inflev` IS NULL) OR (`inflev` = " +
                    "?)) AND ((? = 1 AND `ropayrte` IS NULL) OR (`ropayrte` = ?)) AND ((? = 1 AND " +
                    "`skpayrte` IS NULL) OR (`skpayrte` = ?)) AND ((? = 1 AND `grpcod` IS NULL) OR " +
                    "(`grpcod` = ?)) AND ((? = 1 AND `papcod` IS NULL) OR (`papcod` = ?)) AND ((? = " +
                    "1 AND `mermo` IS NULL) OR (`mermo` = ?)) AND ((? = 1 AND `patgrp` IS NULL) OR " +
                    "(`patgrp` = ?)) AND ((? = 1 AND `yprint` IS NULL) OR (`yprint` = ?)) AND ((? = " +
                    "1 AND `sabun` IS NULL) OR (`sabun` = ?)) AND ((? = 1 AND `pbcpy2` IS NULL) OR " +
                    "(`pbcpy2` = ?)) AND ((? = 1 AND `pbcpy3` IS NULL) OR (`pbcpy3` = ?)) AND ((? = " +
                    "1 AND `pbcpy4` IS NULL) OR (`pbcpy4` = ?)) AND ((? = 1 AND `pbcrv2` IS NULL) OR " +
                    "(`pbcrv2` = ?)) AND ((? = 1 AND `pbcrv3` IS NULL) OR (`pbcrv3` = ?)) AND ((? = " +
                    "1 AND `pbcrv4` IS NULL) OR (`pbcrv4` = ?)) AND ((? = 1 AND `tokki` IS NULL) OR " +
                    "(`tokki` = ?)) AND ((? = 1 AND `一部負担金区分` IS NULL) OR (`一部負担金区分` = ?)) AND ((? = " +
                    "1 AND `多数回該当` IS NULL) OR (`多数回該当` = ?)) AND ((? = 1 AND `高齢者負担割合確認済` IS NULL) " +
                    "OR (`高齢者負担割合確認済` = ?)) AND ((? = 1 AND `先発品印字` IS NULL) OR (`先発品印字` = ?)) AND " +
                    "((? = 1 AND `eda` IS NULL) OR (`eda` = ?)) AND ((? = 1 AND `confirm_date` IS " +
                    "NULL) OR (`confirm_date` = ?)) AND ((? = 1 AND `confirm_result` IS NULL) OR " +
                    "(`confirm_result` = ?)) AND ((? = 1 AND `減免割合` IS NULL) OR (`減免割合` = ?)) AND " +
                    "((? = 1 AND `減免区分` IS NULL) OR (`減免区分` = ?)) AND ((? = 1 AND `減免金額` IS NULL) OR " +
                    "(`減免金額` = ?)) AND ((? = 1 AND `pbcpayrte1` IS NULL) OR (`pbcpayrte1` = ?)) AND " +
                    "((? = 1 AND `pbcpayrte2` IS NULL) OR (`pbcpayrte2` = ?)) AND ((? = 1 AND " +
                    "`pbcpayrte3` IS NULL) OR (`pbcpayrte3` = ?)) AND ((? = 1 AND `pbcpayrte4` IS " +
                    "NULL) OR (`pbcpayrte4` = ?)))", _columns);
        }

        private void InitConnection() {
            this._connection = new global::System.Data.OleDb.OleDbConnection();
            this._connection.ConnectionString = global::RPPMAN.Properties.Settings.Default.ReceptConnectionString;
        }

        private void InitCommandCollection() {
            this._commandCollection = new global::System.Data.OleDb.OleDbCommand[4];
            this._commandCollection[0] = new global::System.Data.OleDb.OleDbCommand();
            this._commandCollection[0].Connection = this.Connection;
            this._commandCollection[0].CommandText = "SELECT patcod, patank, patknj, patbdy, patsex, pattel, patad1, patad2, kennum, " +
                    "knpnam, ntenum, ntekbn, payrte1, payrte2, pbcpy1, pbcrv1, pbcbab, limday, " +
                    "mfkchk, inflev, ropayrte, skpayrte, grpcod, papcod, mermo, patgrp, yprint, " +
                    "sabun, pbcpy2, pbcpy3, pbcpy4, pbcrv2, pbcrv3, pbcrv4, tokki, 一部負担金区分, 多数回該当, " +
                    "Comment, 高齢者負担割合確認済, 先発品印字, eda, confirm_date, confirm_result, 減免割合, 減免区分, " +
                    "減免金額, pbcpayrte1, pbcpayrte2, pbcpayrte3, pbcpayrte4 FROM PATMAS";
            this._commandCollection[0].CommandType = global::System.Data.CommandType.Text;
            this._commandCollection[1] = new global::System.Data.OleDb.OleDbCommand();
            this._commandCollection[1].Connection = this.Connection;
            this._commandCollection[1].CommandText = "SELECT patcod, patank, patknj, patbdy, patsex, pattel, patad1, patad2, kennum, " +
                    "knpnam, ntenum, ntekbn, payrte1, payrte2, pbcpy1, pbcrv1, pbcbab, limday, " +
                    "mfkchk, inflev, ropayrte, skpayrte, grpcod, papcod, mermo, patgrp, yprint, " +
                    "sabun, pbcpy2, pbcpy3, pbcpy4, pbcrv2, pbcrv3, pbcrv4, tokki, 一部負担金区分, 多数回該当, " +
                    "Comment, 高齢者負担割合確認済, 先発品印字, eda, confirm_date, confirm_result, 減免割合, 減免区分, " +
                    "減免金額, pbcpayrte1, pbcpayrte2, pbcpayrte3, pbcpayrte4 FROM PATMAS WHERE (patcod " +
                    "IN (SELECT patcod FROM RPPSTMHIST WHERE (stmday LIKE ?)))";
            this._commandCollection[1].CommandType = global::System.Data.CommandType.Text;
            this._commandCollection[1].Parameters.Add(new global::System.Data.OleDb.OleDbParameter("stmday", global::System.Data.OleDb.OleDbType.WChar, 0, global::System.Data.ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "stmday", global::System.Data.DataRowVersion.Current, false, null));
            this._commandCollection[2] = new global::System.Data.OleDb.OleDbCommand();
            this._commandCollection[2].Connection = this.Connection;
            this._commandCollection[2].CommandText = "SELECT patcod, patank, patknj, patbdy, patsex, pattel, patad1, patad2, kennum, " +
                    "knpnam, ntenum, ntekbn, payrte1, payrte2, pbcpy1, pbcrv1, pbcbab, limday, " +
                    "mfkchk, inflev, ropayrte, skpayrte, grpcod, papcod, mermo, patgrp, yprint, " +
                    "sabun, pbcpy2, pbcpy3, pbcpy4, pbcrv2, pbcrv3, pbcrv4, tokki, 一部負担金区分, 多数回該当, " +
                    "Comment, 高齢者負担割合確認済, 先発品印字, eda, confirm_date, confirm_result, 減免割合, 減免区分, " +
                    "減免金額, pbcpayrte1, pbcpayrte2, pbcpayrte3, pbcpayrte4 FROM PATMAS WHERE (patcod " +
                    "IN (SELECT patcod FROM RPPSTMHIST WHERE (stmday >= ?) AND (stmday <= ?)))";
            this._commandCollection[2].CommandType = global::System.Data.CommandType.Text;
            this._commandCollection[2].Parameters.Add(new global::System.Data.OleDb.OleDbParameter("stmday", global::System.Data.OleDb.OleDbType.WChar, 0, global::System.Data.ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "stmday", global::System.Data.DataRowVersion.Current, false, null));
            this._commandCollection[2].Parameters.Add(new global::System.Data.OleDb.OleDbParameter("stmday1", global::System.Data.OleDb.OleDbType.WChar, 0, global::System.Data.ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "stmday", global::System.Data.DataRowVersion.Current, false, null));
            this._commandCollection[3] = new global::System.Data.OleDb.OleDbCommand();
            this._commandCollection[3].Connection = this.Connection;
            this._commandCollection[3].CommandText = "SELECT MAX(patcod) FROM PATMAS";
            this._commandCollection[3].CommandType = global::System.Data.CommandType.Text;
        }

        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Fill, true)]
        public virtual int Fill(global::RPPMAN.ReceptDataSet.PATMASDataTable dataTable) {
            this.Adapter.SelectCommand = this.CommandCollection[0];
            if ((this.ClearBeforeFill == true)) {
                dataTable.Clear();
            }
            int returnValue = this.Adapter.Fill(dataTable);
            return returnValue;
        }

        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Fill, false)]
        public virtual int FillByMonth(global::RPPMAN.ReceptDataSet.PATMASDataTable dataTable, string stmday) {
            this.Adapter.SelectCommand = this.CommandCollection[1];
            if ((stmday == null)) {
                this.Adapter.SelectCommand.Parameters[0].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.SelectCommand.Parameters[0].Value = ((string)(stmday));
            }
            if ((this.ClearBeforeFill == true)) {
                dataTable.Clear();
            }
            int returnValue = this.Adapter.Fill(dataTable);
            return returnValue;
        }

        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Fill, false)]
        public virtual int FillByTerm(global::RPPMAN.ReceptDataSet.PATMASDataTable dataTable, string stmday, string stmday1) {
            this.Adapter.SelectCommand = this.CommandCollection[2];
            if ((stmday == null)) {
                this.Adapter.SelectCommand.Parameters[0].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.SelectCommand.Parameters[0].Value = ((string)(stmday));
            }
            if ((stmday1 == null)) {
                this.Adapter.SelectCommand.Parameters[1].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.SelectCommand.Parameters[1].Value = ((string)(stmday1));
            }
            if ((this.ClearBeforeFill == true)) {
                dataTable.Clear();
            }
            int returnValue = this.Adapter.Fill(dataTable);
            return returnValue;
        }

        public virtual int Update(global::RPPMAN.ReceptDataSet.PATMASDataTable dataTable) {
            return this.Adapter.Update(dataTable);
        }

        public virtual int Update(global::System.Data.DataRow dataRow) {
            return this.Adapter.Update(new global::System.Data.DataRow[] {
                        dataRow});
        }

        public virtual int Update(global::System.Data.DataRow[] dataRows) {
            return this.Adapter.Update(dataRows);
        }
    }
}

#pragma warning restore 1591
