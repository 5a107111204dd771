using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using RPPMAN.Models;
using RPPMAN.Records;

namespace RPPMAN.Views
{
    partial class 患者編集Control
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            RPPMAN.Records.Cレセプト特記事項List cレセプト特記事項List1 = new RPPMAN.Records.Cレセプト特記事項List();
            this.RadioButtonIs被保険者 = new System.Windows.Forms.RadioButton();
            this.lblPayrte1 = new System.Windows.Forms.Label();
            this.保険者番号TextBox = new RPPMAN.Views.Controls.IntTextBox();
            this.被保険者記号TextBox = new System.Windows.Forms.TextBox();
            this.RadioButtonIs被扶養者 = new System.Windows.Forms.RadioButton();
            this.被保険者番号TextBox = new System.Windows.Forms.TextBox();
            this.公費負担者1TextBox = new RPPMAN.Views.Controls.IntTextBox();
            this.フリガナTextBox = new System.Windows.Forms.TextBox();
            this.乳障母傷TextBox = new System.Windows.Forms.TextBox();
            this.氏名TextBox = new System.Windows.Forms.TextBox();
            this.公費受給者1TextBox = new RPPMAN.Views.Controls.IntTextBox();
            this.TelTextBox = new System.Windows.Forms.TextBox();
            this.住所1TextBox = new System.Windows.Forms.TextBox();
            this.住所2TextBox = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblKnpnam = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.RadioButtonIs女 = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.情報レベルComboBox = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.RadioButtonIs男 = new System.Windows.Forms.RadioButton();
            this.label年齢 = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label32 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.減免金額TextBox = new RPPMAN.Views.Controls.IntTextBox();
            this.減免割合TextBox = new RPPMAN.Views.Controls.IntTextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.減免区分ComboBox = new System.Windows.Forms.ComboBox();
            this.資格確認Label = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.枝番TextBox = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.自己負担限度額Label = new System.Windows.Forms.Label();
            this.多数回該当CheckBox = new System.Windows.Forms.CheckBox();
            this.一部負担金区分ComboBox = new System.Windows.Forms.ComboBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.一部負担金の割合TextBox = new RPPMAN.Views.Controls.DecimalTextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.公費負担割合1TextBox = new RPPMAN.Views.Controls.DecimalTextBox();
            this.公費負担割合1UnitLabel = new System.Windows.Forms.Label();
            this.公費負担割合1Label = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.公費負担割合2TextBox = new RPPMAN.Views.Controls.DecimalTextBox();
            this.公費負担割合2UnitLabel = new System.Windows.Forms.Label();
            this.公費負担割合2Label = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.公費受給者2TextBox = new RPPMAN.Views.Controls.IntTextBox();
            this.公費負担者2TextBox = new RPPMAN.Views.Controls.IntTextBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.公費負担割合3TextBox = new RPPMAN.Views.Controls.DecimalTextBox();
            this.公費負担割合3UnitLabel = new System.Windows.Forms.Label();
            this.公費負担割合3Label = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.公費受給者3TextBox = new RPPMAN.Views.Controls.IntTextBox();
            this.公費負担者3TextBox = new RPPMAN.Views.Controls.IntTextBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.公費負担割合4TextBox = new RPPMAN.Views.Controls.DecimalTextBox();
            this.公費負担割合4UnitLabel = new System.Windows.Forms.Label();
            this.公費負担割合4Label = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.公費受給者4TextBox = new RPPMAN.Views.Controls.IntTextBox();
            this.公費負担者4TextBox = new RPPMAN.Views.Controls.IntTextBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.レセプト特記事項Control1 = new RPPMAN.Views.Controls.レセプト特記事項Control();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label17 = new System.Windows.Forms.Label();
            this.生年月日TextBox = new RPPMAN.Views.Controls.和暦DateTimeControl();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.CommentTextBox = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // レセプト特記事項Control1
            // 
            this.レセプト特記事項Control1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.レセプト特記事項Control1.Location = new System.Drawing.Point(3, 15);
            this.レセプト特記事項Control1.Name = "レセプト特記事項Control1";
            this.レセプト特記事項Control1.Size = new System.Drawing.Size(219, 136);
            this.レセプト特記事項Control1.TabIndex = 0;
            this.レセプト特記事項Control1.Value = cレセプト特記事項List1;
            // 
            // RadioButtonIs被保険者
            // 
            this.RadioButtonIs被保険者.AutoSize = true;
            this.RadioButtonIs被保険者.Location = new System.Drawing.Point(3, 3);
            this.RadioButtonIs被保険者.Name = "RadioButtonIs被保険者";
            this.RadioButtonIs被保険者.Size = new System.Drawing.Size(71, 16);
            this.RadioButtonIs被保険者.TabIndex = 0;
            this.RadioButtonIs被保険者.TabStop = true;
            this.RadioButtonIs被保険者.Text = "被保険者";
            this.RadioButtonIs被保険者.CheckedChanged += new System.EventHandler(this.RadioButtonIs被保険者_CheckedChanged);
            this.RadioButtonIs被保険者.Validating += new System.ComponentModel.CancelEventHandler(this.RadioButtonIs被保険者_Validating);
            this.RadioButtonIs被保険者.Validated += new System.EventHandler(this.RadioButtonIs被保険者_Validated);
            // 
            // lblPayrte1
            // 
            this.lblPayrte1.Location = new System.Drawing.Point(173, 134);
            this.lblPayrte1.Name = "lblPayrte1";
            this.lblPayrte1.Size = new System.Drawing.Size(88, 24);
            this.lblPayrte1.TabIndex = 12;
            this.lblPayrte1.Text = "(通常3.0割)";
            this.lblPayrte1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // 保険者番号TextBox
            //
            this.保険者番号TextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.保険者番号TextBox.Location = new System.Drawing.Point(115, 14);
            this.保険者番号TextBox.MaxLength = 8;
            this.保険者番号TextBox.Name = "保険者番号TextBox";
            this.保険者番号TextBox.Size = new System.Drawing.Size(123, 19);
            this.保険者番号TextBox.TabIndex = 1;
            this.保険者番号TextBox.Value = 0;
            this.保険者番号TextBox.TextChanged += new System.EventHandler(this.保険者番号TextBox_TextChanged);
            this.保険者番号TextBox.Validating += new System.ComponentModel.CancelEventHandler(this.保険者番号TextBox_Validating);
            this.保険者番号TextBox.Validated += new System.EventHandler(this.保険者番号TextBox_Validated);
            //
            // 被保険者記号TextBox
            //
            this.被保険者記号TextBox.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.被保険者記号TextBox.Location = new System.Drawing.Point(115, 61);
            this.被保険者記号TextBox.MaxLength = 10;
            this.被保険者記号TextBox.Name = "被保険者記号TextBox";
            this.被保険者記号TextBox.Size = new System.Drawing.Size(123, 19);
            this.被保険者記号TextBox.TabIndex = 4;
            this.被保険者記号TextBox.Validating += new System.ComponentModel.CancelEventHandler(this.被保険者記号TextBox_Validating);
            this.被保険者記号TextBox.Validated += new System.EventHandler(this.被保険者記号TextBox_Validated);
            // 
            // RadioButtonIs被扶養者
            // 
            this.RadioButtonIs被扶養者.AutoSize = true;
            this.RadioButtonIs被扶養者.Location = new System.Drawing.Point(80, 3);
            this.RadioButtonIs被扶養者.Name = "RadioButtonIs被扶養者";
            this.RadioButtonIs被扶養者.Size = new System.Drawing.Size(71, 16);
            this.RadioButtonIs被扶養者.TabIndex = 1;
            this.RadioButtonIs被扶養者.TabStop = true;
            this.RadioButtonIs被扶養者.Text = "被扶養者";
            // 
            // 被保険者番号TextBox
            //
            this.被保険者番号TextBox.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.被保険者番号TextBox.Location = new System.Drawing.Point(114, 86);
            this.被保険者番号TextBox.MaxLength = 24;
            this.被保険者番号TextBox.Name = "被保険者番号TextBox";
            this.被保険者番号TextBox.Size = new System.Drawing.Size(123, 19);
            this.被保険者番号TextBox.TabIndex = 6;
            this.被保険者番号TextBox.Validating += new System.ComponentModel.CancelEventHandler(this.被保険者番号TextBox_Validating);
            this.被保険者番号TextBox.Validated += new System.EventHandler(this.被保険者番号TextBox_Validated);
            // 
            // 公費負担者1TextBox
            //
            this.公費負担者1TextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.公費負担者1TextBox.Location = new System.Drawing.Point(114, 18);
            this.公費負担者1TextBox.MaxLength = 8;
            this.公費負担者1TextBox.Name = "公費負担者1TextBox";
            this.公費負担者1TextBox.Size = new System.Drawing.Size(123, 19);
            this.公費負担者1TextBox.TabIndex = 1;
            this.公費負担者1TextBox.Value = 0;
            this.公費負担者1TextBox.TextChanged += new System.EventHandler(this.公費負担者1TextBox_TextChanged);
            this.公費負担者1TextBox.Validating += new System.ComponentModel.CancelEventHandler(this.公費負担者1TextBox_Validating);
            this.公費負担者1TextBox.Validated += new System.EventHandler(this.公費負担者1TextBox_Validated);
            //
            // フリガナTextBox
            //
            this.フリガナTextBox.ImeMode = System.Windows.Forms.ImeMode.KatakanaHalf;
            this.フリガナTextBox.Location = new System.Drawing.Point(76, 3);
            this.フリガナTextBox.MaxLength = 100;
            this.フリガナTextBox.Name = "フリガナTextBox";
            this.フリガナTextBox.Size = new System.Drawing.Size(152, 19);
            this.フリガナTextBox.TabIndex = 1;
            this.フリガナTextBox.ReadOnlyChanged += new System.EventHandler(this.フリガナTextBox_ReadOnlyChanged);
            this.フリガナTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.フリガナTextBox_Validating);
            this.フリガナTextBox.Validated += new System.EventHandler(this.フリガナTextBox_Validated);
            // 
            // 乳障母傷TextBox
            // 
            this.乳障母傷TextBox.Location = new System.Drawing.Point(114, 68);
            this.乳障母傷TextBox.MaxLength = 20;
            this.乳障母傷TextBox.Name = "乳障母傷TextBox";
            this.乳障母傷TextBox.Size = new System.Drawing.Size(123, 19);
            this.乳障母傷TextBox.TabIndex = 5;
            this.乳障母傷TextBox.Validating += new System.ComponentModel.CancelEventHandler(this.乳障母傷TextBox_Validating);
            this.乳障母傷TextBox.Validated += new System.EventHandler(this.乳障母傷TextBox_Validated);
            // 
            // 氏名TextBox
            //
            this.氏名TextBox.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.氏名TextBox.Location = new System.Drawing.Point(76, 28);
            this.氏名TextBox.MaxLength = 100;
            this.氏名TextBox.Name = "氏名TextBox";
            this.氏名TextBox.Size = new System.Drawing.Size(152, 19);
            this.氏名TextBox.TabIndex = 3;
            this.氏名TextBox.Validating += new System.ComponentModel.CancelEventHandler(this.氏名TextBox_Validating);
            this.氏名TextBox.Validated += new System.EventHandler(this.氏名TextBox_Validated);
            // 
            // 公費受給者1TextBox
            //
            this.公費受給者1TextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.公費受給者1TextBox.Location = new System.Drawing.Point(114, 43);
            this.公費受給者1TextBox.MaxLength = 7;
            this.公費受給者1TextBox.Name = "公費受給者1TextBox";
            this.公費受給者1TextBox.Size = new System.Drawing.Size(123, 19);
            this.公費受給者1TextBox.TabIndex = 3;
            this.公費受給者1TextBox.Value = 0;
            this.公費受給者1TextBox.Validating += new System.ComponentModel.CancelEventHandler(this.公費受給者1TextBox_Validating);
            this.公費受給者1TextBox.Validated += new System.EventHandler(this.公費受給者1TextBox_Validated);
            // 
            // TelTextBox
            //
            this.TelTextBox.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.TelTextBox.Location = new System.Drawing.Point(76, 100);
            this.TelTextBox.MaxLength = 12;
            this.TelTextBox.Name = "TelTextBox";
            this.TelTextBox.Size = new System.Drawing.Size(152, 19);
            this.TelTextBox.TabIndex = 11;
            this.TelTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.TelTextBox_Validating);
            this.TelTextBox.Validated += new System.EventHandler(this.TelTextBox_Validated);
            // 
            // 住所1TextBox
            //
            this.住所1TextBox.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.住所1TextBox.Location = new System.Drawing.Point(76, 125);
            this.住所1TextBox.MaxLength = 255;
            this.住所1TextBox.Name = "住所1TextBox";
            this.住所1TextBox.Size = new System.Drawing.Size(152, 19);
            this.住所1TextBox.TabIndex = 13;
            this.住所1TextBox.Validating += new System.ComponentModel.CancelEventHandler(this.住所1TextBox_Validating);
            this.住所1TextBox.Validated += new System.EventHandler(this.住所1TextBox_Validated);
            this.住所1TextBox.TextChanged += new System.EventHandler(this.住所1TextBox_TextChanged);
            // 
            // 住所2TextBox
            //
            this.住所2TextBox.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.住所2TextBox.Location = new System.Drawing.Point(76, 150);
            this.住所2TextBox.MaxLength = 255;
            this.住所2TextBox.Name = "住所2TextBox";
            this.住所2TextBox.Size = new System.Drawing.Size(152, 19);
            this.住所2TextBox.TabIndex = 15;
            this.住所2TextBox.Validating += new System.ComponentModel.CancelEventHandler(this.住所2TextBox_Validating);
            this.住所2TextBox.Validated += new System.EventHandler(this.住所2TextBox_Validated);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(77, 89);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(31, 12);
            this.label23.TabIndex = 5;
            this.label23.Text = "番号:";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.SystemColors.Control;
            this.label6.Location = new System.Drawing.Point(41, 17);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(67, 12);
            this.label6.TabIndex = 0;
            this.label6.Text = "保険者番号:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblKnpnam
            // 
            this.lblKnpnam.Location = new System.Drawing.Point(112, 40);
            this.lblKnpnam.Name = "lblKnpnam";
            this.lblKnpnam.Size = new System.Drawing.Size(125, 18);
            this.lblKnpnam.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(32, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "ﾌﾘｶﾞﾅ:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(31, 129);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(39, 12);
            this.label4.TabIndex = 12;
            this.label4.Text = "住所１:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(31, 153);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(39, 12);
            this.label5.TabIndex = 14;
            this.label5.Text = "住所２:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // RadioButtonIs女
            // 
            this.RadioButtonIs女.AutoSize = true;
            this.RadioButtonIs女.Location = new System.Drawing.Point(117, 53);
            this.RadioButtonIs女.Name = "RadioButtonIs女";
            this.RadioButtonIs女.Size = new System.Drawing.Size(35, 16);
            this.RadioButtonIs女.TabIndex = 6;
            this.RadioButtonIs女.TabStop = true;
            this.RadioButtonIs女.Text = "女";
            this.RadioButtonIs女.Validating += new System.ComponentModel.CancelEventHandler(this.RadioButtonIs女_Validating);
            this.RadioButtonIs女.Validated += new System.EventHandler(this.RadioButtonIs女_Validated);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(39, 31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(31, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "氏名:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(77, 64);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(31, 12);
            this.label3.TabIndex = 3;
            this.label3.Text = "記号:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(15, 103);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(55, 12);
            this.label7.TabIndex = 10;
            this.label7.Text = "電話番号:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(41, 46);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(67, 12);
            this.label12.TabIndex = 2;
            this.label12.Text = "受給者番号:";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(39, 55);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(31, 12);
            this.label14.TabIndex = 4;
            this.label14.Text = "性別:";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(15, 78);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(55, 12);
            this.label15.TabIndex = 7;
            this.label15.Text = "生年月日:";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(10, 207);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(60, 12);
            this.label16.TabIndex = 18;
            this.label16.Text = "情報レベル:";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // 情報レベルComboBox
            // 
            this.情報レベルComboBox.DisplayMember = "Label";
            this.情報レベルComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.情報レベルComboBox.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.情報レベルComboBox.Location = new System.Drawing.Point(76, 204);
            this.情報レベルComboBox.Name = "情報レベルComboBox";
            this.情報レベルComboBox.Size = new System.Drawing.Size(56, 20);
            this.情報レベルComboBox.TabIndex = 19;
            this.情報レベルComboBox.ValueMember = "Value";
            this.情報レベルComboBox.Validating += new System.ComponentModel.CancelEventHandler(this.情報レベルComboBox_Validating);
            this.情報レベルComboBox.Validated += new System.EventHandler(this.情報レベルComboBox_Validated);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(37, 71);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(73, 12);
            this.label8.TabIndex = 4;
            this.label8.Text = "乳・障・母・傷:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(42, 21);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(67, 12);
            this.label9.TabIndex = 0;
            this.label9.Text = "負担者番号:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // RadioButtonIs男
            // 
            this.RadioButtonIs男.AutoSize = true;
            this.RadioButtonIs男.Location = new System.Drawing.Point(76, 53);
            this.RadioButtonIs男.Name = "RadioButtonIs男";
            this.RadioButtonIs男.Size = new System.Drawing.Size(35, 16);
            this.RadioButtonIs男.TabIndex = 5;
            this.RadioButtonIs男.TabStop = true;
            this.RadioButtonIs男.Text = "男";
            // 
            // label年齢
            // 
            this.label年齢.AutoSize = true;
            this.label年齢.Location = new System.Drawing.Point(188, 78);
            this.label年齢.Name = "label年齢";
            this.label年齢.Size = new System.Drawing.Size(40, 12);
            this.label年齢.TabIndex = 9;
            this.label年齢.Text = "(???歳)";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // groupBox1
            // 
            this.groupBox1.AutoSize = true;
            this.groupBox1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox1.Controls.Add(this.label32);
            this.groupBox1.Controls.Add(this.label31);
            this.groupBox1.Controls.Add(this.label30);
            this.groupBox1.Controls.Add(this.label29);
            this.groupBox1.Controls.Add(this.減免金額TextBox);
            this.groupBox1.Controls.Add(this.減免割合TextBox);
            this.groupBox1.Controls.Add(this.label28);
            this.groupBox1.Controls.Add(this.減免区分ComboBox);
            this.groupBox1.Controls.Add(this.資格確認Label);
            this.groupBox1.Controls.Add(this.label27);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.枝番TextBox);
            this.groupBox1.Controls.Add(this.label18);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.自己負担限度額Label);
            this.groupBox1.Controls.Add(this.多数回該当CheckBox);
            this.groupBox1.Controls.Add(this.一部負担金区分ComboBox);
            this.groupBox1.Controls.Add(this.label26);
            this.groupBox1.Controls.Add(this.label25);
            this.groupBox1.Controls.Add(this.一部負担金の割合TextBox);
            this.groupBox1.Controls.Add(this.lblPayrte1);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.lblKnpnam);
            this.groupBox1.Controls.Add(this.label23);
            this.groupBox1.Controls.Add(this.被保険者番号TextBox);
            this.groupBox1.Controls.Add(this.保険者番号TextBox);
            this.groupBox1.Controls.Add(this.被保険者記号TextBox);
            this.groupBox1.Location = new System.Drawing.Point(234, 7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(267, 347);
            this.groupBox1.TabIndex = 22;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "医療保険";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(217, 288);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(17, 12);
            this.label32.TabIndex = 24;
            this.label32.Text = "％";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(217, 313);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(17, 12);
            this.label31.TabIndex = 27;
            this.label31.Text = "円";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(47, 313);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(55, 12);
            this.label30.TabIndex = 25;
            this.label30.Text = "減免金額:";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(50, 288);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(55, 12);
            this.label29.TabIndex = 22;
            this.label29.Text = "減免割合:";
            // 
            // 減免金額TextBox
            //
            this.減免金額TextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.減免金額TextBox.Location = new System.Drawing.Point(113, 310);
            this.減免金額TextBox.Name = "減免金額TextBox";
            this.減免金額TextBox.Size = new System.Drawing.Size(100, 19);
            this.減免金額TextBox.TabIndex = 26;
            this.減免金額TextBox.Value = 0;
            // 
            // 減免割合TextBox
            //
            this.減免割合TextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.減免割合TextBox.Location = new System.Drawing.Point(113, 285);
            this.減免割合TextBox.Name = "減免割合TextBox";
            this.減免割合TextBox.Size = new System.Drawing.Size(100, 19);
            this.減免割合TextBox.TabIndex = 23;
            this.減免割合TextBox.Value = 0;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(50, 262);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(55, 12);
            this.label28.TabIndex = 20;
            this.label28.Text = "減免区分:";
            // 
            // 減免区分ComboBox
            // 
            this.減免区分ComboBox.DisplayMember = "Label";
            this.減免区分ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.減免区分ComboBox.FormattingEnabled = true;
            this.減免区分ComboBox.Location = new System.Drawing.Point(113, 259);
            this.減免区分ComboBox.Name = "減免区分ComboBox";
            this.減免区分ComboBox.Size = new System.Drawing.Size(121, 20);
            this.減免区分ComboBox.TabIndex = 21;
            this.減免区分ComboBox.ValueMember = "Value";
            // 
            // 資格確認Label
            // 
            this.資格確認Label.Location = new System.Drawing.Point(112, 238);
            this.資格確認Label.Name = "資格確認Label";
            this.資格確認Label.Size = new System.Drawing.Size(125, 18);
            this.資格確認Label.TabIndex = 19;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(47, 238);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(55, 12);
            this.label27.TabIndex = 18;
            this.label27.Text = "資格確認:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(78, 114);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(31, 12);
            this.label10.TabIndex = 7;
            this.label10.Text = "枝番:";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // 枝番TextBox
            // 
            this.枝番TextBox.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.枝番TextBox.Location = new System.Drawing.Point(115, 111);
            this.枝番TextBox.MaxLength = 2;
            this.枝番TextBox.Name = "枝番TextBox";
            this.枝番TextBox.Size = new System.Drawing.Size(54, 19);
            this.枝番TextBox.TabIndex = 8;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(14, 215);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(91, 12);
            this.label18.TabIndex = 16;
            this.label18.Text = "自己負担限度額:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(17, 165);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(91, 12);
            this.label11.TabIndex = 13;
            this.label11.Text = "一部負担金区分:";
            // 
            // 自己負担限度額Label
            // 
            this.自己負担限度額Label.Location = new System.Drawing.Point(111, 215);
            this.自己負担限度額Label.Name = "自己負担限度額Label";
            this.自己負担限度額Label.Size = new System.Drawing.Size(125, 18);
            this.自己負担限度額Label.TabIndex = 17;
            // 
            // 多数回該当CheckBox
            // 
            this.多数回該当CheckBox.Location = new System.Drawing.Point(115, 188);
            this.多数回該当CheckBox.Name = "多数回該当CheckBox";
            this.多数回該当CheckBox.Size = new System.Drawing.Size(104, 24);
            this.多数回該当CheckBox.TabIndex = 15;
            this.多数回該当CheckBox.Text = "多数回該当";
            this.多数回該当CheckBox.UseVisualStyleBackColor = true;
            this.多数回該当CheckBox.CheckedChanged += new System.EventHandler(this.多数回該当CheckBoxCheckedChanged);
            // 
            // 一部負担金区分ComboBox
            // 
            this.一部負担金区分ComboBox.DisplayMember = "Label";
            this.一部負担金区分ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.一部負担金区分ComboBox.FormattingEnabled = true;
            this.一部負担金区分ComboBox.Location = new System.Drawing.Point(115, 162);
            this.一部負担金区分ComboBox.Name = "一部負担金区分ComboBox";
            this.一部負担金区分ComboBox.Size = new System.Drawing.Size(121, 20);
            this.一部負担金区分ComboBox.TabIndex = 14;
            this.一部負担金区分ComboBox.ValueMember = "Value";
            this.一部負担金区分ComboBox.SelectedIndexChanged += new System.EventHandler(this.一部負担金区分ComboBoxSelectedIndexChanged);
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(152, 140);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(17, 12);
            this.label26.TabIndex = 11;
            this.label26.Text = "割";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(7, 140);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(101, 12);
            this.label25.TabIndex = 9;
            this.label25.Text = "一部負担金の割合:";
            // 
            // 一部負担金の割合TextBox
            // 
            this.一部負担金の割合TextBox.ImeMode = ImeMode.Off;
            this.一部負担金の割合TextBox.Location = new System.Drawing.Point(115, 136);
            this.一部負担金の割合TextBox.MaxLength = 4;
            this.一部負担金の割合TextBox.Name = "一部負担金の割合TextBox";
            this.一部負担金の割合TextBox.Size = new System.Drawing.Size(32, 19);
            this.一部負担金の割合TextBox.TabIndex = 10;
            this.一部負担金の割合TextBox.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.一部負担金の割合TextBox.Validating += new System.ComponentModel.CancelEventHandler(this.一部負担金の割合TextBox_Validating);
            this.一部負担金の割合TextBox.Validated += new System.EventHandler(this.一部負担金の割合TextBox_Validated);
            // 
            // groupBox4
            // 
            this.groupBox4.AutoSize = true;
            this.groupBox4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox4.Controls.Add(this.公費負担割合1TextBox);
            this.groupBox4.Controls.Add(this.公費負担割合1UnitLabel);
            this.groupBox4.Controls.Add(this.公費負担割合1Label);
            this.groupBox4.Controls.Add(this.label9);
            this.groupBox4.Controls.Add(this.label12);
            this.groupBox4.Controls.Add(this.公費受給者1TextBox);
            this.groupBox4.Controls.Add(this.公費負担者1TextBox);
            this.groupBox4.Controls.Add(this.label8);
            this.groupBox4.Controls.Add(this.乳障母傷TextBox);
            this.groupBox4.Location = new System.Drawing.Point(234, 360);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(243, 130);
            this.groupBox4.TabIndex = 23;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "公費1";
            // 
            // 公費負担割合1TextBox
            // 
            this.公費負担割合1TextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.公費負担割合1TextBox.Location = new System.Drawing.Point(116, 93);
            this.公費負担割合1TextBox.MaxLength = 4;
            this.公費負担割合1TextBox.Name = "公費負担割合1TextBox";
            this.公費負担割合1TextBox.Size = new System.Drawing.Size(97, 19);
            this.公費負担割合1TextBox.TabIndex = 7;
            this.公費負担割合1TextBox.Value = new decimal(new int[] { 0, 0, 0, 0 });
            // 
            // 公費負担割合1UnitLabel
            // 
            this.公費負担割合1UnitLabel.AutoSize = true;
            this.公費負担割合1UnitLabel.Location = new System.Drawing.Point(217, 96);
            this.公費負担割合1UnitLabel.Name = "公費負担割合1UnitLabel";
            this.公費負担割合1UnitLabel.Size = new System.Drawing.Size(17, 12);
            this.公費負担割合1UnitLabel.TabIndex = 8;
            this.公費負担割合1UnitLabel.Text = "割";
            // 
            // 公費負担割合1Label
            // 
            this.公費負担割合1Label.AutoSize = true;
            this.公費負担割合1Label.Location = new System.Drawing.Point(50, 96);
            this.公費負担割合1Label.Name = "公費負担割合1Label";
            this.公費負担割合1Label.Size = new System.Drawing.Size(55, 12);
            this.公費負担割合1Label.TabIndex = 6;
            this.公費負担割合1Label.Text = "負担割合:";
            // 
            // groupBox5
            // 
            this.groupBox5.AutoSize = true;
            this.groupBox5.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox5.Controls.Add(this.公費負担割合2TextBox);
            this.groupBox5.Controls.Add(this.公費負担割合2UnitLabel);
            this.groupBox5.Controls.Add(this.公費負担割合2Label);
            this.groupBox5.Controls.Add(this.label13);
            this.groupBox5.Controls.Add(this.label19);
            this.groupBox5.Controls.Add(this.公費受給者2TextBox);
            this.groupBox5.Controls.Add(this.公費負担者2TextBox);
            this.groupBox5.Location = new System.Drawing.Point(234, 496);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(243, 105);
            this.groupBox5.TabIndex = 24;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "公費2";
            // 
            // 公費負担割合2TextBox
            // 
            this.公費負担割合2TextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.公費負担割合2TextBox.Location = new System.Drawing.Point(116, 68);
            this.公費負担割合2TextBox.MaxLength = 4;
            this.公費負担割合2TextBox.Name = "公費負担割合2TextBox";
            this.公費負担割合2TextBox.Size = new System.Drawing.Size(97, 19);
            this.公費負担割合2TextBox.TabIndex = 5;
            this.公費負担割合2TextBox.Value = new decimal(new int[] { 0, 0, 0, 0 });
            // 
            // 公費負担割合2UnitLabel
            // 
            this.公費負担割合2UnitLabel.AutoSize = true;
            this.公費負担割合2UnitLabel.Location = new System.Drawing.Point(217, 71);
            this.公費負担割合2UnitLabel.Name = "公費負担割合2UnitLabel";
            this.公費負担割合2UnitLabel.Size = new System.Drawing.Size(17, 12);
            this.公費負担割合2UnitLabel.TabIndex = 6;
            this.公費負担割合2UnitLabel.Text = "割";
            // 
            // 公費負担割合2Label
            // 
            this.公費負担割合2Label.AutoSize = true;
            this.公費負担割合2Label.Location = new System.Drawing.Point(50, 71);
            this.公費負担割合2Label.Name = "公費負担割合2Label";
            this.公費負担割合2Label.Size = new System.Drawing.Size(55, 12);
            this.公費負担割合2Label.TabIndex = 4;
            this.公費負担割合2Label.Text = "負担割合:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(42, 21);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(67, 12);
            this.label13.TabIndex = 0;
            this.label13.Text = "負担者番号:";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(41, 46);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(67, 12);
            this.label19.TabIndex = 2;
            this.label19.Text = "受給者番号:";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // 公費受給者2TextBox
            // 
            this.公費受給者2TextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.公費受給者2TextBox.Location = new System.Drawing.Point(114, 43);
            this.公費受給者2TextBox.MaxLength = 7;
            this.公費受給者2TextBox.Name = "公費受給者2TextBox";
            this.公費受給者2TextBox.Size = new System.Drawing.Size(123, 19);
            this.公費受給者2TextBox.TabIndex = 3;
            this.公費受給者2TextBox.Value = 0;
            this.公費受給者2TextBox.Validating += new System.ComponentModel.CancelEventHandler(this.公費受給者2TextBox_Validating);
            this.公費受給者2TextBox.Validated += new System.EventHandler(this.公費受給者2TextBox_Validated);
            // 
            // 公費負担者2TextBox
            // 
            this.公費負担者2TextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.公費負担者2TextBox.Location = new System.Drawing.Point(114, 18);
            this.公費負担者2TextBox.MaxLength = 8;
            this.公費負担者2TextBox.Name = "公費負担者2TextBox";
            this.公費負担者2TextBox.Size = new System.Drawing.Size(123, 19);
            this.公費負担者2TextBox.TabIndex = 1;
            this.公費負担者2TextBox.Value = 0;
            this.公費負担者2TextBox.TextChanged += new System.EventHandler(this.公費負担者2TextBox_TextChanged);
            this.公費負担者2TextBox.Validating += new System.ComponentModel.CancelEventHandler(this.公費負担者2TextBox_Validating);
            this.公費負担者2TextBox.Validated += new System.EventHandler(this.公費負担者2TextBox_Validated);
            // 
            // groupBox6
            // 
            this.groupBox6.AutoSize = true;
            this.groupBox6.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox6.Controls.Add(this.公費負担割合3TextBox);
            this.groupBox6.Controls.Add(this.公費負担割合3UnitLabel);
            this.groupBox6.Controls.Add(this.公費負担割合3Label);
            this.groupBox6.Controls.Add(this.label20);
            this.groupBox6.Controls.Add(this.label21);
            this.groupBox6.Controls.Add(this.公費受給者3TextBox);
            this.groupBox6.Controls.Add(this.公費負担者3TextBox);
            this.groupBox6.Location = new System.Drawing.Point(234, 607);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(243, 105);
            this.groupBox6.TabIndex = 25;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "公費3";
            // 
            // 公費負担割合3TextBox
            // 
            this.公費負担割合3TextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.公費負担割合3TextBox.Location = new System.Drawing.Point(116, 68);
            this.公費負担割合3TextBox.MaxLength = 4;
            this.公費負担割合3TextBox.Name = "公費負担割合3TextBox";
            this.公費負担割合3TextBox.Size = new System.Drawing.Size(97, 19);
            this.公費負担割合3TextBox.TabIndex = 5;
            this.公費負担割合3TextBox.Value = new decimal(new int[] { 0, 0, 0, 0 });
            // 
            // 公費負担割合3UnitLabel
            // 
            this.公費負担割合3UnitLabel.AutoSize = true;
            this.公費負担割合3UnitLabel.Location = new System.Drawing.Point(217, 71);
            this.公費負担割合3UnitLabel.Name = "公費負担割合3UnitLabel";
            this.公費負担割合3UnitLabel.Size = new System.Drawing.Size(17, 12);
            this.公費負担割合3UnitLabel.TabIndex = 6;
            this.公費負担割合3UnitLabel.Text = "割";
            // 
            // 公費負担割合3Label
            // 
            this.公費負担割合3Label.AutoSize = true;
            this.公費負担割合3Label.Location = new System.Drawing.Point(50, 71);
            this.公費負担割合3Label.Name = "公費負担割合3Label";
            this.公費負担割合3Label.Size = new System.Drawing.Size(55, 12);
            this.公費負担割合3Label.TabIndex = 4;
            this.公費負担割合3Label.Text = "負担割合:";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(40, 21);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(67, 12);
            this.label20.TabIndex = 0;
            this.label20.Text = "負担者番号:";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(41, 46);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(67, 12);
            this.label21.TabIndex = 2;
            this.label21.Text = "受給者番号:";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // 公費受給者3TextBox
            // 
            this.公費受給者3TextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.公費受給者3TextBox.Location = new System.Drawing.Point(114, 43);
            this.公費受給者3TextBox.MaxLength = 7;
            this.公費受給者3TextBox.Name = "公費受給者3TextBox";
            this.公費受給者3TextBox.Size = new System.Drawing.Size(123, 19);
            this.公費受給者3TextBox.TabIndex = 3;
            this.公費受給者3TextBox.Value = 0;
            this.公費受給者3TextBox.Validating += new System.ComponentModel.CancelEventHandler(this.公費受給者3TextBox_Validating);
            this.公費受給者3TextBox.Validated += new System.EventHandler(this.公費受給者3TextBox_Validated);
            // 
            // 公費負担者3TextBox
            // 
            this.公費負担者3TextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.公費負担者3TextBox.Location = new System.Drawing.Point(114, 18);
            this.公費負担者3TextBox.MaxLength = 8;
            this.公費負担者3TextBox.Name = "公費負担者3TextBox";
            this.公費負担者3TextBox.Size = new System.Drawing.Size(123, 19);
            this.公費負担者3TextBox.TabIndex = 1;
            this.公費負担者3TextBox.Value = 0;
            this.公費負担者3TextBox.TextChanged += new System.EventHandler(this.公費負担者3TextBox_TextChanged);
            this.公費負担者3TextBox.Validating += new System.ComponentModel.CancelEventHandler(this.公費負担者3TextBox_Validating);
            this.公費負担者3TextBox.Validated += new System.EventHandler(this.公費負担者3TextBox_Validated);
            // 
            // groupBox7
            // 
            this.groupBox7.AutoSize = true;
            this.groupBox7.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox7.Controls.Add(this.公費負担割合4TextBox);
            this.groupBox7.Controls.Add(this.公費負担割合4UnitLabel);
            this.groupBox7.Controls.Add(this.公費負担割合4Label);
            this.groupBox7.Controls.Add(this.label22);
            this.groupBox7.Controls.Add(this.label24);
            this.groupBox7.Controls.Add(this.公費受給者4TextBox);
            this.groupBox7.Controls.Add(this.公費負担者4TextBox);
            this.groupBox7.Location = new System.Drawing.Point(234, 718);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(243, 105);
            this.groupBox7.TabIndex = 26;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "公費4";
            // 
            // 公費負担割合4TextBox
            // 
            this.公費負担割合4TextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.公費負担割合4TextBox.Location = new System.Drawing.Point(116, 68);
            this.公費負担割合4TextBox.MaxLength = 4;
            this.公費負担割合4TextBox.Name = "公費負担割合4TextBox";
            this.公費負担割合4TextBox.Size = new System.Drawing.Size(97, 19);
            this.公費負担割合4TextBox.TabIndex = 5;
            this.公費負担割合4TextBox.Value = new decimal(new int[] { 0, 0, 0, 0 });
            // 
            // 公費負担割合4UnitLabel
            // 
            this.公費負担割合4UnitLabel.AutoSize = true;
            this.公費負担割合4UnitLabel.Location = new System.Drawing.Point(217, 71);
            this.公費負担割合4UnitLabel.Name = "公費負担割合4UnitLabel";
            this.公費負担割合4UnitLabel.Size = new System.Drawing.Size(17, 12);
            this.公費負担割合4UnitLabel.TabIndex = 6;
            this.公費負担割合4UnitLabel.Text = "割";
            // 
            // 公費負担割合4Label
            // 
            this.公費負担割合4Label.AutoSize = true;
            this.公費負担割合4Label.Location = new System.Drawing.Point(50, 71);
            this.公費負担割合4Label.Name = "公費負担割合4Label";
            this.公費負担割合4Label.Size = new System.Drawing.Size(55, 12);
            this.公費負担割合4Label.TabIndex = 4;
            this.公費負担割合4Label.Text = "負担割合:";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(40, 18);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(67, 12);
            this.label22.TabIndex = 0;
            this.label22.Text = "負担者番号:";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(39, 46);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(67, 12);
            this.label24.TabIndex = 2;
            this.label24.Text = "受給者番号:";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // 公費受給者4TextBox
            // 
            this.公費受給者4TextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.公費受給者4TextBox.Location = new System.Drawing.Point(114, 43);
            this.公費受給者4TextBox.MaxLength = 7;
            this.公費受給者4TextBox.Name = "公費受給者4TextBox";
            this.公費受給者4TextBox.Size = new System.Drawing.Size(123, 19);
            this.公費受給者4TextBox.TabIndex = 3;
            this.公費受給者4TextBox.Value = 0;
            this.公費受給者4TextBox.Validating += new System.ComponentModel.CancelEventHandler(this.公費受給者4TextBox_Validating);
            this.公費受給者4TextBox.Validated += new System.EventHandler(this.公費受給者4TextBox_Validated);
            // 
            // 公費負担者4TextBox
            // 
            this.公費負担者4TextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.公費負担者4TextBox.Location = new System.Drawing.Point(114, 18);
            this.公費負担者4TextBox.MaxLength = 8;
            this.公費負担者4TextBox.Name = "公費負担者4TextBox";
            this.公費負担者4TextBox.Size = new System.Drawing.Size(123, 19);
            this.公費負担者4TextBox.TabIndex = 1;
            this.公費負担者4TextBox.Value = 0;
            this.公費負担者4TextBox.TextChanged += new System.EventHandler(this.公費負担者4TextBox_TextChanged);
            this.公費負担者4TextBox.Validating += new System.ComponentModel.CancelEventHandler(this.公費負担者4TextBox_Validating);
            this.公費負担者4TextBox.Validated += new System.EventHandler(this.公費負担者4TextBox_Validated);
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.レセプト特記事項Control1);
            this.groupBox8.Location = new System.Drawing.Point(3, 230);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(225, 154);
            this.groupBox8.TabIndex = 20;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "特記事項";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.RadioButtonIs被扶養者);
            this.panel1.Controls.Add(this.RadioButtonIs被保険者);
            this.panel1.Location = new System.Drawing.Point(76, 179);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(152, 19);
            this.panel1.TabIndex = 17;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(39, 184);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(31, 12);
            this.label17.TabIndex = 16;
            this.label17.Text = "区分:";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // 生年月日TextBox
            //
            this.生年月日TextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.生年月日TextBox.IsInputEra = true;
            this.生年月日TextBox.Location = new System.Drawing.Point(76, 75);
            this.生年月日TextBox.MaxLength = 9;
            this.生年月日TextBox.Mode = RPPMAN.Views.Controls.和暦DateTimeControl.Modes.Date;
            this.生年月日TextBox.Name = "生年月日TextBox";
            this.生年月日TextBox.Size = new System.Drawing.Size(106, 19);
            this.生年月日TextBox.TabIndex = 8;
            this.生年月日TextBox.Value = new System.DateTime(((long)(0)));
            this.生年月日TextBox.TextChanged += new System.EventHandler(this.生年月日TextBox_TextChanged);
            this.生年月日TextBox.Validating += new System.ComponentModel.CancelEventHandler(this.生年月日TextBox_Validating);
            this.生年月日TextBox.Validated += new System.EventHandler(this.生年月日TextBox_Validated);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.CommentTextBox);
            this.groupBox2.Location = new System.Drawing.Point(3, 390);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(225, 433);
            this.groupBox2.TabIndex = 21;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "メモ";
            // 
            // CommentTextBox
            // 
            this.CommentTextBox.AcceptsReturn = true;
            this.CommentTextBox.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.CommentTextBox.Location = new System.Drawing.Point(6, 18);
            this.CommentTextBox.Multiline = true;
            this.CommentTextBox.Name = "CommentTextBox";
            this.CommentTextBox.Size = new System.Drawing.Size(213, 397);
            this.CommentTextBox.TabIndex = 0;
            // 
            // 患者編集Control
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox8);
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.生年月日TextBox);
            this.Controls.Add(this.label年齢);
            this.Controls.Add(this.フリガナTextBox);
            this.Controls.Add(this.氏名TextBox);
            this.Controls.Add(this.TelTextBox);
            this.Controls.Add(this.住所1TextBox);
            this.Controls.Add(this.住所2TextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.RadioButtonIs女);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.情報レベルComboBox);
            this.Controls.Add(this.RadioButtonIs男);
            this.Name = "患者編集Control";
            this.Size = new System.Drawing.Size(517, 835);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Label label18;
        private CheckBox 多数回該当CheckBox;
        private Label 自己負担限度額Label;
        private Label label11;
        private ComboBox 一部負担金区分ComboBox;
        private RadioButton RadioButtonIs被保険者;
        private Label lblPayrte1;
        private RPPMAN.Views.Controls.IntTextBox 保険者番号TextBox;
        private TextBox 被保険者記号TextBox;
        private RadioButton RadioButtonIs被扶養者;
        private TextBox 被保険者番号TextBox;
        private RPPMAN.Views.Controls.IntTextBox 公費負担者1TextBox;
        private TextBox フリガナTextBox;
        private TextBox 乳障母傷TextBox;
        private TextBox 氏名TextBox;
        private RPPMAN.Views.Controls.IntTextBox 公費受給者1TextBox;
        private TextBox TelTextBox;
        private TextBox 住所1TextBox;
        private TextBox 住所2TextBox;
        private Label label23;
        private Label label6;
        private Label lblKnpnam;
        private Label label1;
        private Label label4;
        private Label label5;
        private RadioButton RadioButtonIs女;
        private Controls.DecimalTextBox 一部負担金の割合TextBox;
        private Label label2;
        private Label label3;
        private Label label7;
        private Label label12;
        private Label label14;
        private Label label15;
        private Label label16;
        private ComboBox 情報レベルComboBox;
        private Label label8;
        private Label label9;
        private RadioButton RadioButtonIs男;
        private Label label年齢;
        private ErrorProvider errorProvider1;
        private Controls.和暦DateTimeControl 生年月日TextBox;
        private GroupBox groupBox1;
        private GroupBox groupBox4;
        private GroupBox groupBox5;
        private Label label13;
        private Label label19;
        private RPPMAN.Views.Controls.IntTextBox 公費受給者2TextBox;
        private RPPMAN.Views.Controls.IntTextBox 公費負担者2TextBox;
        private GroupBox groupBox7;
        private Label label22;
        private Label label24;
        private RPPMAN.Views.Controls.IntTextBox 公費受給者4TextBox;
        private RPPMAN.Views.Controls.IntTextBox 公費負担者4TextBox;
        private GroupBox groupBox6;
        private Label label20;
        private Label label21;
        private RPPMAN.Views.Controls.IntTextBox 公費受給者3TextBox;
        private RPPMAN.Views.Controls.IntTextBox 公費負担者3TextBox;
        private Label label25;
        private Label label26;
        private GroupBox groupBox8;
        private Controls.レセプト特記事項Control レセプト特記事項Control1;
        private Label label17;
        private Panel panel1;
        private GroupBox groupBox2;
        private TextBox CommentTextBox;
        private Label label10;
        private TextBox 枝番TextBox;
        private Label 資格確認Label;
        private Label label27;
        private Label label28;
        private ComboBox 減免区分ComboBox;
        private Label label31;
        private Label label30;
        private Label label29;
        private RPPMAN.Views.Controls.IntTextBox 減免金額TextBox;
        private RPPMAN.Views.Controls.IntTextBox 減免割合TextBox;
        private Label label32;
        private Label 公費負担割合1UnitLabel;
        private Label 公費負担割合1Label;
        private Controls.DecimalTextBox 公費負担割合1TextBox;
        private Controls.DecimalTextBox 公費負担割合4TextBox;
        private Label 公費負担割合4UnitLabel;
        private Label 公費負担割合4Label;
        private Controls.DecimalTextBox 公費負担割合3TextBox;
        private Label 公費負担割合3UnitLabel;
        private Label 公費負担割合3Label;
        private Controls.DecimalTextBox 公費負担割合2TextBox;
        private Label 公費負担割合2UnitLabel;
        private Label 公費負担割合2Label;
    }
}
