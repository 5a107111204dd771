/*
 * Shows a receipt file model as a lazily filled tree whose node texts are built from each record.
 * Build makes one node per top-level model. Each node with child models gets a blank placeholder
 * child so that it shows an expand arrow, and its first real expansion swaps the placeholder for
 * real nodes. Finding a record walks up its model's parent chain and expands each ancestor on the
 * way back down, which is what creates the nodes being searched. Node text comes from a visitor
 * that the record accepts, and it is rebuilt whenever the record raises PropertyChanged.
 */
#pragma warning disable 8618
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RPPMAN.Records;
using System.Diagnostics;
using RPPMAN.Models;
using System.ComponentModel;


namespace RPPMAN.Views {
    public class CALCCSVTreeView : TreeView {
        /// <summary>
        /// The model last passed to Build. GetRecordNode and ReloadChild(null) read it, so Build
        /// must run before either of them.
        /// </summary>
        private ReceptFileModel m_list;

        public CALCCSVTreeView() {
            // Hooked once here, so every expansion of any node goes through the lazy loading
            // check, including expansions made by GetRecordNode.
            this.BeforeExpand += new TreeViewCancelEventHandler(treeView1_BeforeExpand);
        }
        /// <summary>
        /// レセプトファイルに従ってツリーを再構成する
        /// </summary>
        internal void Build(ReceptFileModel list) {
            m_list = list;
            // Clearing first drops all earlier nodes, so a rebuild discards any expansion state
            // and any loaded children.
            this.Nodes.Clear();
            foreach (ReceptModelBase data in list.Children) {
                this.Nodes.Add(new ReceptTreeNode(data));
            }
            // With an empty model the tree stays empty and nothing is selected.
            if (this.Nodes.Count > 0) {
                this.SelectedNode = this.Nodes[0];
            }
        }

        private void treeView1_BeforeExpand(object sender, TreeViewCancelEventArgs e) {
            // Events whose Action lacks the Expand flag are ignored. A node can only be expanded
            // when it has a child. That child is either the blank placeholder or the real nodes
            // from LoadChild, so the type of the first child tells the two cases apart.
            if ((e.Action & TreeViewAction.Expand) == 0) {
                return;
            }
            // すでに子を登録済みならば再更新不要
            if (e.Node.Nodes[0] is ReceptTreeNode) {
                return;
            }
            // まだ子を登録していなかったならば登録する
            ((ReceptTreeNode)e.Node).LoadChild();
        }
        /// <summary>
        /// 保持しているレセプトファイルから、指定されたレコードを選択する
        /// </summary>
        /// <param name="record">レセプトレコード</param>
        internal void SelectRecord(ReceptRecord record) {
            // With no nodes there is nothing to search, and m_list may not be set yet.
            if (this.Nodes.Count == 0) {
                return;
            }
            // Finding the node expands every ancestor of the record as a side effect.
            SelectedNode = GetRecordNode(record);
        }

        private ReceptTreeNode? GetRecordNode(IReceptRecord? record) {
            if (record == null) {
                return null;
            }
            // The model tree is asked first, because the view may not yet hold nodes for the
            // record. The model's Parent tells which node collection to search.
            var model = m_list.GetRecordNode(record);            
            if (model == null) {
                return null;
            }

            // A null parent record means the model is a top-level child, so the search stays in
            // the root collection.
            var parent_record = model.Parent.Record;

            var col = this.Nodes;
            if (parent_record != null) {
                var parent_node = GetRecordNode(parent_record);
                System.Diagnostics.Debug.Assert(parent_node != null);
                // Expanding raises BeforeExpand, which loads the parent's real children in place
                // of the placeholder; without it the loop below would meet only the placeholder.
                // Example: for a record two levels deep, the call recurses to the top-level node,
                // expands it, finds the middle node among its children, expands that, then matches
                // the record there.
                parent_node.Expand();
                col = parent_node.Nodes;
            }
            foreach (ReceptTreeNode node in col) {
                // Nodes are matched by their Tag, which holds the record they were built from.
                if (record.Equals(node.Tag)) {
                    return node;
                }
            }
            // Reached when no node at this level carries the record.
            return null;
        }

        /// <summary>
        /// レセプトレコードに対応するツリー項目を削除する
        /// </summary>
        /// <param name="record">レセプトレコード</param>
        internal void RemoveNodeByRecord(ReceptRecord record) {
            var node = GetRecordNode(record);
            if (node == null) {
                return;
            }
            // A top-level node has no Parent, so it is removed from the tree's own collection.
            // Only the view changes; the model is not touched here.
            TreeNodeCollection col = this.Nodes;
            if (node.Parent != null) {
                col = node.Parent.Nodes;
            }
            col.Remove(node);
        }

        /// <summary>
        /// 対応する子ツリー項目を再更新する
        /// </summary>
        internal void ReloadChild(ReceptRecord? record) {
            if (record == null) {
                // Null rebuilds the whole tree from the model kept by the last Build.
                this.Build(m_list);
                return;
            }
            var node = GetRecordNode(record);
            if (node == null) {
                return;
            }
            // LoadChild clears the node's children, whether placeholder or real, and recreates
            // them from the model. Children are therefore refreshed even if the node was never
            // expanded.
            node.LoadChild();
        }

        /// <summary>
        /// A tree node tied to one model; it keeps the model for lazy loading and owns a visitor
        /// for building its text.
        /// </summary>
        private class ReceptTreeNode : TreeNode {
            private readonly ReceptModelBase m_data;
            private readonly UpdateTextVisitor m_update_text_visitor;

            /// <summary>
            /// LoadChildを呼び出して初めて子が展開される
            /// </summary>
            internal ReceptTreeNode(ReceptModelBase data) {
                m_data = data;
                m_update_text_visitor = new UpdateTextVisitor(this);

                // Tag is the value GetRecordNode compares with; Name is the record's Guid as text.
                Tag = data.Record;
                Name = data.Record.Guid.ToString();
                // Text is rebuilt on every property change of the record, for as long as the
                // record keeps this handler.
                data.Record.PropertyChanged += (_, e) => this.UpdateText();
                UpdateText();
                if (data.Children.Count > 0) {
                    // A blank placeholder so the node shows as expandable. BeforeExpand tells it
                    // apart from real children by its type.
                    Nodes.Add(new TreeNode());
                }
            }

            /// <summary>
            /// 子ノードを読み込ませる
            /// </summary>
            internal void LoadChild() {
                // Clearing first removes the placeholder, or the previous children on a reload, so
                // children are never duplicated.
                this.Nodes.Clear();
                foreach (var data in m_data.Children) {
                    this.Nodes.Add(new ReceptTreeNode(data));
                }
            }

            internal void UpdateText() {
                // The record picks its matching Visit overload, which writes this node's Text.
                m_data.Record.Accept(m_update_text_visitor);
            }

            /// <summary>
            /// Has one Visit per record type, and each one writes a single summary line into the
            /// node's Text.
            /// </summary>
            private class UpdateTextVisitor : IReceptRecordVisitor {
                private readonly ReceptTreeNode m_node;
                /// <summary>
                /// Static, so shared by every node: it is set when a 調剤情報 text is built and read
                /// when a 医薬品 text is built. A 医薬品 name is looked up with the date of the last
                /// 調剤情報 of its own 処方基本; this field is used only when that has none.
                /// </summary>
                private static DateTime m_調剤日;
                internal UpdateTextVisitor(ReceptTreeNode node) {
                    m_node = node;
                }

                public void Visit(C薬局情報Record record) {
                    // Only the first six characters of the short date string are shown.
                    m_node.Text = string.Format("請求:{0} 提出先:{1}",
                        Util.DateToShortString(record.請求年月).Substring(0, 6), record.審査支払機関);
                }
                public void Visit(Cレセプト共通Record record) {
                    // Passing Util.DisplayWidthFormatter as the format provider hands the custom
                    // widths, such as -15, to it instead of the standard formatter.
                    m_node.Text = string.Format(Util.DisplayWidthFormatter, "{0} {1:-15} {2} {3}",
                        record.レセプト種別, record.氏名, record.男女区分, Util.DateToShortString(record.生年月日));
                }
                public void Visit(C保険者Record record) {
                    m_node.Text = string.Format("保険:{0} {1}・{2}",
                        record.保険者番号, record.被保険者証の記号, record.被保険者証の番号);
                }
                public void Visit(C公費Record record) {
                    m_node.Text = string.Format("公費:{0} {1}",
                        record.公費負担医療_負担者番号, record.公費負担医療_受給者番号);
                }
                public void Visit(C資格確認Record record) {
                    m_node.Text = string.Format("資格確認: {0} {1}",
                        record.負担者種別, record.枝番);
                }
                public void Visit(C窓口負担額Record record) {
                    m_node.Text = string.Format("窓口負担額: {0}",
                        record.窓口負担額区分);
                }
                public void Visit(C処方基本Record record) {
                    // The usage code is shown as its TypeConverter's string form, not as its raw
                    // value.
                    var code = record.用法_用法コード;
                    m_node.Text = string.Format(Util.DisplayWidthFormatter, "{0} {1:-20} 単位薬剤料:{2}",
                        record.剤形コード.宣言名(), TypeDescriptor.GetConverter(code).ConvertToString(code), record.単位薬剤料_合計);
                }

                public void Visit(C調剤情報Record record) {
                    // ",3" right-aligns each number in at least three characters.
                    m_node.Text = string.Format("処方日:{0:MM.dd} 調剤日:{1:MM.dd} 調剤数量:{2,3} 薬剤調製料:{3,3} 薬剤料:{4,3}",
                        record.処方月日, record.調剤月日, record.調剤数量, record.薬剤調製料_点数, record.薬剤料_点数
                    );
                    // Remembered for 医薬品 nodes whose parent model offers no 調剤 list. The value
                    // used then depends on which 調剤情報 text was built most recently anywhere in the
                    // tree.
                    m_調剤日 = record.調剤月日;
                }
                public void Visit(C医薬品Record record) {
                    var name = "*マスターにありません*";                    
                    var unit = "";
                    // Null when the parent model is not an I処方基本Model.
                    var 調剤List = (m_node.m_data.Parent as I処方基本Model)?.調剤List;
                    // Example: with a 調剤List of three entries, the third entry's 調剤月日 is used;
                    // with a null or empty list, the shared static date is used.
                    var date = 調剤List != null && 調剤List.Count > 0 ? 調剤List[調剤List.Count - 1].調剤月日 : m_調剤日;
                    // The lookup uses both code and date. When it finds nothing, the placeholder
                    // name and an empty unit are shown.
                    var d = C医薬品マスター.FromCode(record.医薬品コード, date);
                    if(d != null) {
                        name = d.漢字名称; unit = d.単位_漢字名称;
                    }
                    m_node.Text = string.Format(Util.DisplayWidthFormatter, "医薬品:{0:-40} {1}{2}",
                        name, record.使用量, unit);
                }

                public void Visit(C特定器材Record record) {
                    m_node.Text = string.Format("特定器材コード:{0} {1}", record.特定器材コード, record.使用量);
                }
                public void Visit(CコメントRecord record) {
                    m_node.Text = string.Format("コメント:{0}", record.文字データ);
                }
                public void Visit(C摘要欄Record record) {
                    m_node.Text = string.Format("摘要:{0}", record.文字データ);
                }
                public void Visit(C基本料_薬学管理料Record record) {
                    m_node.Text = string.Format("受付回:{0} 調剤基本料:{1,3}", record.処方せん受付回, record.調剤基本料_点数);
                }
                public void Visit(C分割技術料Record record) {
                    m_node.Text = string.Format("分割回数:{0} 分割対象点数:{1} 分割後点数:{2}", record.分割指示回数, record.保険_分割対象点数, record.保険_分割後点数);
                }
                public void Visit(C調剤報酬請求書Record record) {
                    m_node.Text = string.Format("総件数:{0} 総合計点数:{1}", record.総件数, record.総合計点数);
                }
                public void Visit(C返戻薬局Record record) {
                    // Same layout as the 薬局情報 line.
                    m_node.Text = string.Format("請求:{0} 提出先:{1}",
                        Util.DateToShortString(record.請求年月).Substring(0, 6), record.審査支払機関);
                }
                public void Visit(C返戻合計Record record) {
                    m_node.Text = string.Format("総件数:{0} 総合計点数:{1}", record.総件数, record.総合計点数);
                }
                public void Visit(C返戻理由Record record) {
                    m_node.Text = string.Format("返戻理由 {0}:{1}", record.返戻事由コード, record.返戻理由);
                }
                public void Visit(C履歴管理情報Record record) {
                    // The text here relies on the record's own ToString.
                    m_node.Text = string.Format("履歴管理情報:{0}", record.ToString());
                }
            }
        }
    }
}
