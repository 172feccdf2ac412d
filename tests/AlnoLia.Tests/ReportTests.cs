/*
 * Drives the program's prayers report window through the Ui helper. Each test writes prayer files
 * with PrayerTests.WritePrayer, opens the report from the File menu, and reads its labels and
 * lists inside a callback that runs while the window is shown. Every read happens in that
 * callback, because Compile closes the window as soon as the callback returns. The second test
 * reads the cumulative report file in AppData to count the summaries added there. The third test
 * holds each of the form's background workers busy in turn and checks that the report command is
 * refused.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace AlnoLia.Tests
{
    public class ReportTests
    {
        /// <summary>
        /// The report file the summaries are added to; it is read directly so its contents can be
        /// compared with what the summary viewer shows.
        /// </summary>
        private static string Cumulative => Path.Combine(Ui.AppData, "cumulativeReport.txt");

        // File > Compile Prayers Report; the report window is read, then closed.
        private static Form Compile(Form1 form, Action<Form> read)
        {
            Form report = null;
            // The callback is queued before the click because the report is modal. The click does
            // not return until the timer has found the window, run the callback and closed it.
            Ui.Answer((Action<Form>)(f => { report = f; read(f); f.Close(); }));
            Ui.Click(form, "compileReporttoolStripMenuItem");
            // Waits up to 20 seconds until the window has been captured and hidden again, so
            // Compile returns only after the report has closed.
            Assert.True(Ui.PumpUntil(() => report != null && !report.Visible, 20000), "report shown and closed");
            return report;
        }

        [Fact]
        public void ReportCountsWordsAndHighlightsAWord()
        {
            Ui.WithProgram(form =>
            {
                // The texts give 5 and 3 words, 8 in all, and 5 distinct words once case is
                // ignored: praise, the, lord, him and thank. The second text also tests a line
                // break and a lower-case lord.
                PrayerTests.WritePrayer(form, "a.prayer", "Praise the Lord. Praise him.", "Anna", "x");
                PrayerTests.WritePrayer(form, "b.prayer", "Thank the\nlord", "Anna", "y");
                // Values are kept in locals and asserted only after the report closes, so the
                // callback can finish and close the window before any assertion runs.
                string shown = null, words = null, perFile = null, allFiles = null, filesExamined = null, shortest = null, wordsInB = null;
                Compile(form, f =>
                {
                    filesExamined = Ui.Get<Label>(f, "lblFilesExamined").Text;
                    allFiles = Ui.Get<Label>(f, "lblTotalWordsAllFiles").Text;
                    shortest = Ui.Get<Label>(f, "lblShortestBetweenCreations").Text;
                    var files = Ui.Get<ListBox>(f, "lstBoxPrayerFiles");
                    // Selecting b.prayer fills the per-file word label. a.prayer is then selected,
                    // so the word list and average below describe the first prayer.
                    files.SelectedIndex = files.Items.IndexOf("b.prayer");
                    wordsInB = Ui.Get<Label>(f, "lblTotWordsSelectedFile").Text;
                    files.SelectedIndex = files.Items.IndexOf("a.prayer");
                    var list = Ui.Get<ListBox>(f, "lstBoxTotWordsInFile");
                    words = string.Join(",", list.Items.Cast<string>());
                    perFile = Ui.Get<Label>(f, "lblAvgWordLenSelectedFile").Text;
                    // Selecting the "Lord | 1" entry sets the word the double-click previews. The
                    // queued callback records the preview's text box and closes it.
                    list.SelectedIndex = list.Items.IndexOf("Lord | 1");
                    Ui.Answer((Action<Form>)(p => { shown = Ui.All(p).OfType<TextBox>().Single().Text; p.Close(); }));
                    Ui.Call(f, "lstBoxTotWordsInFile_DoubleClick", list, EventArgs.Empty);
                    // A prayer deleted while the report is open is reported, not thrown.
                    File.Delete(Path.Combine(Ui.MyPrayers, "a.prayer"));
                    // The second double-click finds a.prayer gone; the error box is answered with
                    // OK, and its caption is checked after the report closes.
                    Ui.Answer("OK");
                    Ui.Call(f, "lstBoxTotWordsInFile_DoubleClick", list, EventArgs.Empty);
                });
                Assert.StartsWith("Error in clsReportForm::lstBoxTotWordsInFile_DoubleClick()|", Ui.Seen.Last());
                Assert.Contains("Prayer Files Examined: 2 files", filesExamined);
                // One interval between two prayers: the average is that interval.
                Match interval = Regex.Match(shortest, ": (.+) \\((.+)\\)$");
                Assert.EndsWith("prayers: " + interval.Groups[2] + " (" + interval.Groups[1] + ")", filesExamined);
                // [3] {3}: b.prayer has three words, all distinct.
                Assert.Equal("Words in selected prayer file: [3] {3}", wordsInB);
                // One "word | count" entry per word of a.prayer; the periods after Lord and him do
                // not appear in the entries.
                Assert.Equal("him | 1,Lord | 1,Praise | 2,the | 1", words);
                // The periods are counted in the word lengths: Praise 6, the 3, Lord. 5, Praise 6,
                // him. 4 gives 24 characters over 5 words, which is 4.8.
                Assert.Equal("Average word-length in selected file: 4.8", perFile);
                // "Lord" and "lord" count once among the words disregarding case.
                Assert.Contains("examined: [8] {5}", allFiles);
                // The preview shows the chosen word upper-cased and wrapped in underscores.
                Assert.Equal("Praise the _LORD_. Praise him.", shown);
            });
        }

        [Fact]
        public void ClosingAReportAddsItsSummaryOncePerNumberOfFiles()
        {
            Ui.WithProgram(form =>
            {
                string summary = null;
                Ui.Answer((Action<Form>)(f => { summary = Ui.All(f).OfType<TextBox>().Single().Text; f.Close(); }));
                Ui.Click(form, "viewSummaryCompiledToolStripMenuItem");
                // With no cumulative file yet, the viewer shows a placeholder message.
                Assert.StartsWith("No report has been compiled yet.", summary);

                PrayerTests.WritePrayer(form, "a.prayer", "Praise the Lord.", "Anna", "x");
                // Two compiles with the same single file must leave exactly one summary for one
                // file.
                Compile(form, f => { });
                Compile(form, f => { });
                Assert.Single(Regex.Matches(File.ReadAllText(Cumulative), "Prayer Files Examined: 1 file "));
                // With one prayer there is no interval, and the average is written as 0 ms.
                Assert.Contains("Average time between prayers: 0 ms", File.ReadAllText(Cumulative));
                PrayerTests.WritePrayer(form, "b.prayer", "Thank the Lord", "Anna", "y");
                Compile(form, f => { });
                // The second prayer changes the file count, so a new summary is added, once.
                Assert.Single(Regex.Matches(File.ReadAllText(Cumulative), "Prayer Files Examined: 2 files "));

                Ui.Answer((Action<Form>)(f => { summary = Ui.All(f).OfType<TextBox>().Single().Text; f.Close(); }));
                Ui.Click(form, "viewSummaryCompiledToolStripMenuItem");
                // The viewer shows the cumulative file word for word.
                Assert.Equal(File.ReadAllText(Cumulative), summary);
            });
        }

        [Fact]
        public void ReportIsRefusedWhileAnotherJobRuns()
        {
            Ui.WithProgram(form =>
            {
                // Each worker, while busy, must make the report command show its own message box
                // instead of compiling. The caption is the part of the Seen record before the "|".
                foreach (var (worker, caption) in new[] {
                    ("bgCompileReport", "Report is already being built"),
                    ("bgWorkerFileCopier", "Synching in progress..."),
                    ("bgWorkerSearch", "Search in progress...") })
                {
                    // The form's worker field is swapped for a busy one while the click runs, then
                    // restored.
                    Ui.WhileBusy(form, worker, () =>
                    {
                        // OK is queued before the click because the refusal box is modal and the
                        // click returns only once it is answered.
                        Ui.Answer("OK");
                        Ui.Click(form, "compileReporttoolStripMenuItem");
                    });
                    Assert.StartsWith(caption + "|", Ui.Seen.Last());
                }
            });
        }
    }
}
