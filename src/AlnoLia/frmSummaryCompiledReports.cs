/*
 * Shows the contents of cumulativeReport.txt from the user's application data folder in a single
 * read-only, scrolling text box. If the file does not exist yet, it shows a short note explaining
 * how the file gets filled. The file is read once, when the form is built, so a report compiled
 * while the dialog is open does not appear until the dialog is opened again.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using AlnoLia.Properties;

namespace AlnoLia
{
    // Shows, read-only, the summaries that clsReportForm appends to cumulativeReport.txt when it closes.
    public class frmSummaryCompiledReports : Form
    {
        public string specFldrAppData = string.Empty;
        private TextBox txtSummary;

        public frmSummaryCompiledReports()
        {
            this.Text = "Summary of Compiled Reports";
            this.Icon = Resources.white_hands;
            this.Size = new Size(560, 450);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;

            txtSummary = new TextBox();
            txtSummary.Multiline = true;
            txtSummary.ReadOnly = true;
            txtSummary.ScrollBars = ScrollBars.Vertical;
            // Courier New gives every character the same width, so text laid out in columns stays
            // aligned.
            txtSummary.Font = new Font("Courier New", 9F, FontStyle.Regular);
            txtSummary.Dock = DockStyle.Fill;
            this.Controls.Add(txtSummary);

            specFldrAppData += Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Drarotra\AlnoLia\";
            string pathString = Path.Combine(specFldrAppData, "cumulativeReport.txt");
            if (File.Exists(pathString))
            {
                using (StreamReader sr = new StreamReader(pathString))
                {
                    txtSummary.Text = sr.ReadToEnd();
                }
            }
            else
            {
                txtSummary.Text = "No report has been compiled yet. Use \"Compile Prayers Report\" in the File menu; "
                    + "each report's summary is added here when you close it.";
            }
            // Puts the caret at the start with nothing selected, so the text opens at its top.
            txtSummary.SelectionStart = 0;
            txtSummary.SelectionLength = 0;
        }
    }
}
