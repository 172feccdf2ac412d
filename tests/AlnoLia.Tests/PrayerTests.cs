/*
 * Checks saving, loading and editing prayers in the main form's prayer panel, with its checks,
 * prompts, styling and context menu. NewPrayer and WritePrayer are shared with the other test
 * classes. NewPrayer opens a prayer and fills its fields. WritePrayer also saves it into
 * Ui.MyPrayers and waits for the tracking file of the same name in Ui.Tracking. Prayer files hold
 * a BinaryFormatter-serialized clsPrayer and tracking files a clsPrayerInfo, and the tests read
 * both back directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Xunit;

namespace AlnoLia.Tests
{
    public class PrayerTests
    {
        // File > New Prayer, click the text, type, then File > Save Prayer into MyPrayers.
        public static string WritePrayer(Form1 form, string name, string content, string author, string tags)
        {
            NewPrayer(form, content, author, tags);
            string path = Path.Combine(Ui.MyPrayers, name);
            Ui.Answer("file:" + path);
            Ui.Click(form, "saveToolStripMenuItem");
            // The tracking file is waited for rather than assumed present when the click returns;
            // callers rely on it existing.
            Assert.True(Ui.PumpUntil(() => File.Exists(Path.Combine(Ui.Tracking, name))), "tracking file for " + name);
            return path;
        }

        [Fact]
        public void PrayerSavedAndLoadedComesBackWithItsFields()
        {
            Ui.WithProgram(form =>
            {
                string path = WritePrayer(form, "morning.prayer", "Lord, guide this day.", "Anna", "morning;guidance");

                clsPrayerInfo tracker;
                using (var fs = File.OpenRead(Path.Combine(Ui.Tracking, "morning.prayer")))
                    tracker = (clsPrayerInfo)new BinaryFormatter().Deserialize(fs);
                // The tracking record keeps the bare file name, with no folder, plus the author
                // and tags as typed.
                Assert.Equal("morning.prayer", tracker.filename);
                Assert.Equal("Anna", tracker.author);
                Assert.Equal("morning;guidance", tracker.tags);
                Assert.Contains("1 file", Ui.Get<ToolStripStatusLabel>(form, "statusLabelFiles").Text);

                Ui.Answer("file:" + path);
                Ui.Click(form, "loadToolStripMenuItem");
                Assert.Equal("Lord, guide this day.", Ui.Get<RichTextBox>(form, "rtbMyPrayers").Text);
                Assert.Equal("Anna", Ui.Get<TextBox>(form, "txtAuthor").Text);
                Assert.Equal("morning;guidance", Ui.Get<TextBox>(form, "txtAddRemoveTag").Text);
                // A prayer never given answers loads with an empty answers box.
                Assert.Equal("", Ui.Get<TextBox>(form, "txtAnswers").Text);

                // Editing marks the title; answers are saved with the prayer.
                Ui.Get<TextBox>(form, "txtAnswers").Text = "Answered on Friday";
                // Any edit appends " *" to the title.
                Assert.EndsWith(" *", form.Text);
                // The same path is chosen again, and OK answers the prompt that follows.
                Ui.Answer("file:" + path, "OK");
                Ui.Click(form, "saveToolStripMenuItem");
                Ui.Answer("file:" + path);
                Ui.Click(form, "loadToolStripMenuItem");
                Assert.Equal("Answered on Friday", Ui.Get<TextBox>(form, "txtAnswers").Text);

                // Saved again with less text and fewer tags: neither file keeps bytes past its end.
                Ui.Get<RichTextBox>(form, "rtbMyPrayers").Text = "Amen.";
                Ui.Get<TextBox>(form, "txtAddRemoveTag").Text = "x";
                Ui.Answer("file:" + path, "OK");
                Ui.Click(form, "saveToolStripMenuItem");
                string tracking = Path.Combine(Ui.Tracking, "morning.prayer");
                // The tracking file is rewritten after the click returns, so the test waits until
                // its tags read x before measuring. Position equal to Length after one Deserialize
                // means nothing follows the object.
                Assert.True(Ui.PumpUntil(() => { using (var fs = File.OpenRead(tracking)) return ((clsPrayerInfo)new BinaryFormatter().Deserialize(fs)).tags == "x"; }));
                foreach (string file in new[] { path, tracking })
                    using (var fs = File.OpenRead(file))
                    {
                        new BinaryFormatter().Deserialize(fs);
                        Assert.Equal(fs.Length, fs.Position);
                    }
            });
        }
    
        // File > New Prayer with text, author and tags typed in, but not saved yet.
        public static void NewPrayer(Form1 form, string content, string author, string tags)
        {
            Ui.Click(form, "newToolStripMenuItem");
            var rtb = Ui.Get<RichTextBox>(form, "rtbMyPrayers");
            // The click handler clears the placeholder text to empty, so it is called before the
            // content is set.
            Ui.Call(form, "rtbMyPrayers_Click", rtb, EventArgs.Empty);
            rtb.Text = content;
            Ui.Get<TextBox>(form, "txtAuthor").Text = author;
            Ui.Get<TextBox>(form, "txtAddRemoveTag").Text = tags;
        }

        [Fact]
        public void InterfaceToggleShowsTheWelcomeAndStylesThePrayerBox()
        {
            Ui.WithProgram(form =>
            {
                Ui.Click(form, "myPrayersInterfaceToolStripMenuItem");
                var rtb = Ui.Get<RichTextBox>(form, "rtbMyPrayers");
                Assert.True(Ui.Get<Panel>(form, "pnlMyPrayers").Visible);
                Assert.StartsWith("Welcome to", rtb.Text);
                // Index 1 of the colour schemes gives a black background with white text.
                Ui.Get<ComboBox>(form, "cboColorScheme").SelectedIndex = 1;
                Assert.Equal(System.Drawing.Color.Black, rtb.BackColor);
                Assert.Equal(System.Drawing.Color.White, rtb.ForeColor);
                // Size 16 applies to the whole text, read back through SelectAll and
                // SelectionFont.
                Ui.Get<ToolStripComboBox>(form, "cboFontSizes").SelectedItem = "16";
                rtb.SelectAll();
                Assert.Equal(16f, rtb.SelectionFont.Size);
                Ui.Get<ToolStripComboBox>(form, "cboFontFaces").SelectedItem = "Verdana";
                rtb.SelectAll();
                // The face is read from the form's FntFam field, not from the box's font.
                Assert.Equal("Verdana", Ui.Get<string>(form, "FntFam"));

                // New Prayer: red placeholder, the author placeholder, answers disabled; a click clears it.
                Ui.Click(form, "newToolStripMenuItem");
                Assert.Contains("Click here", rtb.Text);
                // With the caret at 5, inside the placeholder, the reported colour is red.
                rtb.SelectionStart = 5;
                Assert.Equal(System.Drawing.Color.Red, rtb.SelectionColor);
                Assert.Equal("Your name goes here...", Ui.Get<TextBox>(form, "txtAuthor").Text);
                Assert.True(Ui.Get<TextBox>(form, "txtAnswers").ReadOnly);
                Ui.Call(form, "rtbMyPrayers_Click", rtb, EventArgs.Empty);
                Assert.Equal("", rtb.Text);

                // Leaving the panel asks first, and Yes hides it.
                Ui.Answer("Yes");
                Ui.Click(form, "myPrayersInterfaceToolStripMenuItem");
                Assert.False(Ui.Get<Panel>(form, "pnlMyPrayers").Visible);
            });
        }

        [Fact]
        public void SaveChecksRefuseOrAskBeforeSaving()
        {
            Ui.WithProgram(form =>
            {
                // Each row breaks one rule: empty text, a parenthesis in tags, an empty tag
                // between two semicolons, or no author. Each shows its caption, and no file is
                // written.
                foreach (var (content, author, tags, caption) in new[] {
                    ("", "Anna", "x", "No Prayer Content Available"),
                    ("Amen.", "Anna", "(x)", "No parentheses allowed in tags"),
                    ("Amen.", "Anna", "a;;b", "Cannot Yet Save"),
                    ("Amen.", "", "x", "No author specified") })
                {
                    NewPrayer(form, content, author, tags);
                    Ui.Answer("Yes");
                    Ui.Click(form, "saveToolStripMenuItem");
                    Assert.StartsWith(caption + "|", Ui.Seen.Last());
                }
                Assert.Empty(Directory.GetFiles(Ui.MyPrayers));

                // No tags: declining cancels; agreeing saves the tag "no_tags".
                NewPrayer(form, "Amen.", "Anna", "");
                // Empty tags bring a question, and No saves nothing.
                Ui.Answer("No");
                Ui.Click(form, "saveToolStripMenuItem");
                Assert.StartsWith("Save Without Tags?|", Ui.Seen.Last());
                string path = Path.Combine(Ui.MyPrayers, "untagged.prayer");
                // Yes and then the path save the prayer, whose stored clsPrayer carries the tag
                // no_tags.
                Ui.Answer("Yes", "file:" + path);
                Ui.Click(form, "saveToolStripMenuItem");
                clsPrayer saved;
                using (var fs = File.OpenRead(path)) saved = (clsPrayer)new BinaryFormatter().Deserialize(fs);
                Assert.Equal("no_tags", saved.tags);

                // Another folder is questioned; No keeps the prayer unsaved.
                NewPrayer(form, "Amen.", "Anna", "x");
                // Ui.Scratch gives a path outside MyPrayers, which raises the alternate-directory
                // question.
                string elsewhere = Ui.Scratch("elsewhere.prayer");
                Ui.Answer("file:" + elsewhere, "No");
                Ui.Click(form, "saveToolStripMenuItem");
                Assert.StartsWith("Save in alternate directory?|", Ui.Seen.Last());
                Assert.False(File.Exists(elsewhere));

                // A file held open elsewhere is not saved over; the prayer stays, to be saved again.
                NewPrayer(form, "Held prayer.", "Anna", "x");
                // FileShare.Read lets other handles read but not write, so the save fails while
                // this handle is open. The error names saveCurrentPrayer, and the text stays in
                // the box.
                using (File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    Ui.Answer("file:" + path, "OK", "OK");
                    Ui.Click(form, "saveToolStripMenuItem");
                }
                Assert.StartsWith("Problem in method saveCurrentPrayer()|", Ui.Seen.Last());
                Assert.Equal("Held prayer.", Ui.Get<RichTextBox>(form, "rtbMyPrayers").Text);
            });
        }

        [Fact]
        public void LoadingChecksTheFileAndLeavingAnEditedPrayerAsks()
        {
            Ui.WithProgram(form =>
            {
                string path = WritePrayer(form, "a.prayer", "Amen.", "Anna", "x");
                string foreign = Path.Combine(Ui.MyPrayers, "notes.txt");
                File.WriteAllText(foreign, "plain text");
                // Plain text is not a serialized prayer and is refused with the invalid file-type
                // prompt.
                Ui.Answer("file:" + foreign, "OK");
                Ui.Click(form, "loadToolStripMenuItem");
                Assert.StartsWith("Attempted to load invalid file-type|It appears that you attempted to load a file that was not created", Ui.Seen.Last());
                // A file holding another kind of object is refused before that object is made.
                string other = Path.Combine(Ui.MyPrayers, "version.prayer");
                // A serialized Version is a valid stream of the wrong type. Its prompt has an
                // empty caption and names the type.
                using (var fs = File.Create(other)) new BinaryFormatter().Serialize(fs, new Version(1, 0));
                Ui.Answer("file:" + other, "OK");
                Ui.Click(form, "loadToolStripMenuItem");
                Assert.StartsWith("|Unexpected type in prayer file: System.Version", Ui.Seen.Last());

                // Without its tracking file the prayer still loads, shows its original date and
                // asks to be saved.
                File.Delete(Path.Combine(Ui.Tracking, "a.prayer"));
                Ui.Answer("file:" + path, "OK");
                Ui.Click(form, "loadToolStripMenuItem");
                Assert.StartsWith("Please save|", Ui.Seen.Last());
                var rtb = Ui.Get<RichTextBox>(form, "rtbMyPrayers");
                Assert.Equal("Amen.", rtb.Text);
                Assert.StartsWith("Original Date: ", Ui.Get<Label>(form, "lblOrigDate").Text);

                rtb.Text = "Amen and amen.";
                Assert.EndsWith(" *", form.Text);
                // No to leaving a modified loaded prayer keeps the panel open, and Yes then closes
                // it.
                Ui.Answer("No");
                Ui.Click(form, "btnExitMyPrayers");
                Assert.StartsWith("Don't Save Modified Loaded Prayer?|", Ui.Seen.Last());
                Assert.True(Ui.Get<Panel>(form, "pnlMyPrayers").Visible);
                Ui.Answer("Yes");
                Ui.Click(form, "btnExitMyPrayers");
                Assert.False(Ui.Get<Panel>(form, "pnlMyPrayers").Visible);
            });
        }

        [Fact]
        public void PrayerBoxMenuTagsCopiesSelectsAndExports()
        {
            Ui.WithProgram(form =>
            {
                NewPrayer(form, "Bless the harvest, Lord.", "Anna", "thanks");
                var rtb = Ui.Get<RichTextBox>(form, "rtbMyPrayers");
                // Characters 10 to 17 of the text are "harvest,", and the tag added is "harvest",
                // comma dropped, joined to "thanks" by a semicolon.
                rtb.Select(10, 8);
                Ui.Click(form, "addSelectionAsTagToolStripMenuItem");
                Assert.Equal("thanks;harvest", Ui.Get<TextBox>(form, "txtAddRemoveTag").Text);

                string export = Ui.Scratch("selection");
                // Export adds .txt to the chosen name and writes the selection unchanged, comma
                // included.
                Ui.Answer("file:" + export);
                Ui.Click(form, "exportSelectionToFileToolStripMenuItem1");
                Assert.Equal("harvest,", File.ReadAllText(export + ".txt"));

                Ui.Click(form, "selectAllToolStripMenuItem");
                Assert.Equal(rtb.TextLength, rtb.SelectionLength);
                Ui.Click(form, "copyToolStripMenuItem");
                Assert.Equal("Bless the harvest, Lord.", Clipboard.GetText());

                // Ui.Printed gives back the text the action sent to the printer: first the whole
                // prayer, then the selected first five characters, "Bless".
                Assert.Contains("Bless the harvest, Lord.", Ui.Printed(() => Ui.Click(form, "sendPrayerToPrinterToolStripMenuItem")));
                rtb.Select(0, 5);
                Assert.Equal("Bless", Ui.Printed(() => Ui.Click(form, "sendSelectionToPrinterToolStripMenuItem1")).Trim());
            });
        }
    }
}
