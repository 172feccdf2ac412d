using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlnoLia
{
    partial class frmSessionData
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblSessionAuthor;
        private System.Windows.Forms.Label lblSessionPassword;
        private System.Windows.Forms.TextBox txtSessionAuthor;
        private System.Windows.Forms.TextBox txtSessionPassword;
        private System.Windows.Forms.Label lblAuthorLen;
        private System.Windows.Forms.Label lblPasswordLen;
        private System.Windows.Forms.Button btnAssert;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblSessionAuthor = new System.Windows.Forms.Label();
            this.lblSessionPassword = new System.Windows.Forms.Label();
            this.txtSessionAuthor = new System.Windows.Forms.TextBox();
            this.txtSessionPassword = new System.Windows.Forms.TextBox();
            this.lblAuthorLen = new System.Windows.Forms.Label();
            this.lblPasswordLen = new System.Windows.Forms.Label();
            this.btnAssert = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // lblSessionAuthor
            //
            this.lblSessionAuthor.AutoSize = true;
            this.lblSessionAuthor.Location = new System.Drawing.Point(21, 25);
            this.lblSessionAuthor.Name = "lblSessionAuthor";
            this.lblSessionAuthor.Size = new System.Drawing.Size(84, 13);
            this.lblSessionAuthor.TabIndex = 0;
            this.lblSessionAuthor.Text = "Session Author: ";
            //
            // lblSessionPassword
            //
            this.lblSessionPassword.AutoSize = true;
            this.lblSessionPassword.Location = new System.Drawing.Point(21, 105);
            this.lblSessionPassword.Name = "lblSessionPassword";
            this.lblSessionPassword.Size = new System.Drawing.Size(99, 13);
            this.lblSessionPassword.TabIndex = 1;
            this.lblSessionPassword.Text = "Session Password: ";
            //
            // txtSessionAuthor
            //
            this.txtSessionAuthor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, 
                 System.Drawing.FontStyle.Regular,
                 System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSessionAuthor.Location = new System.Drawing.Point(126, 22);
            this.txtSessionAuthor.MaxLength = 32;
            this.txtSessionAuthor.Name = "txtSessionAuthor";
            this.txtSessionAuthor.Size = new System.Drawing.Size(221, 21);
            this.txtSessionAuthor.TabIndex = 2;
            this.txtSessionAuthor.TextChanged += new System.EventHandler(this.txtSessionAuthor_TextChanged);
            this.txtSessionAuthor.Leave += new System.EventHandler(this.txtSessionAuthor_Leave);
            //
            // txtSessionPassword
            //
            this.txtSessionPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, 
                 System.Drawing.FontStyle.Regular, 
                 System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSessionPassword.Location = new System.Drawing.Point(126, 102);
            this.txtSessionPassword.MaxLength = 12;
            this.txtSessionPassword.Name = "txtSessionPassword";
            this.txtSessionPassword.PasswordChar = '*';
            this.txtSessionPassword.Size = new System.Drawing.Size(221, 22);
            this.txtSessionPassword.TabIndex = 3;
            this.txtSessionPassword.TextChanged += new System.EventHandler(this.txtSessionPassword_TextChanged);
            this.txtSessionPassword.Leave += new System.EventHandler(this.txtSessionPassword_Leave);
            //
            // lblAuthorLen
            //
            this.lblAuthorLen.AutoSize = true;
            this.lblAuthorLen.Location = new System.Drawing.Point(123, 60);
            this.lblAuthorLen.Name = "lblAuthorLen";
            this.lblAuthorLen.Size = new System.Drawing.Size(35, 13);
            this.lblAuthorLen.TabIndex = 4;
            this.lblAuthorLen.Text = "label1";
            //
            // lblPasswordLen
            //
            this.lblPasswordLen.AutoSize = true;
            this.lblPasswordLen.Location = new System.Drawing.Point(123, 141);
            this.lblPasswordLen.Name = "lblPasswordLen";
            this.lblPasswordLen.Size = new System.Drawing.Size(35, 13);
            this.lblPasswordLen.TabIndex = 5;
            this.lblPasswordLen.Text = "label1";
            //
            // btnAssert
            //
            this.btnAssert.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, 
                  System.Drawing.FontStyle.Bold, 
                  System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAssert.Location = new System.Drawing.Point(126, 184);
            this.btnAssert.Name = "btnAssert";
            this.btnAssert.Size = new System.Drawing.Size(221, 36);
            this.btnAssert.TabIndex = 6;
            this.btnAssert.Text = "&Assert author/password pair";
            this.btnAssert.UseVisualStyleBackColor = true;
            this.btnAssert.Click += new System.EventHandler(this.btnAssert_Click);
            //
            // frmSessionData
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(410, 232);
            this.Controls.Add(this.btnAssert);
            this.Controls.Add(this.lblPasswordLen);
            this.Controls.Add(this.lblAuthorLen);
            this.Controls.Add(this.txtSessionPassword);
            this.Controls.Add(this.txtSessionAuthor);
            this.Controls.Add(this.lblSessionPassword);
            this.Controls.Add(this.lblSessionAuthor);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSessionData";
            this.Text = "Session Data Dialog";
            this.Load += new System.EventHandler(this.frmSessionData_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmSessionData_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
