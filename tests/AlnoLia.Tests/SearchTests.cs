/*
 * Tests the main form's search panel against three prayer files. One of the files is made to look
 * 40 days old by moving both its file time and the modified time stored in its serialized tracking
 * record. Search fills the type, author, tag-or-phrase and date-range controls, confirms the
 * search and closes the results box. It then waits for a new "Search Results" dialog and returns
 * the result file names, sorted. The tests cover normal, exact-tag and within-file phrase
 * searches, showing a result's details and loading it into the editor, and the checks that refuse
 * a search before the search worker starts.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Xunit;

namespace AlnoLia.Tests
{
    public class SearchTests
    {
        private static Form1 StartWithPrayers()
        {
            Form1 form = Ui.Start();
            // Of the three prayers, only the first has a tag list of more than one tag. The second
            // begins with a line break, and only the third contains the word "thanks" in its text.
            PrayerTests.WritePrayer(form, "morning.prayer", "Lord, guide this day.", "Anna", "morning;guidance");
            PrayerTests.WritePrayer(form, "evening.prayer", "\nThank you for the rest of this evening.", "Ben", "thanks");
            // WritePrayer returns the prayer file's path, which is used below to change its write
            // time.
            string old = PrayerTests.WritePrayer(form, "old.prayer", "Old words of thanks.", "Anna", "thanks");
            // The old prayer was last changed 40 days ago.
            DateTime then = DateTime.Now.AddDays(-40);
            // Moving only the file time would leave the tracking record saying the prayer was
            // changed today, so both are set to the same moment.
            File.SetLastWriteTime(old, then);
            string tracking = Path.Combine(Ui.Tracking, "old.prayer");
            clsPrayerInfo info;
            // The tracking record is a BinaryFormatter-serialized clsPrayerInfo. It is read, its
            // lastModified is changed, and it is written back over the same file.
            using (var fs = File.OpenRead(tracking)) info = (clsPrayerInfo)new BinaryFormatter().Deserialize(fs);
            info.lastModified = then;
            using (var fs = File.Create(tracking)) new BinaryFormatter().Serialize(fs, info);
            return form;
        }

        // File > Search Prayers, the search type, author, tags or phrase and date range, then Begin Search.
        private static string[] Search(Form1 form, int type, string author, string tags, string dateRange = "radNoDateConstraints")
        {
            Ui.Click(form, "searchToolStripMenuItem");
            Ui.Get<ComboBox>(form, "cboSearchType").SelectedIndex = type;
            Ui.Get<TextBox>(form, "txtAuthor").Text = author;
            Ui.Get<TextBox>(form, "txtAddRemoveTag").Text = tags;
            Ui.Get<RadioButton>(form, dateRange).Checked = true;
            // Counts the results dialogs seen so far, so the wait below notices only the one this
            // search raises.
            int before = Ui.Seen.Count(s => s.StartsWith("Search Results"));
            // Yes confirms the search and OK closes the results box. Both are queued before the
            // click so the timer has them when the boxes appear.
            Ui.Answer("Yes", "OK");
            Ui.Click(form, "btnBeginSearch");
            Assert.True(Ui.PumpUntil(() => Ui.Seen.Count(s => s.StartsWith("Search Results")) > before), "search finished");
            // Pumps a further 200 ms so pending UI work ends before the list is read.
            Ui.Pump(200);
            // Results hold full paths. Comparing only file names, sorted, removes both the folder
            // and the list order from the check.
            return Ui.Get<ListBox>(form, "lstSearchResults").Items.Cast<string>().Select(Path.GetFileName).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void NormalSearchFiltersByAuthorTagAndDate()
        {
            Ui.Fresh();
            Ui.Run(() =>
            {
                Form1 form = StartWithPrayers();
                // Type 0 with no author, no tags and no date limit returns every prayer.
                Assert.Equal(new[] { "evening.prayer", "morning.prayer", "old.prayer" }, Search(form, 0, "", ""));
                // The author filter ignores case: the lower-cased name finds both prayers written
                // under it.
                Assert.Equal(new[] { "morning.prayer", "old.prayer" }, Search(form, 0, "anna", ""));
                // A normal search matches part of a tag: "guid" finds "guidance".
                Assert.Equal(new[] { "morning.prayer" }, Search(form, 0, "", "guid"));
                // The past-month filter drops the 40-day-old prayer, and the past-year filter
                // keeps it.
                Assert.Equal(new[] { "evening.prayer" }, Search(form, 0, "", "thanks", "radPastMonth"));
                Assert.Equal(new[] { "evening.prayer", "old.prayer" }, Search(form, 0, "", "thanks", "radPastYear"));

                // Clicking a result shows its details.
                var list = Ui.Get<ListBox>(form, "lstSearchResults");
                // Selecting the old prayer's entry fills the details label and the tags box that
                // are read next.
                list.SelectedIndex = list.Items.Cast<string>().ToList().FindIndex(p => p.EndsWith("old.prayer"));
                string info = Ui.Get<Label>(form, "lblPrayerInfo").Text;
                Assert.Contains("Filename: \"old.prayer\"", info);
                Assert.Contains("Author: Anna", info);
                Assert.Equal("thanks", Ui.Get<TextBox>(form, "txtPrayerInfoTags").Text);
            });
        }

        [Fact]
        public void ExactMatchFindsPrayersWhoseLoneTagIsTheTerm()
        {
            Ui.Fresh();
            Ui.Run(() =>
            {
                Form1 form = StartWithPrayers();
                // Exact match ignores case but needs the whole tag list to equal the term. This is
                // why "morning" misses the prayer tagged "morning;guidance".
                Assert.Equal(new[] { "evening.prayer", "old.prayer" }, Search(form, 1, "", "THANKS"));
                Assert.Empty(Search(form, 1, "", "morning"));
            });
        }

        [Fact]
        public void SearchWithinFilesFindsAPhraseAndSelectsItWhenLoaded()
        {
            Ui.Fresh();
            Ui.Run(() =>
            {
                Form1 form = StartWithPrayers();
                // The phrase is matched inside the prayer text regardless of case.
                Assert.Equal(new[] { "evening.prayer" }, Search(form, 2, "", "Rest of this"));
                // Only the old prayer's text holds "thanks", and it lies outside the past week, so
                // nothing is found.
                Assert.Empty(Search(form, 2, "", "thanks", "radPastWeek"));

                Search(form, 2, "", "rest of this");
                var list = Ui.Get<ListBox>(form, "lstSearchResults");
                list.SelectedIndex = 0;
                // Calls the private double-click handler by reflection to load the chosen result
                // into the editor.
                Ui.Call(form, "lstSearchResults_DoubleClick", list, EventArgs.Empty);
                var rtb = Ui.Get<RichTextBox>(form, "rtbMyPrayers");
                // The prayer begins with a blank line, which the selection counts.
                Assert.Equal("\nThank you for the rest of this evening.", rtb.Text);
                // The selection keeps the file's own lower-case text, at the offset the leading
                // line break shifts by one.
                Assert.Equal("rest of this", rtb.SelectedText);
            });
        }

        [Fact]
        public void SearchChecksRefuseBadTermsAndMissingTrackingFiles()
        {
            Ui.Fresh();
            Ui.Run(() =>
            {
                Form1 form = StartWithPrayers();
                // Each case must be refused at validation. An exact search with empty terms, a
                // phrase search with empty terms, a two-character phrase, and an exact search with
                // two tags each show their own box, and the search worker never starts.
                foreach (var (type, term, caption) in new[] {
                    (1, "", "No search-term or search-phrase specified"),
                    (2, "", "No search-term or search-phrase specified"),
                    (2, "ab", "Insufficent search phrase length"),
                    (1, "thanks;morning", "Search Cannot Run") })
                {
                    Ui.Click(form, "searchToolStripMenuItem");
                    Ui.Get<ComboBox>(form, "cboSearchType").SelectedIndex = type;
                    Ui.Get<TextBox>(form, "txtAddRemoveTag").Text = term;
                    Ui.Answer("OK");
                    Ui.Click(form, "btnBeginSearch");
                    Assert.StartsWith(caption + "|", Ui.Seen.Last());
                    Assert.False(Ui.Get<System.ComponentModel.BackgroundWorker>(form, "bgWorkerSearch").IsBusy);
                }

                // With one tracking file removed, a normal search stops with its own message.
                File.Delete(Path.Combine(Ui.Tracking, "morning.prayer"));
                Ui.Click(form, "searchToolStripMenuItem");
                Ui.Get<ComboBox>(form, "cboSearchType").SelectedIndex = 0;
                Ui.Answer("OK");
                Ui.Click(form, "btnBeginSearch");
                Assert.StartsWith("Missing Tracking File(s)|", Ui.Seen.Last());

                // Answering No, or finding MyPrayers gone, leaves Begin Search ready for another try.
                Ui.Get<ComboBox>(form, "cboSearchType").SelectedIndex = 2;
                Ui.Get<TextBox>(form, "txtAddRemoveTag").Text = "thanks";
                // No at the confirmation box cancels the search, and Begin Search must be enabled
                // again.
                Ui.Answer("No");
                Ui.Click(form, "btnBeginSearch");
                Assert.StartsWith("Proceed with Search?|", Ui.Seen.Last());
                Assert.True(Ui.Get<Button>(form, "btnBeginSearch").Enabled);
                // With the MyPrayers folder deleted, the search is refused with its own message
                // and the button stays usable.
                Directory.Delete(Ui.MyPrayers, true);
                Ui.Answer("OK");
                Ui.Click(form, "btnBeginSearch");
                Assert.StartsWith("Missing \"MyPrayers\" Directory|", Ui.Seen.Last());
                Assert.True(Ui.Get<Button>(form, "btnBeginSearch").Enabled);
            });
        }
    }
}
