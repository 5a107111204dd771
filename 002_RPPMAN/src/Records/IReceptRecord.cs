/*
 * Defines the record contract and a visitor over the concrete record classes. A record exposes a
 * GUID, its field list and its text form, and raises property change notifications. Accept passes
 * the record to a visitor, which has one Visit overload per record class, nineteen in all, so
 * callers can handle each record type without casting.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace RPPMAN.Records
{
    /// <summary>
    /// レコード型の情報を持つ型を表すインターフェイスです
    /// </summary>
    public interface IReceptRecord : INotifyPropertyChanged
    {
        /// <summary>
        /// レコードに一意に関連付けられたGUIDを取得します
        /// </summary>
        Guid Guid { get; }

        /// <summary>
        /// レコードのフィールドのリストを取得します
        /// </summary>
        ReadOnlyCollection<ReceptRecord.Field> Fields { get; }

        /// <summary>
        /// 28バイトのテキスト形式でレコードの情報を取得します
        /// </summary>
        string Text { get; }

        /// <summary>
        /// <see cref="IReceptRecordVisitor" /> のメソッドを受け入れます
        /// </summary>
        /// <param name="visitor">呼出し側がオーバーライドするメソッドを提供します</param>
        void Accept(IReceptRecordVisitor visitor);

        /// <summary>
        /// レコードのテキストが変更されたときに呼び出してください
        /// </summary>
        void OnTextChanged();
    }

    /// <summary>
    /// <see cref="IReceptRecord" /> が <see cref="IReceptRecord.Accept" /> で受け入れることができる <see cref="IReceptRecordVisitor" /> に必要な機能のインターフェイスです
    /// </summary>
    public interface IReceptRecordVisitor
    {
        /// <summary>
        /// A new record class needs its own overload here, and every class that implements this
        /// interface must then implement that overload too.
        /// </summary>
        void Visit(C薬局情報Record record);

        void Visit(Cレセプト共通Record record);

        void Visit(C保険者Record record);

        void Visit(C公費Record record);

        void Visit(C資格確認Record record);

        void Visit(C窓口負担額Record record);

        void Visit(C処方基本Record record);

        void Visit(C調剤情報Record record);

        void Visit(C医薬品Record record);

        void Visit(C特定器材Record record);

        void Visit(CコメントRecord record);

        void Visit(C摘要欄Record record);

        void Visit(C基本料_薬学管理料Record record);

        void Visit(C分割技術料Record record);

        void Visit(C調剤報酬請求書Record record);

        void Visit(C返戻薬局Record record);

        void Visit(C返戻合計Record record);

        void Visit(C返戻理由Record record);

        void Visit(C履歴管理情報Record record);
    }
}
