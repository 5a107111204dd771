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
    public partial class ElectronicPrescriptionTableAdapter : global::System.ComponentModel.Component {

        private global::System.Data.OleDb.OleDbDataAdapter _adapter;

        private global::System.Data.OleDb.OleDbConnection _connection;

        private global::System.Data.OleDb.OleDbTransaction _transaction;

        private global::System.Data.OleDb.OleDbCommand[] _commandCollection;

        private bool _clearBeforeFill;

        /// <summary>
        ///The columns of ElectronicPrescription in the order of the SELECT, INSERT and UPDATE commands.
        ///</summary>
        private static readonly TableAdapterColumn[] _columns = new TableAdapterColumn[] {
                new TableAdapterColumn("Id", global::System.Data.OleDb.OleDbType.Integer, TableAdapterColumn.Key | TableAdapterColumn.AutoNumber),
                new TableAdapterColumn("Status", global::System.Data.OleDb.OleDbType.Integer, 0),
                new TableAdapterColumn("AccessCode", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("PrescriptionId", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("DispensingResultId", global::System.Data.OleDb.OleDbType.WChar, 0),
                new TableAdapterColumn("StmByoinId", global::System.Data.OleDb.OleDbType.Integer, 0),
                new TableAdapterColumn("IssueDate", global::System.Data.OleDb.OleDbType.Date, 0),
                new TableAdapterColumn("DispensingDate", global::System.Data.OleDb.OleDbType.Date, 0),
                new TableAdapterColumn("RegisteredAt", global::System.Data.OleDb.OleDbType.Date, 0),
        };

        public ElectronicPrescriptionTableAdapter() {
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
            this._adapter.TableMappings.Add(TableAdapterColumn.CreateTableMapping("ElectronicPrescription", _columns));
            this._adapter.DeleteCommand = TableAdapterColumn.CreateDeleteCommand(this.Connection, "DELETE FROM `ElectronicPrescription` WHERE ((`Id` = ?) AND ((? = 1 AND `Status` " +
                    "IS NULL) OR (`Status` = ?)) AND ((? = 1 AND `AccessCode` IS NULL) OR " +
                    "(`AccessCode` = ?)) AND ((? = 1 AND `PrescriptionId` IS NULL) OR " +
                    "(`PrescriptionId` = ?)) AND ((? = 1 AND `DispensingResultId` IS NULL) OR " +
                    "(`DispensingResultId` = ?)) AND ((? = 1 AND `StmByoinId` IS NULL) OR " +
                    "(`StmByoinId` = ?)) AND ((? = 1 AND `IssueDate` IS NULL) OR (`IssueDate` = ?)) " +
                    "AND ((? = 1 AND `DispensingDate` IS NULL) OR (`DispensingDate` = ?)) AND ((? = " +
                    "1 AND `RegisteredAt` IS NULL) OR (`RegisteredAt` = ?)))", _columns);
            this._adapter.InsertCommand = TableAdapterColumn.CreateInsertCommand(this.Connection, "INSERT INTO `ElectronicPrescription` (`Status`, `AccessCode`, `PrescriptionId`, " +
                    "`DispensingResultId`, `StmByoinId`, `IssueDate`, `DispensingDate`, " +
                    "`RegisteredAt`) VALUES (?, ?, ?, ?, ?, ?, ?, ?)", _columns);
            this._adapter.UpdateCommand = TableAdapterColumn.CreateUpdateCommand(this.Connection, "UPDATE `ElectronicPrescription` SET `Status` = ?, `AccessCode` = ?, " +
                    "`PrescriptionId` = ?, `DispensingResultId` = ?, `StmByoinId` = ?, `IssueDate` = " +
                    "?, `DispensingDate` = ?, `RegisteredAt` = ? WHERE ((`Id` = ?) AND ((? = 1 AND " +
                    "`Status` IS NULL) OR (`Status` = ?)) AND ((? = 1 AND `AccessCode` IS NULL) OR " +
                    "(`AccessCode` = ?)) AND ((? = 1 AND `PrescriptionId` IS NULL) OR " +
                    "(`PrescriptionId` = ?)) AND ((? = 1 AND `DispensingResultId` IS NULL) OR " +
                    "(`DispensingResultId` = ?)) AND ((? = 1 AND `StmByoinId` IS NULL) OR " +
                    "(`StmByoinId` = ?)) AND ((? = 1 AND `IssueDate` IS NULL) OR (`IssueDate` = ?)) " +
                    "AND ((? = 1 AND `DispensingDate` IS NULL) OR (`DispensingDate` = ?)) AND ((? = " +
                    "1 AND `RegisteredAt` IS NULL) OR (`RegisteredAt` = ?)))", _columns);
        }

        private void InitConnection() {
            this._connection = new global::System.Data.OleDb.OleDbConnection();
            this._connection.ConnectionString = global::RPPMAN.Properties.Settings.Default.ReceptConnectionString;
        }

        private void InitCommandCollection() {
            this._commandCollection = new global::System.Data.OleDb.OleDbCommand[1];
            this._commandCollection[0] = new global::System.Data.OleDb.OleDbCommand();
            this._commandCollection[0].Connection = this.Connection;
            this._commandCollection[0].CommandText = "SELECT Id, Status, AccessCode, PrescriptionId, DispensingResultId, StmByoinId, " +
                    "IssueDate, DispensingDate, RegisteredAt FROM ElectronicPrescription";
            this._commandCollection[0].CommandType = global::System.Data.CommandType.Text;
        }

        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Fill, true)]
        public virtual int Fill(global::RPPMAN.ReceptDataSet.ElectronicPrescriptionDataTable dataTable) {
            this.Adapter.SelectCommand = this.CommandCollection[0];
            if ((this.ClearBeforeFill == true)) {
                dataTable.Clear();
            }
            int returnValue = this.Adapter.Fill(dataTable);
            return returnValue;
        }

        public virtual int Update(global::RPPMAN.ReceptDataSet.ElectronicPrescriptionDataTable dataTable) {
            return this.Adapter.Update(dataTable);
        }

        public virtual int Update(global::System.Data.DataRow[] dataRows) {
            return this.Adapter.Update(dataRows);
        }
    }
}

#pragma warning restore 1591
