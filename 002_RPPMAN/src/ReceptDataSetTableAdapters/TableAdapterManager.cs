/*
 * Writes every pending change in a ReceptDataSet back to the database through up to nineteen
 * optional table adapters, all sharing one OleDb connection and one transaction. UpdateAll first
 * checks that the configured adapters agree on a connection string. It then opens the shared
 * connection if needed and points each adapter at it. Next it calls UpdateInsertedRows,
 * UpdateUpdatedRows and UpdateDeletedRows: inserts and updates run in the order chosen by
 * UpdateOrder, and deletes always run last. Rows are accepted only after the commit; on failure
 * the transaction is rolled back and the DataSet is restored, either from a backup copy or by
 * re-marking inserted rows as added. ZAIMAS rows are sorted through SelfReferenceComparer so that
 * within one Update call a row follows its parent on insert and update and precedes it on delete.
 */
namespace RPPMAN.ReceptDataSetTableAdapters {
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Windows.Forms;
    using System.Xml.Serialization;


    /// <summary>
    ///TableAdapterManager は、プログラムによって更新の順番を管理するのに役立ちます。
    ///外部キー依存を考慮して、テーブルのデータを更新し、
    ///すべてのテーブルのデータを同時に更新する機能も含まれます。
    ///使用方法: 簡易な例。まず、お使いの DataSet に テーブル名を「myTable」 という DataTable が 
    ///含まれている と仮定して、DatSet を作成してください。
    ///
    ///TableAdapterManager tableAdapterManager = new TableAdapterManager();
    ///tableAdapterManager.myTableTableAdapter = new myTableTableAdapter();
    ///tableAdapterManager.UpdateAll(myDataSet);
    ///
    ///TableAdapterManager は、行の挿入、更新、削除の順序を制御します。
    ///TableAdapterManager には次のような特徴があります。
    ///
    /// -- 外部キー依存を所定の順序で更新できます。すなわち
    ///      親オブジェクト、子オブジェクトの順に行を挿入でき、また子オブジェクト、
    ///      親オブジェクトの順に行を削除することで、外部キー制約を自動的に満たしています。
    /// -- トランザクションを使用して、すべての変更をまとめてコミットまたは
    ///      ロールバックします。
    ///      この場合、手動でトランザクションを管理する必用はありません。
    ///      問題が発生した場合、BackupDataSetBeforeUpdate が true の場合、
    ///      DataSet は更新前の状態に回復します。
    /// -- このテーブル操作の順序は次の UpdateOrder に記述したいずれかのオプションを
    ///      選択できます。すなわち、挿入、（親子の順に）、更新（順序は問わない）、
    ///      削除（子および親の順に）指定できます。デフォルト設定は、挿入、更新、削除の順序です。
    ///
    ///
    /// </summary>
    [ToolboxItem(true)]
    [DesignerCategory("code")]
    [DesignerAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerDesigner, Microsoft.VSD" +
        "esigner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapterManager")]
    public class TableAdapterManager : global::System.ComponentModel.Component {
        
        /// <summary>
        /// Holds the order UpdateAll uses for inserts and updates. Left unset, it is
        /// InsertUpdateDelete, the enum member with value 0, so inserts run before updates.
        /// </summary>
        private UpdateOrderOption _updateOrder;
        
        /// <summary>
        /// Each adapter field below is optional. A null field makes UpdateAll, Connection and
        /// TableAdapterInstanceCount skip that table. The declaration order here is also the order
        /// in which the Connection getter searches for a fallback connection.
        /// </summary>
        private MEDDOCTableAdapter _mEDDOCTableAdapter;
        
        private MEDMASTableAdapter _mEDMASTableAdapter;
        
        private PATMASTableAdapter _pATMASTableAdapter;
        
        private RPPSTMBYOINTableAdapter _rPPSTMBYOINTableAdapter;
        
        private RPPSTMHISTTableAdapter _rPPSTMHISTTableAdapter;
        
        private RPPSTMINFOTableAdapter _rPPSTMINFOTableAdapter;
        
        private RPPSTMPHYTableAdapter _rPPSTMPHYTableAdapter;
        
        private KOUMODETableAdapter _kOUMODETableAdapter;
        
        private RPPSTMTEKIYOUTableAdapter _rPPSTMTEKIYOUTableAdapter;
        
        private ZAIMASTableAdapter _zAIMASTableAdapter;
        
        private PRINTTableAdapter _pRINTTableAdapter;
        
        private PRINTERTableAdapter _pRINTERTableAdapter;
        
        private V3SIDSUBTableAdapter _v3SIDSUBTableAdapter;
        
        private 自己負担限度額TableAdapter _自己負担限度額TableAdapter;
        
        private 他病院負担額TableAdapter _他病院負担額TableAdapter;
        
        private PILSUBTableAdapter _pILSUBTableAdapter;
        
        private ReturnReasonTableAdapter _returnReasonTableAdapter;
        
        private ReturnReceiptTableAdapter _returnReceiptTableAdapter;
        
        private ElectronicPrescriptionTableAdapter _electronicPrescriptionTableAdapter;

        /// <summary>
        /// When true, UpdateAll copies the whole DataSet before writing, so a failure can restore
        /// every table and not just the inserted rows.
        /// </summary>
        private bool _backupDataSetBeforeUpdate;

        /// <summary>
        /// An explicit connection set through Connection. When non-null it replaces every adapter's
        /// connection during UpdateAll, and it also switches off the connection-string comparison
        /// in MatchTableAdapterConnection.
        /// </summary>
        private IDbConnection _connection;

/// <summary>
/// Builds a manager with nine adapters, each created with its default constructor: KOUMODE, MEDDOC,
/// MEDMAS, PATMAS and the five RPPSTM tables. The other ten fields stay null, so UpdateAll never
/// writes those tables and TableAdapterInstanceCount reports 9. UpdateOrder stays
/// InsertUpdateDelete and BackupDataSetBeforeUpdate stays false.
/// </summary>
internal static TableAdapterManager WithAllAdapters()
        {
        	
                // No explicit Connection is set here. The shared connection therefore comes from
                // the first of these adapters, in field order, that has one, and MEDDOC is checked
                // first.
                return new TableAdapterManager()
            	{
                KOUMODETableAdapter = new KOUMODETableAdapter()
	,
                MEDDOCTableAdapter = new MEDDOCTableAdapter()
	,
                MEDMASTableAdapter = new MEDMASTableAdapter()
	,
                PATMASTableAdapter = new PATMASTableAdapter()
	,
                RPPSTMBYOINTableAdapter = new RPPSTMBYOINTableAdapter()
	,
                RPPSTMHISTTableAdapter = new RPPSTMHISTTableAdapter()
	,
                RPPSTMINFOTableAdapter = new RPPSTMINFOTableAdapter()
	,
                RPPSTMPHYTableAdapter = new RPPSTMPHYTableAdapter()
	,
                RPPSTMTEKIYOUTableAdapter = new RPPSTMTEKIYOUTableAdapter()
	
					}
	;
    	}



		/// <summary>
		///更新の実行時に、テーブル操作の順序を サポートするプロパティ、InsertUpdateDelete のデフォルト値。</summary>
		[DebuggerNonUserCode()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
		public TableAdapterManager.UpdateOrderOption UpdateOrder {
			// Read once per UpdateAll call. UpdateInsertDelete runs updates before inserts, and
			// any other value runs inserts first; deletes run last either way.
			get {
				return this._updateOrder;
			}
			// Takes effect on the next UpdateAll call. A value that is neither enum member falls
			// into the else branch there and behaves like InsertUpdateDelete.
			set {
				this._updateOrder = value;
			}
		}

		/// <summary>
		///TableAdapterManager で使用される MEDDOCTableAdapter プロパティを取得または設定します。</summary>
		[DebuggerNonUserCode()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        [Editor("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft.VSDesigner" +
            ", Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
		public MEDDOCTableAdapter MEDDOCTableAdapter {
			// MEDDOC is the first adapter the Connection getter consults after the explicit
			// connection, so with no Connection set, its connection becomes the shared one. In
			// writes it is third in insert and update order and seventeenth of nineteen in delete
			// order.
			get {
				return this._mEDDOCTableAdapter;
			}
			// Setting null removes MEDDOC from UpdateAll. Pending changes in that table then stay
			// pending after a successful call, because only rows actually sent to an adapter are
			// accepted.
			set {
				this._mEDDOCTableAdapter = value;
			}
		}
        /// <summary>
        ///TableAdapterManager で使用される MEDMAS TableAdapter プロパティを取得または設定します。</summary>
        [DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        [Editor("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft.VSDesigner" +
            ", Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public MEDMASTableAdapter MEDMASTableAdapter {
            // MEDMAS is the first table written for inserts and updates and the last for deletes.
            // It is second in the Connection fallback search.
            get {
                return this._mEDMASTableAdapter;
            }
            set {
                this._mEDMASTableAdapter = value;
            }
        }

        /// <summary>
        ///TableAdapterManager で使用される PATMAS TableAdapter プロパティを取得または設定します。</summary>
        [DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        [Editor("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft.VSDesigner" +
            ", Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public PATMASTableAdapter PATMASTableAdapter {
            // PATMAS is second in insert and update order, eighteenth in delete order and third in
            // the Connection fallback search.
            get {
                return this._pATMASTableAdapter;
            }
            set {
                this._pATMASTableAdapter = value;
            }
        }

        /// <summary>
        ///TableAdapterManager で使用される RPPSTMBYOIN TableAdapter プロパティを取得または設定します。</summary>
        [DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        [Editor("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft.VSDesigner" +
            ", Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public RPPSTMBYOINTableAdapter RPPSTMBYOINTableAdapter {
            // RPPSTMBYOIN is fifth in insert and update order, fifteenth in delete order and
            // fourth in the Connection fallback search. It is written after RPPSTMHIST even though
            // it is declared before it.
            get {
                return this._rPPSTMBYOINTableAdapter;
            }
            set {
                this._rPPSTMBYOINTableAdapter = value;
            }
        }

        /// <summary>
        ///TableAdapterManager で使用される RPPSTMHIST TableAdapter プロパティを取得または設定します。</summary>
        [DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        [Editor("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft.VSDesigner" +
            ", Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public RPPSTMHISTTableAdapter RPPSTMHISTTableAdapter {
            // RPPSTMHIST is fourth in insert and update order, sixteenth in delete order and fifth
            // in the Connection fallback search.
            get {
                return this._rPPSTMHISTTableAdapter;
            }
            set {
                this._rPPSTMHISTTableAdapter = value;
            }
        }

        /// <summary>
        ///TableAdapterManager で使用される RPPSTMINFO TableAdapter プロパティを取得または設定します。</summary>
        [DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        [Editor("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft.VSDesigner" +
            ", Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public RPPSTMINFOTableAdapter RPPSTMINFOTableAdapter {
            // RPPSTMINFO is sixth in insert and update order, fourteenth in delete order and sixth
            // in the Connection fallback search.
            get {
                return this._rPPSTMINFOTableAdapter;
            }
            set {
                this._rPPSTMINFOTableAdapter = value;
            }
        }

        /// <summary>
        ///TableAdapterManager で使用される RPPSTMPHY TableAdapter プロパティを取得または設定します。</summary>
        [DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        [Editor("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft.VSDesigner" +
            ", Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public RPPSTMPHYTableAdapter RPPSTMPHYTableAdapter {
            // RPPSTMPHY is seventeenth in insert and update order, third in delete order and
            // seventh in the Connection fallback search.
            get {
                return this._rPPSTMPHYTableAdapter;
            }
            set {
                this._rPPSTMPHYTableAdapter = value;
            }
        }

        /// <summary>
        ///TableAdapterManager で使用される KOUMODE TableAdapter プロパティを取得または設定します。</summary>
        [DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        [Editor("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft.VSDesigner" +
            ", Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public KOUMODETableAdapter KOUMODETableAdapter {
            // KOUMODE is sixteenth in insert and update order, fourth in delete order and eighth
            // in the Connection fallback search.
            get {
                return this._kOUMODETableAdapter;
            }
            set {
                this._kOUMODETableAdapter = value;
            }
        }

        /// <summary>
        ///TableAdapterManager で使用される RPPSTMTEKIYOU TableAdapter プロパティを取得または設定します。</summary>
        [DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        [Editor("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft.VSDesigner" +
            ", Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public RPPSTMTEKIYOUTableAdapter RPPSTMTEKIYOUTableAdapter {
            // RPPSTMTEKIYOU is fifteenth in insert and update order, fifth in delete order and
            // ninth in the Connection fallback search.
            get {
                return this._rPPSTMTEKIYOUTableAdapter;
            }
            set {
                this._rPPSTMTEKIYOUTableAdapter = value;
            }
        }

        /// <summary>
        ///TableAdapterManager で使用される ZAIMAS TableAdapter プロパティを取得または設定します。</summary>
        [DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        [Editor("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft.VSDesigner" +
            ", Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public ZAIMASTableAdapter ZAIMASTableAdapter {
            // ZAIMAS is thirteenth in insert and update order, seventh in delete order and tenth
            // in the Connection fallback search. It is the only table whose rows are reordered
            // before each Update call.
            get {
                return this._zAIMASTableAdapter;
            }
            // The DataSet passed to UpdateAll must define a relation named ZAIMAS_ZAIMAS, because
            // it is looked up by that name every time ZAIMAS rows are sorted for writing.
            set {
                this._zAIMASTableAdapter = value;
            }
        }

        /// <summary>
        ///TableAdapterManager で使用される PRINT TableAdapter プロパティを取得または設定します。</summary>
        [DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        [Editor("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft.VSDesigner" +
            ", Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public PRINTTableAdapter PRINTTableAdapter {
            // PRINT is fourteenth in insert and update order, sixth in delete order and eleventh
            // in the Connection fallback search.
            get {
                return this._pRINTTableAdapter;
            }
            set {
                this._pRINTTableAdapter = value;
            }
        }

        /// <summary>
        ///TableAdapterManager で使用される PRINTER TableAdapter プロパティを取得または設定します。</summary>
        [DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        [Editor("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft.VSDesigner" +
            ", Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public PRINTERTableAdapter PRINTERTableAdapter {
            // PRINTER is eighteenth in insert and update order, second in delete order and twelfth
            // in the Connection fallback search.
            get {
                return this._pRINTERTableAdapter;
            }
            set {
                this._pRINTERTableAdapter = value;
            }
        }

        /// <summary>
        ///TableAdapterManager で使用される V3SIDSUB TableAdapter プロパティを取得または設定します。</summary>
        [DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        [Editor("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft.VSDesigner" +
            ", Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public V3SIDSUBTableAdapter V3SIDSUBTableAdapter {
            // V3SIDSUB is twelfth in insert and update order, eighth in delete order and
            // thirteenth in the Connection fallback search.
            get {
                return this._v3SIDSUBTableAdapter;
            }
            set {
                this._v3SIDSUBTableAdapter = value;
            }
        }

        /// <summary>
        ///TableAdapterManager で使用される 自己負担限度額 TableAdapter プロパティを取得または設定します。</summary>
        [DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        [Editor("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft.VSDesigner" +
            ", Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public 自己負担限度額TableAdapter 自己負担限度額TableAdapter {
            // 自己負担限度額 is eleventh in insert and update order, ninth in delete order and fourteenth
            // in the Connection fallback search.
            get {
                return this._自己負担限度額TableAdapter;
            }
            set {
                this._自己負担限度額TableAdapter = value;
            }
        }

        /// <summary>
        ///TableAdapterManager で使用される 他病院負担額 TableAdapter プロパティを取得または設定します。</summary>
        [DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        [Editor("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft.VSDesigner" +
            ", Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public 他病院負担額TableAdapter 他病院負担額TableAdapter {
            // 他病院負担額 is tenth in both insert and delete order, since the delete order is the exact
            // reverse of nineteen tables. It is fifteenth in the Connection fallback search.
            get {
                return this._他病院負担額TableAdapter;
            }
            set {
                this._他病院負担額TableAdapter = value;
            }
        }

        /// <summary>
        ///TableAdapterManager で使用される PILSUB TableAdapter プロパティを取得または設定します。</summary>
        [DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        [Editor("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft.VSDesigner" +
            ", Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public PILSUBTableAdapter PILSUBTableAdapter {
            // PILSUB is ninth in insert and update order, eleventh in delete order and sixteenth
            // in the Connection fallback search.
            get {
                return this._pILSUBTableAdapter;
            }
            set {
                this._pILSUBTableAdapter = value;
            }
        }

        /// <summary>
        ///TableAdapterManager で使用される ReturnReason TableAdapter プロパティを取得または設定します。</summary>
        [DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        [Editor("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft.VSDesigner" +
            ", Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public ReturnReasonTableAdapter ReturnReasonTableAdapter {
            // ReturnReason is eighth in insert and update order, twelfth in delete order and
            // seventeenth in the Connection fallback search.
            get {
                return this._returnReasonTableAdapter;
            }
            set {
                this._returnReasonTableAdapter = value;
            }
        }

        /// <summary>
        ///TableAdapterManager で使用される ReturnReceipt TableAdapter プロパティを取得または設定します。</summary>
        [DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        [Editor("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft.VSDesigner" +
            ", Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public ReturnReceiptTableAdapter ReturnReceiptTableAdapter {
            // ReturnReceipt is seventh in insert and update order, thirteenth in delete order and
            // eighteenth in the Connection fallback search. It is written before ReturnReason.
            get {
                return this._returnReceiptTableAdapter;
            }
            set {
                this._returnReceiptTableAdapter = value;
            }
        }

        /// <summary>
        ///TableAdapterManager で使用される ElectronicPrescription TableAdapter プロパティを取得または設定します。</summary>
        [DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        [Editor("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft.VSDesigner" +
            ", Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public ElectronicPrescriptionTableAdapter ElectronicPrescriptionTableAdapter {
            // ElectronicPrescription is written last for inserts and updates and first for
            // deletes, and it is the last adapter the Connection fallback search consults.
            get {
                return this._electronicPrescriptionTableAdapter;
            }
            set {
                this._electronicPrescriptionTableAdapter = value;
            }
        }
		/// <summary>
		///ユーザの変更がデータベースで更新されている場合に、更新前に DataSet のコピーを作成するかどうかを示す値を取得または設定します。</summary>
		[DebuggerNonUserCode()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
		public bool BackupDataSetBeforeUpdate {
			// Defaults to false. In that case a failed UpdateAll only resets rows it had inserted;
			// updated and deleted rows keep the pending state they had, because their acceptance
			// was held back until commit.
			get {
				return this._backupDataSetBeforeUpdate;
			}
			// The copy costs one full Merge of the DataSet per call, made before the transaction
			// starts, and it is taken even if the update then succeeds.
			set {
				this._backupDataSetBeforeUpdate = value;
			}
		}

		/// <summary>
		///更新に使用される接続情報を取得または設定します。</summary>
		[Browsable(false)]
		[DebuggerNonUserCode()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
		public IDbConnection Connection {
			// Returns the explicit connection if one was set. Otherwise it walks the adapters in
			// field order and returns the first non-null adapter connection, or null if none has
			// one. Example: with only PATMAS and ZAIMAS set, PATMAS's connection is returned,
			// because PATMAS is checked third and ZAIMAS tenth.
			get {
                if ((this._connection != null)) {
                    return this._connection;
                }
                if (((this._mEDDOCTableAdapter != null) 
                            && (this._mEDDOCTableAdapter.Connection != null))) {
                    return this._mEDDOCTableAdapter.Connection;
                }
                if (((this._mEDMASTableAdapter != null) 
                            && (this._mEDMASTableAdapter.Connection != null))) {
                    return this._mEDMASTableAdapter.Connection;
                }
                if (((this._pATMASTableAdapter != null) 
                            && (this._pATMASTableAdapter.Connection != null))) {
                    return this._pATMASTableAdapter.Connection;
                }
                if (((this._rPPSTMBYOINTableAdapter != null) 
                            && (this._rPPSTMBYOINTableAdapter.Connection != null))) {
                    return this._rPPSTMBYOINTableAdapter.Connection;
                }
                if (((this._rPPSTMHISTTableAdapter != null) 
                            && (this._rPPSTMHISTTableAdapter.Connection != null))) {
                    return this._rPPSTMHISTTableAdapter.Connection;
                }
                if (((this._rPPSTMINFOTableAdapter != null) 
                            && (this._rPPSTMINFOTableAdapter.Connection != null))) {
                    return this._rPPSTMINFOTableAdapter.Connection;
                }
                if (((this._rPPSTMPHYTableAdapter != null) 
                            && (this._rPPSTMPHYTableAdapter.Connection != null))) {
                    return this._rPPSTMPHYTableAdapter.Connection;
                }
                if (((this._kOUMODETableAdapter != null) 
                            && (this._kOUMODETableAdapter.Connection != null))) {
                    return this._kOUMODETableAdapter.Connection;
                }
                if (((this._rPPSTMTEKIYOUTableAdapter != null) 
                            && (this._rPPSTMTEKIYOUTableAdapter.Connection != null))) {
                    return this._rPPSTMTEKIYOUTableAdapter.Connection;
                }
                if (((this._zAIMASTableAdapter != null) 
                            && (this._zAIMASTableAdapter.Connection != null))) {
                    return this._zAIMASTableAdapter.Connection;
                }
                if (((this._pRINTTableAdapter != null) 
                            && (this._pRINTTableAdapter.Connection != null))) {
                    return this._pRINTTableAdapter.Connection;
                }
                if (((this._pRINTERTableAdapter != null) 
                            && (this._pRINTERTableAdapter.Connection != null))) {
                    return this._pRINTERTableAdapter.Connection;
                }
                if (((this._v3SIDSUBTableAdapter != null) 
                            && (this._v3SIDSUBTableAdapter.Connection != null))) {
                    return this._v3SIDSUBTableAdapter.Connection;
                }
                if (((this._自己負担限度額TableAdapter != null) 
                            && (this._自己負担限度額TableAdapter.Connection != null))) {
                    return this._自己負担限度額TableAdapter.Connection;
                }
                if (((this._他病院負担額TableAdapter != null) 
                            && (this._他病院負担額TableAdapter.Connection != null))) {
                    return this._他病院負担額TableAdapter.Connection;
                }
                if (((this._pILSUBTableAdapter != null) 
                            && (this._pILSUBTableAdapter.Connection != null))) {
                    return this._pILSUBTableAdapter.Connection;
                }
                if (((this._returnReasonTableAdapter != null) 
                            && (this._returnReasonTableAdapter.Connection != null))) {
                    return this._returnReasonTableAdapter.Connection;
                }
                if (((this._returnReceiptTableAdapter != null) 
                            && (this._returnReceiptTableAdapter.Connection != null))) {
                    return this._returnReceiptTableAdapter.Connection;
                }
                if (((this._electronicPrescriptionTableAdapter != null) 
                            && (this._electronicPrescriptionTableAdapter.Connection != null))) {
                    return this._electronicPrescriptionTableAdapter.Connection;
                }
                // A null result here makes UpdateAll throw ApplicationException before any
                // connection is opened or any adapter is changed.
                return null;
			}
			// Setting a connection makes UpdateAll use it for every adapter and skips the
			// connection-string comparison. Setting null returns the getter to the adapter
			// fallback search.
			set {
                this._connection = value;
			}
		}


		/// <summary>
		///TableAdapterManager に現在構成されている TableAdapter インスタンスの数を取得します。</summary>
		[Browsable(false)]
		[DebuggerNonUserCode()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
		public int TableAdapterInstanceCount {
			// Counts the non-null adapter fields one by one, so the result ranges from 0 to 19. A
			// manager from WithAllAdapters yields 9.
			get {
				int count = 0;
				if ((this._mEDDOCTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._mEDMASTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._pATMASTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._rPPSTMBYOINTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._rPPSTMHISTTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._rPPSTMINFOTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._rPPSTMPHYTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._kOUMODETableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._rPPSTMTEKIYOUTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._zAIMASTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._pRINTTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._pRINTERTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._v3SIDSUBTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._自己負担限度額TableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._他病院負担額TableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._pILSUBTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._returnReasonTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._returnReceiptTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._electronicPrescriptionTableAdapter != null)) {
					count = (count + 1);
				}
				return count;
			}
		}
		
		/// <summary>
		///TableAdapterManaager によって構成されている TableAdapter に、指定された
		///DataSet の行を更新させます。</summary>
		[DebuggerNonUserCode()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
		private int UpdateUpdatedRows(ReceptDataSet dataSet, global::System.Collections.Generic.List<DataRow> allChangedRows, global::System.Collections.Generic.List<DataRow> allAddedRows) {
			// Sends Modified rows table by table in the same fixed order as UpdateInsertedRows,
			// summing the affected counts that each adapter's Update returns. Each sent row is
			// appended to allChangedRows so UpdateAll can accept it after commit. Rows already
			// listed in allAddedRows are dropped first, so a row inserted in this call is not also
			// sent as an update.
			int result = 0;
			if ((this._mEDMASTableAdapter != null)) {
				// ModifiedCurrent, with no filter or sort, selects the current version of every
				// Modified row. Added, Deleted and Unchanged rows are excluded.
				DataRow[] updatedRows = dataSet.MEDMAS.Select(null, null, DataViewRowState.ModifiedCurrent);
				// When inserts ran first, this removes rows this call already inserted. With
				// UpdateInsertDelete, allAddedRows is still empty at this point, so the array
				// passes through unchanged.
				updatedRows = this.GetRealUpdatedRows(updatedRows, allAddedRows);
				// An empty array skips the adapter call, so a table with no modified rows causes
				// no database work.
				if (((updatedRows != null) 
							&& (0 < updatedRows.Length))) {
					// Update with a row array runs the adapter's update command for each row in
					// array order and returns the number of rows reported as affected.
					result = (result + this._mEDMASTableAdapter.Update(updatedRows));
					// Rows are recorded only after Update returns. If Update throws, this table's
					// rows never reach allChangedRows and are not accepted.
					allChangedRows.AddRange(updatedRows);
				}
			}
			if ((this._pATMASTableAdapter != null)) {
				DataRow[] updatedRows = dataSet.PATMAS.Select(null, null, DataViewRowState.ModifiedCurrent);
				updatedRows = this.GetRealUpdatedRows(updatedRows, allAddedRows);
				if (((updatedRows != null) 
							&& (0 < updatedRows.Length))) {
					result = (result + this._pATMASTableAdapter.Update(updatedRows));
					allChangedRows.AddRange(updatedRows);
				}
			}
			if ((this._mEDDOCTableAdapter != null)) {
				DataRow[] updatedRows = dataSet.MEDDOC.Select(null, null, DataViewRowState.ModifiedCurrent);
				updatedRows = this.GetRealUpdatedRows(updatedRows, allAddedRows);
				if (((updatedRows != null) 
							&& (0 < updatedRows.Length))) {
					result = (result + this._mEDDOCTableAdapter.Update(updatedRows));
					allChangedRows.AddRange(updatedRows);
				}
			}
			if ((this._rPPSTMHISTTableAdapter != null)) {
				DataRow[] updatedRows = dataSet.RPPSTMHIST.Select(null, null, DataViewRowState.ModifiedCurrent);
				updatedRows = this.GetRealUpdatedRows(updatedRows, allAddedRows);
				if (((updatedRows != null) 
							&& (0 < updatedRows.Length))) {
					result = (result + this._rPPSTMHISTTableAdapter.Update(updatedRows));
					allChangedRows.AddRange(updatedRows);
				}
			}
			if ((this._rPPSTMBYOINTableAdapter != null)) {
				DataRow[] updatedRows = dataSet.RPPSTMBYOIN.Select(null, null, DataViewRowState.ModifiedCurrent);
				updatedRows = this.GetRealUpdatedRows(updatedRows, allAddedRows);
				if (((updatedRows != null) 
							&& (0 < updatedRows.Length))) {
					result = (result + this._rPPSTMBYOINTableAdapter.Update(updatedRows));
					allChangedRows.AddRange(updatedRows);
				}
			}
			if ((this._rPPSTMINFOTableAdapter != null)) {
				DataRow[] updatedRows = dataSet.RPPSTMINFO.Select(null, null, DataViewRowState.ModifiedCurrent);
				updatedRows = this.GetRealUpdatedRows(updatedRows, allAddedRows);
				if (((updatedRows != null) 
							&& (0 < updatedRows.Length))) {
					result = (result + this._rPPSTMINFOTableAdapter.Update(updatedRows));
					allChangedRows.AddRange(updatedRows);
				}
			}
			if ((this._returnReceiptTableAdapter != null)) {
				DataRow[] updatedRows = dataSet.ReturnReceipt.Select(null, null, DataViewRowState.ModifiedCurrent);
				updatedRows = this.GetRealUpdatedRows(updatedRows, allAddedRows);
				if (((updatedRows != null) 
							&& (0 < updatedRows.Length))) {
					result = (result + this._returnReceiptTableAdapter.Update(updatedRows));
					allChangedRows.AddRange(updatedRows);
				}
			}
			if ((this._returnReasonTableAdapter != null)) {
				DataRow[] updatedRows = dataSet.ReturnReason.Select(null, null, DataViewRowState.ModifiedCurrent);
				updatedRows = this.GetRealUpdatedRows(updatedRows, allAddedRows);
				if (((updatedRows != null) 
							&& (0 < updatedRows.Length))) {
					result = (result + this._returnReasonTableAdapter.Update(updatedRows));
					allChangedRows.AddRange(updatedRows);
				}
			}
			if ((this._pILSUBTableAdapter != null)) {
				DataRow[] updatedRows = dataSet.PILSUB.Select(null, null, DataViewRowState.ModifiedCurrent);
				updatedRows = this.GetRealUpdatedRows(updatedRows, allAddedRows);
				if (((updatedRows != null) 
							&& (0 < updatedRows.Length))) {
					result = (result + this._pILSUBTableAdapter.Update(updatedRows));
					allChangedRows.AddRange(updatedRows);
				}
			}
			if ((this._他病院負担額TableAdapter != null)) {
				DataRow[] updatedRows = dataSet.他病院負担額.Select(null, null, DataViewRowState.ModifiedCurrent);
				updatedRows = this.GetRealUpdatedRows(updatedRows, allAddedRows);
				if (((updatedRows != null) 
							&& (0 < updatedRows.Length))) {
					result = (result + this._他病院負担額TableAdapter.Update(updatedRows));
					allChangedRows.AddRange(updatedRows);
				}
			}
			if ((this._自己負担限度額TableAdapter != null)) {
				DataRow[] updatedRows = dataSet.自己負担限度額.Select(null, null, DataViewRowState.ModifiedCurrent);
				updatedRows = this.GetRealUpdatedRows(updatedRows, allAddedRows);
				if (((updatedRows != null) 
							&& (0 < updatedRows.Length))) {
					result = (result + this._自己負担限度額TableAdapter.Update(updatedRows));
					allChangedRows.AddRange(updatedRows);
				}
			}
			if ((this._v3SIDSUBTableAdapter != null)) {
				DataRow[] updatedRows = dataSet.V3SIDSUB.Select(null, null, DataViewRowState.ModifiedCurrent);
				updatedRows = this.GetRealUpdatedRows(updatedRows, allAddedRows);
				if (((updatedRows != null) 
							&& (0 < updatedRows.Length))) {
					result = (result + this._v3SIDSUBTableAdapter.Update(updatedRows));
					allChangedRows.AddRange(updatedRows);
				}
			}
			if ((this._zAIMASTableAdapter != null)) {
				DataRow[] updatedRows = dataSet.ZAIMAS.Select(null, null, DataViewRowState.ModifiedCurrent);
				updatedRows = this.GetRealUpdatedRows(updatedRows, allAddedRows);
				if (((updatedRows != null) 
							&& (0 < updatedRows.Length))) {
					// ZAIMAS rows are ordered by the ZAIMAS_ZAIMAS relation with parents first
					// (childFirst false) before the single Update call, so each row is sent after
					// the row it hangs under.
					this.SortSelfReferenceRows(updatedRows, dataSet.Relations["ZAIMAS_ZAIMAS"], false);
					result = (result + this._zAIMASTableAdapter.Update(updatedRows));
					allChangedRows.AddRange(updatedRows);
				}
			}
			if ((this._pRINTTableAdapter != null)) {
				DataRow[] updatedRows = dataSet.PRINT.Select(null, null, DataViewRowState.ModifiedCurrent);
				updatedRows = this.GetRealUpdatedRows(updatedRows, allAddedRows);
				if (((updatedRows != null) 
							&& (0 < updatedRows.Length))) {
					result = (result + this._pRINTTableAdapter.Update(updatedRows));
					allChangedRows.AddRange(updatedRows);
				}
			}
			if ((this._rPPSTMTEKIYOUTableAdapter != null)) {
				DataRow[] updatedRows = dataSet.RPPSTMTEKIYOU.Select(null, null, DataViewRowState.ModifiedCurrent);
				updatedRows = this.GetRealUpdatedRows(updatedRows, allAddedRows);
				if (((updatedRows != null) 
							&& (0 < updatedRows.Length))) {
					result = (result + this._rPPSTMTEKIYOUTableAdapter.Update(updatedRows));
					allChangedRows.AddRange(updatedRows);
				}
			}
			if ((this._kOUMODETableAdapter != null)) {
				DataRow[] updatedRows = dataSet.KOUMODE.Select(null, null, DataViewRowState.ModifiedCurrent);
				updatedRows = this.GetRealUpdatedRows(updatedRows, allAddedRows);
				if (((updatedRows != null) 
							&& (0 < updatedRows.Length))) {
					result = (result + this._kOUMODETableAdapter.Update(updatedRows));
					allChangedRows.AddRange(updatedRows);
				}
			}
			if ((this._rPPSTMPHYTableAdapter != null)) {
				DataRow[] updatedRows = dataSet.RPPSTMPHY.Select(null, null, DataViewRowState.ModifiedCurrent);
				updatedRows = this.GetRealUpdatedRows(updatedRows, allAddedRows);
				if (((updatedRows != null) 
							&& (0 < updatedRows.Length))) {
					result = (result + this._rPPSTMPHYTableAdapter.Update(updatedRows));
					allChangedRows.AddRange(updatedRows);
				}
			}
			if ((this._pRINTERTableAdapter != null)) {
				DataRow[] updatedRows = dataSet.PRINTER.Select(null, null, DataViewRowState.ModifiedCurrent);
				updatedRows = this.GetRealUpdatedRows(updatedRows, allAddedRows);
				if (((updatedRows != null) 
							&& (0 < updatedRows.Length))) {
					result = (result + this._pRINTERTableAdapter.Update(updatedRows));
					allChangedRows.AddRange(updatedRows);
				}
			}
			if ((this._electronicPrescriptionTableAdapter != null)) {
				DataRow[] updatedRows = dataSet.ElectronicPrescription.Select(null, null, DataViewRowState.ModifiedCurrent);
				updatedRows = this.GetRealUpdatedRows(updatedRows, allAddedRows);
				if (((updatedRows != null) 
							&& (0 < updatedRows.Length))) {
					result = (result + this._electronicPrescriptionTableAdapter.Update(updatedRows));
					allChangedRows.AddRange(updatedRows);
				}
			}
			// The total is the plain sum of the adapters' reports; for example, 3 MEDMAS rows and
			// 2 PRINT rows give 5.
			return result;
		}
		
		/// <summary>
		///TableAdapterManaager によって構成されている TableAdapter に、指定された
		///DataSet の行を挿入させます。</summary>
		[DebuggerNonUserCode()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
		private int UpdateInsertedRows(ReceptDataSet dataSet, global::System.Collections.Generic.List<DataRow> allAddedRows) {
			// Sends Added rows for each configured table in the same order as UpdateUpdatedRows
			// and collects them in allAddedRows. That list feeds three later steps:
			// GetRealUpdatedRows excludes its rows from updates, UpdateAll accepts them after
			// commit, and the catch block resets them to Added when no backup exists.
			int result = 0;
			if ((this._mEDMASTableAdapter != null)) {
				// DataViewRowState.Added picks only rows still in the Added state. Because
				// AcceptChangesDuringUpdate is off during UpdateAll, rows keep that state even
				// after the adapter has written them.
				DataRow[] addedRows = dataSet.MEDMAS.Select(null, null, DataViewRowState.Added);
				if (((addedRows != null) 
							&& (0 < addedRows.Length))) {
					result = (result + this._mEDMASTableAdapter.Update(addedRows));
					// Appended only after a successful Update. On failure, the list therefore
					// holds the rows of every table inserted before the failing one, but not those
					// of the failing table.
					allAddedRows.AddRange(addedRows);
				}
			}
			if ((this._pATMASTableAdapter != null)) {
				DataRow[] addedRows = dataSet.PATMAS.Select(null, null, DataViewRowState.Added);
				if (((addedRows != null) 
							&& (0 < addedRows.Length))) {
					result = (result + this._pATMASTableAdapter.Update(addedRows));
					allAddedRows.AddRange(addedRows);
				}
			}
			if ((this._mEDDOCTableAdapter != null)) {
				DataRow[] addedRows = dataSet.MEDDOC.Select(null, null, DataViewRowState.Added);
				if (((addedRows != null) 
							&& (0 < addedRows.Length))) {
					result = (result + this._mEDDOCTableAdapter.Update(addedRows));
					allAddedRows.AddRange(addedRows);
				}
			}
			if ((this._rPPSTMHISTTableAdapter != null)) {
				DataRow[] addedRows = dataSet.RPPSTMHIST.Select(null, null, DataViewRowState.Added);
				if (((addedRows != null) 
							&& (0 < addedRows.Length))) {
					result = (result + this._rPPSTMHISTTableAdapter.Update(addedRows));
					allAddedRows.AddRange(addedRows);
				}
			}
			if ((this._rPPSTMBYOINTableAdapter != null)) {
				DataRow[] addedRows = dataSet.RPPSTMBYOIN.Select(null, null, DataViewRowState.Added);
				if (((addedRows != null) 
							&& (0 < addedRows.Length))) {
					result = (result + this._rPPSTMBYOINTableAdapter.Update(addedRows));
					allAddedRows.AddRange(addedRows);
				}
			}
			if ((this._rPPSTMINFOTableAdapter != null)) {
				DataRow[] addedRows = dataSet.RPPSTMINFO.Select(null, null, DataViewRowState.Added);
				if (((addedRows != null) 
							&& (0 < addedRows.Length))) {
					result = (result + this._rPPSTMINFOTableAdapter.Update(addedRows));
					allAddedRows.AddRange(addedRows);
				}
			}
			if ((this._returnReceiptTableAdapter != null)) {
				DataRow[] addedRows = dataSet.ReturnReceipt.Select(null, null, DataViewRowState.Added);
				if (((addedRows != null) 
							&& (0 < addedRows.Length))) {
					result = (result + this._returnReceiptTableAdapter.Update(addedRows));
					allAddedRows.AddRange(addedRows);
				}
			}
			if ((this._returnReasonTableAdapter != null)) {
				DataRow[] addedRows = dataSet.ReturnReason.Select(null, null, DataViewRowState.Added);
				if (((addedRows != null) 
							&& (0 < addedRows.Length))) {
					result = (result + this._returnReasonTableAdapter.Update(addedRows));
					allAddedRows.AddRange(addedRows);
				}
			}
			if ((this._pILSUBTableAdapter != null)) {
				DataRow[] addedRows = dataSet.PILSUB.Select(null, null, DataViewRowState.Added);
				if (((addedRows != null) 
							&& (0 < addedRows.Length))) {
					result = (result + this._pILSUBTableAdapter.Update(addedRows));
					allAddedRows.AddRange(addedRows);
				}
			}
			if ((this._他病院負担額TableAdapter != null)) {
				DataRow[] addedRows = dataSet.他病院負担額.Select(null, null, DataViewRowState.Added);
				if (((addedRows != null) 
							&& (0 < addedRows.Length))) {
					result = (result + this._他病院負担額TableAdapter.Update(addedRows));
					allAddedRows.AddRange(addedRows);
				}
			}
			if ((this._自己負担限度額TableAdapter != null)) {
				DataRow[] addedRows = dataSet.自己負担限度額.Select(null, null, DataViewRowState.Added);
				if (((addedRows != null) 
							&& (0 < addedRows.Length))) {
					result = (result + this._自己負担限度額TableAdapter.Update(addedRows));
					allAddedRows.AddRange(addedRows);
				}
			}
			if ((this._v3SIDSUBTableAdapter != null)) {
				DataRow[] addedRows = dataSet.V3SIDSUB.Select(null, null, DataViewRowState.Added);
				if (((addedRows != null) 
							&& (0 < addedRows.Length))) {
					result = (result + this._v3SIDSUBTableAdapter.Update(addedRows));
					allAddedRows.AddRange(addedRows);
				}
			}
			if ((this._zAIMASTableAdapter != null)) {
				DataRow[] addedRows = dataSet.ZAIMAS.Select(null, null, DataViewRowState.Added);
				if (((addedRows != null) 
							&& (0 < addedRows.Length))) {
					// Parents are sorted ahead of children, so within this one Update call a
					// ZAIMAS row is inserted after the row it refers to. Example: for a chain A,
					// B, C, the rows are sent in that order.
					this.SortSelfReferenceRows(addedRows, dataSet.Relations["ZAIMAS_ZAIMAS"], false);
					result = (result + this._zAIMASTableAdapter.Update(addedRows));
					allAddedRows.AddRange(addedRows);
				}
			}
			if ((this._pRINTTableAdapter != null)) {
				DataRow[] addedRows = dataSet.PRINT.Select(null, null, DataViewRowState.Added);
				if (((addedRows != null) 
							&& (0 < addedRows.Length))) {
					result = (result + this._pRINTTableAdapter.Update(addedRows));
					allAddedRows.AddRange(addedRows);
				}
			}
			if ((this._rPPSTMTEKIYOUTableAdapter != null)) {
				DataRow[] addedRows = dataSet.RPPSTMTEKIYOU.Select(null, null, DataViewRowState.Added);
				if (((addedRows != null) 
							&& (0 < addedRows.Length))) {
					result = (result + this._rPPSTMTEKIYOUTableAdapter.Update(addedRows));
					allAddedRows.AddRange(addedRows);
				}
			}
			if ((this._kOUMODETableAdapter != null)) {
				DataRow[] addedRows = dataSet.KOUMODE.Select(null, null, DataViewRowState.Added);
				if (((addedRows != null) 
							&& (0 < addedRows.Length))) {
					result = (result + this._kOUMODETableAdapter.Update(addedRows));
					allAddedRows.AddRange(addedRows);
				}
			}
			if ((this._rPPSTMPHYTableAdapter != null)) {
				DataRow[] addedRows = dataSet.RPPSTMPHY.Select(null, null, DataViewRowState.Added);
				if (((addedRows != null) 
							&& (0 < addedRows.Length))) {
					result = (result + this._rPPSTMPHYTableAdapter.Update(addedRows));
					allAddedRows.AddRange(addedRows);
				}
			}
			if ((this._pRINTERTableAdapter != null)) {
				DataRow[] addedRows = dataSet.PRINTER.Select(null, null, DataViewRowState.Added);
				if (((addedRows != null) 
							&& (0 < addedRows.Length))) {
					result = (result + this._pRINTERTableAdapter.Update(addedRows));
					allAddedRows.AddRange(addedRows);
				}
			}
			if ((this._electronicPrescriptionTableAdapter != null)) {
				DataRow[] addedRows = dataSet.ElectronicPrescription.Select(null, null, DataViewRowState.Added);
				if (((addedRows != null) 
							&& (0 < addedRows.Length))) {
					result = (result + this._electronicPrescriptionTableAdapter.Update(addedRows));
					allAddedRows.AddRange(addedRows);
				}
			}
			// Zero when no configured table has Added rows.
			return result;
		}
		
		/// <summary>
		///TableAdapterManaager によって構成されている TableAdapter に、指定された
		///DataSet の行を削除させます。</summary>
		[DebuggerNonUserCode()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
		private int UpdateDeletedRows(ReceptDataSet dataSet, global::System.Collections.Generic.List<DataRow> allChangedRows) {
			// Sends Deleted rows in the exact reverse of the insert order, from
			// ElectronicPrescription to MEDMAS, so a table written earlier on insert is removed
			// later on delete. Deleted rows go into allChangedRows, where AcceptChanges after
			// commit detaches them from their tables.
			int result = 0;
			if ((this._electronicPrescriptionTableAdapter != null)) {
				// Deleted rows have no current version, so they are matched only by their Deleted
				// state. The adapter's delete command works from their original values.
				DataRow[] deletedRows = dataSet.ElectronicPrescription.Select(null, null, DataViewRowState.Deleted);
				if (((deletedRows != null) 
							&& (0 < deletedRows.Length))) {
					result = (result + this._electronicPrescriptionTableAdapter.Update(deletedRows));
					// If this table's Update throws, its rows are not added, and they remain in
					// the Deleted state for a later retry.
					allChangedRows.AddRange(deletedRows);
				}
			}
			if ((this._pRINTERTableAdapter != null)) {
				DataRow[] deletedRows = dataSet.PRINTER.Select(null, null, DataViewRowState.Deleted);
				if (((deletedRows != null) 
							&& (0 < deletedRows.Length))) {
					result = (result + this._pRINTERTableAdapter.Update(deletedRows));
					allChangedRows.AddRange(deletedRows);
				}
			}
			if ((this._rPPSTMPHYTableAdapter != null)) {
				DataRow[] deletedRows = dataSet.RPPSTMPHY.Select(null, null, DataViewRowState.Deleted);
				if (((deletedRows != null) 
							&& (0 < deletedRows.Length))) {
					result = (result + this._rPPSTMPHYTableAdapter.Update(deletedRows));
					allChangedRows.AddRange(deletedRows);
				}
			}
			if ((this._kOUMODETableAdapter != null)) {
				DataRow[] deletedRows = dataSet.KOUMODE.Select(null, null, DataViewRowState.Deleted);
				if (((deletedRows != null) 
							&& (0 < deletedRows.Length))) {
					result = (result + this._kOUMODETableAdapter.Update(deletedRows));
					allChangedRows.AddRange(deletedRows);
				}
			}
			if ((this._rPPSTMTEKIYOUTableAdapter != null)) {
				DataRow[] deletedRows = dataSet.RPPSTMTEKIYOU.Select(null, null, DataViewRowState.Deleted);
				if (((deletedRows != null) 
							&& (0 < deletedRows.Length))) {
					result = (result + this._rPPSTMTEKIYOUTableAdapter.Update(deletedRows));
					allChangedRows.AddRange(deletedRows);
				}
			}
			if ((this._pRINTTableAdapter != null)) {
				DataRow[] deletedRows = dataSet.PRINT.Select(null, null, DataViewRowState.Deleted);
				if (((deletedRows != null) 
							&& (0 < deletedRows.Length))) {
					result = (result + this._pRINTTableAdapter.Update(deletedRows));
					allChangedRows.AddRange(deletedRows);
				}
			}
			if ((this._zAIMASTableAdapter != null)) {
				DataRow[] deletedRows = dataSet.ZAIMAS.Select(null, null, DataViewRowState.Deleted);
				if (((deletedRows != null) 
							&& (0 < deletedRows.Length))) {
					// childFirst true flips the ZAIMAS ordering, so deeper rows are deleted before
					// the rows they hang under. For a chain A, B, C, the rows are sent as C, B, A.
					this.SortSelfReferenceRows(deletedRows, dataSet.Relations["ZAIMAS_ZAIMAS"], true);
					result = (result + this._zAIMASTableAdapter.Update(deletedRows));
					allChangedRows.AddRange(deletedRows);
				}
			}
			if ((this._v3SIDSUBTableAdapter != null)) {
				DataRow[] deletedRows = dataSet.V3SIDSUB.Select(null, null, DataViewRowState.Deleted);
				if (((deletedRows != null) 
							&& (0 < deletedRows.Length))) {
					result = (result + this._v3SIDSUBTableAdapter.Update(deletedRows));
					allChangedRows.AddRange(deletedRows);
				}
			}
			if ((this._自己負担限度額TableAdapter != null)) {
				DataRow[] deletedRows = dataSet.自己負担限度額.Select(null, null, DataViewRowState.Deleted);
				if (((deletedRows != null) 
							&& (0 < deletedRows.Length))) {
					result = (result + this._自己負担限度額TableAdapter.Update(deletedRows));
					allChangedRows.AddRange(deletedRows);
				}
			}
			if ((this._他病院負担額TableAdapter != null)) {
				DataRow[] deletedRows = dataSet.他病院負担額.Select(null, null, DataViewRowState.Deleted);
				if (((deletedRows != null) 
							&& (0 < deletedRows.Length))) {
					result = (result + this._他病院負担額TableAdapter.Update(deletedRows));
					allChangedRows.AddRange(deletedRows);
				}
			}
			if ((this._pILSUBTableAdapter != null)) {
				DataRow[] deletedRows = dataSet.PILSUB.Select(null, null, DataViewRowState.Deleted);
				if (((deletedRows != null) 
							&& (0 < deletedRows.Length))) {
					result = (result + this._pILSUBTableAdapter.Update(deletedRows));
					allChangedRows.AddRange(deletedRows);
				}
			}
			if ((this._returnReasonTableAdapter != null)) {
				DataRow[] deletedRows = dataSet.ReturnReason.Select(null, null, DataViewRowState.Deleted);
				if (((deletedRows != null) 
							&& (0 < deletedRows.Length))) {
					result = (result + this._returnReasonTableAdapter.Update(deletedRows));
					allChangedRows.AddRange(deletedRows);
				}
			}
			if ((this._returnReceiptTableAdapter != null)) {
				DataRow[] deletedRows = dataSet.ReturnReceipt.Select(null, null, DataViewRowState.Deleted);
				if (((deletedRows != null) 
							&& (0 < deletedRows.Length))) {
					result = (result + this._returnReceiptTableAdapter.Update(deletedRows));
					allChangedRows.AddRange(deletedRows);
				}
			}
			if ((this._rPPSTMINFOTableAdapter != null)) {
				DataRow[] deletedRows = dataSet.RPPSTMINFO.Select(null, null, DataViewRowState.Deleted);
				if (((deletedRows != null) 
							&& (0 < deletedRows.Length))) {
					result = (result + this._rPPSTMINFOTableAdapter.Update(deletedRows));
					allChangedRows.AddRange(deletedRows);
				}
			}
			if ((this._rPPSTMBYOINTableAdapter != null)) {
				DataRow[] deletedRows = dataSet.RPPSTMBYOIN.Select(null, null, DataViewRowState.Deleted);
				if (((deletedRows != null) 
							&& (0 < deletedRows.Length))) {
					result = (result + this._rPPSTMBYOINTableAdapter.Update(deletedRows));
					allChangedRows.AddRange(deletedRows);
				}
			}
			if ((this._rPPSTMHISTTableAdapter != null)) {
				DataRow[] deletedRows = dataSet.RPPSTMHIST.Select(null, null, DataViewRowState.Deleted);
				if (((deletedRows != null) 
							&& (0 < deletedRows.Length))) {
					result = (result + this._rPPSTMHISTTableAdapter.Update(deletedRows));
					allChangedRows.AddRange(deletedRows);
				}
			}
			if ((this._mEDDOCTableAdapter != null)) {
				DataRow[] deletedRows = dataSet.MEDDOC.Select(null, null, DataViewRowState.Deleted);
				if (((deletedRows != null) 
							&& (0 < deletedRows.Length))) {
					result = (result + this._mEDDOCTableAdapter.Update(deletedRows));
					allChangedRows.AddRange(deletedRows);
				}
			}
			if ((this._pATMASTableAdapter != null)) {
				DataRow[] deletedRows = dataSet.PATMAS.Select(null, null, DataViewRowState.Deleted);
				if (((deletedRows != null) 
							&& (0 < deletedRows.Length))) {
					result = (result + this._pATMASTableAdapter.Update(deletedRows));
					allChangedRows.AddRange(deletedRows);
				}
			}
			if ((this._mEDMASTableAdapter != null)) {
				DataRow[] deletedRows = dataSet.MEDMAS.Select(null, null, DataViewRowState.Deleted);
				if (((deletedRows != null) 
							&& (0 < deletedRows.Length))) {
					result = (result + this._mEDMASTableAdapter.Update(deletedRows));
					allChangedRows.AddRange(deletedRows);
				}
			}
			return result;
		}

		/// <summary>
		/// 更新された行から、同じ更新処理で追加された行を除いたものを返します。</summary>
		[DebuggerNonUserCode()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
		private DataRow[] GetRealUpdatedRows(DataRow[] updatedRows, global::System.Collections.Generic.List<DataRow> allAddedRows)  {
			// Returns the input array itself when it is null or empty, or when there are no added
			// rows to exclude; otherwise it builds a new array. Example: updated rows {r1, r2, r3}
			// with allAddedRows {r2} give {r1, r3}.
			if (((updatedRows == null) 
						|| (updatedRows.Length < 1))) {
				return updatedRows;
			}
			if (((allAddedRows == null) 
						|| (allAddedRows.Count < 1))) {
				return updatedRows;
			}
			global::System.Collections.Generic.List<DataRow> realUpdatedRows = new global::System.Collections.Generic.List<DataRow>();
			for (int i = 0; (i < updatedRows.Length); i++) {
				DataRow row = updatedRows[i];
				// Contains is a linear search of allAddedRows, so the filter costs one scan of
				// that list per updated row.
				if ((allAddedRows.Contains(row) == false)) {
					realUpdatedRows.Add(row);
				}
			}
			return realUpdatedRows.ToArray();
		}
		
		/// <summary>
		///TableAdapterManaager によって構成されているすべての TableAdapter に、
		///指定された DataSetの行を更新させます。
		///ソース テーブルが複数の TableAdapter に使用される場合、またはテーブルが入力元と更新先の場合、
		///すべての TableAdapter の中でも特定のものの更新順序が重要になります。
		///TableAdapter の更新順序を調整できます。
		///</summary>
		/// <returns>正常に更新された行の数。</returns>
		[DebuggerNonUserCode()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
		public virtual int UpdateAll(ReceptDataSet dataSet) {
            // Validates inputs and adapter connections, then performs the whole write in one
            // transaction on a single connection and returns the summed affected counts. A null
            // DataSet throws, and a DataSet without changes returns 0 before any connection is
            // opened.
            if ((dataSet == null)) {
				throw new System.ArgumentNullException("dataSet");
			}
			// HasChanges covers every table, including tables whose adapter is null. Changes only
			// in an unconfigured table therefore still lead to a transaction that sends nothing
			// and returns 0.
			if ((dataSet.HasChanges() == false)) {
				return 0;
			}
			// Every configured adapter's connection string is compared with the shared Connection
			// before anything is opened. The first mismatch throws ArgumentException and leaves
			// the database untouched. When MEDDOC supplied the shared connection, it is compared
			// with itself and matches.
			if (((this._mEDDOCTableAdapter != null) 
						&& (this.MatchTableAdapterConnection(this._mEDDOCTableAdapter.Connection) == false))) {
				throw new System.ArgumentException("TableAdapterManager で管理されるすべての TableAdapter は同一の接続文字列を使用する" +
						"必要があります。");
			}
			if (((this._mEDMASTableAdapter != null) 
						&& (this.MatchTableAdapterConnection(this._mEDMASTableAdapter.Connection) == false))) {
				throw new System.ArgumentException("TableAdapterManager で管理されるすべての TableAdapter は同一の接続文字列を使用する" +
						"必要があります。");
			}
			if (((this._pATMASTableAdapter != null) 
						&& (this.MatchTableAdapterConnection(this._pATMASTableAdapter.Connection) == false))) {
				throw new System.ArgumentException("TableAdapterManager で管理されるすべての TableAdapter は同一の接続文字列を使用する" +
						"必要があります。");
			}
			if (((this._rPPSTMBYOINTableAdapter != null) 
						&& (this.MatchTableAdapterConnection(this._rPPSTMBYOINTableAdapter.Connection) == false))) {
				throw new System.ArgumentException("TableAdapterManager で管理されるすべての TableAdapter は同一の接続文字列を使用する" +
						"必要があります。");
			}
			if (((this._rPPSTMHISTTableAdapter != null) 
						&& (this.MatchTableAdapterConnection(this._rPPSTMHISTTableAdapter.Connection) == false))) {
				throw new System.ArgumentException("TableAdapterManager で管理されるすべての TableAdapter は同一の接続文字列を使用する" +
						"必要があります。");
			}
			if (((this._rPPSTMINFOTableAdapter != null) 
						&& (this.MatchTableAdapterConnection(this._rPPSTMINFOTableAdapter.Connection) == false))) {
				throw new System.ArgumentException("TableAdapterManager で管理されるすべての TableAdapter は同一の接続文字列を使用する" +
						"必要があります。");
			}
			if (((this._rPPSTMPHYTableAdapter != null) 
						&& (this.MatchTableAdapterConnection(this._rPPSTMPHYTableAdapter.Connection) == false))) {
				throw new System.ArgumentException("TableAdapterManager で管理されるすべての TableAdapter は同一の接続文字列を使用する" +
						"必要があります。");
			}
			if (((this._kOUMODETableAdapter != null) 
						&& (this.MatchTableAdapterConnection(this._kOUMODETableAdapter.Connection) == false))) {
				throw new System.ArgumentException("TableAdapterManager で管理されるすべての TableAdapter は同一の接続文字列を使用する" +
						"必要があります。");
			}
			if (((this._rPPSTMTEKIYOUTableAdapter != null) 
						&& (this.MatchTableAdapterConnection(this._rPPSTMTEKIYOUTableAdapter.Connection) == false))) {
				throw new System.ArgumentException("TableAdapterManager で管理されるすべての TableAdapter は同一の接続文字列を使用する" +
						"必要があります。");
			}
			if (((this._zAIMASTableAdapter != null) 
						&& (this.MatchTableAdapterConnection(this._zAIMASTableAdapter.Connection) == false))) {
				throw new System.ArgumentException("TableAdapterManager で管理されるすべての TableAdapter は同一の接続文字列を使用する" +
						"必要があります。");
			}
			if (((this._pRINTTableAdapter != null) 
						&& (this.MatchTableAdapterConnection(this._pRINTTableAdapter.Connection) == false))) {
				throw new System.ArgumentException("TableAdapterManager で管理されるすべての TableAdapter は同一の接続文字列を使用する" +
						"必要があります。");
			}
			if (((this._pRINTERTableAdapter != null) 
						&& (this.MatchTableAdapterConnection(this._pRINTERTableAdapter.Connection) == false))) {
				throw new System.ArgumentException("TableAdapterManager で管理されるすべての TableAdapter は同一の接続文字列を使用する" +
						"必要があります。");
			}
			if (((this._v3SIDSUBTableAdapter != null) 
						&& (this.MatchTableAdapterConnection(this._v3SIDSUBTableAdapter.Connection) == false))) {
				throw new System.ArgumentException("TableAdapterManager で管理されるすべての TableAdapter は同一の接続文字列を使用する" +
						"必要があります。");
			}
			if (((this._自己負担限度額TableAdapter != null) 
						&& (this.MatchTableAdapterConnection(this._自己負担限度額TableAdapter.Connection) == false))) {
				throw new System.ArgumentException("TableAdapterManager で管理されるすべての TableAdapter は同一の接続文字列を使用する" +
						"必要があります。");
			}
			if (((this._他病院負担額TableAdapter != null) 
						&& (this.MatchTableAdapterConnection(this._他病院負担額TableAdapter.Connection) == false))) {
				throw new System.ArgumentException("TableAdapterManager で管理されるすべての TableAdapter は同一の接続文字列を使用する" +
						"必要があります。");
			}
			if (((this._pILSUBTableAdapter != null) 
						&& (this.MatchTableAdapterConnection(this._pILSUBTableAdapter.Connection) == false))) {
				throw new System.ArgumentException("TableAdapterManager で管理されるすべての TableAdapter は同一の接続文字列を使用する" +
						"必要があります。");
			}
			if (((this._returnReasonTableAdapter != null) 
						&& (this.MatchTableAdapterConnection(this._returnReasonTableAdapter.Connection) == false))) {
				throw new System.ArgumentException("TableAdapterManager で管理されるすべての TableAdapter は同一の接続文字列を使用する" +
						"必要があります。");
			}
			if (((this._returnReceiptTableAdapter != null) 
						&& (this.MatchTableAdapterConnection(this._returnReceiptTableAdapter.Connection) == false))) {
				throw new System.ArgumentException("TableAdapterManager で管理されるすべての TableAdapter は同一の接続文字列を使用する" +
						"必要があります。");
			}
			if (((this._electronicPrescriptionTableAdapter != null) 
						&& (this.MatchTableAdapterConnection(this._electronicPrescriptionTableAdapter.Connection) == false))) {
				throw new System.ArgumentException("TableAdapterManager で管理されるすべての TableAdapter は同一の接続文字列を使用する" +
						"必要があります。");
			}
			// The shared connection is the explicit one or, failing that, the first adapter
			// connection in field order.
			IDbConnection workConnection = this.Connection;
			if ((workConnection == null)) {
				throw new System.ApplicationException("TableAdapterManager には接続情報がありません。それぞれの TableAdapterManager " +
						"TableAdapter プロパティを有効な TableAdapter インスタンスに設定してください。");
			}
			bool workConnOpened = false;
			// ConnectionState is a flags value, so Broken is tested by masking. A broken
			// connection is closed so that the Closed check below reopens it.
			if (((workConnection.State & System.Data.ConnectionState.Broken) 
						== System.Data.ConnectionState.Broken)) {
				workConnection.Close();
			}
			// Only a connection found Closed is opened and flagged here, so a connection the
			// caller already had open stays open after the call.
			if ((workConnection.State == System.Data.ConnectionState.Closed)) {
				workConnection.Open();
				workConnOpened = true;
			}
			// One transaction spans all tables, so a failure in any Update call also rolls back
			// rows already sent for earlier tables.
			IDbTransaction workTransaction = workConnection.BeginTransaction();
			if ((workTransaction == null)) {
				throw new System.ApplicationException("トランザクションを開始できません。現在のデータ接続がトランザクションをサポート" +
						"していないか、または現在の状態がトランザクションの開始を許可していません。");
			}
			// allChangedRows collects updated and deleted rows, and allAddedRows collects inserted
			// rows. Both are accepted only after the commit succeeds.
			global::System.Collections.Generic.List<DataRow> allChangedRows = new global::System.Collections.Generic.List<DataRow>();
			global::System.Collections.Generic.List<DataRow> allAddedRows = new global::System.Collections.Generic.List<DataRow>();
			// Records only adapters whose AcceptChangesDuringUpdate was true, so the finally block
			// turns the flag back on just for them.
			global::System.Collections.Generic.List<System.Data.Common.DataAdapter> adaptersWithAcceptChangesDuringUpdate = new global::System.Collections.Generic.List<System.Data.Common.DataAdapter>();
			// Maps each adapter to the connection it had before this call, so the finally block
			// can hand that connection back.
			global::System.Collections.Generic.Dictionary<object, IDbConnection> revertConnections = new global::System.Collections.Generic.Dictionary<object, IDbConnection>();
			int result = 0;
			DataSet backupDataSet = null;
			// Merge into a fresh DataSet copies the schema, the rows and their row states. The
			// copy is made before the try block, so it is ready if the catch block needs it.
			if (this.BackupDataSetBeforeUpdate) {
				backupDataSet = new DataSet();
				backupDataSet.Merge(dataSet);
			}
			// Everything from here on runs under the transaction. Any exception triggers rollback,
			// recovery and a rethrow, and the finally block restores the adapters whether or not
			// the update succeeded.
			try {
				// ---- Prepare for update -----------
				//
				if ((this._mEDDOCTableAdapter != null)) {
					// The adapter's old connection is saved before it is replaced. The cast to
					// OleDbConnection throws InvalidCastException if the shared connection belongs
					// to another provider.
					revertConnections.Add(this._mEDDOCTableAdapter, this._mEDDOCTableAdapter.Connection);
					this._mEDDOCTableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(workConnection));
					// Enlisting each adapter's commands in the shared transaction is what lets the
					// later Commit or Rollback cover all tables at once.
					this._mEDDOCTableAdapter.Transaction = ((System.Data.OleDb.OleDbTransaction)(workTransaction));
					// Turning off AcceptChangesDuringUpdate keeps each written row in its Added,
					// Modified or Deleted state until UpdateAll accepts it after commit. With the
					// flag on, a row written and then rolled back would already look saved.
					if (this._mEDDOCTableAdapter.Adapter.AcceptChangesDuringUpdate) {
						this._mEDDOCTableAdapter.Adapter.AcceptChangesDuringUpdate = false;
						adaptersWithAcceptChangesDuringUpdate.Add(this._mEDDOCTableAdapter.Adapter);
					}
				}
				if ((this._mEDMASTableAdapter != null)) {
					revertConnections.Add(this._mEDMASTableAdapter, this._mEDMASTableAdapter.Connection);
					this._mEDMASTableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(workConnection));
					this._mEDMASTableAdapter.Transaction = ((System.Data.OleDb.OleDbTransaction)(workTransaction));
					if (this._mEDMASTableAdapter.Adapter.AcceptChangesDuringUpdate) {
						this._mEDMASTableAdapter.Adapter.AcceptChangesDuringUpdate = false;
						adaptersWithAcceptChangesDuringUpdate.Add(this._mEDMASTableAdapter.Adapter);
					}
				}
				if ((this._pATMASTableAdapter != null)) {
					revertConnections.Add(this._pATMASTableAdapter, this._pATMASTableAdapter.Connection);
					this._pATMASTableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(workConnection));
					this._pATMASTableAdapter.Transaction = ((System.Data.OleDb.OleDbTransaction)(workTransaction));
					if (this._pATMASTableAdapter.Adapter.AcceptChangesDuringUpdate) {
						this._pATMASTableAdapter.Adapter.AcceptChangesDuringUpdate = false;
						adaptersWithAcceptChangesDuringUpdate.Add(this._pATMASTableAdapter.Adapter);
					}
				}
				if ((this._rPPSTMBYOINTableAdapter != null)) {
					revertConnections.Add(this._rPPSTMBYOINTableAdapter, this._rPPSTMBYOINTableAdapter.Connection);
					this._rPPSTMBYOINTableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(workConnection));
					this._rPPSTMBYOINTableAdapter.Transaction = ((System.Data.OleDb.OleDbTransaction)(workTransaction));
					if (this._rPPSTMBYOINTableAdapter.Adapter.AcceptChangesDuringUpdate) {
						this._rPPSTMBYOINTableAdapter.Adapter.AcceptChangesDuringUpdate = false;
						adaptersWithAcceptChangesDuringUpdate.Add(this._rPPSTMBYOINTableAdapter.Adapter);
					}
				}
				if ((this._rPPSTMHISTTableAdapter != null)) {
					revertConnections.Add(this._rPPSTMHISTTableAdapter, this._rPPSTMHISTTableAdapter.Connection);
					this._rPPSTMHISTTableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(workConnection));
					this._rPPSTMHISTTableAdapter.Transaction = ((System.Data.OleDb.OleDbTransaction)(workTransaction));
					if (this._rPPSTMHISTTableAdapter.Adapter.AcceptChangesDuringUpdate) {
						this._rPPSTMHISTTableAdapter.Adapter.AcceptChangesDuringUpdate = false;
						adaptersWithAcceptChangesDuringUpdate.Add(this._rPPSTMHISTTableAdapter.Adapter);
					}
				}
				if ((this._rPPSTMINFOTableAdapter != null)) {
					revertConnections.Add(this._rPPSTMINFOTableAdapter, this._rPPSTMINFOTableAdapter.Connection);
					this._rPPSTMINFOTableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(workConnection));
					this._rPPSTMINFOTableAdapter.Transaction = ((System.Data.OleDb.OleDbTransaction)(workTransaction));
					if (this._rPPSTMINFOTableAdapter.Adapter.AcceptChangesDuringUpdate) {
						this._rPPSTMINFOTableAdapter.Adapter.AcceptChangesDuringUpdate = false;
						adaptersWithAcceptChangesDuringUpdate.Add(this._rPPSTMINFOTableAdapter.Adapter);
					}
				}
				if ((this._rPPSTMPHYTableAdapter != null)) {
					revertConnections.Add(this._rPPSTMPHYTableAdapter, this._rPPSTMPHYTableAdapter.Connection);
					this._rPPSTMPHYTableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(workConnection));
					this._rPPSTMPHYTableAdapter.Transaction = ((System.Data.OleDb.OleDbTransaction)(workTransaction));
					if (this._rPPSTMPHYTableAdapter.Adapter.AcceptChangesDuringUpdate) {
						this._rPPSTMPHYTableAdapter.Adapter.AcceptChangesDuringUpdate = false;
						adaptersWithAcceptChangesDuringUpdate.Add(this._rPPSTMPHYTableAdapter.Adapter);
					}
				}
				if ((this._kOUMODETableAdapter != null)) {
					revertConnections.Add(this._kOUMODETableAdapter, this._kOUMODETableAdapter.Connection);
					this._kOUMODETableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(workConnection));
					this._kOUMODETableAdapter.Transaction = ((System.Data.OleDb.OleDbTransaction)(workTransaction));
					if (this._kOUMODETableAdapter.Adapter.AcceptChangesDuringUpdate) {
						this._kOUMODETableAdapter.Adapter.AcceptChangesDuringUpdate = false;
						adaptersWithAcceptChangesDuringUpdate.Add(this._kOUMODETableAdapter.Adapter);
					}
				}
				if ((this._rPPSTMTEKIYOUTableAdapter != null)) {
					revertConnections.Add(this._rPPSTMTEKIYOUTableAdapter, this._rPPSTMTEKIYOUTableAdapter.Connection);
					this._rPPSTMTEKIYOUTableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(workConnection));
					this._rPPSTMTEKIYOUTableAdapter.Transaction = ((System.Data.OleDb.OleDbTransaction)(workTransaction));
					if (this._rPPSTMTEKIYOUTableAdapter.Adapter.AcceptChangesDuringUpdate) {
						this._rPPSTMTEKIYOUTableAdapter.Adapter.AcceptChangesDuringUpdate = false;
						adaptersWithAcceptChangesDuringUpdate.Add(this._rPPSTMTEKIYOUTableAdapter.Adapter);
					}
				}
				if ((this._zAIMASTableAdapter != null)) {
					revertConnections.Add(this._zAIMASTableAdapter, this._zAIMASTableAdapter.Connection);
					this._zAIMASTableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(workConnection));
					this._zAIMASTableAdapter.Transaction = ((System.Data.OleDb.OleDbTransaction)(workTransaction));
					if (this._zAIMASTableAdapter.Adapter.AcceptChangesDuringUpdate) {
						this._zAIMASTableAdapter.Adapter.AcceptChangesDuringUpdate = false;
						adaptersWithAcceptChangesDuringUpdate.Add(this._zAIMASTableAdapter.Adapter);
					}
				}
				if ((this._pRINTTableAdapter != null)) {
					revertConnections.Add(this._pRINTTableAdapter, this._pRINTTableAdapter.Connection);
					this._pRINTTableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(workConnection));
					this._pRINTTableAdapter.Transaction = ((System.Data.OleDb.OleDbTransaction)(workTransaction));
					if (this._pRINTTableAdapter.Adapter.AcceptChangesDuringUpdate) {
						this._pRINTTableAdapter.Adapter.AcceptChangesDuringUpdate = false;
						adaptersWithAcceptChangesDuringUpdate.Add(this._pRINTTableAdapter.Adapter);
					}
				}
				if ((this._pRINTERTableAdapter != null)) {
					revertConnections.Add(this._pRINTERTableAdapter, this._pRINTERTableAdapter.Connection);
					this._pRINTERTableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(workConnection));
					this._pRINTERTableAdapter.Transaction = ((System.Data.OleDb.OleDbTransaction)(workTransaction));
					if (this._pRINTERTableAdapter.Adapter.AcceptChangesDuringUpdate) {
						this._pRINTERTableAdapter.Adapter.AcceptChangesDuringUpdate = false;
						adaptersWithAcceptChangesDuringUpdate.Add(this._pRINTERTableAdapter.Adapter);
					}
				}
				if ((this._v3SIDSUBTableAdapter != null)) {
					revertConnections.Add(this._v3SIDSUBTableAdapter, this._v3SIDSUBTableAdapter.Connection);
					this._v3SIDSUBTableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(workConnection));
					this._v3SIDSUBTableAdapter.Transaction = ((System.Data.OleDb.OleDbTransaction)(workTransaction));
					if (this._v3SIDSUBTableAdapter.Adapter.AcceptChangesDuringUpdate) {
						this._v3SIDSUBTableAdapter.Adapter.AcceptChangesDuringUpdate = false;
						adaptersWithAcceptChangesDuringUpdate.Add(this._v3SIDSUBTableAdapter.Adapter);
					}
				}
				if ((this._自己負担限度額TableAdapter != null)) {
					revertConnections.Add(this._自己負担限度額TableAdapter, this._自己負担限度額TableAdapter.Connection);
					this._自己負担限度額TableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(workConnection));
					this._自己負担限度額TableAdapter.Transaction = ((System.Data.OleDb.OleDbTransaction)(workTransaction));
					if (this._自己負担限度額TableAdapter.Adapter.AcceptChangesDuringUpdate) {
						this._自己負担限度額TableAdapter.Adapter.AcceptChangesDuringUpdate = false;
						adaptersWithAcceptChangesDuringUpdate.Add(this._自己負担限度額TableAdapter.Adapter);
					}
				}
				if ((this._他病院負担額TableAdapter != null)) {
					revertConnections.Add(this._他病院負担額TableAdapter, this._他病院負担額TableAdapter.Connection);
					this._他病院負担額TableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(workConnection));
					this._他病院負担額TableAdapter.Transaction = ((System.Data.OleDb.OleDbTransaction)(workTransaction));
					if (this._他病院負担額TableAdapter.Adapter.AcceptChangesDuringUpdate) {
						this._他病院負担額TableAdapter.Adapter.AcceptChangesDuringUpdate = false;
						adaptersWithAcceptChangesDuringUpdate.Add(this._他病院負担額TableAdapter.Adapter);
					}
				}
				if ((this._pILSUBTableAdapter != null)) {
					revertConnections.Add(this._pILSUBTableAdapter, this._pILSUBTableAdapter.Connection);
					this._pILSUBTableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(workConnection));
					this._pILSUBTableAdapter.Transaction = ((System.Data.OleDb.OleDbTransaction)(workTransaction));
					if (this._pILSUBTableAdapter.Adapter.AcceptChangesDuringUpdate) {
						this._pILSUBTableAdapter.Adapter.AcceptChangesDuringUpdate = false;
						adaptersWithAcceptChangesDuringUpdate.Add(this._pILSUBTableAdapter.Adapter);
					}
				}
				if ((this._returnReasonTableAdapter != null)) {
					revertConnections.Add(this._returnReasonTableAdapter, this._returnReasonTableAdapter.Connection);
					this._returnReasonTableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(workConnection));
					this._returnReasonTableAdapter.Transaction = ((System.Data.OleDb.OleDbTransaction)(workTransaction));
					if (this._returnReasonTableAdapter.Adapter.AcceptChangesDuringUpdate) {
						this._returnReasonTableAdapter.Adapter.AcceptChangesDuringUpdate = false;
						adaptersWithAcceptChangesDuringUpdate.Add(this._returnReasonTableAdapter.Adapter);
					}
				}
				if ((this._returnReceiptTableAdapter != null)) {
					revertConnections.Add(this._returnReceiptTableAdapter, this._returnReceiptTableAdapter.Connection);
					this._returnReceiptTableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(workConnection));
					this._returnReceiptTableAdapter.Transaction = ((System.Data.OleDb.OleDbTransaction)(workTransaction));
					if (this._returnReceiptTableAdapter.Adapter.AcceptChangesDuringUpdate) {
						this._returnReceiptTableAdapter.Adapter.AcceptChangesDuringUpdate = false;
						adaptersWithAcceptChangesDuringUpdate.Add(this._returnReceiptTableAdapter.Adapter);
					}
				}
				if ((this._electronicPrescriptionTableAdapter != null)) {
					// The adapters are prepared in field order, which differs from the order in
					// which their rows are written.
					revertConnections.Add(this._electronicPrescriptionTableAdapter, this._electronicPrescriptionTableAdapter.Connection);
					this._electronicPrescriptionTableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(workConnection));
					this._electronicPrescriptionTableAdapter.Transaction = ((System.Data.OleDb.OleDbTransaction)(workTransaction));
					if (this._electronicPrescriptionTableAdapter.Adapter.AcceptChangesDuringUpdate) {
						this._electronicPrescriptionTableAdapter.Adapter.AcceptChangesDuringUpdate = false;
						adaptersWithAcceptChangesDuringUpdate.Add(this._electronicPrescriptionTableAdapter.Adapter);
					}
				}
				// ---- Perform updates -----------
				//
				if ((this.UpdateOrder == UpdateOrderOption.UpdateInsertDelete)) {
					// UpdateInsertDelete path: updates go first while allAddedRows is still empty,
					// so no update rows are filtered out.
					result = (result + this.UpdateUpdatedRows(dataSet, allChangedRows, allAddedRows));
					result = (result + this.UpdateInsertedRows(dataSet, allAddedRows));
				}
				else {
					// Default path: inserts run first, and the update pass then skips any row just
					// inserted.
					result = (result + this.UpdateInsertedRows(dataSet, allAddedRows));
					result = (result + this.UpdateUpdatedRows(dataSet, allChangedRows, allAddedRows));
				}
				// Deletes always run last, in reverse table order, whichever UpdateOrder is
				// chosen.
				result = (result + this.UpdateDeletedRows(dataSet, allChangedRows));
				// ---- Commit update transaction
				workTransaction.Commit();
				// ---- Update workflow succeeded --- accept changes -----------
				//
				if ((0 < allAddedRows.Count)) {
					// Accepting an added row makes it Unchanged, with its current values becoming
					// its original version.
					DataRow[] rows = new System.Data.DataRow[allAddedRows.Count];
					allAddedRows.CopyTo(rows);
					for (int i = 0; (i < rows.Length); i++) {
						rows[i].AcceptChanges();
					}
				}
				// AcceptChanges makes an updated row Unchanged and detaches a deleted row from its
				// table.
				if ((0 < allChangedRows.Count)) {
					DataRow[] rows = new System.Data.DataRow[allChangedRows.Count];
					allChangedRows.CopyTo(rows);
					for (int i = 0; (i < rows.Length); i++) {
						rows[i].AcceptChanges();
					}
				}
			}
			catch (Exception ex) {
				// Rollback undoes every table written so far in this call, because all adapters
				// share workTransaction.
				workTransaction.Rollback();
				// ---- Update failed, let's try to recover the dataset if needed -----------
				//
				if (this.BackupDataSetBeforeUpdate) {
					// Clear empties every table, and Merge refills them from the copy taken before
					// the transaction, so rows return to their pre-call values and states.
					System.Diagnostics.Debug.Assert((backupDataSet != null));
					dataSet.Clear();
					dataSet.Merge(backupDataSet);
				}
				else {
					// Without a backup, only rows this call inserted are reset. Rows of the table
					// whose Update threw were never listed, and updated and deleted rows are left
					// in their pending state.
					if ((0 < allAddedRows.Count)) {
						// ---- Since the table adapter keeps the added rows after an update error, 
						//      we need to remove them from the dataset if we are not doing a full backup
						//
						DataRow[] rows = new System.Data.DataRow[allAddedRows.Count];
						allAddedRows.CopyTo(rows);
						for (int i = 0; (i < rows.Length); i++) {
							DataRow row = rows[i];
							// SetAdded works only on an Unchanged row, so AcceptChanges runs
							// first. Together the two calls leave the row Added with its current
							// values, ready to be inserted again by a later UpdateAll.
							row.AcceptChanges();
							row.SetAdded();
						}
					}
				}
				// ---- re-throw the original exception.
				throw ex;
			}
			finally {
				// Only a connection this call opened is closed, and it is closed before the
				// adapters get their old connections back.
				if (workConnOpened) {
					workConnection.Close();
				}
				if ((this._mEDDOCTableAdapter != null)) {
					// Each adapter gets back the connection saved in revertConnections and loses
					// the finished transaction, so its own later Fill or Update calls run outside
					// it.
					this._mEDDOCTableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(revertConnections[this._mEDDOCTableAdapter]));
					this._mEDDOCTableAdapter.Transaction = null;
				}
				if ((this._mEDMASTableAdapter != null)) {
					this._mEDMASTableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(revertConnections[this._mEDMASTableAdapter]));
					this._mEDMASTableAdapter.Transaction = null;
				}
				if ((this._pATMASTableAdapter != null)) {
					this._pATMASTableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(revertConnections[this._pATMASTableAdapter]));
					this._pATMASTableAdapter.Transaction = null;
				}
				if ((this._rPPSTMBYOINTableAdapter != null)) {
					this._rPPSTMBYOINTableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(revertConnections[this._rPPSTMBYOINTableAdapter]));
					this._rPPSTMBYOINTableAdapter.Transaction = null;
				}
				if ((this._rPPSTMHISTTableAdapter != null)) {
					this._rPPSTMHISTTableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(revertConnections[this._rPPSTMHISTTableAdapter]));
					this._rPPSTMHISTTableAdapter.Transaction = null;
				}
				if ((this._rPPSTMINFOTableAdapter != null)) {
					this._rPPSTMINFOTableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(revertConnections[this._rPPSTMINFOTableAdapter]));
					this._rPPSTMINFOTableAdapter.Transaction = null;
				}
				if ((this._rPPSTMPHYTableAdapter != null)) {
					this._rPPSTMPHYTableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(revertConnections[this._rPPSTMPHYTableAdapter]));
					this._rPPSTMPHYTableAdapter.Transaction = null;
				}
				if ((this._kOUMODETableAdapter != null)) {
					this._kOUMODETableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(revertConnections[this._kOUMODETableAdapter]));
					this._kOUMODETableAdapter.Transaction = null;
				}
				if ((this._rPPSTMTEKIYOUTableAdapter != null)) {
					this._rPPSTMTEKIYOUTableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(revertConnections[this._rPPSTMTEKIYOUTableAdapter]));
					this._rPPSTMTEKIYOUTableAdapter.Transaction = null;
				}
				if ((this._zAIMASTableAdapter != null)) {
					this._zAIMASTableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(revertConnections[this._zAIMASTableAdapter]));
					this._zAIMASTableAdapter.Transaction = null;
				}
				if ((this._pRINTTableAdapter != null)) {
					this._pRINTTableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(revertConnections[this._pRINTTableAdapter]));
					this._pRINTTableAdapter.Transaction = null;
				}
				if ((this._pRINTERTableAdapter != null)) {
					this._pRINTERTableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(revertConnections[this._pRINTERTableAdapter]));
					this._pRINTERTableAdapter.Transaction = null;
				}
				if ((this._v3SIDSUBTableAdapter != null)) {
					this._v3SIDSUBTableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(revertConnections[this._v3SIDSUBTableAdapter]));
					this._v3SIDSUBTableAdapter.Transaction = null;
				}
				if ((this._自己負担限度額TableAdapter != null)) {
					this._自己負担限度額TableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(revertConnections[this._自己負担限度額TableAdapter]));
					this._自己負担限度額TableAdapter.Transaction = null;
				}
				if ((this._他病院負担額TableAdapter != null)) {
					this._他病院負担額TableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(revertConnections[this._他病院負担額TableAdapter]));
					this._他病院負担額TableAdapter.Transaction = null;
				}
				if ((this._pILSUBTableAdapter != null)) {
					this._pILSUBTableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(revertConnections[this._pILSUBTableAdapter]));
					this._pILSUBTableAdapter.Transaction = null;
				}
				if ((this._returnReasonTableAdapter != null)) {
					this._returnReasonTableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(revertConnections[this._returnReasonTableAdapter]));
					this._returnReasonTableAdapter.Transaction = null;
				}
				if ((this._returnReceiptTableAdapter != null)) {
					this._returnReceiptTableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(revertConnections[this._returnReceiptTableAdapter]));
					this._returnReceiptTableAdapter.Transaction = null;
				}
				if ((this._electronicPrescriptionTableAdapter != null)) {
					this._electronicPrescriptionTableAdapter.Connection = ((System.Data.OleDb.OleDbConnection)(revertConnections[this._electronicPrescriptionTableAdapter]));
					this._electronicPrescriptionTableAdapter.Transaction = null;
				}
				// Adapters whose flag was already false are not in this list and keep false.
				if ((0 < adaptersWithAcceptChangesDuringUpdate.Count)) {
					System.Data.Common.DataAdapter[] adapters = new System.Data.Common.DataAdapter[adaptersWithAcceptChangesDuringUpdate.Count];
					adaptersWithAcceptChangesDuringUpdate.CopyTo(adapters);
					for (int i = 0; (i < adapters.Length); i++) {
						System.Data.Common.DataAdapter adapter = adapters[i];
						adapter.AcceptChangesDuringUpdate = true;
					}
				}
			}
			// Reached only after a successful commit; a failure leaves through the rethrow in the
			// catch block instead.
			return result;
		}
		
		/// <summary>
		///更新結果の並べ替えをサポートするユーティリティ関数</summary>
		[DebuggerNonUserCode()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
		protected virtual void SortSelfReferenceRows(DataRow[] rows, DataRelation relation, bool childFirst) {
			// Sorts the array in place with SelfReferenceComparer, and the Update call that
			// follows sends rows in this order. childFirst false puts rows nearer their root
			// first, while true puts deeper rows first.
			System.Array.Sort(rows, new SelfReferenceComparer(relation, childFirst));
		}
		
		/// <summary>
		///Connection プロパティーに返された値が、テーブル アダプター プロパティ構成の設定と一致するかどうかを判断します。</summary>
		[DebuggerNonUserCode()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
		protected virtual bool MatchTableAdapterConnection(IDbConnection inputConnection) {
			// Any explicit Connection makes every adapter match, since that connection replaces
			// theirs during UpdateAll.
			if ((this._connection != null)) {
				return true;
			}
			// With no shared connection, or an adapter without one, there is nothing to compare,
			// so the adapter is accepted.
			if (((this.Connection == null) 
						|| (inputConnection == null))) {
				return true;
			}
			// The comparison is ordinal and case-sensitive, so two strings that differ only in
			// letter case or spacing count as different and make UpdateAll throw
			// ArgumentException.
			if (string.Equals(this.Connection.ConnectionString, inputConnection.ConnectionString, StringComparison.Ordinal)) {
				return true;
			}
			return false;
		}
		
		/// <summary>
		///自己参照テーブルのプログラムによる更新ロジックをサポートするユーティリティクラス。</summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
		private class SelfReferenceComparer : object, global::System.Collections.Generic.IComparer<DataRow> {

			/// <summary>
			/// The relation whose parent links define each row's chain. GetRoot follows it from
			/// child to parent.
			/// </summary>
			private DataRelation _relation;

			/// <summary>
			/// The multiplier applied to the distance comparison: -1 when children come first, 1
			/// when parents come first.
			/// </summary>
			private int _childFirst;
			
			/// <summary>
			/// Stores the relation and turns childFirst into the sign that Compare multiplies by.
			/// </summary>
			[DebuggerNonUserCode()]
			[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
			internal SelfReferenceComparer(DataRelation relation, bool childFirst) {
				this._relation = relation;
				if (childFirst) {
					this._childFirst = -1;
				}
				else {
					this._childFirst = 1;
				}
			}
			
			/// <summary>
			/// Follows parent links from a row to the top of its chain and reports how many steps
			/// that took; a row with no parent is its own root at distance 0. Example: if C's
			/// parent is B and B's parent is A, GetRoot(C) returns A with distance 2.
			/// </summary>
			[DebuggerNonUserCode()]
			[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
			private DataRow GetRoot(DataRow row, out int distance) {
				DataRow root = row;
				distance = 0;

				// Tracks every row already visited, so a cycle in the parent links ends the walk
				// instead of looping forever. In a cycle where A and B are each other's parent,
				// the walk from A stops at B with distance 1.
				global::System.Collections.Generic.IDictionary<DataRow, DataRow> itself = new global::System.Collections.Generic.Dictionary<DataRow, DataRow>();
				itself[row] = row;

				// The Default version is tried first, which follows a row's current parent link
				// where the row has current values.
				DataRow parent = row.GetParentRow(this._relation, DataRowVersion.Default);
				while ((parent != null && !itself.ContainsKey(parent))) {
					distance = (distance + 1);
					root = parent;

					// Because foreign key can be self referenced, we must detect if there is a loop
					itself[parent] = parent;
					parent = parent.GetParentRow(this._relation, DataRowVersion.Default);
				}
				// A distance of zero means no parent was found through the Default version, so the
				// walk restarts from the row using Original values. A row whose parent link exists
				// only in its original values still gets placed under that parent.
				if ((distance == 0)) {
					itself.Clear();
					itself[row] = row;
					parent = row.GetParentRow(this._relation, DataRowVersion.Original);
					while ((parent != null && !itself.ContainsKey(parent))) {
						distance = (distance + 1);
						root = parent;
						// Because foreign key can be self referenced, we must detect if there is a loop
						itself[parent] = parent;
						parent = parent.GetParentRow(this._relation, DataRowVersion.Original);
					}
				}
				return root;
			}
			
			/// <summary>
			/// Orders two rows. The same reference compares equal and null sorts first; rows
			/// sharing a root compare by distance times _childFirst, and rows with different roots
			/// follow their roots' positions in the table. Example: with parents first, A(0), B(1)
			/// and C(2) under one root sort as A, B, C; with children first, the sign flips and
			/// they sort as C, B, A.
			/// </summary>
			[DebuggerNonUserCode()]
			[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
			public int Compare(DataRow row1, DataRow row2) {
				if ((row1 == row2)) {
					return 0;
				}
				if ((row1 == null)) {
					return -1;
				}
				if ((row2 == null)) {
					return 1;
				}
				int distance1 = 0;
				DataRow root1 = this.GetRoot(row1, out distance1);
				int distance2 = 0;
				DataRow root2 = this.GetRoot(row2, out distance2);
				// A shared root means the rows belong to the same tree, so only depth decides. Two
				// siblings at equal depth compare as 0, and the sort may place them in either
				// order.
				if ((root1 == root2)) {
					return (this._childFirst * distance1.CompareTo(distance2));
				}
				else {
					// Rows of different trees are ordered by their roots' positions in the table's
					// Rows collection, so each tree sorts as one block before or after another.
					if ((root1.Table.Rows.IndexOf(root1) < root2.Table.Rows.IndexOf(root2))) {
						return -1;
					}
					else {
						return 1;
					}
				}
			}
		}
		
		/// <summary>
		///DataSet の行を更新させる場合は、TableAdapterManaager によって構成されている
		///TableAdapter は、指定された TableAdapterManager 順序で更新されます。
		/// InsertUpdateDelete = 挿入、更新、削除
		/// UpdateInsertDelete = 更新、挿入、削除
		///</summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
		public enum UpdateOrderOption {
			
			/// <summary>
			/// Value 0, so a new manager uses it by default: UpdateAll inserts, then updates, then
			/// deletes.
			/// </summary>
			InsertUpdateDelete = 0,
			
			/// <summary>
			/// UpdateAll runs updates before inserts, and deletes still come last.
			/// </summary>
			UpdateInsertDelete = 1,
		}
	}
}
