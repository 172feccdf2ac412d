using System;
using System.IO;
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
            Ui.Click(form, "newToolStripMenuItem");
            var rtb = Ui.Get<RichTextBox>(form, "rtbMyPrayers");
            Ui.Call(form, "rtbMyPrayers_Click", rtb, EventArgs.Empty);
            rtb.Text = content;
            Ui.Get<TextBox>(form, "txtAuthor").Text = author;
            Ui.Get<TextBox>(form, "txtAddRemoveTag").Text = tags;
            string path = Path.Combine(Ui.MyPrayers, name);
            Ui.Answer("file:" + path);
            Ui.Click(form, "saveToolStripMenuItem");
            Assert.True(Ui.PumpUntil(() => File.Exists(Path.Combine(Ui.Tracking, name))), "tracking file for " + name);
            return path;
        }

        [Fact]
        public void PrayerSavedAndLoadedComesBackWithItsFields()
        {
            Ui.Fresh();
            Ui.Run(() =>
            {
                Form1 form = Ui.Start();
                string path = WritePrayer(form, "morning.prayer", "Lord, guide this day.", "Anna", "morning;guidance");

                clsPrayerInfo tracker;
                using (var fs = File.OpenRead(Path.Combine(Ui.Tracking, "morning.prayer")))
                    tracker = (clsPrayerInfo)new BinaryFormatter().Deserialize(fs);
                Assert.Equal("morning.prayer", tracker.filename);
                Assert.Equal("Anna", tracker.author);
                Assert.Equal("morning;guidance", tracker.tags);
                Assert.Contains("1 file", Ui.Get<ToolStripStatusLabel>(form, "statusLabelFiles").Text);

                Ui.Answer("file:" + path);
                Ui.Click(form, "loadToolStripMenuItem");
                Assert.Equal("Lord, guide this day.", Ui.Get<RichTextBox>(form, "rtbMyPrayers").Text);
                Assert.Equal("Anna", Ui.Get<TextBox>(form, "txtAuthor").Text);
                Assert.Equal("morning;guidance", Ui.Get<TextBox>(form, "txtAddRemoveTag").Text);
                Assert.Equal("", Ui.Get<TextBox>(form, "txtAnswers").Text);

                // Editing marks the title; answers are saved with the prayer.
                Ui.Get<TextBox>(form, "txtAnswers").Text = "Answered on Friday";
                Assert.EndsWith(" *", form.Text);
                Ui.Answer("file:" + path, "OK");
                Ui.Click(form, "saveToolStripMenuItem");
                Ui.Answer("file:" + path);
                Ui.Click(form, "loadToolStripMenuItem");
                Assert.Equal("Answered on Friday", Ui.Get<TextBox>(form, "txtAnswers").Text);
            });
        }
    }
}
