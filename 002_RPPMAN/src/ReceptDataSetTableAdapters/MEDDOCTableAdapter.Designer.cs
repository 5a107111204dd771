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
    public partial class MEDDOCTableAdapter : global::System.ComponentModel.Component {

        private global::System.Data.OleDb.OleDbDataAdapter _adapter;

        private global::System.Data.OleDb.OleDbConnection _connection;

        private global::System.Data.OleDb.OleDbTransaction _transaction;

        private global::System.Data.OleDb.OleDbCommand[] _commandCollection;

        private bool _clearBeforeFill;

        /// <summary>
        ///The columns of MEDDOC in the order of the SELECT, INSERT and UPDATE commands.
        ///</summary>
        private static readonly TableAdapterColumn[] _columns = new TableAdapterColumn[] {
                new TableAdapterColumn("ID", global::System.Data.OleDb.OleDbType.Integer, TableAdapterColumn.Key),
                new TableAdapterColumn("medcod", global::System.Data.OleDb.OleDbType.Integer, 0),
                new TableAdapterColumn("doccod", global::System.Data.OleDb.OleDbType.Integer, 0),
                new TableAdapterColumn("docank", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("docknj", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("deleted_at", global::System.Data.OleDb.OleDbType.Date, 0),
                new TableAdapterColumn("診療科コード", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("診療科名", global::System.Data.OleDb.OleDbType.WChar, 0),
        };

        public MEDDOCTableAdapter() {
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
            this._adapter.TableMappings.Add(TableAdapterColumn.CreateTableMapping("MEDDOC", _columns));
            this._adapter.DeleteCommand = TableAdapterColumn.CreateDeleteCommand(this.Connection, "DELETE FROM `MEDDOC` WHERE ((`ID` = ?) AND ((? = 1 AND `medcod` IS NULL) OR " +
                    "(`medcod` = ?)) AND ((? = 1 AND `doccod` IS NULL) OR (`doccod` = ?)) AND ((? = " +
                    "1 AND `docank` IS NULL) OR (`docank` = ?)) AND ((? = 1 AND `docknj` IS NULL) OR " +
                    "(`docknj` = ?)) AND ((? = 1 AND `deleted_at` IS NULL) OR (`deleted_at` = ?)) " +
                    "AND ((? = 1 AND `診療科コード` IS NULL) OR (`診療科コード` = ?)) AND ((? = 1 AND `診療科名` IS " +
                    "NULL) OR (`診療科名` = ?)))", _columns);
            this._adapter.InsertCommand = TableAdapterColumn.CreateInsertCommand(this.Connection, "INSERT INTO `MEDDOC` (`ID`, `medcod`, `doccod`, `docank`, `docknj`, " +
                    "`deleted_at`, `診療科コード`, `診療科名`) VALUES (?, ?, ?, ?, ?, ?, ?, ?)", _columns);
            this._adapter.UpdateCommand = TableAdapterColumn.CreateUpdateCommand(this.Connection, "UPDATE `MEDDOC` SET `ID` = ?, `medcod` = ?, `doccod` = ?, `docank` = ?, " +
                    "`docknj` = ?, `deleted_at` = ?, `診療科コード` = ?, `診療科名` = ? WHERE ((`ID` = ?) AND " +
                    "((? = 1 AND `medcod` IS NULL) OR (`medcod` = ?)) AND ((? = 1 AND `doccod` IS " +
                    "NULL) OR (`doccod` = ?)) AND ((? = 1 AND `docank` IS NULL) OR (`docank` = ?)) " +
                    "AND ((? = 1 AND `docknj` IS NULL) OR (`docknj` = ?)) AND ((? = 1 AND " +
                    "`deleted_at` IS NULL) OR (`deleted_at` = ?)) AND ((? = 1 AND `診療科コード` IS NULL) " +
                    "OR (`診療科コード` = ?)) AND ((? = 1 AND `診療科名` IS NULL) OR (`診療科名` = ?)))", _columns);
        }

        private void InitConnection() {
            this._connection = new global::System.Data.OleDb.OleDbConnection();
            this._connection.ConnectionString = global::RPPMAN.Properties.Settings.Default.ReceptConnectionString;
        }

        private void InitCommandCollection() {
            this._commandCollection = new global::System.Data.OleDb.OleDbCommand[5];
            this._commandCollection[0] = new global::System.Data.OleDb.OleDbCommand();
            this._commandCollection[0].Connection = this.Connection;
            this._commandCollection[0].CommandText = "SELECT ID, medcod, doccod, docank, docknj, deleted_at, 診療科コード, 診療科名 FROM MEDDOC";
            this._commandCollection[0].CommandType = global::System.Data.CommandType.Text;
            this._commandCollection[1] = new global::System.Data.OleDb.OleDbCommand();
            this._commandCollection[1].Connection = this.Connection;
            this._commandCollection[1].CommandText = "SELECT ID, medcod, doccod, docank, docknj, deleted_at, 診療科コード, 診療科名 FROM MEDDOC " +
                    "WHERE (medcod IN (SELECT medcode FROM RPPSTMBYOIN WHERE (r_stmcode IN (SELECT " +
                    "stmcode FROM RPPSTMHIST WHERE (stmday LIKE ?)))))";
            this._commandCollection[1].CommandType = global::System.Data.CommandType.Text;
            this._commandCollection[1].Parameters.Add(new global::System.Data.OleDb.OleDbParameter("stmday", global::System.Data.OleDb.OleDbType.WChar, 0, global::System.Data.ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "stmday", global::System.Data.DataRowVersion.Current, false, null));
            this._commandCollection[2] = new global::System.Data.OleDb.OleDbCommand();
            this._commandCollection[2].Connection = this.Connection;
            this._commandCollection[2].CommandText = "SELECT ID, medcod, doccod, docank, docknj, deleted_at, 診療科コード, 診療科名 FROM MEDDOC " +
                    "WHERE (medcod IN (SELECT medcode FROM RPPSTMBYOIN WHERE (r_stmcode IN (SELECT " +
                    "stmcode FROM RPPSTMHIST WHERE (stmday >= ?) AND (stmday <= ?)))))";
            this._commandCollection[2].CommandType = global::System.Data.CommandType.Text;
            this._commandCollection[2].Parameters.Add(new global::System.Data.OleDb.OleDbParameter("stmday", global::System.Data.OleDb.OleDbType.WChar, 0, global::System.Data.ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "stmday", global::System.Data.DataRowVersion.Current, false, null));
            this._commandCollection[2].Parameters.Add(new global::System.Data.OleDb.OleDbParameter("stmday1", global::System.Data.OleDb.OleDbType.WChar, 0, global::System.Data.ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "stmday", global::System.Data.DataRowVersion.Current, false, null));
            this._commandCollection[3] = new global::System.Data.OleDb.OleDbCommand();
            this._commandCollection[3].Connection = this.Connection;
            this._commandCollection[3].CommandText = "SELECT MAX(ID) FROM MEDDOC";
            this._commandCollection[3].CommandType = global::System.Data.CommandType.Text;
            this._commandCollection[4] = new global::System.Data.OleDb.OleDbCommand();
            this._commandCollection[4].Connection = this.Connection;
            this._commandCollection[4].CommandText = "SELECT MAX(doccod) FROM MEDDOC WHERE (medcod = ?)";
            this._commandCollection[4].CommandType = global::System.Data.CommandType.Text;
            this._commandCollection[4].Parameters.Add(new global::System.Data.OleDb.OleDbParameter("medcod", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "medcod", global::System.Data.DataRowVersion.Current, false, null));
        }

        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Fill, true)]
        public virtual int Fill(global::RPPMAN.ReceptDataSet.MEDDOCDataTable dataTable) {
            this.Adapter.SelectCommand = this.CommandCollection[0];
            if ((this.ClearBeforeFill == true)) {
                dataTable.Clear();
            }
            int returnValue = this.Adapter.Fill(dataTable);
            return returnValue;
        }

        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Fill, false)]
        public virtual int FillByMonth(global::RPPMAN.ReceptDataSet.MEDDOCDataTable dataTable, string stmday) {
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
        public virtual int FillByTerm(global::RPPMAN.ReceptDataSet.MEDDOCDataTable dataTable, string stmday, string stmday1) {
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

        public virtual int Update(global::RPPMAN.ReceptDataSet.MEDDOCDataTable dataTable) {
            return this.Adapter.Update(dataTable);
        }

        public virtual int Update(global::System.Data.DataRow[] dataRows) {
            return this.Adapter.Update(dataRows);
        }

        public virtual global::System.Nullable<int> GetMaxID() {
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

        public virtual global::System.Nullable<int> GetMaxDoccod(int medcod) {
            global::System.Data.OleDb.OleDbCommand command = this.CommandCollection[4];
            command.Parameters[0].Value = ((int)(medcod));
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
