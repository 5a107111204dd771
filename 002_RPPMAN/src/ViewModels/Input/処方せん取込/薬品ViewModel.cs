/*
 * Shows a drug row from the prescription CSV next to the drug chosen for it, and lets the user
 * change that choice in a drug-line edit dialog. An error stays set while no drug code is chosen.
 * Validate runs at construction and after each edit confirmed with OK, which saves the dialog's
 * result into EditData and refreshes Selected.
 */
using System;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.ModelInterfaces.PrescriptionCSV;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Enums;
using RPPMAN.Models;
using RPPMAN.Views.Input;

namespace RPPMAN.ViewModels.Input.処方せん取込
{
    public class 薬品ViewModel : 処方せんItemViewModelBase
    {
        /// <summary>
        /// データ
        /// </summary>
        private readonly I薬品情報 model;
        /// <summary>
        /// 医薬品行編集ダイアログを生成するファクトリ
        /// </summary>
        private readonly Func<I医薬品行編集Dialog> createDialog;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="createDialog">医薬品行編集ダイアログのファクトリ</param>
        public 薬品ViewModel(I薬品情報 model, Func<I医薬品行編集Dialog> createDialog, IMessenger messenger) : base(messenger)
        {
            this.model = model;
            this.createDialog = createDialog;
            Validate();
        }

        public override string Parsed
        {
            get
            {
                // Uses the CSV name first. If it is empty, the name is looked up by code type: a
                // 薬価コード that parses as an integer goes to C医薬品マスター for today, and a 一般名コード uses
                // the 一般名処方 example text.
                var str = model.薬品名称;
                if (string.IsNullOrEmpty(str))
                {
                    switch (model.薬品コード種別)
                    {
                        case 薬品コード種別コード._2薬価コード:
                            if (int.TryParse(model.薬品コード, out var 本剤コード))
                            {
                                str = C医薬品マスター.FromCode(本剤コード, DateTime.Today)?.漢字名称;
                            }
                            break;
                        case 薬品コード種別コード._7一般名コード:
                            str = C一般名処方マスタ.From薬価基準コード(model.薬品コード)?.一般名処方の記載例;
                            break;
                    }
                }
                // Other code types, a failed parse or no matching master entry leave the raw drug
                // code as the label.
                if (string.IsNullOrEmpty(str))
                {
                    str = model.薬品コード;
                }
                return $"        {str} {model.用量}{model.単位名}";
            }
        }

        public override string Selected
            => $"{model.EditData.名称} {model.EditData.処方せんに記載の使用量}{model.EditData.数量単位}";

        /// <summary>
        /// 検証
        /// </summary>
        private void Validate()
        {
            ClearError("薬品");
            // A code of 0 means no drug has been chosen.
            if (model.EditData.Code == 0)
            {
                SetError("使用薬を選択してください", "薬品");
            }
        }

        protected override void ExecuteEdit()
        {
            using (var dialog = createDialog())
            {
                //モデルデータを画面に反映させる
                dialog.LoadFromModel(model.EditData);
                //ダイアログを表示
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    //OKが押されたらモデルに反映
                    dialog.SaveToModel(model.EditData);
                    // Reached only on OK, so a cancelled dialog leaves EditData and the error
                    // unchanged.
                    OnPropertyChanged("Selected");
                    Validate();
                }
            }
            
        }
    }
}
