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
    public partial class 他病院負担額TableAdapter : global::System.ComponentModel.Component {

        private global::System.Data.OleDb.OleDbDataAdapter _adapter;

        private global::System.Data.OleDb.OleDbConnection _connection;

        private global::System.Data.OleDb.OleDbTransaction _transaction;

        private global::System.Data.OleDb.OleDbCommand[] _commandCollection;

        private bool _clearBeforeFill;

        /// <summary>
        ///The columns of 他病院負担額 in the order of the SELECT, INSERT and UPDATE commands.
        ///</summary>
        private static readonly TableAdapterColumn[] _columns = new TableAdapterColumn[] {
                new TableAdapterColumn("id", global::System.Data.OleDb.OleDbType.Integer, TableAdapterColumn.Key),
                new TableAdapterColumn("日付", global::System.Data.OleDb.OleDbType.Date, 0),
                new TableAdapterColumn("patcod", global::System.Data.OleDb.OleDbType.Integer, 0),
                new TableAdapterColumn("国公費金額", global::System.Data.OleDb.OleDbType.Integer, 0),
                new TableAdapterColumn("患者負担金額", global::System.Data.OleDb.OleDbType.Integer, 0),
        };

        public 他病院負担額TableAdapter() {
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
            this._adapter.TableMappings.Add(TableAdapterColumn.CreateTableMapping("他病院負担額", _columns));
            this._adapter.DeleteCommand = TableAdapterColumn.CreateDeleteCommand(this.Connection, "DELETE FROM `他病院負担額` WHERE ((`id` = ?) AND ((? = 1 AND `日付` IS NULL) OR (`日付` = " +
                    "?)) AND ((? = 1 AND `patcod` IS NULL) OR (`patcod` = ?)) AND ((? = 1 AND " +
                    "`国公費金額` IS NULL) OR (`国公費金額` = ?)) AND ((? = 1 AND `患者負担金額` IS NULL) OR " +
                    "(`患者負担金額` = ?)))", _columns);
            this._adapter.InsertCommand = TableAdapterColumn.CreateInsertCommand(this.Connection, "INSERT INTO `他病院負担額` (`id`, `日付`, `patcod`, `国公費金額`, `患者負担金額`) VALUES (?, ?, ?, " +
                    "?, ?)", _columns);
            this._adapter.UpdateCommand = TableAdapterColumn.CreateUpdateCommand(this.Connection, "UPDATE `他病院負担額` SET `id` = ?, `日付` = ?, `patcod` = ?, `国公費金額` = ?, `患者負担金額` = ? " +
                    "WHERE ((`id` = ?) AND ((? = 1 AND `日付` IS NULL) OR (`日付` = ?)) AND ((? = 1 AND " +
                    "`patcod` IS NULL) OR (`patcod` = ?)) AND ((? = 1 AND `国公費金額` IS NULL) OR " +
                    "(`国公費金額` = ?)) AND ((? = 1 AND `患者負担金額` IS NULL) OR (`患者負担金額` = ?)))", _columns);
        }

        private void InitConnection() {
            this._connection = new global::System.Data.OleDb.OleDbConnection();
            this._connection.ConnectionString = global::RPPMAN.Properties.Settings.Default.ReceptConnectionString;
        }

        private void InitCommandCollection() {
            this._commandCollection = new global::System.Data.OleDb.OleDbCommand[5];
            this._commandCollection[0] = new global::System.Data.OleDb.OleDbCommand();
            this._commandCollection[0].Connection = this.Connection;
            this._commandCollection[0].CommandText = "SELECT id, 日付, patcod, 国公費金額, 患者負担金額 FROM 他病院負担額";
            this._commandCollection[0].CommandType = global::System.Data.CommandType.Text;
            this._commandCollection[1] = new global::System.Data.OleDb.OleDbCommand();
            this._commandCollection[1].Connection = this.Connection;
            this._commandCollection[1].CommandText = "SELECT id, 日付, patcod, 国公費金額, 患者負担金額 FROM 他病院負担額 WHERE (日付 >= ?) AND (日付 < ?)";
            this._commandCollection[1].CommandType = global::System.Data.CommandType.Text;
            this._commandCollection[1].Parameters.Add(new global::System.Data.OleDb.OleDbParameter("日付", global::System.Data.OleDb.OleDbType.Date, 0, global::System.Data.ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "日付", global::System.Data.DataRowVersion.Current, false, null));
            this._commandCollection[1].Parameters.Add(new global::System.Data.OleDb.OleDbParameter("日付1", global::System.Data.OleDb.OleDbType.Date, 0, global::System.Data.ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "日付", global::System.Data.DataRowVersion.Current, false, null));
            this._commandCollection[2] = new global::System.Data.OleDb.OleDbCommand();
            this._commandCollection[2].Connection = this.Connection;
            this._commandCollection[2].CommandText = "SELECT id, 日付, patcod, 国公費金額, 患者負担金額 FROM 他病院負担額 WHERE (日付 >= ?) AND (日付 < ?)";
            this._commandCollection[2].CommandType = global::System.Data.CommandType.Text;
            this._commandCollection[2].Parameters.Add(new global::System.Data.OleDb.OleDbParameter("日付", global::System.Data.OleDb.OleDbType.Date, 0, global::System.Data.ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "日付", global::System.Data.DataRowVersion.Current, false, null));
            this._commandCollection[2].Parameters.Add(new global::System.Data.OleDb.OleDbParameter("日付1", global::System.Data.OleDb.OleDbType.Date, 0, global::System.Data.ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "日付", global::System.Data.DataRowVersion.Current, false, null));
            this._commandCollection[3] = new global::System.Data.OleDb.OleDbCommand();
            this._commandCollection[3].Connection = this.Connection;
            this._commandCollection[3].CommandText = "SELECT id, 日付, patcod, 国公費金額, 患者負担金額 FROM 他病院負担額 WHERE (patcod = ?)";
            this._commandCollection[3].CommandType = global::System.Data.CommandType.Text;
            this._commandCollection[3].Parameters.Add(new global::System.Data.OleDb.OleDbParameter("patcod", global::System.Data.OleDb.OleDbType.Integer, 0, global::System.Data.ParameterDirection.Input, ((byte)(0)), ((byte)(0)), "patcod", global::System.Data.DataRowVersion.Current, false, null));
            this._commandCollection[4] = new global::System.Data.OleDb.OleDbCommand();
            this._commandCollection[4].Connection = this.Connection;
            this._commandCollection[4].CommandText = "SELECT MAX(id) FROM 他病院負担額";
            this._commandCollection[4].CommandType = global::System.Data.CommandType.Text;
        }

        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Fill, true)]
        public virtual int Fill(global::RPPMAN.ReceptDataSet.他病院負担額DataTable dataTable) {
            this.Adapter.SelectCommand = this.CommandCollection[0];
            if ((this.ClearBeforeFill == true)) {
                dataTable.Clear();
            }
            int returnValue = this.Adapter.Fill(dataTable);
            return returnValue;
        }

        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Fill, false)]
        public virtual int FillByMonth(global::RPPMAN.ReceptDataSet.他病院負担額DataTable dataTable, string 日付) {
            this.Adapter.SelectCommand = this.CommandCollection[1];
            // The month "yyyy/MM" is bound as its first day and the first day of the next month.
            global::System.DateTime month = TableAdapterColumn.ParseMonth(日付);
            this.Adapter.SelectCommand.Parameters[0].Value = month;
            this.Adapter.SelectCommand.Parameters[1].Value = month.AddMonths(1);
            if ((this.ClearBeforeFill == true)) {
                dataTable.Clear();
            }
            int returnValue = this.Adapter.Fill(dataTable);
            return returnValue;
        }

        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Fill, false)]
        public virtual int FillByTerm(global::RPPMAN.ReceptDataSet.他病院負担額DataTable dataTable, string 日付, string 日付1) {
            this.Adapter.SelectCommand = this.CommandCollection[2];
            // The months "yyyy/MM" are bound as the first day of the first one and the first day
            // of the month after the last one.
            this.Adapter.SelectCommand.Parameters[0].Value = TableAdapterColumn.ParseMonth(日付);
            this.Adapter.SelectCommand.Parameters[1].Value = TableAdapterColumn.ParseMonth(日付1).AddMonths(1);
            if ((this.ClearBeforeFill == true)) {
                dataTable.Clear();
            }
            int returnValue = this.Adapter.Fill(dataTable);
            return returnValue;
        }

        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Fill, false)]
        public virtual int FillByPerson(global::RPPMAN.ReceptDataSet.他病院負担額DataTable dataTable, int patcod) {
            this.Adapter.SelectCommand = this.CommandCollection[3];
            this.Adapter.SelectCommand.Parameters[0].Value = ((int)(patcod));
            if ((this.ClearBeforeFill == true)) {
                dataTable.Clear();
            }
            int returnValue = this.Adapter.Fill(dataTable);
            return returnValue;
        }

        public virtual int Update(global::RPPMAN.ReceptDataSet.他病院負担額DataTable dataTable) {
            return this.Adapter.Update(dataTable);
        }

        public virtual int Update(global::System.Data.DataRow[] dataRows) {
            return this.Adapter.Update(dataRows);
        }

        public virtual global::System.Nullable<int> GetMaxId() {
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
