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
    public partial class RPPSTMPHYTableAdapter : global::System.ComponentModel.Component {

        private global::System.Data.OleDb.OleDbDataAdapter _adapter;

        private global::System.Data.OleDb.OleDbConnection _connection;

        private global::System.Data.OleDb.OleDbTransaction _transaction;

        private global::System.Data.OleDb.OleDbCommand[] _commandCollection;

        private bool _clearBeforeFill;

        /// <summary>
        ///The columns of RPPSTMPHY in the order of the SELECT, INSERT and UPDATE commands.
        ///</summary>
        private static readonly TableAdapterColumn[] _columns = new TableAdapterColumn[] {
                new TableAdapterColumn("phycode", global::System.Data.OleDb.OleDbType.Integer, TableAdapterColumn.Key),
                new TableAdapterColumn("r_infocode", global::System.Data.OleDb.OleDbType.Integer, 0),
                new TableAdapterColumn("p_patcod", global::System.Data.OleDb.OleDbType.Integer, 0),
                new TableAdapterColumn("knpplus", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("yakname", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("heft", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("yakcost", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("yakrate", global::System.Data.OleDb.OleDbType.Integer, 0),
                new TableAdapterColumn("yakrule", global::System.Data.OleDb.OleDbType.Integer, 0),
                new TableAdapterColumn("yakunit", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("kouflag", global::System.Data.OleDb.OleDbType.Integer, 0),
                new TableAdapterColumn("sidcode", global::System.Data.OleDb.OleDbType.Integer, 0),
                new TableAdapterColumn("itacode", global::System.Data.OleDb.OleDbType.Integer, 0),
                new TableAdapterColumn("kouhatu_code", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("is_ippan", global::System.Data.OleDb.OleDbType.Boolean, 0),
                new TableAdapterColumn("ippanname", global::System.Data.OleDb.OleDbType.WChar, 0),
        };

        public RPPSTMPHYTableAdapter() {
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
            this._adapter.TableMappings.Add(TableAdapterColumn.CreateTableMapping("RPPSTMPHY", _columns));
            this._adapter.DeleteCommand = TableAdapterColumn.CreateDeleteCommand(this.Connection, "DELETE FROM `RPPSTMPHY` WHERE ((`phycode` = ?) AND ((? = 1 AND `r_infocode` IS " +
                    "NULL) OR (`r_infocode` = ?)) AND ((? = 1 AND `p_patcod` IS NULL) OR (`p_patcod` " +
                    "= ?)) AND ((? = 1 AND `knpplus` IS NULL) OR (`knpplus` = ?)) AND ((? = 1 AND " +
                    "`yakname` IS NULL) OR (`yakname` = ?)) AND ((? = 1 AND `heft` IS NULL) OR " +
                    "(`heft` = ?)) AND ((? = 1 AND `yakcost` IS NULL) OR (`yakcost` = ?)) AND ((? = " +
                    "1 AND `yakrate` IS NULL) OR (`yakrate` = ?)) AND ((? = 1 AND `yakrule` IS NULL) " +
                    "OR (`yakrule` = ?)) AND ((? = 1 AND `yakunit` IS NULL) OR (`yakunit` = ?)) AND " +
                    "((? = 1 AND `kouflag` IS NULL) OR (`kouflag` = ?)) AND ((? = 1 AND `sidcode` IS " +
                    "NULL) OR (`sidcode` = ?)) AND ((? = 1 AND `itacode` IS NULL) OR (`itacode` = " +
                    "?)) AND ((? = 1 AND `kouhatu_code` IS NULL) OR (`kouhatu_code` = ?)) AND ((? = " +
                    "1 AND `is_ippan` IS NULL) OR (`is_ippan` = ?)) AND ((? = 1 AND `ippanname` IS " +
                    "NULL) OR (`ippanname` = ?)))", _columns);
            this._adapter.InsertCommand = TableAdapterColumn.CreateInsertCommand(this.Connection, "INSERT INTO `RPPSTMPHY` (`phycode`, `r_infocode`, `p_patcod`, `knpplus`, " +
                    "`yakname`, `heft`, `yakcost`, `yakrate`, `yakrule`, `yakunit`, `kouflag`, " +
                    "`sidcode`, `itacode`, `kouhatu_code`, `is_ippan`, `ippanname`) VALUES (?, ?, ?, " +
                    "?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", _columns);
            this._adapter.UpdateCommand = TableAdapterColumn.CreateUpdateCommand(this.Connection, "UPDATE `RPPSTMPHY` SET `phycode` = ?, `r_infocode` = ?, `p_patcod` = ?, " +
                    "`knpplus` = ?, `yakname` = ?, `heft` = ?, `yakcost` = ?, `yakrate` = ?, " +
                    "`yakrule` = ?, `yakunit` = ?, `kouflag` = ?, `sidcode` = ?, `itacode` = ?, " +
                    "`kouhatu_code` = ?, `is_ippan` = ?, `ippanname` = ? WHERE ((`phycode` = ?) AND " +
                    "((? = 1 AND `r_infocode` IS NULL) OR (`r_infocode` = ?)) AND ((? = 1 AND " +
                    "`p_patcod` IS NULL) OR (`p_patcod` = ?)) AND ((? = 1 AND `knpplus` IS NULL) OR " +
                    "(`knpplus` = ?)) AND ((? = 1 AND `yakname` IS NULL) OR (`yakname` = ?)) AND ((? " +
                    "= 1 AND `heft` IS NULL) OR (`heft` = ?)) AND ((? = 1 AND `yakcost` IS NULL) OR " +
                    "(`yakcost` = ?)) AND ((? = 1 AND `yakrate` IS NULL) OR (`yakrate` = ?)) AND ((? " +
                    "= 1 AND `yakrule` IS NULL) OR (`yakrule` = ?)) AND ((? = 1 AND `yakunit` IS " +
                    "NULL) OR (`yakunit` = ?)) AND ((? = 1 AND `kouflag` IS NULL) OR (`kouflag` = " +
                    "?)) AND ((? = 1 AND `sidcode` IS NULL) OR (`sidcode` = ?)) AND ((? = 1 AND " +
                    "`itacode` IS NULL) OR (`itacode` = ?)) AND ((? = 1 AND `kouhatu_code` IS NULL) " +
                    "OR (`kouhatu_code` = ?)) AND ((? = 1 AND `is_ippan` IS NULL) OR (`is_ippan` = " +
                    "?)) AND ((? = 1 AND `ippanname` IS NULL) OR (`ippanname` = ?)))", _columns);
        }

        private void InitConnection() {
            this._connection = new global::System.Data.OleDb.OleDbConnection();
            this._connection.ConnectionString = global::RPPMAN.Properties.Settings.Default.ReceptConnectionString;
        }

        private void InitCommandCollection() {
            this._commandCollection = new global::System.Data.OleDb.OleDbCommand[5];
            this._commandCollection[0] = new global::System.Data.OleDb.OleDbCommand();
            this._commandCollection[0].Connection = this.Connection;
            this._commandCollection[0].CommandText = "SELECT phycode, r_infocode, p_patcod, knpplus, yakname, heft, yakcost, yakrate, " +
                    "yakrule, yakunit, kouflag, sidcode, itacode, kouhatu_code, is_ippan, ippanname " +
                    "FROM RPPSTMPHY";
            this._commandCollection[0].CommandType = global::System.Data.CommandType.Text;
            this._commandCollection[1] = new global::System.Data.OleDb.OleDbCommand();
            this._commandCollection[1].Connection = this.Connection;
            this._commandCollection[1].CommandText = "SELECT phycode, r_infocode, p_patcod, knpplus, yakname, heft, yakcost, yakrate, " +
                    "yakrule, yakunit, kouflag, sidcode, itacode, kouhatu_code, is_ippan, ippanname " +
                    "FROM RPPSTMPHY WHERE (r_infocode IN (SELECT infocode FROM RPPSTMINFO WHERE " +
                    "(r_paycode IN (SELECT paycode FROM RPPSTMBYOIN WHERE (r_stmcode IN (SELECT " +
                    "stmcode FROM RPPSTMHIST WHERE (stmday LIKE ?)))))))";
            this._commandCollection[1].CommandType = global::System.Data.CommandType.Text;
            this._commandCollection[1].Parameters.Add(new global::System.Data.OleDb.OleDbParameter("stmday", global::System.Data.OleDb.OleDbType.WChar, 0, global::System.Data.ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "stmday", global::System.Data.DataRowVersion.Current, false, null));
            this._commandCollection[2] = new global::System.Data.OleDb.OleDbCommand();
            this._commandCollection[2].Connection = this.Connection;
            this._commandCollection[2].CommandText = "SELECT phycode, r_infocode, p_patcod, knpplus, yakname, heft, yakcost, yakrate, " +
                    "yakrule, yakunit, kouflag, sidcode, itacode, kouhatu_code, is_ippan, ippanname " +
                    "FROM RPPSTMPHY WHERE (r_infocode IN (SELECT infocode FROM RPPSTMINFO WHERE " +
                    "(r_paycode IN (SELECT paycode FROM RPPSTMBYOIN WHERE (r_stmcode IN (SELECT " +
                    "stmcode FROM RPPSTMHIST WHERE (stmday >= ?) AND (stmday <= ?)))))))";
            this._commandCollection[2].CommandType = global::System.Data.CommandType.Text;
            this._commandCollection[2].Parameters.Add(new global::System.Data.OleDb.OleDbParameter("stmday", global::System.Data.OleDb.OleDbType.WChar, 0, global::System.Data.ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "stmday", global::System.Data.DataRowVersion.Current, false, null));
            this._commandCollection[2].Parameters.Add(new global::System.Data.OleDb.OleDbParameter("stmday1", global::System.Data.OleDb.OleDbType.WChar, 0, global::System.Data.ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "stmday", global::System.Data.DataRowVersion.Current, false, null));
            this._commandCollection[3] = new global::System.Data.OleDb.OleDbCommand();
            this._commandCollection[3].Connection = this.Connection;
            this._commandCollection[3].CommandText = "SELECT phycode, r_infocode, p_patcod, knpplus, yakname, heft, yakcost, yakrate, " +
                    "yakrule, yakunit, kouflag, sidcode, itacode, kouhatu_code, is_ippan, ippanname " +
                    "FROM RPPSTMPHY WHERE (p_patcod = ?)";
            this._commandCollection[3].CommandType = global::System.Data.CommandType.Text;
            this._commandCollection[3].Parameters.Add(new global::System.Data.OleDb.OleDbParameter("p_patcod", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "p_patcod", global::System.Data.DataRowVersion.Current, false, null));
            this._commandCollection[4] = new global::System.Data.OleDb.OleDbCommand();
            this._commandCollection[4].Connection = this.Connection;
            this._commandCollection[4].CommandText = "SELECT MAX(phycode) FROM RPPSTMPHY";
            this._commandCollection[4].CommandType = global::System.Data.CommandType.Text;
        }

        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Fill, true)]
        public virtual int Fill(global::RPPMAN.ReceptDataSet.RPPSTMPHYDataTable dataTable) {
            this.Adapter.SelectCommand = this.CommandCollection[0];
            if ((this.ClearBeforeFill == true)) {
                dataTable.Clear();
            }
            int returnValue = this.Adapter.Fill(dataTable);
            return returnValue;
        }

        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Fill, false)]
        public virtual int FillByMonth(global::RPPMAN.ReceptDataSet.RPPSTMPHYDataTable dataTable, string stmday) {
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
        public virtual int FillByTerm(global::RPPMAN.ReceptDataSet.RPPSTMPHYDataTable dataTable, string stmday, string stmday1) {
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
        public virtual int FillByPerson(global::RPPMAN.ReceptDataSet.RPPSTMPHYDataTable dataTable, global::System.Nullable<int> p_patcod) {
            this.Adapter.SelectCommand = this.CommandCollection[3];
            if ((p_patcod.HasValue == true)) {
                this.Adapter.SelectCommand.Parameters[0].Value = ((int)(p_patcod.Value));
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

        public virtual int Update(global::RPPMAN.ReceptDataSet.RPPSTMPHYDataTable dataTable) {
            return this.Adapter.Update(dataTable);
        }

        public virtual int Update(global::System.Data.DataRow[] dataRows) {
            return this.Adapter.Update(dataRows);
        }

        public virtual global::System.Nullable<int> GetMaxPhycode() {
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
