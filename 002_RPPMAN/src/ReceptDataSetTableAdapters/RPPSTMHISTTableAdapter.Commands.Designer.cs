#pragma warning disable 1591

namespace RPPMAN.ReceptDataSetTableAdapters {


    /// <summary>
    ///Represents the connection and commands used to retrieve and save data.
    ///</summary>
    public partial class RPPSTMHISTTableAdapter : global::System.ComponentModel.Component {

        private global::System.Data.OleDb.OleDbDataAdapter _adapter;

        private global::System.Data.OleDb.OleDbConnection _connection;

        private global::System.Data.OleDb.OleDbTransaction _transaction;

        private global::System.Data.OleDb.OleDbCommand[] _commandCollection;

        private bool _clearBeforeFill;

        /// <summary>
        ///The columns of RPPSTMHIST in the order of the SELECT, INSERT and UPDATE commands.
        ///</summary>
        private static readonly TableAdapterColumn[] _columns = new TableAdapterColumn[] {
                new TableAdapterColumn("stmcode", global::System.Data.OleDb.OleDbType.Integer, TableAdapterColumn.Key),
                new TableAdapterColumn("stmday", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("yakpaychk", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("tenc", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("tenchk", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("yakpay", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("info", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("houmax", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("sidomax", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("hounisu", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("timfg", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("manual", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("hutan", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("dpaychk", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("pbchk", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("patcod", global::System.Data.OleDb.OleDbType.SmallInt, 0),
                new TableAdapterColumn("printfg", global::System.Data.OleDb.OleDbType.Integer, 0),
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
                new TableAdapterColumn("patgrp", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("split", global::System.Data.OleDb.OleDbType.Integer, 0),
                new TableAdapterColumn("pbcpy2", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("pbcpy3", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("pbcpy4", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("pbcrv2", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("pbcrv3", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("pbcrv4", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("tokki", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("collected_amount", global::System.Data.OleDb.OleDbType.Integer, 0),
                new TableAdapterColumn("一部負担金区分", global::System.Data.OleDb.OleDbType.Integer, 0),
                new TableAdapterColumn("多数回該当", global::System.Data.OleDb.OleDbType.Boolean, 0),
                new TableAdapterColumn("時間加算日時", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("先発理由code", global::System.Data.OleDb.OleDbType.Integer, 0),
                new TableAdapterColumn("先発理由text", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("eda", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("nsips_code", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("減免割合", global::System.Data.OleDb.OleDbType.Integer, 0),
                new TableAdapterColumn("減免区分", global::System.Data.OleDb.OleDbType.Integer, 0),
                new TableAdapterColumn("減免金額", global::System.Data.OleDb.OleDbType.Integer, 0),
                new TableAdapterColumn("pbcpayrte1", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0),
                new TableAdapterColumn("pbcpayrte2", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0),
                new TableAdapterColumn("pbcpayrte3", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0),
                new TableAdapterColumn("pbcpayrte4", global::System.Data.OleDb.OleDbType.UnsignedTinyInt, 0),
        };

        public RPPSTMHISTTableAdapter() {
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
            this._adapter.TableMappings.Add(TableAdapterColumn.CreateTableMapping("RPPSTMHIST", _columns));
            this._adapter.DeleteCommand = TableAdapterColumn.CreateDeleteCommand(this.Connection, "DELETE FROM `RPPSTMHIST` WHERE ((`stmcode` = ?) AND ((? = 1 AND `stmday` IS " +
                    "NULL) OR (`stmday` = ?)) AND ((? = 1 AND `yakpaychk` IS NULL) OR (`yakpaychk` = " +
                    "?)) AND ((? = 1 AND `tenc` IS NULL) OR (`tenc` = ?)) AND ((? = 1 AND `tenchk` " +
                    "IS NULL) OR (`tenchk` = ?)) AND ((? = 1 AND `yakpay` IS NULL) OR (`yakpay` = " +
                    "?)) AND ((? = 1 AND `info` IS NULL) OR (`info` = ?)) AND ((? = 1 AND `houmax` " +
                    "IS NULL) OR (`houmax` = ?)) AND ((? = 1 AND `sidomax` IS NULL) OR (`sidomax` = " +
                    "?)) AND ((? = 1 AND `hounisu` IS NULL) OR (`hounisu` = ?)) AND ((? = 1 AND " +
                    "`timfg` IS NULL) OR (`timfg` = ?)) AND ((? = 1 AND `manual` IS NULL) OR " +
                    "(`manual` = ?)) AND ((? = 1 AND `hutan` IS NULL) OR (`hutan` = ?)) AND ((? = 1 " +
                    "AND `dpaychk` IS NULL) OR (`dpaychk` = ?)) AND ((? = 1 AND `pbchk` IS NULL) OR " +
                    "(`pbchk` = ?)) AND ((? = 1 AND `patcod` IS NULL) OR (`patcod` = ?)) AND ((? = 1 " +
                    "AND `printfg` IS NULL) OR (`printfg` = ?)) AND ((? = 1 AND `patank` IS NULL) OR " +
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
                    "(`papcod` = ?)) AND ((? = 1 AND `patgrp` IS NULL) OR (`patgrp` = ?)) AND ((? = " +
                    "1 AND `split` IS NULL) OR (`split` = ?)) AND ((? = 1 AND `pbcpy2` IS NULL) OR " +
                    "(`pbcpy2` = ?)) AND ((? = 1 AND `pbcpy3` IS NULL) OR (`pbcpy3` = ?)) AND ((? = " +
                    "1 AND `pbcpy4` IS NULL) OR (`pbcpy4` = ?)) AND ((? = 1 AND `pbcrv2` IS NULL) OR " +
                    "(`pbcrv2` = ?)) AND ((? = 1 AND `pbcrv3` IS NULL) OR (`pbcrv3` = ?)) AND ((? = " +
                    "1 AND `pbcrv4` IS NULL) OR (`pbcrv4` = ?)) AND ((? = 1 AND `tokki` IS NULL) OR " +
                    "(`tokki` = ?)) AND ((? = 1 AND `collected_amount` IS NULL) OR " +
                    "(`collected_amount` = ?)) AND ((? = 1 AND `一部負担金区分` IS NULL) OR (`一部負担金区分` = " +
                    "?)) AND ((? = 1 AND `多数回該当` IS NULL) OR (`多数回該当` = ?)) AND ((? = 1 AND `時間加算日時` " +
                    "IS NULL) OR (`時間加算日時` = ?)) AND ((? = 1 AND `先発理由code` IS NULL) OR (`先発理由code` " +
                    "= ?)) AND ((? = 1 AND `先発理由text` IS NULL) OR (`先発理由text` = ?)) AND ((? = 1 AND " +
                    "`eda` IS NULL) OR (`eda` = ?)) AND ((? = 1 AND `nsips_code` IS NULL) OR " +
                    "(`nsips_code` = ?)) AND ((? = 1 AND `減免割合` IS NULL) OR (`減免割合` = ?)) AND ((? = " +
                    "1 AND `減免区分` IS NULL) OR (`減免区分` = ?)) AND ((? = 1 AND `減免金額` IS NULL) OR " +
                    "(`減免金額` = ?)) AND ((? = 1 AND `pbcpayrte1` IS NULL) OR (`pbcpayrte1` = ?)) AND " +
                    "((? = 1 AND `pbcpayrte2` IS NULL) OR (`pbcpayrte2` = ?)) AND ((? = 1 AND " +
                    "`pbcpayrte3` IS NULL) OR (`pbcpayrte3` = ?)) AND ((? = 1 AND `pbcpayrte4` IS " +
                    "NULL) OR (`pbcpayrte4` = ?)))", _columns);
            this._adapter.InsertCommand = TableAdapterColumn.CreateInsertCommand(this.Connection, "INSERT INTO `RPPSTMHIST` (`stmcode`, `stmday`, `yakpaychk`, `tenc`, `tenchk`, " +
                    "`yakpay`, `info`, `houmax`, `sidomax`, `hounisu`, `timfg`, `manual`, `hutan`, " +
                    "`dpaychk`, `pbchk`, `patcod`, `printfg`, `patank`, `patknj`, `patbdy`, " +
                    "`patsex`, `pattel`, `patad1`, `patad2`, `kennum`, `knpnam`, `ntenum`, `ntekbn`, " +
                    "`payrte1`, `payrte2`, `pbcpy1`, `pbcrv1`, `pbcbab`, `limday`, `mfkchk`, " +
                    "`inflev`, `ropayrte`, `skpayrte`, `grpcod`, `papcod`, `patgrp`, `split`, " +
                    "`pbcpy2`, `pbcpy3`, `pbcpy4`, `pbcrv2`, `pbcrv3`, `pbcrv4`, `tokki`, " +
                    "`collected_amount`, `一部負担金区分`, `多数回該当`, `時間加算日時`, `先発理由code`, `先発理由text`, " +
                    "`eda`, `nsips_code`, `減免割合`, `減免区分`, `減免金額`, `pbcpayrte1`, `pbcpayrte2`, " +
                    "`pbcpayrte3`, `pbcpayrte4`) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, " +
                    "?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, " +
                    "?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", _columns);
            this._adapter.UpdateCommand = TableAdapterColumn.CreateUpdateCommand(this.Connection, "UPDATE `RPPSTMHIST` SET `stmcode` = ?, `stmday` = ?, `yakpaychk` = ?, `tenc` = " +
                    "?, `tenchk` = ?, `yakpay` = ?, `info` = ?, `houmax` = ?, `sidomax` = ?, " +
                    "`hounisu` = ?, `timfg` = ?, `manual` = ?, `hutan` = ?, `dpaychk` = ?, `pbchk` = " +
                    "?, `patcod` = ?, `printfg` = ?, `patank` = ?, `patknj` = ?, `patbdy` = ?, " +
                    "`patsex` = ?, `pattel` = ?, `patad1` = ?, `patad2` = ?, `kennum` = ?, `knpnam` " +
                    "= ?, `ntenum` = ?, `ntekbn` = ?, `payrte1` = ?, `payrte2` = ?, `pbcpy1` = ?, " +
                    "`pbcrv1` = ?, `pbcbab` = ?, `limday` = ?, `mfkchk` = ?, `inflev` = ?, " +
                    "`ropayrte` = ?, `skpayrte` = ?, `grpcod` = ?, `papcod` = ?, `patgrp` = ?, " +
                    "`split` = ?, `pbcpy2` = ?, `pbcpy3` = ?, `pbcpy4` = ?, `pbcrv2` = ?, `pbcrv3` = " +
                    "?, `pbcrv4` = ?, `tokki` = ?, `collected_amount` = ?, `一部負担金区分` = ?, `多数回該当` = " +
                    "?, `時間加算日時` = ?, `先発理由code` = ?, `先発理由text` = ?, `eda` = ?, `nsips_code` = ?, " +
                    "`減免割合` = ?, `減免区分` = ?, `減免金額` = ?, `pbcpayrte1` = ?, `pbcpayrte2` = ?, " +
                    "`pbcpayrte3` = ?, `pbcpayrte4` = ? WHERE ((`stmcode` = ?) AND ((? = 1 AND " +
                    "`stmday` IS NULL) OR (`stmday` = ?)) AND ((? = 1 AND `yakpaychk` IS NULL) OR " +
                    "(`yakpaychk` = ?)) AND ((? = 1 AND `tenc` IS NULL) OR (`tenc` = ?)) AND ((? = 1 " +
                    "AND `tenchk` IS NULL) OR (`tenchk` = ?)) AND ((? = 1 AND `yakpay` IS NULL) OR " +
                    "(`yakpay` = ?)) AND ((? = 1 AND `info` IS NULL) OR (`info` = ?)) AND ((? = 1 " +
                    "AND `houmax` IS NULL) OR (`houmax` = ?)) AND ((? = 1 AND `sidomax` IS NULL) OR " +
                    "(`sidomax` = ?)) AND ((? = 1 AND `hounisu` IS NULL) OR (`hounisu` = ?)) AND ((? " +
                    "= 1 AND `timfg` IS NULL) OR (`timfg` = ?)) AND ((? = 1 AND `manual` IS NULL) OR " +
                    "(`manual` = ?)) AND ((? = 1 AND `hutan` IS NULL) OR (`hutan` = ?)) AND ((? = 1 " +
                    "AND `dpaychk` IS NULL) OR (`dpaychk` = ?)) AND ((? = 1 AND `pbchk` IS NULL) OR " +
                    "(`pbchk` = ?)) AND ((? = 1 AND `patcod` IS NULL) OR (`patcod` = ?)) AND ((? = 1 " +
                    "AND `printfg` IS NULL) OR (`printfg` = ?)) AND ((? = 1 AND `patank` IS NULL) OR " +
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
                    "(`papcod` = ?)) AND ((? = 1 AND `patgrp` IS NULL) OR (`patgrp` = ?)) AND ((? = " +
                    "1 AND `split` IS NULL) OR (`split` = ?)) AND ((? = 1 AND `pbcpy2` IS NULL) OR " +
                    "(`pbcpy2` = ?)) AND ((? = 1 AND `pbcpy3` IS NULL) OR (`pbcpy3` = ?)) AND ((? = " +
                    "1 AND `pbcpy4` IS NULL) OR (`pbcpy4` = ?)) AND ((? = 1 AND `pbcrv2` IS NULL) OR " +
                    "(`pbcrv2` = ?)) AND ((? = 1 AND `pbcrv3` IS NULL) OR (`pbcrv3` = ?)) AND ((? = " +
                    "1 AND `pbcrv4` IS NULL) OR (`pbcrv4` = ?)) AND ((? = 1 AND `tokki` IS NULL) OR " +
                    "(`tokki` = ?)) AND ((? = 1 AND `collected_amount` IS NULL) OR " +
                    "(`collected_amount` = ?)) AND ((? = 1 AND `一部負担金区分` IS NULL) OR (`一部負担金区分` = " +
                    "?)) AND ((? = 1 AND `多数回該当` IS NULL) OR (`多数回該当` = ?)) AND ((? = 1 AND `時間加算日時` " +
                    "IS NULL) OR (`時間加算日時` = ?)) AND ((? = 1 AND `先発理由code` IS NULL) OR (`先発理由code` " +
                    "= ?)) AND ((? = 1 AND `先発理由text` IS NULL) OR (`先発理由text` = ?)) AND ((? = 1 AND " +
                    "`eda` IS NULL) OR (`eda` = ?)) AND ((? = 1 AND `nsips_code` IS NULL) OR " +
                    "(`nsips_code` = ?)) AND ((? = 1 AND `減免割合` IS NULL) OR (`減免割合` = ?)) AND ((? = " +
                    "1 AND `減免区分` IS NULL) OR (`減免区分` = ?)) AND ((? = 1 AND `減免金額` IS NULL) OR " +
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
            this._commandCollection = new global::System.Data.OleDb.OleDbCommand[5];
            this._commandCollection[0] = new global::System.Data.OleDb.OleDbCommand();
            this._commandCollection[0].Connection = this.Connection;
            this._commandCollection[0].CommandText = "SELECT stmcode, stmday, yakpaychk, tenc, tenchk, yakpay, info, houmax, sidomax, " +
                    "hounisu, timfg, manual, hutan, dpaychk, pbchk, patcod, printfg, patank, patknj, " +
                    "patbdy, patsex, pattel, patad1, patad2, kennum, knpnam, ntenum, ntekbn, " +
                    "payrte1, payrte2, pbcpy1, pbcrv1, pbcbab, limday, mfkchk, inflev, ropayrte, " +
                    "skpayrte, grpcod, papcod, patgrp, split, pbcpy2, pbcpy3, pbcpy4, pbcrv2, " +
                    "pbcrv3, pbcrv4, tokki, collected_amount, 一部負担金区分, 多数回該当, 時間加算日時, 先発理由code, " +
                    "先発理由text, eda, nsips_code, 減免割合, 減免区分, 減免金額, pbcpayrte1, pbcpayrte2, " +
                    "pbcpayrte3, pbcpayrte4 FROM RPPSTMHIST";
            this._commandCollection[0].CommandType = global::System.Data.CommandType.Text;
            this._commandCollection[1] = new global::System.Data.OleDb.OleDbCommand();
            this._commandCollection[1].Connection = this.Connection;
            this._commandCollection[1].CommandText = "SELECT stmcode, stmday, yakpaychk, tenc, tenchk, yakpay, info, houmax, sidomax, " +
                    "hounisu, timfg, manual, hutan, dpaychk, pbchk, patcod, printfg, patank, patknj, " +
                    "patbdy, patsex, pattel, patad1, patad2, kennum, knpnam, ntenum, ntekbn, " +
                    "payrte1, payrte2, pbcpy1, pbcrv1, pbcbab, limday, mfkchk, inflev, ropayrte, " +
                    "skpayrte, grpcod, papcod, patgrp, split, pbcpy2, pbcpy3, pbcpy4, pbcrv2, " +
                    "pbcrv3, pbcrv4, tokki, collected_amount, 一部負担金区分, 多数回該当, 時間加算日時, 先発理由code, " +
                    "先発理由text, eda, nsips_code, 減免割合, 減免区分, 減免金額, pbcpayrte1, pbcpayrte2, " +
                    "pbcpayrte3, pbcpayrte4 FROM RPPSTMHIST WHERE (stmday LIKE ?)";
            this._commandCollection[1].CommandType = global::System.Data.CommandType.Text;
            this._commandCollection[1].Parameters.Add(new global::System.Data.OleDb.OleDbParameter("stmday", global::System.Data.OleDb.OleDbType.WChar, 0, global::System.Data.ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "stmday", global::System.Data.DataRowVersion.Current, false, null));
            this._commandCollection[2] = new global::System.Data.OleDb.OleDbCommand();
            this._commandCollection[2].Connection = this.Connection;
            this._commandCollection[2].CommandText = "SELECT stmcode, stmday, yakpaychk, tenc, tenchk, yakpay, info, houmax, sidomax, " +
                    "hounisu, timfg, manual, hutan, dpaychk, pbchk, patcod, printfg, patank, patknj, " +
                    "patbdy, patsex, pattel, patad1, patad2, kennum, knpnam, ntenum, ntekbn, " +
                    "payrte1, payrte2, pbcpy1, pbcrv1, pbcbab, limday, mfkchk, inflev, ropayrte, " +
                    "skpayrte, grpcod, papcod, patgrp, split, pbcpy2, pbcpy3, pbcpy4, pbcrv2, " +
                    "pbcrv3, pbcrv4, tokki, collected_amount, 一部負担金区分, 多数回該当, 時間加算日時, 先発理由code, " +
                    "先発理由text, eda, nsips_code, 減免割合, 減免区分, 減免金額, pbcpayrte1, pbcpayrte2, " +
                    "pbcpayrte3, pbcpayrte4 FROM RPPSTMHIST WHERE (stmday >= ?) AND (stmday <= ?)";
            this._commandCollection[2].CommandType = global::System.Data.CommandType.Text;
            this._commandCollection[2].Parameters.Add(new global::System.Data.OleDb.OleDbParameter("stmday", global::System.Data.OleDb.OleDbType.WChar, 0, global::System.Data.ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "stmday", global::System.Data.DataRowVersion.Current, false, null));
            this._commandCollection[2].Parameters.Add(new global::System.Data.OleDb.OleDbParameter("stmday1", global::System.Data.OleDb.OleDbType.WChar, 0, global::System.Data.ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "stmday", global::System.Data.DataRowVersion.Current, false, null));
            this._commandCollection[3] = new global::System.Data.OleDb.OleDbCommand();
            this._commandCollection[3].Connection = this.Connection;
            this._commandCollection[3].CommandText = "SELECT stmcode, stmday, yakpaychk, tenc, tenchk, yakpay, info, houmax, sidomax, " +
                    "hounisu, timfg, manual, hutan, dpaychk, pbchk, patcod, printfg, patank, patknj, " +
                    "patbdy, patsex, pattel, patad1, patad2, kennum, knpnam, ntenum, ntekbn, " +
                    "payrte1, payrte2, pbcpy1, pbcrv1, pbcbab, limday, mfkchk, inflev, ropayrte, " +
                    "skpayrte, grpcod, papcod, patgrp, split, pbcpy2, pbcpy3, pbcpy4, pbcrv2, " +
                    "pbcrv3, pbcrv4, tokki, collected_amount, 一部負担金区分, 多数回該当, 時間加算日時, 先発理由code, " +
                    "先発理由text, eda, nsips_code, 減免割合, 減免区分, 減免金額, pbcpayrte1, pbcpayrte2, " +
                    "pbcpayrte3, pbcpayrte4 FROM RPPSTMHIST WHERE (patcod = ?)";
            this._commandCollection[3].CommandType = global::System.Data.CommandType.Text;
            this._commandCollection[3].Parameters.Add(new global::System.Data.OleDb.OleDbParameter("patcod", global::System.Data.OleDb.OleDbType.SmallInt, 0, global::System.Data.ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "patcod", global::System.Data.DataRowVersion.Current, false, null));
            this._commandCollection[4] = new global::System.Data.OleDb.OleDbCommand();
            this._commandCollection[4].Connection = this.Connection;
            this._commandCollection[4].CommandText = "SELECT MAX(stmcode) FROM RPPSTMHIST";
            this._commandCollection[4].CommandType = global::System.Data.CommandType.Text;
        }

        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Fill, true)]
        public virtual int Fill(global::RPPMAN.ReceptDataSet.RPPSTMHISTDataTable dataTable) {
            this.Adapter.SelectCommand = this.CommandCollection[0];
            if ((this.ClearBeforeFill == true)) {
                dataTable.Clear();
            }
            int returnValue = this.Adapter.Fill(dataTable);
            return returnValue;
        }

        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Fill, false)]
        public virtual int FillByMonth(global::RPPMAN.ReceptDataSet.RPPSTMHISTDataTable dataTable, string stmday) {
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
        public virtual int FillByTerm(global::RPPMAN.ReceptDataSet.RPPSTMHISTDataTable dataTable, string stmday, string stmday1) {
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

        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Fill, false)]
        public virtual int FillByPerson(global::RPPMAN.ReceptDataSet.RPPSTMHISTDataTable dataTable, global::System.Nullable<short> patcod) {
            this.Adapter.SelectCommand = this.CommandCollection[3];
            if ((patcod.HasValue == true)) {
                this.Adapter.SelectCommand.Parameters[0].Value = ((short)(patcod.Value));
            }
            else {
                this.Adapter.SelectCommand.Parameters[0].Value = global::System.DBNull.Value;
            }
            if ((this.ClearBeforeFill == true)) {
                dataTable.Clear();
            }
            int returnValue = this.Adapter.Fill(dataTable);
            return returnValue;
        }

        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Select, false)]
        public virtual global::RPPMAN.ReceptDataSet.RPPSTMHISTDataTable GetDataByPerson(global::System.Nullable<short> patcod) {
            this.Adapter.SelectCommand = this.CommandCollection[3];
            if ((patcod.HasValue == true)) {
                this.Adapter.SelectCommand.Parameters[0].Value = ((short)(patcod.Value));
            }
            else {
                this.Adapter.SelectCommand.Parameters[0].Value = global::System.DBNull.Value;
            }
            global::RPPMAN.ReceptDataSet.RPPSTMHISTDataTable dataTable = new global::RPPMAN.ReceptDataSet.RPPSTMHISTDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }

        public virtual int Update(global::RPPMAN.ReceptDataSet.RPPSTMHISTDataTable dataTable) {
            return this.Adapter.Update(dataTable);
        }

        public virtual int Update(global::System.Data.DataRow[] dataRows) {
            return this.Adapter.Update(dataRows);
        }
    }
}

#pragma warning restore 1591
