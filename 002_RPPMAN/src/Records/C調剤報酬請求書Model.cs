/*
 * Wraps a claim record so that its total count and its total points can be read and set, with each
 * setter raising a property-changed notification, while the multi-volume identifier is exposed
 * read-only. C調剤報酬請求書Property binds such a model to a ReceptFileModel under a name and an offset.
 */
using System;
using RPPMAN.Models;
using RPPMAN.RecordInterfaces;
using RPPMAN.Records;

namespace RPPMAN.Records
{
    public class C調剤報酬請求書Model: ReceptModelBase<I調剤報酬請求書Record, ReceptFileModel>, I調剤報酬請求書Model
    {
        public C調剤報酬請求書Model(I調剤報酬請求書Record data, ReceptFileModel parent) : base(data, parent)
        {
        }

        public int 総件数
        {
            get
            {
                return Record.総件数;
            }
            set
            {
                Record.総件数 = value;
                // Notifications use string literals, so renaming a property also requires updating
                // its literal.
                OnPropertyChanged("総件数");
            }
        }
        public int 総合計点数
        {
            get
            {
                return Record.総合計点数;
            }
            set
            {
                Record.総合計点数 = value;
                OnPropertyChanged("総合計点数");
            }
        }
        public string マルチボリューム識別情報
        {
            get
            {
                return Record.マルチボリューム識別情報;
            }
        }
    }

    public class C調剤報酬請求書Property: ReceptModelProperty<I調剤報酬請求書Model, ReceptFileModel>
    {
        public C調剤報酬請求書Property(ReceptFileModel parent, string name, Func<int> offset) : base(parent, name, offset)
        {
        }
    }
}
