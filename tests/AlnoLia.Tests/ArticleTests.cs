/*
 * Drives the main form through its menu items, by name, to check the article and reading dialogs,
 * export and printing, the tip dialog, the about box and the help file. ShowText opens a text
 * dialog, gives its text back and can run extra steps while the dialog is open. One test prints a
 * generated file through PrintTextDocument straight to a preview controller and compares the page
 * counts of wrapping and truncating.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PrintTextDocumentNamespace;
using Xunit;

namespace AlnoLia.Tests
{
    public class ArticleTests
    {
        // Opens a text dialog from the File menu, runs the job inside it, and gives its text.
        private static string ShowText(Form1 form, string item, Action<TextBox> inside = null)
        {
            // The text stays null unless the dialog handler runs.
            string text = null;
            Ui.Answer((Action<Form>)(f =>
            {
                // Single throws unless the dialog holds exactly one TextBox, so the helper only
                // suits dialogs that have a single text box.
                TextBox box = Ui.All(f).OfType<TextBox>().Single();
                // The text is taken before inside runs, so selections made there do not change the
                // value returned.
                text = box.Text;
                inside?.Invoke(box);
                f.Close();
            }));
            Ui.Click(form, item);
            return text;
        }

        [Fact]
        public void ArticleDialogHoldsEverySectionAndItsMenuExportsAndPrints()
        {
            Ui.WithProgram(form =>
            {
                // This name has no extension; the assertion below reads exported + ".txt", so
                // exporting the whole article is expected to add ".txt".
                string exported = Ui.Scratch("article");
                string printed = null, printedSelection = null;
                string text = ShowText(form, "viewArticleToolStripMenuItem", box =>
                {
                    Ui.Answer("file:" + exported);
                    Ui.Click(form, "exportToFileToolStripMenuItem");
                    printed = Ui.Printed(() => Ui.Click(form, "sendToPrinterToolStripMenuItem"));
                    // Selects only the last heading, so printing the selection should give that
                    // heading alone.
                    box.Select(box.Text.IndexOf("FASTING AND PRAYER"), "FASTING AND PRAYER".Length);
                    printedSelection = Ui.Printed(() => Ui.Click(form, "sendSelectionToPrinterToolStripMenuItem"));
                });
                Assert.Contains("This article is ", text);
                Assert.Contains("TABLE OF CONTENTS", text);
                foreach (string section in new[] { "PURPOSE", "WHAT IS PRAYER", "WHEN TO PRAY?", "REASONS FOR PRAYER", "POWER OF PRAYER",
                    "CONTENT OF PRAYER", "OBSTACLES TO PRAYER", "WHEN PRAYER FALLS FLAT", "SURRENDERING", "UNANSWERED PRAYER",
                    "PRAY AS A FAMILY", "GROUP PRAYER", "FASTING AND PRAYER" })
                    Assert.Contains(section + "\n", text);
                Assert.Equal(text, File.ReadAllText(exported + ".txt"));
                Assert.Contains("UNANSWERED PRAYER", printed);
                // Trim allows for line breaks that printing adds around the selected text.
                Assert.Equal("FASTING AND PRAYER", printedSelection.Trim());

                Assert.StartsWith("THE PLAN OF SALVATION", ShowText(form, "planOfSalvationToolStripMenuItem"));
                string selection = Ui.Scratch("reading.txt");
                Assert.StartsWith("RECOMMENDED READING", ShowText(form, "recommendedReadingToolStripMenuItem", box =>
                {
                    // The first 11 characters are "RECOMMENDED", which is checked against the
                    // exported file.
                    box.Select(0, 11);
                    Ui.Answer("file:" + selection);
                    Ui.Click(form, "exportSelectionToFileToolStripMenuItem");
                }));
                Assert.Equal("RECOMMENDED", File.ReadAllText(selection));
            });
        }

        [Fact]
        public void LongFileIsPrintedWrappedOverSeveralPages()
        {
            string file = Ui.Scratch("long.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // Each line holds a number and 40 repeats of "word", about 200 characters, too wide
            // for one printed line in 11 pt Tahoma.
            File.WriteAllLines(file, Enumerable.Range(1, 60).Select(i => "Line " + i + " " + string.Join(" ", Enumerable.Repeat("word", 40))));
            int Pages(PrintTextMode mode)
            {
                // A preview controller renders the pages in memory, so no printer is needed, and
                // GetPreviewPageInfo gives one entry per page.
                var controller = new PreviewPrintController();
                var doc = new PrintTextDocument(file) { PrintFont = new Font("Tahoma", 11), PrintMode = mode, PrintController = controller };
                doc.Print();
                return controller.GetPreviewPageInfo().Length;
            }
            int wrapped = Pages(PrintTextMode.WrapText);
            int truncated = Pages(PrintTextMode.Truncate);
            Assert.True(truncated > 1, "60 lines take more than a page");
            // Wrapping turns each long line into several printed lines, whereas truncation keeps
            // one per line, so wrapping needs more pages.
            Assert.True(wrapped > truncated, "wrapped lines take more pages");
        }

        [Fact]
        public void DidYouKnowStepsThroughTheTipsAndStopsAtBothEnds()
        {
            Ui.WithProgram(form =>
            {
                var titles = new System.Collections.Generic.List<string>();
                // Both flags start true, so the asserts fail if the dialog handler never runs.
                bool prevAtStart = true, nextAtEnd = true;
                Ui.Answer((Action<Form>)(f =>
                {
                    Button Find(string text) => Ui.All(f).OfType<Button>().Single(b => b.Text == text);
                    // Read at the first tip, before any click, when both back buttons should be
                    // disabled.
                    prevAtStart = Find("Previous Tip").Enabled || Find("<<").Enabled;
                    titles.Add(f.Text);
                    Find("Next Tip").PerformClick();
                    titles.Add(f.Text);
                    Find(">>").PerformClick();
                    titles.Add(f.Text);
                    nextAtEnd = Find("Next Tip").Enabled || Find(">>").Enabled;
                    Find("Previous Tip").PerformClick();
                    titles.Add(f.Text);
                    Find("<<").PerformClick();
                    titles.Add(f.Text);
                    f.Close();
                }));
                Ui.Click(form, "showDidYouKnowDialog");
                Assert.False(prevAtStart);
                Assert.False(nextAtEnd);
                // Skip(1) drops the title read before the first click; from tip 1, Next gives 2,
                // ">>" gives 5, Previous gives 4 and "<<" gives 1.
                Assert.Equal(new[] { "{5 tips} Now Showing Tip #2", "{5 tips} Now Showing Tip #5", "{5 tips} Now Showing Tip #4", "{5 tips} Now Showing Tip #1" },
                    titles.Skip(1).Select(t => t.Substring(t.IndexOf('{'))));
            });
        }

        [Fact]
        public void AboutShowsVersionHistoryCreditsAndReadMe()
        {
            Ui.WithProgram(form =>
            {
                string history = null;
                Ui.Answer((Action<Form>)(f =>
                {
                    Button Find(string text) => Ui.All(f).OfType<Button>().Single(b => b.Text == text);
                    Ui.Answer((Action<Form>)(h => { history = Ui.All(h).OfType<TextBox>().Single().Text; h.Close(); }));
                    Find("&Version History").PerformClick();
                    Ui.Answer("OK");
                    Find("&Credits").PerformClick();
                    Ui.Answer("OK");
                    Find("&Read Me").PerformClick();
                    f.Close();
                }));
                Ui.Click(form, "aboutToolStripMenuItem");
                // The version comes from Form1's assembly, so the test does not hard-code it.
                Assert.StartsWith("About \"Christian Prayer Minder\" v" + typeof(Form1).Assembly.GetName().Version, Ui.Seen[0]);
                Assert.Contains("1.0.4.0", history);
                // Each credit stands on its own line.
                Assert.Contains(Ui.Seen, s => s.StartsWith("\"Solleno's Prayer Minder\" Credits|") && s.Contains("verse.\nPlaceholder"));
                Assert.Contains(Ui.Seen, s => s.StartsWith("ReadMe.txt|AlnoLia keeps a journal"));
            });
        }

        [Fact]
        public void HelpFileShipsBesideTheProgramAndHelpSaysWhenItIsMissing()
        {
            string chm = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AlnoLia.chm");
            // The file must start with "ITSF", the signature of a compiled HTML Help file.
            Assert.Equal("ITSF", new string(File.ReadAllBytes(chm).Take(4).Select(b => (char)b).ToArray()));
            Ui.Fresh();
            Ui.Run(() =>
            {
                // Under the test host, Application.ExecutablePath is the host's, with no help file beside it.
                Form1 form = Ui.Start();
                Ui.Answer("OK", "OK");
                Ui.Click(form, "helpToolStripMenuItem");
                Ui.Call(form, "Form1_KeyDown", form, new KeyEventArgs(Keys.F1));
                // Both the Help menu item and F1 must report the missing file, which is why two
                // "OK" answers are given.
                Assert.Equal(2, Ui.Seen.Count(s => s.StartsWith("Missing Help file|")));
            });
        }
    }
}
