using System;
using System.Windows.Forms;

namespace GconApp
{
    partial class Form2
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.GroupBox gbSaveLoc;
        private System.Windows.Forms.RadioButton rbFolder;
        private System.Windows.Forms.RadioButton rbApp;
        private System.Windows.Forms.RadioButton rbSource;
        private System.Windows.Forms.Button btnSelectFolder;
        private System.Windows.Forms.TextBox txtFolder;
        private System.Windows.Forms.GroupBox gbBehavior;
        private System.Windows.Forms.CheckBox chkDeleteSource;
        private System.Windows.Forms.CheckBox chkClipWatchSetting;
        private System.Windows.Forms.CheckBox chkTopMost;
        private System.Windows.Forms.CheckBox chkSilent;
        private System.Windows.Forms.GroupBox gbFile;
        private System.Windows.Forms.CheckBox chkTransPerImg;
        private System.Windows.Forms.CheckBox chkKeepDate;
        private System.Windows.Forms.CheckBox chkAddSuffixS;
        private System.Windows.Forms.CheckBox chkOverwrite;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnClose = new Button();
            this.gbSaveLoc = new GroupBox();
            this.btnSelectFolder = new Button();
            this.txtFolder = new TextBox();
            this.rbFolder = new RadioButton();
            this.rbApp = new RadioButton();
            this.rbSource = new RadioButton();
            this.gbBehavior = new GroupBox();
            this.chkDeleteSource = new CheckBox();
            this.chkClipWatchSetting = new CheckBox();
            this.chkTopMost = new CheckBox();
            this.chkSilent = new CheckBox();
            this.gbFile = new GroupBox();
            this.chkTransPerImg = new CheckBox();
            this.chkKeepDate = new CheckBox();
            this.chkAddSuffixS = new CheckBox();
            this.chkOverwrite = new CheckBox();
            this.gbSaveLoc.SuspendLayout();
            this.gbBehavior.SuspendLayout();
            this.gbFile.SuspendLayout();
            this.SuspendLayout();

            // btnClose
            this.btnClose.Location = new System.Drawing.Point(237, 390);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 25);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);

            // gbSaveLoc
            this.gbSaveLoc.Controls.Add(this.btnSelectFolder);
            this.gbSaveLoc.Controls.Add(this.txtFolder);
            this.gbSaveLoc.Controls.Add(this.rbFolder);
            this.gbSaveLoc.Controls.Add(this.rbApp);
            this.gbSaveLoc.Controls.Add(this.rbSource);
            this.gbSaveLoc.Location = new System.Drawing.Point(12, 12);
            this.gbSaveLoc.Name = "gbSaveLoc";
            this.gbSaveLoc.Size = new System.Drawing.Size(300, 115);
            this.gbSaveLoc.TabIndex = 1;
            this.gbSaveLoc.TabStop = false;
            this.gbSaveLoc.Text = "変換後ファイル保存先";

            // btnSelectFolder
            this.btnSelectFolder.Enabled = false;
            this.btnSelectFolder.Location = new System.Drawing.Point(219, 82);
            this.btnSelectFolder.Name = "btnSelectFolder";
            this.btnSelectFolder.Size = new System.Drawing.Size(75, 23);
            this.btnSelectFolder.TabIndex = 4;
            this.btnSelectFolder.Text = "フォルダ選択";
            this.btnSelectFolder.UseVisualStyleBackColor = true;
            this.btnSelectFolder.Click += new EventHandler(this.btnSelectFolder_Click);

            // txtFolder
            this.txtFolder.Enabled = false;
            this.txtFolder.Location = new System.Drawing.Point(34, 83);
            this.txtFolder.Name = "txtFolder";
            this.txtFolder.ReadOnly = true;
            this.txtFolder.Size = new System.Drawing.Size(179, 23);
            this.txtFolder.TabIndex = 3;

            // rbFolder
            this.rbFolder.AutoSize = true;
            this.rbFolder.Location = new System.Drawing.Point(16, 62);
            this.rbFolder.Name = "rbFolder";
            this.rbFolder.Size = new System.Drawing.Size(124, 19);
            this.rbFolder.TabIndex = 2;
            this.rbFolder.Text = "保存先フォルダ指定";
            this.rbFolder.UseVisualStyleBackColor = true;
            this.rbFolder.CheckedChanged += new EventHandler(this.rbFolder_CheckedChanged);

            // rbApp
            this.rbApp.AutoSize = true;
            this.rbApp.Location = new System.Drawing.Point(16, 40);
            this.rbApp.Name = "rbApp";
            this.rbApp.Size = new System.Drawing.Size(161, 19);
            this.rbApp.TabIndex = 1;
            this.rbApp.Text = "アプリケーションと同じ場所";
            this.rbApp.UseVisualStyleBackColor = true;

            // rbSource
            this.rbSource.AutoSize = true;
            this.rbSource.Checked = true;
            this.rbSource.Location = new System.Drawing.Point(16, 18);
            this.rbSource.Name = "rbSource";
            this.rbSource.Size = new System.Drawing.Size(155, 19);
            this.rbSource.TabIndex = 0;
            this.rbSource.TabStop = true;
            this.rbSource.Text = "変換元ファイルと同じ場所";
            this.rbSource.UseVisualStyleBackColor = true;

            // gbBehavior
            this.gbBehavior.Controls.Add(this.chkDeleteSource);
            this.gbBehavior.Controls.Add(this.chkClipWatchSetting);
            this.gbBehavior.Controls.Add(this.chkTopMost);
            this.gbBehavior.Controls.Add(this.chkSilent);
            this.gbBehavior.Location = new System.Drawing.Point(12, 133);
            this.gbBehavior.Name = "gbBehavior";
            this.gbBehavior.Size = new System.Drawing.Size(300, 115);
            this.gbBehavior.TabIndex = 2;
            this.gbBehavior.TabStop = false;
            this.gbBehavior.Text = "動作設定";

            // chkDeleteSource
            this.chkDeleteSource.AutoSize = true;
            this.chkDeleteSource.Location = new System.Drawing.Point(16, 84);
            this.chkDeleteSource.Name = "chkDeleteSource";
            this.chkDeleteSource.Size = new System.Drawing.Size(193, 19);
            this.chkDeleteSource.TabIndex = 3;
            this.chkDeleteSource.Text = "元ファイルを削除する（ゴミ箱へ）";
            this.chkDeleteSource.UseVisualStyleBackColor = true;

            // chkClipWatchSetting
            this.chkClipWatchSetting.AutoSize = true;
            this.chkClipWatchSetting.Location = new System.Drawing.Point(16, 62);
            this.chkClipWatchSetting.Name = "chkClipWatchSetting";
            this.chkClipWatchSetting.Size = new System.Drawing.Size(142, 19);
            this.chkClipWatchSetting.TabIndex = 2;
            this.chkClipWatchSetting.Text = "クリップボードを監視する";
            this.chkClipWatchSetting.UseVisualStyleBackColor = true;

            // chkTopMost
            this.chkTopMost.AutoSize = true;
            this.chkTopMost.Location = new System.Drawing.Point(16, 40);
            this.chkTopMost.Name = "chkTopMost";
            this.chkTopMost.Size = new System.Drawing.Size(142, 19);
            this.chkTopMost.TabIndex = 1;
            this.chkTopMost.Text = "常に最前面に表示する";
            this.chkTopMost.UseVisualStyleBackColor = true;

            // chkSilent
            this.chkSilent.AutoSize = true;
            this.chkSilent.Location = new System.Drawing.Point(16, 18);
            this.chkSilent.Name = "chkSilent";
            this.chkSilent.Size = new System.Drawing.Size(144, 19);
            this.chkSilent.TabIndex = 0;
            this.chkSilent.Text = "ダイアログを表示しない";
            this.chkSilent.UseVisualStyleBackColor = true;

            // gbFile
            this.gbFile.Controls.Add(this.chkTransPerImg);
            this.gbFile.Controls.Add(this.chkKeepDate);
            this.gbFile.Controls.Add(this.chkAddSuffixS);
            this.gbFile.Controls.Add(this.chkOverwrite);
            this.gbFile.Location = new System.Drawing.Point(12, 254);
            this.gbFile.Name = "gbFile";
            this.gbFile.Size = new System.Drawing.Size(300, 115);
            this.gbFile.TabIndex = 3;
            this.gbFile.TabStop = false;
            this.gbFile.Text = "変換ファイル設定";

            // chkTransPerImg
            this.chkTransPerImg.AutoSize = true;
            this.chkTransPerImg.Location = new System.Drawing.Point(16, 84);
            this.chkTransPerImg.Name = "chkTransPerImg";
            this.chkTransPerImg.Size = new System.Drawing.Size(133, 19);
            this.chkTransPerImg.TabIndex = 3;
            this.chkTransPerImg.Text = "画像ごとに透過色指定";
            this.chkTransPerImg.UseVisualStyleBackColor = true;

            // chkKeepDate
            this.chkKeepDate.AutoSize = true;
            this.chkKeepDate.Location = new System.Drawing.Point(16, 62);
            this.chkKeepDate.Name = "chkKeepDate";
            this.chkKeepDate.Size = new System.Drawing.Size(125, 19);
            this.chkKeepDate.TabIndex = 2;
            this.chkKeepDate.Text = "元ファイル日付で作成";
            this.chkKeepDate.UseVisualStyleBackColor = true;

            // chkAddSuffixS
            this.chkAddSuffixS.AutoSize = true;
            this.chkAddSuffixS.Location = new System.Drawing.Point(16, 40);
            this.chkAddSuffixS.Name = "chkAddSuffixS";
            this.chkAddSuffixS.Size = new System.Drawing.Size(221, 19);
            this.chkAddSuffixS.TabIndex = 1;
            this.chkAddSuffixS.Text = "ファイル保存時にファイル名にsをつける";
            this.chkAddSuffixS.UseVisualStyleBackColor = true;

            // chkOverwrite
            this.chkOverwrite.AutoSize = true;
            this.chkOverwrite.Location = new System.Drawing.Point(16, 18);
            this.chkOverwrite.Name = "chkOverwrite";
            this.chkOverwrite.Size = new System.Drawing.Size(147, 19);
            this.chkOverwrite.TabIndex = 0;
            this.chkOverwrite.Text = "ファイル重複は上書きする";
            this.chkOverwrite.UseVisualStyleBackColor = true;

            // Form2
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(324, 423);
            this.Controls.Add(this.gbFile);
            this.Controls.Add(this.gbBehavior);
            this.Controls.Add(this.gbSaveLoc);
            this.Controls.Add(this.btnClose);
            this.Font = new System.Drawing.Font("Yu Gothic UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form2";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "設定";
            this.gbSaveLoc.ResumeLayout(false);
            this.gbSaveLoc.PerformLayout();
            this.gbBehavior.ResumeLayout(false);
            this.gbBehavior.PerformLayout();
            this.gbFile.ResumeLayout(false);
            this.gbFile.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
