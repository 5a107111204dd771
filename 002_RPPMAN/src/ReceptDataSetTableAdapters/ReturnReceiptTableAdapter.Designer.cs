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
    public partial class ReturnReceiptTableAdapter : global::System.ComponentModel.Component {

        private global::System.Data.OleDb.OleDbDataAdapter _adapter;

        private global::System.Data.OleDb.OleDbConnection _connection;

        private global::System.Data.OleDb.OleDbTransaction _transaction;

        private global::System.Data.OleDb.OleDbCommand[] _commandCollection;

        private bool _clearBeforeFill;

        /// <summary>
        ///The columns of ReturnReceipt in the order of the SELECT, INSERT and UPDATE commands.
        ///</summary>
        private static readonly TableAdapterColumn[] _columns = new TableAdapterColumn[] {
                new TableAdapterColumn("ID", global::System.Data.OleDb.OleDbType.Integer, TableAdapterColumn.Key | TableAdapterColumn.AutoNumber),
                new TableAdapterColumn("調剤年月", global::System.Data.OleDb.OleDbType.Date, 0),
                new TableAdapterColumn("患者ID", global::System.Data.OleDb.OleDbType.Integer, 0),
                new TableAdapterColumn("検索番号", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("医療機関都道府県コード", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("医療機関点数表コード", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("医療機関コード", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("医療機関名称", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("保険者番号", global::System.Data.OleDb.OleDbType.WChar, 0),
        };

        public ReturnReceiptTableAdapter() {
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
            this._adapter.TableMappings.Add(TableAdapterColumn.CreateTableMapping("ReturnReceipt", _columns));
            this._adapter.DeleteCommand = TableAdapterColumn.CreateDeleteCommand(this.Connection, "DELETE FROM `ReturnReceipt` WHERE ((`ID` = ?) AND ((? = 1 AND `調剤年月` IS NULL) " +
                    "OR (`調剤年月` = ?)) AND ((? = 1 AND `患者ID` IS NULL) OR (`患者ID` = ?)) AND ((? = 1 " +
                    "AND `検索番号` IS NULL) OR (`検索番号` = ?)) AND ((? = 1 AND `医療機関都道府県コード` IS NULL) OR " +
                    "(`医療機関都道府県コード` = ?)) AND ((? = 1 AND `医療機関点数表コード` IS NULL) OR (`医療機関点数表コード` = " +
                    "?)) AND ((? = 1 AND `医療機関コード` IS NULL) OR (`医療機関コード` = ?)) AND ((? = 1 AND " +
                    "`医療機関名称` IS NULL) OR (`医療機関名称` = ?)) AND ((? = 1 AND `保険者番号` IS NULL) OR " +
                    "(`保険者番号` = ?)))", _columns);
            this._adapter.InsertCommand = TableAdapterColumn.CreateInsertCommand(this.Connection, "INSERT INTO `ReturnReceipt` (`調剤年月`, `患者ID`, `検索番号`, `医療機関都道府県コード`, " +
                    "`医療機関点数表コード`, `医療機関コード`, `医療機関名称`, `保険者番号`) VALUES (?, ?, ?, ?, ?, ?, ?, ?)", _columns);
            this._adapter.UpdateCommand = TableAdapterColumn.CreateUpdateCommand(this.Connection, "UPDATE `ReturnReceipt` SET `調剤年月` = ?, `患者ID` = ?, `検索番号` = ?, `医療機関都道府県コード` = " +
                    "?, `医療機関点数表コード` = ?, `医療機関コード` = ?, `医療機関名称` = ?, `保険者番号` = ? WHERE ((`ID` = ?) " +
                    "AND ((? = 1 AND `調剤年月` IS NULL) OR (`調剤年月` = ?)) AND ((? = 1 AND `患者ID` IS " +
                    "NULL) OR (`患者ID` = ?)) AND ((? = 1 AND `検索番号` IS NULL) OR (`検索番号` = ?)) AND ((? " +
                    "= 1 AND `医療機関都道府県コード` IS NULL) OR (`医療機関都道府県コード` = ?)) AND ((? = 1 AND " +
                    "`医療機関点数表コード` IS NULL) OR (`医療機関点数表コード` = ?)) AND ((? = 1 AND `医療機関コード` IS NULL) " +
                    "OR (`医療機関コード` = ?)) AND ((? = 1 AND `医療機関名称` IS NULL) OR (`医療機関名称` = ?)) AND " +
                    "((? = 1 AND `保険者番号` IS NULL) OR (`保険者番号` = ?)))", _columns);
        }

        private void InitConnection() {
            this._connection = new global::System.Data.OleDb.OleDbConnection();
            this._connection.ConnectionString = global::RPPMAN.Properties.Settings.Default.ReceptConnectionString;
        }

        private void InitCommandCollection() {
            this._commandCollection = new global::System.Data.OleDb.OleDbCommand[1];
            this._commandCollection[0] = new global::System.Data.OleDb.OleDbCommand();
            this._commandCollection[0].Connection = this.Connection;
            this._commandCollection[0].CommandText = "SELECT ID, 調剤年月, 患者ID, 検索番号, 医療機関都道府県コード, 医療機関点数表コード, 医療機関コード, 医療機関名称, 保険者番号 " +
                    "FROM ReturnReceipt";
            this._commandCollection[0].CommandType = global::System.Data.CommandType.Text;
        }

        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Fill, true)]
        public virtual int Fill(global::RPPMAN.ReceptDataSet.ReturnReceiptDataTable dataTable) {
            this.Adapter.SelectCommand = this.CommandCollection[0];
            if ((this.ClearBeforeFill == true)) {
                dataTable.Clear();
            }
            int returnValue = this.Adapter.Fill(dataTable);
            return returnValue;
        }

        public virtual int Update(global::RPPMAN.ReceptDataSet.ReturnReceiptDataTable dataTable) {
            return this.Adapter.Update(dataTable);
        }

        public virtual int Update(global::System.Data.DataRow[] dataRows) {
            return this.Adapter.Update(dataRows);
        }
    }
}

#pragma warning restore 1591
