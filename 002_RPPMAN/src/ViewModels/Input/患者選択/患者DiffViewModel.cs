/*
 * Compares a stored patient (I患者) with one qualification confirmation result and builds one diff
 * row per item. Each row holds the old and new values as display text, a user-set IsApply flag,
 * and an ApplyProc that writes the new value into a person model. HasDiff is plain string
 * inequality, replaced in two subclasses: one compares only the first 10 characters of the new
 * insurer name, the other uses Util.EqualsIgnoreKind. Calc drives the iterator CalcImpl, whose
 * yields fix the row order. The memo row rebuilds the patient's comment by dropping lines that
 * earlier runs generated and regenerating them from the current result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models.資格確認;
using RPPMAN.Records;

namespace RPPMAN.ViewModels.Input.患者選択
{
    public class 患者DiffViewModel:ViewModelBase,I患者DiffViewModel
    {
        #region constructor
        public 患者DiffViewModel(string name, string oldValue, string newValue, Action<IPersonModelBase> applyProc, IMessenger messenger)
            : base(messenger)
        {
            Name = name;
            OldValue = oldValue;
            NewValue = newValue;
            ApplyProc = applyProc;
        }
        #endregion

        #region properties
        public string Name { get; }

        public string OldValue { get; }
        public string NewValue { get; }

        /// <summary>
        /// Ordinal string inequality, so null and an empty string count as different.
        /// </summary>
        public virtual bool HasDiff => OldValue != NewValue;

        private bool isApply;
        public bool IsApply
        {
            get => isApply;
            set => SetProperty(ref isApply, value);
        }

        /// <summary>
        /// Takes the person to update. Most procs set one member, while those for 資格あり, 資格確認日 and
        /// メモ act only when the person is an I患者.
        /// </summary>
        public Action<IPersonModelBase> ApplyProc { get; }
        #endregion

        #region static functions
        internal static IEnumerable<I患者DiffViewModel> Calc(I患者 master, ResultOfQualificationConfirmation result, IMessenger messenger)
        {
            // ToList runs CalcImpl once, so enumerating the result again returns the same row
            // objects and keeps their IsApply state; null entries are removed first.
            return CalcImpl(master, result, messenger).Where(x => x != null).ToList();
        }
        /// <summary>
        /// Yields rows lazily in display order; conditional blocks leave rows out rather than
        /// yielding empty ones.
        /// </summary>
        private static IEnumerable<I患者DiffViewModel> CalcImpl(I患者 master, ResultOfQualificationConfirmation result, IMessenger messenger)
        {
            yield return Diff資格有無("資格", master.資格あり, result.IsValid, messenger);
            yield return Diff("資格確認日", master.資格確認日, result.資格確認日, x =>
            {
                if (x is I患者 p) p.資格確認日 = result.資格確認日;
            }, messenger);

            // Number rows appear only when the result carries an insurer number. For 医療扶助 cards
            // the numbers go to 公費負担者1 and 公費受給者1 instead of the insurer and insured fields.
            if (!string.IsNullOrEmpty(result.InsurerNumber))
            {
                if (result.InsuredCardClassification == 被保険者証区分.医療扶助)
                {
                    yield return DiffIgnoreCharKind("負担者番号", master.公費負担者1, result.InsurerNumber,
                        x => x.公費負担者1 = result.InsurerNumber, messenger);
                    yield return DiffIgnoreCharKind("受給者番号", master.公費受給者1, result.InsuredIdentificationNumber,
                        x => x.公費受給者1 = result.InsuredIdentificationNumber, messenger);
                }
                else
                {
                    yield return Diff保険者番号("保険者番号", master.保険者番号, result, messenger);
                    yield return DiffIgnoreCharKind("被保険者証の記号", master.被保険者記号, result.InsuredCardSymbol,
                        x => x.被保険者記号 = result.InsuredCardSymbol, messenger);
                    yield return DiffIgnoreCharKind("被保険者証の番号", master.被保険者番号, result.InsuredIdentificationNumber,
                        x => x.被保険者番号 = result.InsuredIdentificationNumber, messenger);
                    yield return Diff("被保険者証の枝番", master.枝番, result.InsuredBranchNumber,
                        x => x.枝番 = result.InsuredBranchNumber, messenger);
                }
            }

            yield return Diff本人家族("本人・家族", master, result.PersonalFamilyClassification, messenger);
            yield return Diff("氏名", master.氏名, result.Name,
                x => x.氏名 = result.Name, messenger);

            // Kana row only when the result has kana, so a null never replaces the stored フリガナ.
            if (result.NameKana != null)
                yield return Diff("氏名フリガナ", master.フリガナ, result.NameKana,
                    x => x.フリガナ = result.NameKana, messenger);

            yield return Diff("性別", master.性別, result.Sex1, result.Sex2, messenger);

            yield return Diff("生年月日", master.生年月日, result.Birthdate,
                x => x.生年月日 = result.Birthdate, messenger);

            yield return Diff("住所", master.住所, result.Address,
                x => x.住所 = result.Address, messenger);

            yield return Diff保険者名("保険者名", master.保険者名, result.InsurerName,
                x => x.保険者名 = result.InsurerName, messenger
                );

            // 医療扶助 results get no 一部負担金の割合 row.
            if (result.InsuredCardClassification != 被保険者証区分.医療扶助)
            {
                yield return Diff一部負担金割合("一部負担金の割合", master.一部負担金の割合, result, messenger);
            }

            yield return Diff特記事項("特記事項", master.レセプト特記事項, result, messenger);

            yield return DiffComment(master, result, messenger);
        }

        /// <summary>
        /// Recognises lines that DiffComment generates: three by exact match and five by label
        /// prefix. These strings must match the ones DiffComment adds, or regenerated lines would
        /// be kept as user text and appear twice after the next confirmation.
        /// </summary>
        private static bool IsResultComment(string comment)
        {
            string[] s1 =
            {
                "短期被保険者証",
                "被保険者資格証明書",
                "性別は裏面記載",
            };
            foreach (var s in s1)
            {
                if (comment == s)
                    return true;
            }

            string[] s2 =
            {
                "氏名（その他）:",
                "氏名カナ（その他）:",
                "被保険者証期限:",
                "高齢受給者証期限:",
                "資格喪失理由:",
            };
            foreach (var s in s2)
            {
                if (comment.StartsWith(s))
                    return true;
            }

            return false;
        }

        private static I患者DiffViewModel DiffComment(I患者 master, ResultOfQualificationConfirmation result, IMessenger messenger)
        {
            // Only CRLF separates lines here and in the Join below. An empty comment splits into
            // one empty line that is kept, so generated lines then follow a leading CRLF.
            var 元equals = master.Comment.Split(new[] { "\r\n" }, StringSplitOptions.None);
            var 新equals = new List<string>();
            foreach(var t in 元equals)
            {
                if (IsResultComment(t))
                    continue;
                新equals.Add(t);
            }


            // Only these three card classifications add a fixed line; any other adds none.
            switch (result.InsuredCardClassification)
            {
                case 被保険者証区分.退職者特例:
                case 被保険者証区分.昭和16年以前の生まれ:
                    新equals.Add("短期被保険者証");
                    break;
                case 被保険者証区分.療養病床に入院する特定疾病患者:
                    新equals.Add("被保険者資格証明書");
                    break;
            }

            if (result.Sex1 == 性別.性別は裏面記載)
                新equals.Add("性別は裏面記載");

            if (string.IsNullOrEmpty(result.NameOfOther) == false)
            {
                新equals.Add("氏名（その他）:" + result.NameOfOther);
            }
            if (string.IsNullOrEmpty(result.NameOfOtherKana) == false)
            {
                新equals.Add("氏名カナ（その他）:" + result.NameOfOtherKana);
            }

            if (result.InsuredCardExpirationDate != null)
                新equals.Add($"被保険者証期限:{Util.DateToShortString(result.InsuredCardExpirationDate.Value)}");

            // The ?. operator lets a result without elderly recipient info skip this line instead
            // of throwing.
            if (result.ElderlyRecipientCertificateInfo?.ElderlyRecipientValidEndDate != null)
                新equals.Add($"高齢受給者証期限:{Util.DateToShortString(result.ElderlyRecipientCertificateInfo.ElderlyRecipientValidEndDate.Value)}");

            if (result.ReasonOfLoss != null)
            {
                新equals.Add($"資格喪失理由:{result.ReasonOfLoss.Value.ToString()}");
            }

            // User lines come first in their original order, then generated ones in a fixed order.
            // Example: a comment of line A then 短期被保険者証, checked against a 退職者特例 result with no
            // other generated items, rebuilds the same text, so HasDiff is false.
            var comment = string.Join("\r\n", 新equals);
            return Diff("メモ", master.Comment, comment, x =>
            {
                if (x is I患者 p) p.Comment = comment;
            }, messenger);
        }


        /// <summary>
        /// Booleans are shown as あり or なし; the proc stores newValue only on an I患者.
        /// </summary>
        private static I患者DiffViewModel Diff資格有無(string name, bool oldValue, bool newValue, IMessenger messenger)
        {
            return new 患者DiffViewModel(name, 
                oldValue ? "あり" : "なし", 
                newValue ? "あり" : "なし", x =>
            {
                if (x is I患者 p) p.資格あり = newValue;
            }, messenger);
        }

        private static I患者DiffViewModel Diff(string name, string oldValue, string newValue, Action<IPersonModelBase> applyProc, IMessenger messenger)
        {
            return new 患者DiffViewModel(name, oldValue, newValue, applyProc, messenger);
        }
        private static I患者DiffViewModel DiffIgnoreCharKind(string name, string oldValue, string newValue, Action<IPersonModelBase> applyProc, IMessenger messenger)
        {
            return new 患者DiffIgnoreCharKindViewModel(name, oldValue, newValue, applyProc, messenger);
        }
        /// <summary>
        /// A missing date is shown as an empty string through DateToString.
        /// </summary>
        private static I患者DiffViewModel Diff(string name, DateTime? oldValue, DateTime? newValue, Action<IPersonModelBase> applyProc, IMessenger messenger)
        {
            return new 患者DiffViewModel(name, DateToString(oldValue), DateToString(newValue), applyProc, messenger);
        }
        /// <summary>
        /// The displayed and applied value is Sex2 when Sex1 is 性別は裏面記載. The proc only sets 男 or 女;
        /// any other value leaves 性別 as it was.
        /// </summary>
        private static I患者DiffViewModel Diff(string name, Enums.男女区分コード oldValue, 性別 newValue1, 性別 newValue2, IMessenger messenger)
        {
            var newValue = newValue1;
            if (newValue == 性別.性別は裏面記載)
                newValue = newValue2;

            return new 患者DiffViewModel(name, oldValue.宣言名(), newValue.宣言名(), x =>
            {
                switch (newValue)
                {
                    case 性別.男性:
                        x.性別 = Enums.男女区分コード.男;
                        break;
                    case 性別.女性:
                        x.性別 = Enums.男女区分コード.女;
                        break;
                }
            }, messenger);
        }

        
        private static I患者DiffViewModel Diff保険者番号(string name, string oldValue, ResultOfQualificationConfirmation result, IMessenger messenger)
        {
            // Spaces are removed before both comparison and storing; a null insurer number stays
            // null.
            var newValue = result.InsurerNumber?.Replace(" ", "");
            return new 患者DiffViewModel(name, oldValue, newValue, x =>
            {
                x.保険者番号 = newValue;
            }, messenger);
        }

        private static I患者DiffViewModel Diff本人家族(string name, I患者 master, 本人家族区分? newValue, IMessenger messenger)
        {
            // A missing classification counts as 被保険者 both in the text and when applied; any other
            // value means 被扶養者.
            return new 患者DiffViewModel(name, master.Is被保険者 ? "被保険者" : "被扶養者", newValue.GetValueOrDefault() ==本人家族区分.被保険者 || !newValue.HasValue ? "被保険者" : "被扶養者", x =>
            {
                x.Is被保険者 = newValue.GetValueOrDefault() == 本人家族区分.被保険者 || !newValue.HasValue;
            }, messenger);
        }
        private static I患者DiffViewModel Diff保険者名(string name, string oldValue, string newValue, Action<IPersonModelBase> applyProc, IMessenger messenger)
        {
            return new 患者保険者名DiffViewModel(name, oldValue, newValue, applyProc, messenger);
        }
        /// <summary>
        /// Both values are compared through their ToString text.
        /// </summary>
        private static I患者DiffViewModel Diff一部負担金割合(string name, decimal oldValue, ResultOfQualificationConfirmation result, IMessenger messenger)
        {
            var newValue = result.一部負担金割合;
            return new 患者DiffViewModel(name, oldValue.ToString(), newValue.ToString(), x =>
            {
                x.一部負担金の割合 = newValue;
            }, messenger);
        }
        private static I患者DiffViewModel Diff特記事項(string name, Iレセプト特記事項List oldValue, ResultOfQualificationConfirmation result, IMessenger messenger)
        {
            // The new list comes from Cレセプト特記事項List.From資格確認 with the stored list passed in, and
            // the two lists are compared as formatted text.
            var newValue = Cレセプト特記事項List.From資格確認(result, oldValue);

            var old = 特記事項ToString(oldValue);
            var neo = 特記事項ToString(newValue);
            return new 患者DiffViewModel(name, old, neo, x =>
            {
                x.レセプト特記事項 = newValue;
            }, messenger);
        }

        private static string 特記事項ToString(Iレセプト特記事項List value)
        {
            var result = new List<string>();
            // Each entry is written with its d format followed by its g format, and entries are
            // separated by single spaces; an empty list gives an empty string.
            for (int i = 0; i < value.Count; i++)
            {
                var s = value[i];
                result.Add(string.Format("{0:d}{1:g}", s, s));
            }

            return string.Join(" ", result);
        }
        /// <summary>
        /// Null becomes an empty string; other dates use Util.DateToShortString.
        /// </summary>
        private static string DateToString(DateTime? d)
        {
            if (!d.HasValue)
                return "";

            return Util.DateToShortString(d.Value);
        }

        #endregion
    }


    // 保険者名は先頭10文字までで比較する
    public class 患者保険者名DiffViewModel : 患者DiffViewModel
    {
        public 患者保険者名DiffViewModel(string name, string oldValue, string newValue, Action<IPersonModelBase> applyProc, IMessenger messenger)
            :base(name, oldValue, newValue, applyProc, messenger)
        {
        }

        /// <summary>
        /// Only the new value is cut to 10 characters. Example: a stored name equal to the first 10
        /// characters of a new 15-character name gives no diff.
        /// </summary>
        public override bool HasDiff 
        { 
            get
            {
                var newValue = NewValue;
                if (newValue?.Length > 10)
                    newValue = newValue.Substring(0, 10);

                return OldValue != newValue;
            }
        }
    }

    // 数値・アルファベット記号の全角・半角を無視して比較
    public class 患者DiffIgnoreCharKindViewModel : 患者DiffViewModel
    {
        public 患者DiffIgnoreCharKindViewModel(string name, string oldValue, string newValue, Action<IPersonModelBase> applyProc, IMessenger messenger)
            :base(name, oldValue, newValue, applyProc, messenger)
        {
        }

        /// <summary>
        /// HasDiff is true exactly when Util.EqualsIgnoreKind reports the two values unequal; this
        /// class is used for the number and symbol rows.
        /// </summary>
        public override bool HasDiff => !Util.EqualsIgnoreKind(OldValue, NewValue);
    }
}
