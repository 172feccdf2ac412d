namespace AlnoLia
{
    partial class frmPassword
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.grpBoxAuthor = new System.Windows.Forms.GroupBox();
            this.btnProceed = new System.Windows.Forms.Button();
            this.txtAuthor = new System.Windows.Forms.TextBox();
            this.lblAuthor = new System.Windows.Forms.Label();
            this.grpBoxSetPassword = new System.Windows.Forms.GroupBox();
            this.lblAuthorName = new System.Windows.Forms.Label();
            this.chkUnmaskPasswords = new System.Windows.Forms.CheckBox();
            this.btnSetPassword = new System.Windows.Forms.Button();
            this.txtConfirm = new System.Windows.Forms.TextBox();
            this.lblConfirm = new System.Windows.Forms.Label();
            this.txtNewPassword = new System.Windows.Forms.TextBox();
            this.lblPasswordNew = new System.Windows.Forms.Label();
            this.txtOldPassword = new System.Windows.Forms.TextBox();
            this.lblPasswordOld = new System.Windows.Forms.Label();
            this.lblAuthorInQuestion = new System.Windows.Forms.Label();
            this.grpBoxExistingAuthors = new System.Windows.Forms.GroupBox();
            this.lstExistingAuthors = new System.Windows.Forms.ListBox();
            this.lblExistingAuthors = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.grpBoxAuthor.SuspendLayout();
            this.grpBoxSetPassword.SuspendLayout();
            this.grpBoxExistingAuthors.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpBoxAuthor
            // 
            this.grpBoxAuthor.Controls.Add(this.btnProceed);
            this.grpBoxAuthor.Controls.Add(this.txtAuthor);
            this.grpBoxAuthor.Controls.Add(this.lblAuthor);
            this.grpBoxAuthor.Location = new System.Drawing.Point(12, 83);
            this.grpBoxAuthor.Name = "grpBoxAuthor";
            this.grpBoxAuthor.Size = new System.Drawing.Size(421, 103);
            this.grpBoxAuthor.TabIndex = 0;
            this.grpBoxAuthor.TabStop = false;
            this.grpBoxAuthor.Text = "Author's Name?";
            // 
            // btnProceed
            // 
            this.btnProceed.Location = new System.Drawing.Point(172, 74);
            this.btnProceed.Name = "btnProceed";
            this.btnProceed.Size = new System.Drawing.Size(75, 23);
            this.btnProceed.TabIndex = 2;
            this.btnProceed.Text = "&Proceed";
            this.btnProceed.UseVisualStyleBackColor = true;
            this.btnProceed.Click += new System.EventHandler(this.btnProceed_Click);
            // 
            // txtAuthor
            // 
            this.txtAuthor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtAuthor.Location = new System.Drawing.Point(63, 35);
            this.txtAuthor.MaxLength = 32;
            this.txtAuthor.Name = "txtAuthor";
            this.txtAuthor.Size = new System.Drawing.Size(327, 22);
            this.txtAuthor.TabIndex = 1;
            this.txtAuthor.TextChanged += new System.EventHandler(this.txtAuthor_TextChanged);
            // 
            // lblAuthor
            // 
            this.lblAuthor.AutoSize = true;
            this.lblAuthor.Location = new System.Drawing.Point(16, 38);
            this.lblAuthor.Name = "lblAuthor";
            this.lblAuthor.Size = new System.Drawing.Size(41, 13);
            this.lblAuthor.TabIndex = 0;
            this.lblAuthor.Text = "Author:";
            // 
            // grpBoxSetPassword
            // 
            this.grpBoxSetPassword.Controls.Add(this.lblAuthorName);
            this.grpBoxSetPassword.Controls.Add(this.chkUnmaskPasswords);
            this.grpBoxSetPassword.Controls.Add(this.btnSetPassword);
            this.grpBoxSetPassword.Controls.Add(this.txtConfirm);
            this.grpBoxSetPassword.Controls.Add(this.lblConfirm);
            this.grpBoxSetPassword.Controls.Add(this.txtNewPassword);
            this.grpBoxSetPassword.Controls.Add(this.lblPasswordNew);
            this.grpBoxSetPassword.Controls.Add(this.txtOldPassword);
            this.grpBoxSetPassword.Controls.Add(this.lblPasswordOld);
            this.grpBoxSetPassword.Controls.Add(this.lblAuthorInQuestion);
            this.grpBoxSetPassword.Location = new System.Drawing.Point(12, 192);
            this.grpBoxSetPassword.Name = "grpBoxSetPassword";
            this.grpBoxSetPassword.Size = new System.Drawing.Size(421, 200);
            this.grpBoxSetPassword.TabIndex = 1;
            this.grpBoxSetPassword.TabStop = false;
            this.grpBoxSetPassword.Text = "Set initial password, or change existing password";
            // 
            // lblAuthorName
            // 
            this.lblAuthorName.AutoSize = true;
            this.lblAuthorName.Location = new System.Drawing.Point(130, 27);
            this.lblAuthorName.Name = "lblAuthorName";
            this.lblAuthorName.Size = new System.Drawing.Size(0, 13);
            this.lblAuthorName.TabIndex = 9;
            // 
            // chkUnmaskPasswords
            // 
            this.chkUnmaskPasswords.AutoSize = true;
            this.chkUnmaskPasswords.Location = new System.Drawing.Point(129, 177);
            this.chkUnmaskPasswords.Name = "chkUnmaskPasswords";
            this.chkUnmaskPasswords.Size = new System.Drawing.Size(166, 17);
            this.chkUnmaskPasswords.TabIndex = 8;
            this.chkUnmaskPasswords.Text = "&Unmask password characters";
            this.chkUnmaskPasswords.UseVisualStyleBackColor = true;
            this.chkUnmaskPasswords.CheckedChanged += new System.EventHandler(this.chkUnmaskPasswords_CheckedChanged);
            // 
            // btnSetPassword
            // 
            this.btnSetPassword.Location = new System.Drawing.Point(133, 141);
            this.btnSetPassword.Name = "btnSetPassword";
            this.btnSetPassword.Size = new System.Drawing.Size(150, 23);
            this.btnSetPassword.TabIndex = 7;
            this.btnSetPassword.Text = "&Set password";
            this.btnSetPassword.UseVisualStyleBackColor = true;
            this.btnSetPassword.Click += new System.EventHandler(this.btnSetPassword_Click);
            // 
            // txtConfirm
            // 
            this.txtConfirm.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtConfirm.Location = new System.Drawing.Point(133, 106);
            this.txtConfirm.MaxLength = 12;
            this.txtConfirm.Name = "txtConfirm";
            this.txtConfirm.PasswordChar = '*';
            this.txtConfirm.Size = new System.Drawing.Size(150, 22);
            this.txtConfirm.TabIndex = 6;
            // 
            // lblConfirm
            // 
            this.lblConfirm.AutoSize = true;
            this.lblConfirm.Location = new System.Drawing.Point(79, 109);
            this.lblConfirm.Name = "lblConfirm";
            this.lblConfirm.Size = new System.Drawing.Size(48, 13);
            this.lblConfirm.TabIndex = 5;
            this.lblConfirm.Text = "Confirm: ";
            // 
            // txtNewPassword
            // 
            this.txtNewPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNewPassword.Location = new System.Drawing.Point(133, 77);
            this.txtNewPassword.MaxLength = 12;
            this.txtNewPassword.Name = "txtNewPassword";
            this.txtNewPassword.PasswordChar = '*';
            this.txtNewPassword.Size = new System.Drawing.Size(150, 22);
            this.txtNewPassword.TabIndex = 4;
            // 
            // lblPasswordNew
            // 
            this.lblPasswordNew.AutoSize = true;
            this.lblPasswordNew.Location = new System.Drawing.Point(43, 80);
            this.lblPasswordNew.Name = "lblPasswordNew";
            this.lblPasswordNew.Size = new System.Drawing.Size(84, 13);
            this.lblPasswordNew.TabIndex = 3;
            this.lblPasswordNew.Text = "New Password: ";
            // 
            // txtOldPassword
            // 
            this.txtOldPassword.Enabled = false;
            this.txtOldPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtOldPassword.Location = new System.Drawing.Point(133, 49);
            this.txtOldPassword.MaxLength = 12;
            this.txtOldPassword.Name = "txtOldPassword";
            this.txtOldPassword.PasswordChar = '*';
            this.txtOldPassword.Size = new System.Drawing.Size(150, 22);
            this.txtOldPassword.TabIndex = 2;
            // 
            // lblPasswordOld
            // 
            this.lblPasswordOld.AutoSize = true;
            this.lblPasswordOld.Enabled = false;
            this.lblPasswordOld.Location = new System.Drawing.Point(50, 52);
            this.lblPasswordOld.Name = "lblPasswordOld";
            this.lblPasswordOld.Size = new System.Drawing.Size(77, 13);
            this.lblPasswordOld.TabIndex = 1;
            this.lblPasswordOld.Text = "Old password: ";
            // 
            // lblAuthorInQuestion
            // 
            this.lblAuthorInQuestion.AutoSize = true;
            this.lblAuthorInQuestion.Location = new System.Drawing.Point(22, 27);
            this.lblAuthorInQuestion.Name = "lblAuthorInQuestion";
            this.lblAuthorInQuestion.Size = new System.Drawing.Size(93, 13);
            this.lblAuthorInQuestion.TabIndex = 0;
            this.lblAuthorInQuestion.Text = "Author of interest: ";
            // 
            // grpBoxExistingAuthors
            // 
            this.grpBoxExistingAuthors.Controls.Add(this.lstExistingAuthors);
            this.grpBoxExistingAuthors.Controls.Add(this.lblExistingAuthors);
            this.grpBoxExistingAuthors.Location = new System.Drawing.Point(12, 12);
            this.grpBoxExistingAuthors.Name = "grpBoxExistingAuthors";
            this.grpBoxExistingAuthors.Size = new System.Drawing.Size(421, 65);
            this.grpBoxExistingAuthors.TabIndex = 2;
            this.grpBoxExistingAuthors.TabStop = false;
            this.grpBoxExistingAuthors.Text = "Existing Authors";
            // 
            // lstExistingAuthors
            // 
            this.lstExistingAuthors.FormattingEnabled = true;
            this.lstExistingAuthors.Location = new System.Drawing.Point(218, 19);
            this.lstExistingAuthors.Name = "lstExistingAuthors";
            this.lstExistingAuthors.Size = new System.Drawing.Size(172, 43);
            this.lstExistingAuthors.Sorted = true;
            this.lstExistingAuthors.TabIndex = 1;
            this.lstExistingAuthors.SelectedIndexChanged += new System.EventHandler(this.lstExistingAuthors_SelectedIndexChanged);
            // 
            // lblExistingAuthors
            // 
            this.lblExistingAuthors.AutoSize = true;
            this.lblExistingAuthors.Location = new System.Drawing.Point(22, 30);
            this.lblExistingAuthors.Name = "lblExistingAuthors";
            this.lblExistingAuthors.Size = new System.Drawing.Size(149, 13);
            this.lblExistingAuthors.TabIndex = 0;
            this.lblExistingAuthors.Text = "Existing Passworded Authors: ";
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // frmPassword
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(445, 404);
            this.Controls.Add(this.grpBoxExistingAuthors);
            this.Controls.Add(this.grpBoxSetPassword);
            this.Controls.Add(this.grpBoxAuthor);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPassword";
            this.Text = "Password Author's Prayer Files";
            this.Load += new System.EventHandler(this.frmPassword_Load);
            this.grpBoxAuthor.ResumeLayout(false);
            this.grpBoxAuthor.PerformLayout();
            this.grpBoxSetPassword.ResumeLayout(false);
            this.grpBoxSetPassword.PerformLayout();
            this.grpBoxExistingAuthors.ResumeLayout(false);
            this.grpBoxExistingAuthors.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox grpBoxAuthor;
        private System.Windows.Forms.TextBox txtAuthor;
        private System.Windows.Forms.Label lblAuthor;
        private System.Windows.Forms.Button btnProceed;
        private System.Windows.Forms.GroupBox grpBoxSetPassword;
        private System.Windows.Forms.TextBox txtNewPassword;
        private System.Windows.Forms.Label lblPasswordNew;
        private System.Windows.Forms.TextBox txtOldPassword;
        private System.Windows.Forms.Label lblPasswordOld;
        private System.Windows.Forms.Label lblAuthorInQuestion;
        private System.Windows.Forms.TextBox txtConfirm;
        private System.Windows.Forms.Label lblConfirm;
        private System.Windows.Forms.CheckBox chkUnmaskPasswords;
        private System.Windows.Forms.Button btnSetPassword;
        private System.Windows.Forms.Label lblAuthorName;
        private System.Windows.Forms.GroupBox grpBoxExistingAuthors;
        private System.Windows.Forms.ListBox lstExistingAuthors;
        private System.Windows.Forms.Label lblExistingAuthors;
        private System.Windows.Forms.Timer timer1;
    }
}
