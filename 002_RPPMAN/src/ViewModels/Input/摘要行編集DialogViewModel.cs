/*
 * Edits one 摘要 line: the user picks a category, then a comment code within it, then enters either
 * text or a date depending on the code's data kind. NewData or LoadFromModel fills the fields and
 * SaveToModel writes them back; both load paths set SelectedCategory before コメントコード because the
 * category setter resets the code. Having no code selected registers a validation error, and
 * ErrorsChanged re-queries CloseCommand, so OK stays disabled until a code is chosen. On OK, codes
 * that need text are checked before the result is sent as a DialogResultMessage.
 */
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.Records;
using RPPMAN.Views;
using RPPMAN.Views.Input;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Microsoft.VisualBasic;

using CommunityToolkit.Mvvm.Messaging;
using 摘要コメントコード = RPPMAN.Enums.コメントコード;

namespace RPPMAN.ViewModels.Input
{
    public class 摘要行編集DialogViewModel : ViewModelBase, I摘要行編集DialogViewModel, IInputControl<I摘要>
    {
        private readonly IDialogService dialogService;

        public 受付内容ListControl OwnerControl { get; set; }

        public event EventHandler ValueChanged;

        protected void RaiseValueChanged(EventArgs e)
        {
            this.ValueChanged?.Invoke(this, e);
        }

        public 摘要行編集DialogViewModel(IDialogService dialogService, IMessenger messenger) : base(messenger)
        {
            this.dialogService = dialogService;

            // CloseCommand's bool parameter is the dialog result; only true is validated, both in
            // CanExecuteClose and in ExecuteClose.
            this.CloseCommand = new RelayCommand<bool>(this.ExecuteClose, this.CanExecuteClose);

            // CanExecuteClose depends on HasErrors, so the command is re-queried whenever errors
            // change; without this, OK would keep the enabled state it had before the error
            // appeared or cleared.
            this.ErrorsChanged += (_, e) =>
            {
                this.NotifyCanExecuteChanged<bool>(this.CloseCommand);
            };
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Resets the editor for a new line: no category, no code, empty text, and the date
        /// defaulted to the parent's 調剤日.
        /// </summary>
        public void NewData(I受付 parent)
        {
            this.SelectedCategory = null;
            // Assigned explicitly because the SelectedCategory setter does nothing when the
            // category is already null; this assignment also registers the 'not selected' error,
            // so OK starts disabled.
            this.コメントコード = null;
            this.文字データ = "";
            this.Date = parent.調剤日;
        }

        public void LoadFromModel(I摘要 model)
        {
            var code = model.コメントコード;
            // The old code is swapped for its current counterpart because only the current one
            // appears in CategoryList; without this, the lookup below would find no category and
            // the line would load with no code selected. A later SaveToModel writes the current
            // code.
            if (code == 摘要コメントコード.旧他の保険薬局で調剤された医薬品がある薬剤服用歴に基づき服用継続)
            {
                code = 摘要コメントコード.他の保険薬局で調剤された医薬品がある薬剤服用歴に基づき服用継続;
            }

            // The category goes first because its setter may reset コメントコード. The code is then
            // looked up in that category's CodeList; if no category holds it, CodeList is empty,
            // so コメントコード becomes null and the 'not selected' error is set.
            this.SelectedCategory = this.FindCategory(code);
            this.コメントコード = this.CodeList.FirstOrDefault(f => f.Code == code);

            this.文字データ = model.文字データ;
            // A 7-character value is read as a coded date: StrConv with VbStrConv.Narrow and
            // locale 1041 (Japanese) turns full-width characters into half-width ones before
            // Util.CodeStringToDate parses them. The text itself is kept in 文字データ either way.
            if (this.文字データ.Length == 7)
            {
                this.Date = Util.CodeStringToDate(Strings.StrConv(this.文字データ, VbStrConv.Narrow, 1041));
                return;
            }

            // Otherwise the text is tried as an ordinary date in the culture from
            // Util.Get西暦Culture. If that fails, the date falls back to the parent 受付's 調剤日, and to
            // today only when the model has no I受付 parent.
            DateTime parsed;
            if (DateTime.TryParse(this.文字データ, Util.Get西暦Culture(), DateTimeStyles.None, out parsed))
            {
                this.Date = parsed;
                return;
            }

            var parent = ((IModelBase)model).Parent as I受付;
            if (parent != null)
            {
                this.Date = parent.調剤日;
                return;
            }

            this.Date = DateTime.Today;
        }

        /// <summary>
        /// Linear search over every category and its codes; returns the first category in list
        /// order that holds the code, or null when none does.
        /// </summary>
        private ICommentCategoryViewModel FindCategory(コメントコード code)
        {
            foreach (var category in this.CategoryList)
            {
                foreach (var item in category.CodeList)
                {
                    if (item.Code == code)
                        return category;
                }
            }

            return null;
        }

        /// <summary>
        /// Expects a selected code, because a null コメントコード keeps an error set and so disables OK.
        /// For date-kind codes the text field is ignored and 文字データ is rebuilt from Date by
        /// C摘要欄Model.年月日Code; every other kind stores the text as typed.
        /// </summary>
        public void SaveToModel(I摘要 model)
        {
            model.コメントコード = this.コメントコード.Code;
            if (this.コメントコード.DataKind == CommentDataKind.年月日)
            {
                model.文字データ = C摘要欄Model.年月日Code(this.Date);
                return;
            }

            model.文字データ = this.文字データ;
        }

        /// <summary>
        /// Built on first access and then cached, so the category objects are created once per view
        /// model. FindCategory and the SelectedCategory setter therefore compare against the same
        /// instances the list shows.
        /// </summary>
        List<ICommentCategoryViewModel> categoryList;

        public IEnumerable<ICommentCategoryViewModel> CategoryList
        {
            get
            {
                if (this.categoryList == null)
                {
                    this.categoryList = new List<ICommentCategoryViewModel>();

                    // The first argument becomes the category's ToString text. The codes that
                    // follow are wrapped in コメントコードViewModel in the order given.
                    this.categoryList.Add(new CommentCategoryViewModel("フリーコメント",
                        摘要コメントコード.フリーコメント));

                    this.categoryList.Add(new CommentCategoryViewModel("1 同日に複数回受付けた場合",
                        摘要コメントコード.同日に２回以上の受付又は調剤を行った場合,
                        摘要コメントコード.同日に複数の医療機関で薬剤が交付された場合,
                        摘要コメントコード.同日に２回以上受付又は調剤した４疾患に係る医学管理料の取扱い));

                    this.categoryList.Add(new CommentCategoryViewModel("2 薬剤調製料（内服薬）",
                        摘要コメントコード.内服液剤のみの調剤を行いかつ薬剤調製料を算定した場合,
                        摘要コメントコード.内服液剤のみの調剤を行いかつ自家製剤加算等を算定した場合,
                        摘要コメントコード.内服液剤のみの調剤を行いかつ服薬管理指導料を算定した場合,
                        摘要コメントコード.麻薬処方箋の内容が１のみ且つ１剤を処方したものにより薬剤調剤料を算定する場合の患者への周知に関する記録));

                    this.categoryList.Add(new CommentCategoryViewModel("3 自家製剤加算",
                        摘要コメントコード.自家製剤加算を算定した後発医薬品調剤体制加算１の場合,
                        摘要コメントコード.自家製剤加算と自家製剤管理加算を算定した後発医薬品調剤体制加算１の場合,
                        摘要コメントコード.後発医薬品調剤体制加算２を算定した処方箋は自家製剤加算と自家製剤管理加算は算定できない,
                        摘要コメントコード.自家製剤加算を算定した処方箋は後発医薬品調剤体制加算３は算定できない));

                    this.categoryList.Add(new CommentCategoryViewModel("4 異なる保険医の発行する処方箋に係る算定理由",
                        摘要コメントコード.複数の保険医療機関からの処方せん情報をアイセプトで収集ができなかったため,
                        摘要コメントコード.保険者で架電したが相手先とつながらなかったため,
                        摘要コメントコード.他院で算定する内容を患者から聞き取ったため));

                    // Passed as one array to the params parameter, which gives the same category
                    // as listing the codes inline.
                    コメントコード[] c6 = new コメントコード[]
                    {
                        摘要コメントコード.他の保険薬局で調剤された医薬品がある薬剤服用歴に基づき減薬,
                        摘要コメントコード.他の保険薬局で調剤された医薬品がある薬剤服用歴に基づき服用継続,
                        摘要コメントコード.他の保険薬局で調剤された医薬品がある薬剤歴がないため減薬,
                        摘要コメントコード.他の保険医療機関で調剤された医薬品がある,
                        摘要コメントコード.他の保険医療機関で調剤された医薬品があるその他,
                        摘要コメントコード.当薬局で調剤されていない保険医療機関の医薬品がある薬剤服用歴に基づき減薬,
                        摘要コメントコード.当薬局で調剤されていない保険医療機関の医薬品がある薬剤服用歴に基づき服用継続,
                        摘要コメントコード.当薬局で調剤されていない保険医療機関の医薬品がある薬剤歴がないため減薬,
                    };
                    this.categoryList.Add(new CommentCategoryViewModel("6 重複投薬・相互作用等防止加算（残薬調整以外）",
                        c6));

                    this.categoryList.Add(new CommentCategoryViewModel("7 特定薬剤管理指導加算２",
                        摘要コメントコード.特定薬剤管理指導料２の算定年月日, 摘要コメントコード.特定薬剤管理指導料２));

                    this.categoryList.Add(new CommentCategoryViewModel("8 特定薬剤管理指導加算３",
                        摘要コメントコード.計画的な治療管理を実施した場合));

                    this.categoryList.Add(new CommentCategoryViewModel("9 吸入薬指導加算",
                        摘要コメントコード.吸入手技を確認したが特に問題なかったためイ加算とした,
                        摘要コメントコード.吸入指導加算の理由,
                        摘要コメントコード.吸入薬の種類数が１種類の場合の吸入指導加算の理由,
                        摘要コメントコード.前回の吸入手技の確認後に吸入薬の剤形変更があった算定理由));

                    this.categoryList.Add(new CommentCategoryViewModel("10 調剤後薬剤管理指導料１",
                        摘要コメントコード.服薬指導等を行った年月日,
                        摘要コメントコード.調剤後薬剤管理指導料の算定要件));

                    this.categoryList.Add(new CommentCategoryViewModel("11 調剤後薬剤管理指導料２",
                        摘要コメントコード.調剤後薬剤管理指導料２の服薬指導等を行った年月日,
                        摘要コメントコード.調剤後薬剤管理指導料２の算定要件));

                    this.categoryList.Add(new CommentCategoryViewModel("（旧コード）調剤後薬剤管理指導料",
                        摘要コメントコード.調剤後薬剤管理指導料の算定年月日,
                        摘要コメントコード.調剤後薬剤管理指導料の理由1));

                    this.categoryList.Add(new CommentCategoryViewModel("12 指導料算定年月日",
                        摘要コメントコード.外来服薬支援料１の算定年月日,
                        摘要コメントコード.外来服薬支援料２の算定年月日,
                        摘要コメントコード.施設連携加算の算定年月日));

                    this.categoryList.Add(new CommentCategoryViewModel("13 服薬管理指導料３",
                        摘要コメントコード.施設連携加算無し,
                        摘要コメントコード.ハイリスク薬治療管理連携加算,
                        摘要コメントコード.施設連携薬剤服薬状況連携加算,
                        摘要コメントコード.ハイリスク薬治療管理連携薬剤服薬状況連携加算));

                    this.categoryList.Add(new CommentCategoryViewModel("14 外来服薬支援料１",
                        摘要コメントコード.施設連携加算有り,
                        摘要コメントコード.通院時に備忘録を携帯にしていないことによる,
                        摘要コメントコード.外来服薬支援料1,
                        摘要コメントコード.外来服薬支援料１コメント));

                    this.categoryList.Add(new CommentCategoryViewModel("15 外来服薬支援料２",
                        摘要コメントコード.外来服薬支援料２コメント));

                    this.categoryList.Add(new CommentCategoryViewModel("16 施設連携加算",
                        摘要コメントコード.施設連携加算のなし事由１,
                        摘要コメントコード.施設連携加算のなし事由２,
                        摘要コメントコード.施設連携加算のなし事由３));

                    this.categoryList.Add(new CommentCategoryViewModel("17 服薬薬剤調整支援料１",
                        摘要コメントコード.調剤後の服薬指導等を行った日,
                        摘要コメントコード.服用薬剤調整支援料１コメント));

                    this.categoryList.Add(new CommentCategoryViewModel("18 服用薬剤調整支援料２",
                        摘要コメントコード.服用薬剤調整支援料２コメント));

                    this.categoryList.Add(new CommentCategoryViewModel("20 在宅患者訪問薬剤管理指導料",
                        摘要コメントコード.居宅同一建物居宅栄養管理指導費の算定,
                        摘要コメントコード.在宅かかりつけ歯科衛生士指導料の算定,
                        摘要コメントコード.服薬順毎の重複投薬相互作用等防止加算,

                        摘要コメントコード.前回の訪問から概ね５日未満の訪問,
                        摘要コメントコード.看護小規模多機能型居宅介護費と併算定の場合,

                        摘要コメントコード.同日訪問できない理由
                    ));

                    this.categoryList.Add(new CommentCategoryViewModel("21 在宅患者訪問薬剤管理指導料",
                        摘要コメントコード.麻薬及び向精神薬の適正使用及び保管管理への協力要請の理由,
                        摘要コメントコード.居宅同一建物での薬剤服用歴管理指導料の算定状況,
                        摘要コメントコード.介護保険施設所与患者に２人以上訪問が必要な理由,
                        摘要コメントコード.介護保険施設所与患者に２人以上訪問が必要な理由詳細
                    ));

                    this.categoryList.Add(new CommentCategoryViewModel("22 在宅患者訪問薬剤管理指導料(在宅協力薬局)",
                        摘要コメントコード.麻薬に関する薬剤管理への協力要請,
                        摘要コメントコード.その他しき入りの理由));

                    this.categoryList.Add(new CommentCategoryViewModel("23 在宅患者訪問薬剤管理指導料（特養がん）",
                        摘要コメントコード.特養有料老人ホーム又はサービス付き高齢者向け住宅のがん状態患者に係る理由,
                        摘要コメントコード.特養がん状態患者の訪問年月日２,
                        摘要コメントコード.在宅患者訪問薬剤管理指導料を算定できない理由,
                        摘要コメントコード.特養がん状態患者の訪問年月日４,
                        摘要コメントコード.特養がん状態患者の訪問年月日５
                    ));

                    this.categoryList.Add(new CommentCategoryViewModel("24 在宅患者訪問薬剤管理指導料（8回超）",
                        摘要コメントコード.やむを得ない理由により訪問の調整を行った場合,
                        摘要コメントコード.看護職員と連携している場合,
                        摘要コメントコード.末期の悪性腫瘍の患者の場合,
                        摘要コメントコード.訪問回数超過の理由,
                        摘要コメントコード.訪問の調整を行った場合,
                        摘要コメントコード.複数回の訪問が行えない事由,
                        摘要コメントコード.中心静脈栄養法の対象患者の場合,
                        摘要コメントコード.訪問回数超過のその他の理由
                    ));

                    this.categoryList.Add(new CommentCategoryViewModel("25 在宅患者緊急訪問薬剤管理指導料２",
                        摘要コメントコード.在宅患者緊急訪問薬剤管理指導料２に係る必要性
                    ));

                    this.categoryList.Add(new CommentCategoryViewModel("26 訪問加算",
                        摘要コメントコード.訪問加算訪問年月日１,
                        摘要コメントコード.訪問加算訪問時刻１,
                        摘要コメントコード.訪問加算訪問年月日２,
                        摘要コメントコード.訪問加算訪問時刻２,
                        摘要コメントコード.訪問加算訪問年月日３,
                        摘要コメントコード.訪問加算訪問時刻３,
                        摘要コメントコード.訪問加算訪問年月日４,
                        摘要コメントコード.訪問加算訪問時刻４,
                        摘要コメントコード.訪問加算訪問年月日５,
                        摘要コメントコード.訪問加算訪問時刻５,
                        摘要コメントコード.訪問加算訪問年月日６,
                        摘要コメントコード.訪問加算訪問時刻６,
                        摘要コメントコード.施設入所者の場合訪問を行った後で他の患者を訪問するわけではない,
                        摘要コメントコード.訪問を行った場所が保険医療機関に併設されたサービス付き高齢者向け住宅等の場合
                    ));

                    this.categoryList.Add(new CommentCategoryViewModel("27 退院時共同指導料",
                        摘要コメントコード.在宅訪問という意味,
                        摘要コメントコード.介護施設への入退所の当日における退院時共同指導料の算定要件,
                        摘要コメントコード.退院時共同指導のうち一日３人以下かつまとめて指導を実施,
                        摘要コメントコード.退院時共同指導料が３人を超える理由
                    ));

                    this.categoryList.Add(new CommentCategoryViewModel("28 服薬情報等提供料３",
                        摘要コメントコード.服薬情報等提供料３の情報提供内容,
                        摘要コメントコード.服薬情報等提供料３のコメント
                    ));

                    this.categoryList.Add(new CommentCategoryViewModel("29 在宅患者重複投薬・相互作用等防止管理料１",
                        摘要コメントコード.在宅重複投薬相互作用等防止管理料１の理由１,
                        摘要コメントコード.在宅重複投薬相互作用等防止管理料１の理由２,
                        摘要コメントコード.在宅重複投薬相互作用等防止管理料１の理由３,
                        摘要コメントコード.在宅重複投薬相互作用等防止管理料１の理由４,
                        摘要コメントコード.在宅重複投薬相互作用等防止管理料１の理由５,
                        摘要コメントコード.在宅重複投薬相互作用等防止管理料１の理由６,
                        摘要コメントコード.在宅重複投薬相互作用等防止管理料１の理由７,
                        摘要コメントコード.在宅重複投薬相互作用等防止管理料１のその他の理由
                    ));

                    this.categoryList.Add(new CommentCategoryViewModel("30 在宅患者重複投薬・相互作用等防止管理料２イ",
                        摘要コメントコード.在宅重複投薬相互作用等防止管理料２イの理由１,
                        摘要コメントコード.在宅重複投薬相互作用等防止管理料２イの理由２,
                        摘要コメントコード.在宅重複投薬相互作用等防止管理料２イの理由３,
                        摘要コメントコード.在宅重複投薬相互作用等防止管理料２イの理由４,
                        摘要コメントコード.在宅重複投薬相互作用等防止管理料２イの理由５,
                        摘要コメントコード.在宅重複投薬相互作用等防止管理料２イの理由６,
                        摘要コメントコード.在宅重複投薬相互作用等防止管理料２イのその他の理由,
                        摘要コメントコード.在宅重複投薬相互作用等防止管理料２イの算定年月日,
                        摘要コメントコード.在宅重複投薬相互作用等防止管理料２イの調整内容１,
                        摘要コメントコード.在宅重複投薬相互作用等防止管理料２イの調整内容２,
                        摘要コメントコード.在宅重複投薬相互作用等防止管理料２イの調整内容３,
                        摘要コメントコード.在宅重複投薬相互作用等防止管理料２イの調整内容４,
                        摘要コメントコード.在宅重複投薬相互作用等防止管理料２イの調整内容５,
                        摘要コメントコード.在宅重複投薬相互作用等防止管理料２イの調整内容６,
                        摘要コメントコード.在宅重複投薬相互作用等防止管理料２イのその他の調整内容
                    ));

                    this.categoryList.Add(new CommentCategoryViewModel("31 在宅患者重複投薬・相互作用等防止管理料２ロ",
                        摘要コメントコード.在宅重複投薬相互作用等防止管理料２ロの算定年月日
                    ));

                    this.categoryList.Add(new CommentCategoryViewModel("32 在宅移行初期管理料",
                        摘要コメントコード.在宅移行初期管理料の算定年月日,
                        摘要コメントコード.在宅移行初期管理料の理由１,
                        摘要コメントコード.在宅移行初期管理料の理由２,
                        摘要コメントコード.在宅移行初期管理料の理由３,
                        摘要コメントコード.在宅移行初期管理料の理由４,
                        摘要コメントコード.在宅移行初期管理料の理由５
                    ));

                    this.categoryList.Add(new CommentCategoryViewModel("34 長期収載品の選定療養に関する取扱い",
                        摘要コメントコード.長期収載品の選定療養理由２,
                        摘要コメントコード.長期収載品の選定療養理由３,
                        摘要コメントコード.長期収載品の選定療養理由１
                    ));

                    this.categoryList.Add(new CommentCategoryViewModel("35 長期投与の理由",
                        摘要コメントコード.長期投与の理由１,
                        摘要コメントコード.長期投与の理由２,
                        摘要コメントコード.長期投与のその他の理由
                    ));

                    this.categoryList.Add(new CommentCategoryViewModel("36 湿布薬枚数超過",
                        摘要コメントコード.湿布薬枚数超過の理由１,
                        摘要コメントコード.湿布薬枚数超過の理由２
                    ));

                    this.categoryList.Add(new CommentCategoryViewModel("37 居宅療養管理指導費等",
                        摘要コメントコード.居宅療養管理指導費等の算定年月日,
                        摘要コメントコード.居宅療養管理指導費等の理由１,
                        摘要コメントコード.居宅療養管理指導費等の理由２,
                        摘要コメントコード.居宅療養管理指導費等の理由３,
                        摘要コメントコード.居宅療養管理指導費等の理由４,
                        摘要コメントコード.居宅療養管理指導費等の理由５,
                        摘要コメントコード.居宅療養管理指導費等の理由６,
                        摘要コメントコード.居宅療養管理指導費等の理由７
                    ));

                    this.categoryList.Add(new CommentCategoryViewModel("38 評価療養",
                        摘要コメントコード.別紙の通り,
                        摘要コメントコード.兵庫県周産期医療対策事業に係る患者負担額,
                        摘要コメントコード.兵庫県周産期医療対策事業額の記載要綱について
                    ));
                }

                return this.categoryList;
            }
        }

        /// <summary>
        /// Returns an empty sequence rather than null when no category is chosen, so bindings and
        /// the FirstOrDefault lookup in LoadFromModel still work.
        /// </summary>
        public IEnumerable<IコメントコードViewModel> CodeList
        {
            get
            {
                if (this.selectedCategory == null)
                    return new IコメントコードViewModel[] { };

                return this.selectedCategory.CodeList;
            }
        }

        private ICommentCategoryViewModel selectedCategory;

        public ICommentCategoryViewModel SelectedCategory
        {
            get { return this.selectedCategory; }
            set
            {
                // Runs only on a real change, so choosing the same category again keeps the code
                // already chosen.
                if (this.selectedCategory != value)
                {
                    this.SetProperty(ref this.selectedCategory, value, nameof(this.SelectedCategory));

                    // A category with exactly one code selects it automatically; for example,
                    // choosing the フリーコメント category sets コメントコード to フリーコメント. A category with
                    // several codes clears the code, which also sets the 'not selected' error
                    // until the user chooses one.
                    if (value != null
                        && value.CodeList.Count() == 1)
                    {
                        this.コメントコード = value.CodeList.First();
                    }
                    else
                    {
                        this.コメントコード = null;
                    }

                    // CodeList is computed from selectedCategory and has no setter, so its change
                    // must be raised here after the field is updated.
                    this.OnPropertyChanged(nameof(this.CodeList));
                }
            }
        }

        private IコメントコードViewModel _コメントコード;

        public IコメントコードViewModel コメントコード
        {
            get { return this._コメントコード; }
            set
            {
                // DataLabel, UseTextInput and UseDateInput are all derived from the code's
                // DataKind, so they are re-raised on every assignment.
                this.SetProperty(ref this._コメントコード, value, nameof(this.コメントコード));
                this.OnPropertyChanged(nameof(this.DataLabel));

                this.OnPropertyChanged(nameof(this.UseTextInput));
                this.OnPropertyChanged(nameof(this.UseDateInput));

                // The error is recomputed on each set: it is cleared first and registered again
                // only when no code is chosen, so a null code always leaves HasErrors true.
                this.ClearError(nameof(this.コメントコード));
                if (value == null)
                {
                    this.SetError("選択されていません", nameof(this.コメントコード));
                }
                // Blank text is set to a placeholder and then straight back, so two changes of
                // 文字データ are reported while its final value stays the same. Anything reacting to
                // 文字データ changes therefore runs again for the newly chosen code.
                if (string.IsNullOrWhiteSpace(this.文字データ))
                {
                    var dummy = this.文字データ;
                    this.文字データ = "dummy";
                    this.文字データ = dummy;
                }
            }
        }

        private string _文字データ;

        public string 文字データ
        {
            get { return this._文字データ; }
            set
            {
                this.SetProperty(ref this._文字データ, value, nameof(this.文字データ));
            }
        }

        private DateTime date;

        public DateTime Date
        {
            get { return this.date; }
            set { this.SetProperty(ref this.date, value, nameof(this.Date)); }
        }

        /// <summary>
        /// Uses the name of the code's data kind as the input label, for example 年月日 for a code
        /// whose number starts with 850. With no code selected it falls back to 文字データ.
        /// </summary>
        public string DataLabel
        {
            get
            {
                if (this.コメントコード == null)
                {
                    return @"文字データ";
                }
                else
                {
                    return this.コメントコード.DataKind.ToString();
                }
            }
        }

        /// <summary>
        /// With no code selected, ?. yields null, which is not equal to 年月日, so the text input is
        /// shown and the date input hidden.
        /// </summary>
        public bool UseTextInput => !(this.コメントコード?.DataKind == CommentDataKind.年月日);
        public bool UseDateInput => this.コメントコード?.DataKind == CommentDataKind.年月日;

        public ICommand CloseCommand { get; private set; }

        /// <summary>
        /// Cancel is always allowed; OK is allowed only while there are no validation errors.
        /// </summary>
        private bool CanExecuteClose(bool dialogResult)
        {
            if (!dialogResult)
                return true;

            return !this.HasErrors;
        }

        private void ExecuteClose(bool dialogResult)
        {
            // Only OK is checked. For the codes listed below, blank text is rejected with a
            // message box and the method returns before sending, so the dialog stays open for
            // editing. Codes not listed may be saved with empty text.
            if (dialogResult)
            {
                // Relies on コメントコード being non-null, which CanExecuteClose ensures by refusing OK
                // while the 'not selected' error is set.
                switch (コメントコード.Code)
                {
                    case 摘要コメントコード.フリーコメント:
                    case 摘要コメントコード.別紙の通り:
                    case 摘要コメントコード.兵庫県周産期医療対策事業に係る患者負担額:
                    case 摘要コメントコード.兵庫県周産期医療対策事業額の記載要綱について:
                    case 摘要コメントコード.麻薬処方箋の内容が１のみ且つ１剤を処方したものにより薬剤調剤料を算定する場合の患者への周知に関する記録:
                    case 摘要コメントコード.自家製剤加算を算定した後発医薬品調剤体制加算１の場合:
                    case 摘要コメントコード.複数の保険医療機関からの処方せん情報をアイセプトで収集ができなかったため:
                    case 摘要コメントコード.他院で算定する内容を患者から聞き取ったため:
                    case 摘要コメントコード.外来服薬支援料１コメント:
                    case 摘要コメントコード.服用薬剤調整支援料１コメント:
                    case 摘要コメントコード.服用薬剤調整支援料２コメント:
                    case 摘要コメントコード.特定薬剤管理指導料２:
                    case 摘要コメントコード.吸入手技を確認したが特に問題なかったためイ加算とした:
                    case 摘要コメントコード.調剤後薬剤管理指導料の理由1:
                    case 摘要コメントコード.居宅同一建物での薬剤服用歴管理指導料の算定状況:
                    case 摘要コメントコード.介護保険施設所与患者に２人以上訪問が必要な理由詳細:
                    case 摘要コメントコード.介護施設への入退所の当日における退院時共同指導料の算定要件:
                    case 摘要コメントコード.退院時共同指導のうち一日３人以下かつまとめて指導を実施:
                    case 摘要コメントコード.退院時共同指導料が３人を超える理由:
                    case 摘要コメントコード.長期投与のその他の理由:
                    case 摘要コメントコード.服薬情報等提供料３の情報提供内容:
                    case 摘要コメントコード.服薬情報等提供料３のコメント:
                    case 摘要コメントコード.当薬局で調剤されていない保険医療機関の医薬品がある薬剤歴がないため減薬:
                    case 摘要コメントコード.外来服薬支援料２コメント:
                    case 摘要コメントコード.在宅重複投薬相互作用等防止管理料１のその他の理由:
                    case 摘要コメントコード.自家製剤加算と自家製剤管理加算を算定した後発医薬品調剤体制加算１の場合:
                    case 摘要コメントコード.自家製剤加算を算定した処方箋は後発医薬品調剤体制加算３は算定できない:
                    case 摘要コメントコード.計画的な治療管理を実施した場合:
                    case 摘要コメントコード.調剤後薬剤管理指導料の算定要件:
                    case 摘要コメントコード.調剤後薬剤管理指導料２の算定要件:
                    case 摘要コメントコード.訪問回数超過の理由:
                    case 摘要コメントコード.訪問回数超過のその他の理由:
                    case 摘要コメントコード.在宅重複投薬相互作用等防止管理料２イのその他の理由:
                    case 摘要コメントコード.在宅重複投薬相互作用等防止管理料２イのその他の調整内容:
                    case 摘要コメントコード.在宅かかりつけ歯科衛生士指導料の算定:
                        if (string.IsNullOrWhiteSpace(this.文字データ))
                        {
                            RPPMessageBox.Show(
                                string.Format("{0}には文字データが必要です。", this.コメントコード.Code));
                            return;
                        }
                        break;
                }
            }


            // Both OK and cancel end here. The view model only reports the result through the
            // messenger under its Token and does not close a window itself.
            this.Messenger.Send(new DialogResultMessage(dialogResult), this.Token);
        }

        /// <summary>
        /// Groups codes under a label. Each code is wrapped once at construction, so CodeList
        /// returns the same wrapper objects on every read, and the instance LoadFromModel finds is
        /// the one a bound list holds.
        /// </summary>
        public class CommentCategoryViewModel : ICommentCategoryViewModel
        {
            private readonly string label;
            private readonly List<IコメントコードViewModel> codeList;

            public CommentCategoryViewModel(string label, params コメントコード[] codes)
            {
                this.label = label;
                this.codeList = new List<IコメントコードViewModel>();
                foreach (var code in codes)
                {
                    this.codeList.Add(new コメントコードViewModel(code));
                }
            }

            public IEnumerable<IコメントコードViewModel> CodeList
            {
                get { return codeList; }
            }

            public override string ToString()
            {
                return this.label;
            }
        }

        public class コメントコードViewModel : IコメントコードViewModel
        {
            public コメントコードViewModel(コメントコード code)
            {
                this.Code = code;
            }

            public コメントコード Code { get; }

            public CommentDataKind DataKind
            {
                get
                {
                    // The data kind comes from the first three decimal digits of the code's
                    // integer value. For example, 850123456 gives "850" and therefore 年月日; values
                    // starting 851 give 時刻, 841 give 数値, and all others give 文字データ.
                    switch (((int)this.Code).ToString().Substring(0, 3))
                    {
                        case "850":
                            return CommentDataKind.年月日;
                        case "851":
                            return CommentDataKind.時刻;
                        case "841":
                            return CommentDataKind.数値;
                        default:
                            return CommentDataKind.文字データ;
                    }
                }
            }

            public override string ToString()
            {
                // Shows the numeric code first ({0:D} formats an enum as its integer), then the
                // label. When GetCategory returns a non-empty category, it is prefixed to the
                // label with a full-width colon.
                var label = this.Code.GetLabel();
                string category = this.Code.GetCategory();
                if (!string.IsNullOrEmpty(category))
                {
                    label = string.Format("{0}：{1}", category, label);
                }
                return string.Format("{0:D} {1}", this.Code, label);
            }
        }
    }
}
