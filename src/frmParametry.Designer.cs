namespace PrzesunVAT
{
    partial class frmParametry
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbDataPrzesuniecia;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox cmbFiltrDataOdliczenia;
        private System.Windows.Forms.TextBox txtFiltrNumerDok;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chKolumnaNazwa;
        private System.Windows.Forms.CheckBox chKolumnaAdres;
        private System.Windows.Forms.CheckBox chKolumnaMiasto;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmParametry));
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chKolumnaNazwa = new System.Windows.Forms.CheckBox();
            this.chKolumnaAdres = new System.Windows.Forms.CheckBox();
            this.chKolumnaMiasto = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtFiltrNumerDok = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbFiltrDataOdliczenia = new System.Windows.Forms.ComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cmbDataPrzesuniecia = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(387, 39);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 26);
            this.cmdCancel.TabIndex = 4;
            this.cmdCancel.Text = "&Anuluj";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.CmdCancelClick);
            // 
            // cmdOK
            // 
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Location = new System.Drawing.Point(387, 12);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 26);
            this.cmdOK.TabIndex = 3;
            this.cmdOK.Text = "&OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.CmdOKClick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chKolumnaMiasto);
            this.groupBox1.Controls.Add(this.chKolumnaAdres);
            this.groupBox1.Controls.Add(this.chKolumnaNazwa);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(145, 93);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Widoczność kolumn";
            // 
            // chKolumnaNazwa
            // 
            this.chKolumnaNazwa.AutoSize = true;
            this.chKolumnaNazwa.Location = new System.Drawing.Point(17, 19);
            this.chKolumnaNazwa.Name = "chKolumnaNazwa";
            this.chKolumnaNazwa.Size = new System.Drawing.Size(59, 17);
            this.chKolumnaNazwa.TabIndex = 0;
            this.chKolumnaNazwa.Text = "Nazwa";
            this.chKolumnaNazwa.UseVisualStyleBackColor = true;
            // 
            // chKolumnaAdres
            // 
            this.chKolumnaAdres.AutoSize = true;
            this.chKolumnaAdres.Location = new System.Drawing.Point(17, 42);
            this.chKolumnaAdres.Name = "chKolumnaAdres";
            this.chKolumnaAdres.Size = new System.Drawing.Size(53, 17);
            this.chKolumnaAdres.TabIndex = 1;
            this.chKolumnaAdres.Text = "Adres";
            this.chKolumnaAdres.UseVisualStyleBackColor = true;
            // 
            // chKolumnaMiasto
            // 
            this.chKolumnaMiasto.AutoSize = true;
            this.chKolumnaMiasto.Location = new System.Drawing.Point(17, 65);
            this.chKolumnaMiasto.Name = "chKolumnaMiasto";
            this.chKolumnaMiasto.Size = new System.Drawing.Size(57, 17);
            this.chKolumnaMiasto.TabIndex = 2;
            this.chKolumnaMiasto.Text = "Miasto";
            this.chKolumnaMiasto.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Numer dokumentu:";
            // 
            // txtFiltrNumerDok
            // 
            this.txtFiltrNumerDok.Location = new System.Drawing.Point(106, 17);
            this.txtFiltrNumerDok.MaxLength = 20;
            this.txtFiltrNumerDok.Name = "txtFiltrNumerDok";
            this.txtFiltrNumerDok.Size = new System.Drawing.Size(106, 20);
            this.txtFiltrNumerDok.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cmbFiltrDataOdliczenia);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.txtFiltrNumerDok);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Location = new System.Drawing.Point(163, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(218, 93);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Wartości domyślne filtra";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 43);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Data odliczenia:";
            // 
            // cmbFiltrDataOdliczenia
            // 
            this.cmbFiltrDataOdliczenia.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFiltrDataOdliczenia.FormattingEnabled = true;
            this.cmbFiltrDataOdliczenia.Items.AddRange(new object[] {
                "-5 miesięcy",
                "-4 miesiące",
                "-3 miesiące",
                "-2 miesiące",
                "-1 miesiąc",
                "0",
                "+1 miesiąc",
                "+2 miesiące",
                "+3 miesiące",
                "+4 miesiące",
                "+5 miesięcy",
                "+6 miesięcy",
                "+7 miesięcy",
                "+8 miesięcy",
                "+9 miesięcy",
                "+10 miesięcy",
                "+11 miesięcy",
                "+13 miesięcy",
                "+14 miesięcy",
                "+15 miesięcy"});
            this.cmbFiltrDataOdliczenia.Location = new System.Drawing.Point(106, 40);
            this.cmbFiltrDataOdliczenia.Name = "cmbFiltrDataOdliczenia";
            this.cmbFiltrDataOdliczenia.Size = new System.Drawing.Size(106, 21);
            this.cmbFiltrDataOdliczenia.TabIndex = 1;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cmbDataPrzesuniecia);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Location = new System.Drawing.Point(12, 111);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(218, 58);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Przesunięcie VAT";
            // 
            // cmbDataPrzesuniecia
            // 
            this.cmbDataPrzesuniecia.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDataPrzesuniecia.FormattingEnabled = true;
            this.cmbDataPrzesuniecia.Items.AddRange(new object[] {
                "-5 miesięcy",
                "-4 miesiące",
                "-3 miesiące",
                "-2 miesiące",
                "-1 miesiąc",
                "0",
                "+1 miesiąc",
                "+2 miesiące",
                "+3 miesiące",
                "+4 miesiące",
                "+5 miesięcy",
                "+6 miesięcy",
                "+7 miesięcy",
                "+8 miesięcy",
                "+9 miesięcy",
                "+10 miesięcy",
                "+11 miesięcy",
                "+13 miesięcy",
                "+14 miesięcy",
                "+15 miesięcy"});
            this.cmbDataPrzesuniecia.Location = new System.Drawing.Point(106, 19);
            this.cmbDataPrzesuniecia.Name = "cmbDataPrzesuniecia";
            this.cmbDataPrzesuniecia.Size = new System.Drawing.Size(106, 21);
            this.cmbDataPrzesuniecia.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(95, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Data przesunięcia:";
            // 
            // frmParametry
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(470, 179);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmParametry";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Parametry";
            this.Load += new System.EventHandler(this.FrmParametryLoad);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
