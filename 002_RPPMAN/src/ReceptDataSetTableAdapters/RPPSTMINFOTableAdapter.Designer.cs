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
    public partial class RPPSTMINFOTableAdapter : global::System.ComponentModel.Component {

        private global::System.Data.OleDb.OleDbDataAdapter _adapter;

        private global::System.Data.OleDb.OleDbConnection _connection;

        private global::System.Data.OleDb.OleDbTransaction _transaction;

        private global::System.Data.OleDb.OleDbCommand[] _commandCollection;

        private bool _clearBeforeFill;

        /// <summary>
        ///The columns of RPPSTMINFO in the order of the SELECT, INSERT and UPDATE commands.
        ///</summary>
        private static readonly TableAdapterColumn[] _columns = new TableAdapterColumn[] {
                new TableAdapterColumn("infocode", global::System.Data.OleDb.OleDbType.Integer, TableAdapterColumn.Key),
                new TableAdapterColumn("r_paycode", global::System.Data.OleDb.OleDbType.Integer, 0),
                new TableAdapterColumn("i_patcod", global::System.Data.OleDb.OleDbType.SmallInt, 0),
                new TableAdapterColumn("days", global::System.Data.OleDb.OleDbType.Integer, 0),
                new TableAdapterColumn("chkk1", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("chkk2", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("jikan", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("keyi", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("mermo", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("part1", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("part2", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("taketime", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("taketimes", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("tokei", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("tukinuketen", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("zain", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("takemode", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("chkfg", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("print_memo", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("hoken_only", global::System.Data.OleDb.OleDbType.Integer, 0),
                new TableAdapterColumn("join_prev", global::System.Data.OleDb.OleDbType.Integer, 0),
                new TableAdapterColumn("seizai_days", global::System.Data.OleDb.OleDbType.Integer, 0),
                new TableAdapterColumn("全体日数", global::System.Data.OleDb.OleDbType.Integer, 0),
        };

        public RPPSTMINFOTableAdapter() {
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
            this._adapter.TableMappings.Add(TableAdapterColumn.CreateTableMapping("RPPSTMINFO", _columns));
            this._adapter.DeleteCommand = TableAdapterColumn.CreateDeleteCommand(this.Connection, "DELETE FROM `RPPSTMINFO` WHERE ((`infocode` = ?) AND ((? = 1 AND `r_paycode` IS " +
                    "NULL) OR (`r_paycode` = ?)) AND ((? = 1 AND `i_patcod` IS NULL) OR (`i_patcod` " +
                    "= ?)) AND ((? = 1 AND `days` IS NULL) OR (`days` = ?)) AND ((? = 1 AND `chkk1` " +
                    "IS NULL) OR (`chkk1` = ?)) AND ((? = 1 AND `chkk2` IS NULL) OR (`chkk2` = ?)) " +
                    "AND ((? = 1 AND `jikan` IS NULL) OR (`jikan` = ?)) AND ((? = 1 AND `keyi` IS " +
                    "NULL) OR (`keyi` = ?)) AND ((? = 1 AND `mermo` IS NULL) OR (`mermo` = ?)) AND " +
                    "((? = 1 AND `part1` IS NULL) OR (`part1` = ?)) AND ((? = 1 AND `part2` IS NULL) " +
                    "OR (`part2` = ?)) AND ((? = 1 AND `taketime` IS NULL) OR (`taketime` = ?)) AND " +
                    "((? = 1 AND `taketimes` IS NULL) OR (`taketimes` = ?)) AND ((? = 1 AND `tokei` " +
                    "IS NULL) OR (`tokei` = ?)) AND ((? = 1 AND `tukinuketen` IS NULL) OR " +
                    "(`tukinuketen` = ?)) AND ((? = 1 AND `zain` IS NULL) OR (`zain` = ?)) AND ((? = " +
                    "1 AND `takemode` IS NULL) OR (`takemode` = ?)) AND ((? = 1 AND `chkfg` IS NULL) " +
                    "OR (`chkfg` = ?)) AND ((? = 1 AND `print_memo` IS NULL) OR (`print_memo` = ?)) " +
                    "AND ((? = 1 AND `hoken_only` IS NULL) OR (`hoken_only` = ?)) AND ((? = 1 AND " +
                    "`join_prev` IS NULL) OR (`join_prev` = ?)) AND ((? = 1 AND `seizai_days` IS " +
                    "NULL) OR (`seizai_days` = ?)) AND ((? = 1 AND `全体日数` IS NULL) OR (`全体日数` = ?)))", _columns);
            this._adapter.InsertCommand = TableAdapterColumn.CreateInsertCommand(this.Connection, "INSERT INTO `RPPSTMINFO` (`infocode`, `r_paycode`, `i_patcod`, `days`, `chkk1`, " +
                    "`chkk2`, `jikan`, `keyi`, `mermo`, `part1`, `part2`, `taketime`, `taketimes`, " +
                    "`tokei`, `tukinuketen`, `zain`, `takemode`, `chkfg`, `print_memo`, " +
                    "`hoken_only`, `join_prev`, `seizai_days`, `全体日数`) VALUES (?, ?, ?, ?, ?, ?, ?, " +
                    "?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", _columns);
            this._adapter.UpdateCommand = TableAdapterColumn.CreateUpdateCommand(this.Connection, "UPDATE `RPPSTMINFO` SET `infocode` = ?, `r_paycode` = ?, `i_patcod` = ?, `days` " +
                    "= ?, `chkk1` = ?, `chkk2` = ?, `jikan` = ?, `keyi` = ?, `mermo` = ?, `part1` = " +
                    "?, `part2` = ?, `taketime` = ?, `taketimes` = ?, `tokei` = ?, `tukinuketen` = " +
                    "?, `zain` = ?, `takemode` = ?, `chkfg` = ?, `print_memo` = ?, `hoken_only` = ?, " +
                    "`join_prev` = ?, `seizai_days` = ?, `全体日数` = ? WHERE ((`infocode` = ?) AND ((? " +
                    "= 1 AND `r_paycode` IS NULL) OR (`r_paycode` = ?)) AND ((? = 1 AND `i_patcod` " +
                    "IS NULL) OR (`i_patcod` = ?)) AND ((? = 1 AND `days` IS NULL) OR (`days` = ?)) " +
                    "AND ((? = 1 AND `chkk1` IS NULL) OR (`chkk1` = ?)) AND ((? = 1 AND `chkk2` IS " +
                    "NULL) OR (`chkk2` = ?)) AND ((? = 1 AND `jikan` IS NULL) OR (`jikan` = ?)) AND " +
                    "((? = 1 AND `keyi` IS NULL) OR (`keyi` = ?)) AND ((? = 1 AND `mermo` IS NULL) " +
                    "OR (`mermo` = ?)) AND ((? = 1 AND `part1` IS NULL) OR (`part1` = ?)) AND ((? = " +
                    "1 AND `part2` IS NULL) OR (`part2` = ?)) AND ((? = 1 AND `taketime` IS NULL) OR " +
                    "(`taketime` = ?)) AND ((? = 1 AND `taketimes` IS NULL) OR (`taketimes` = ?)) " +
                    "AND ((? = 1 AND `tokei` IS NULL) OR (`tokei` = ?)) AND ((? = 1 AND " +
                    "`tukinuketen` IS NULL) OR (`tukinuketen` = ?)) AND ((? = 1 AND `zain` IS NULL) " +
                    "OR (`zain` = ?)) AND ((? = 1 AND `takemode` IS NULL) OR (`takemode` = ?)) AND " +
                    "((? = 1 AND `chkfg` IS NULL) OR (`chkfg` = ?)) AND ((? = 1 AND `print_memo` IS " +
                    "NULL) OR (`print_memo` = ?)) AND ((? = 1 AND `hoken_only` IS NULL) OR " +
                    "(`hoken_only` = ?)) AND ((? = 1 AND `join_prev` IS NULL) OR (`join_prev` = ?)) " +
                    "AND ((? = 1 AND `seizai_days` IS NULL) OR (`seizai_days` = ?)) AND ((? = 1 AND " +
                    "`全体日数` IS NULL) OR (`全体日数` = ?)))", _columns);
        }

        private void InitConnection() {
            this._connection = new global::System.Data.OleDb.OleDbConnection();
            this._connection.ConnectionString = global::RPPMAN.Properties.Settings.Default.ReceptConnectionString;
        }

        private void InitCommandCollection() {
            this._commandCollection = new global::System.Data.OleDb.OleDbCommand[5];
            this._commandCollection[0] = new global::System.Data.OleDb.OleDbCommand();
            this._commandCollection[0].Connection = this.Connection;
            this._commandCollection[0].CommandText = "SELECT infocode, r_paycode, i_patcod, days, chkk1, chkk2, jikan, keyi, mermo, " +
                    "part1, part2, taketime, taketimes, tokei, tukinuketen, zain, takemode, chkfg, " +
                    "print_memo, hoken_only, join_prev, seizai_days, 全体日数 FROM RPPSTMINFO";
            this._commandCollection[0].CommandType = global::System.Data.CommandType.Text;
            this._commandCollection[1] = new global::System.Data.OleDb.OleDbCommand();
            this._commandCollection[1].Connection = this.Connection;
            this._commandCollection[1].CommandText = "SELECT infocode, r_paycode, i_patcod, days, chkk1, chkk2, jikan, keyi, mermo, " +
                    "part1, part2, taketime, taketimes, tokei, tukinuketen, zain, takemode, chkfg, " +
                    "print_memo, hoken_only, join_prev, seizai_days, 全体日数 FROM RPPSTMINFO WHERE " +
                    "(r_paycode IN (SELECT paycode FROM RPPSTMBYOIN WHERE (r_stmcode IN (SELECT " +
                    "stmcode FROM RPPSTMHIST WHERE (stmday LIKE ?)))))";
            this._commandCollection[1].CommandType = global::System.Data.CommandType.Text;
            this._commandCollection[1].Parameters.Add(new global::System.Data.OleDb.OleDbParameter("stmday", global::System.Data.OleDb.OleDbType.WChar, 0, global::System.Data.ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "stmday", global::System.Data.DataRowVersion.Current, false, null));
            this._commandCollection[2] = new global::System.Data.OleDb.OleDbCommand();
            this._commandCollection[2].Connection = this.Connection;
            this._commandCollection[2].CommandText = "SELECT infocode, r_paycode, i_patcod, days, chkk1, chkk2, jikan, keyi, mermo, " +
                    "part1, part2, taketime, taketimes, tokei, tukinuketen, zain, takemode, chkfg, " +
                    "print_memo, hoken_only, join_prev, seizai_days, 全体日数 FROM RPPSTMINFO WHERE " +
                    "(r_paycode IN (SELECT paycode FROM RPPSTMBYOIN WHERE (r_stmcode IN (SELECT " +
                    "stmcode FROM RPPSTMHIST WHERE (stmday >= ?) AND (stmday <= ?)))))";
            this._commandCollection[2].CommandType = global::System.Data.CommandType.Text;
            this._commandCollection[2].Parameters.Add(new global::System.Data.OleDb.OleDbParameter("stmday", global::System.Data.OleDb.OleDbType.WChar, 0, global::System.Data.ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "stmday", global::System.Data.DataRowVersion.Current, false, null));
            this._commandCollection[2].Parameters.Add(new global::System.Data.OleDb.OleDbParameter("stmday1", global::System.Data.OleDb.OleDbType.WChar, 0, global::System.Data.ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "stmday", global::System.Data.DataRowVersion.Current, false, null));
            this._commandCollection[3] = new global::System.Data.OleDb.OleDbCommand();
            this._commandCollection[3].Connection = this.Connection;
            this._commandCollection[3].CommandText = "SELECT infocode, r_paycode, i_patcod, days, chkk1, chkk2, jikan, keyi, mermo, " +
                    "part1, part2, taketime, taketimes, tokei, tukinuketen, zain, takemode, chkfg, " +
                    "print_memo, hoken_only, join_prev, seizai_days, 全体日数 FROM RPPSTMINFO WHERE " +
                    "(i_patcod = ?)";
            this._commandCollection[3].CommandType = global::System.Data.CommandType.Text;
            this._commandCollection[3].Parameters.Add(new global::System.Data.OleDb.OleDbParameter("i_patcod", global::System.Data.OleDb.OleDbType.SmallInt, 0, global::System.Data.ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "i_patcod", global::System.Data.DataRowVersion.Current, false, null));
            this._commandCollection[4] = new global::System.Data.OleDb.OleDbCommand();
            this._commandCollection[4].Connection = this.Connection;
            this._commandCollection[4].CommandText = "SELECT MAX(infocode) FROM RPPSTMINFO";
            this._commandCollection[4].CommandType = global::System.Data.CommandType.Text;
        }

        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Fill, true)]
        public virtual int Fill(global::RPPMAN.ReceptDataSet.RPPSTMINFODataTable dataTable) {
            this.Adapter.SelectCommand = this.CommandCollection[0];
            if ((this.ClearBeforeFill == true)) {
                dataTable.Clear();
            }
            int returnValue = this.Adapter.Fill(dataTable);
            return returnValue;
        }

        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Fill, false)]
        public virtual int FillByMonth(global::RPPMAN.ReceptDataSet.RPPSTMINFODataTable dataTable, string stmday) {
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
        public virtual int FillByTerm(global::RPPMAN.ReceptDataSet.RPPSTMINFODataTable dataTable, string stmday, string stmday1) {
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
        public virtual int FillByPerson(global::RPPMAN.ReceptDataSet.RPPSTMINFODataTable dataTable, global::System.Nullable<short> i_patcod) {
            this.Adapter.SelectCommand = this.CommandCollection[3];
            if ((i_patcod.HasValue == true)) {
                this.Adapter.SelectCommand.Parameters[0].Value = ((short)(i_patcod.Value));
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

        public virtual int Update(global::RPPMAN.ReceptDataSet.RPPSTMINFODataTable dataTable) {
            return this.Adapter.Update(dataTable);
        }

        public virtual int Update(global::System.Data.DataRow[] dataRows) {
            return this.Adapter.Update(dataRows);
        }

        public virtual global::System.Nullable<int> GetMaxInfocode() {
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
