using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;

namespace Drarotra.Dialogs.DidYouKnow
{
	/// <summary>
	/// Full-featured Did You Know dialog.
	/// </summary>
	public class clsDidYouKnow
		: System.Windows.Forms.Form
	{

        #region Form Objects
        private System.Windows.Forms.TextBox tip;
        private System.Windows.Forms.Button btnPrev;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnRewind;
        private System.Windows.Forms.Button btnFastForward;
        #endregion

        #region Form Global Variables.
        private string[] arrFacts;
        /// <summary>
        /// index always stays within 0..arrFacts.Length - 1. Every handler checks or sets it before
        /// indexing.
        /// </summary>
        private int index;
        private Image _dykBgImg;
        private string _dykIconPath;
        #endregion

        #region Constructor
        public clsDidYouKnow()
        {
            this.Text = "Did You Know?";
            this.Size = new System.Drawing.Size(400, 250);
            // With ImageLayout.None, a background image set through dykBgImg is drawn at its
            // own size from the top-left corner.
            this.BackgroundImageLayout = ImageLayout.None;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;

            tip = new System.Windows.Forms.TextBox();
            tip.BackColor = System.Drawing.Color.White;
            tip.ForeColor = System.Drawing.Color.Black;
            tip.Multiline = true;
            // With the 400x250 form the box is 300x135.
            tip.Size = new System.Drawing.Size(Size.Width - 100, Size.Height - 115);
            tip.BorderStyle = System.Windows.Forms.BorderStyle.None;
            // The box sits at x = (400 - 300) / 2 + 20 = 70 and y = 250 - 135 - 80 = 35.
            tip.Location = new System.Drawing.Point((this.Width - tip.Width) / 2 + 20, this.Height - tip.Height - 80);
            tip.Font = new Font("Verdana", 10.0f, FontStyle.Regular);
            this.Controls.Add(tip);

            // Draw the buttons.
            btnRewind = new System.Windows.Forms.Button();
            btnRewind.Text = "<<";
            btnRewind.Width = 40;
            btnPrev = new System.Windows.Forms.Button();
            btnPrev.Text = "Previous Tip";
            btnNext = new System.Windows.Forms.Button();
            btnNext.Text = "Next Tip";
            btnFastForward = new System.Windows.Forms.Button();
            btnFastForward.Text = ">>";
            btnFastForward.Width = 40;

            // Add the buttons to the form.
            this.Controls.Add(btnPrev);
            this.Controls.Add(btnNext);
            this.Controls.Add(btnRewind);
            this.Controls.Add(btnFastForward);

            // Position the buttons.
            int w = btnRewind.Width + 10
                + btnPrev.Width + 10
                + btnNext.Width + 10
                + btnFastForward.Width;

            // The row is centred under the tip box. With the default button width of 75, w = 40 +
            // 10 + 75 + 10 + 75 + 10 + 40 = 260, so the row starts at x = 70 + (300 - 260) / 2 =
            // 90 and y = 35 + 135 + 10 = 180.
            btnRewind.Location = new System.Drawing.Point(tip.Left + ((tip.Width - w) / 2), tip.Top + tip.Height + 10);
            btnPrev.Location = new System.Drawing.Point(btnRewind.Left + btnRewind.Width + 10, btnRewind.Top);
            btnNext.Location = new System.Drawing.Point(btnPrev.Left + btnPrev.Width + 10, btnRewind.Top);
            btnFastForward.Location = new System.Drawing.Point(btnNext.Left + btnNext.Width + 10, btnRewind.Top);

            // Hook up the buttons to their individual methods.
            btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            btnNext.Click += new System.EventHandler(this.btnNext_Click);
            btnRewind.Click += new System.EventHandler(this.btnRewind_Click);
            btnFastForward.Click += new System.EventHandler(this.btnFastForward_Click);

            // The resource text is split into lines by a RichTextBox. Each line gets a ';'
            // appended and the whole string is split on ';' with empty entries removed. So "A;B",
            // a blank line and "C" become "A;B;;C;" and then three tips: A, B and C. Blank lines
            // are dropped, and a ';' inside a line cuts it into separate tips.
            RichTextBox rtb = new RichTextBox();
            rtb.Text = AlnoLia.Properties.Resources.did_you_know; 
            string tempTips = String.Empty;
            for (int i = 0; i < rtb.Lines.Length; i++)
            {
                tempTips = tempTips + rtb.Lines[i].ToString() + ";";
            }
            char[] arrDelim = { ';' };
            this.arrFacts = tempTips.Split(arrDelim, StringSplitOptions.RemoveEmptyEntries);
            // The "{N tips}" suffix must stay here. setButtonEnabledStatuses cuts the title back
            // to its first '}' before adding the position.
            this.Text = this.Text + " {" + arrFacts.Length.ToString() + " tips}";

            index = 0;
            // If every line is empty, arrFacts has no elements and this index throws before the
            // form is shown.
            tip.Text = arrFacts[index];
            this.Text = this.Text + " Now Showing Tip #" + (index + 1).ToString();
            // Next and >> stay enabled even when there is one tip. In that case the bound check in
            // btnNext_Click makes Next do nothing.
            btnPrev.Enabled = false;
            btnRewind.Enabled = false;

            // This puts the caret after the last character with nothing selected.
            tip.SelectionStart = tip.TextLength;
            tip.SelectionLength = 0;
        }
        #endregion

        #region btnFastForward_Click
        private void btnFastForward_Click(object sender, System.EventArgs e)
        {
            // For a one-dimensional array, GetLength(0) equals Length, so this is the last tip.
            index = arrFacts.GetLength(0) - 1;
            tip.Text = arrFacts[index];
            tip.SelectionStart = tip.TextLength;
            setButtonEnabledStatuses();
        }
        #endregion

        #region btnRewind_Click
        private void btnRewind_Click(object sender, System.EventArgs e)
        {
            index = 0;
            tip.Text = arrFacts[index];
            tip.SelectionStart = tip.TextLength;
            setButtonEnabledStatuses();
        }
        #endregion

        #region clsDidYouKnow_MouseMove
        /// <summary>
        /// Facilitates finding out precisely where things are in comparison to
        /// where users are placing them, using a static font and text size.
        /// 
        /// </summary>
        /// <remarks>
        /// Used primarily by the programmer to get exact point locations
        /// </remarks>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void clsDidYouKnow_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.Text = Location.X.ToString() + "," + Location.Y.ToString();
        }
        #endregion

        #region btnNext_Click
        private void btnNext_Click(object sender, System.EventArgs e)
        {
            // Only advance if the index is not already at the bounds at which
            // we don't want it to go past.
            if (index < arrFacts.Length - 1)
            {
                // Don't let the index wander past the unique value positions
                // that exist within the array it represents.
                index++;

                // Display the corresponding tip for the index value at which 
                // the index has gone to.
                tip.Text = arrFacts[index];

                // decide whether or not to enable the remaining buttons.
                setButtonEnabledStatuses();
            }
        }
        #endregion

        #region btnPrev_Click
        private void btnPrev_Click(object sender, System.EventArgs e)
        {
            // Only retreat if the index is not already at the bounds at which
            // we don't want it to go past.
            if (index > 0)
            {
                // Don't let the index wander past the unique value positions
                // that exist within the array it represents.
                index--;

                // Display the corresponding tip for the index value at which 
                // the index has gone to. Note that there's no need to test for
                // an index value lesser than 0 because this check is already 
                // present in the code above.
                tip.Text = arrFacts[index];
                tip.SelectionStart = tip.TextLength;

                // decide whether or not to enable the remaining buttons.
                setButtonEnabledStatuses();
            }
        }
        #endregion

        #region setButtonEnabledStatuses
        /// <summary>
        /// Sets the enabled statuses of the Prev and Next buttons.
        /// </summary>
        private void setButtonEnabledStatuses()
        {
            // If the index has a value that's not at the _bounds_ of the array's
            // size,
            if ((index > 0) && (index < (arrFacts.Length - 1)))
            {
                // enable btnPrev and btnNext,
                this.btnPrev.Enabled = true;
                this.btnNext.Enabled = true;
                this.btnRewind.Enabled = true;
                this.btnFastForward.Enabled = true;
            }
            // Otherwise, index is at the beginning position.
            else if (index == 0)
            {
                // If index is at 0, disable btnPrev,
                this.btnPrev.Enabled = false;
                // With a single tip, neither branch below enables any button. Next and >> keep the
                // state the constructor gave them.
                this.btnRewind.Enabled = false;

                // BUT ONLY IF the array has more than one element in there...
                if (arrFacts.Length > 1)
                {
                    // enable the appropriate button Next.
                    this.btnNext.Enabled = true;
                    this.btnFastForward.Enabled = true;
                }
            }
            // Otherwise, index is at the last position.
            else if (index == (arrFacts.Length - 1))
            {
                // If index is at the array's last position, disable btnNext,
                this.btnNext.Enabled = false;
                this.btnFastForward.Enabled = false;

                // BUT ONLY IF the array has more than one element in there...
                if (arrFacts.Length > 1)
                {
                    // enable the appropriate remaining button Prev.
                    this.btnPrev.Enabled = true;
                    this.btnRewind.Enabled = true;
                }
            }
            // Every navigation path ends here, so the caret is reset after each tip change.
            tip.SelectionStart = tip.TextLength;
            tip.SelectionLength = 0;

            // Show the user where they are in the list.
            int ix = this.Text.IndexOf("}");
            string txt = this.Text.Substring(0, ix + 1);
            // Tips are shown one-based, so index 0 reads "Tip #1".
            this.Text = txt + " Now Showing Tip #" + (index+1).ToString();
        }
        #endregion

        /// <summary>
        /// Setting this value also replaces the form's BackgroundImage.
        /// </summary>
        public Image dykBgImg
        {
            set
            {
                _dykBgImg = value;
                this.BackgroundImage = _dykBgImg;
            }

            get
            {
                return _dykBgImg;
            }
        }
        public string dykIconPath
        {
            set
            {
                _dykIconPath = value;
            }

            get
            {
                return _dykIconPath;
            }
        }
	}
}
