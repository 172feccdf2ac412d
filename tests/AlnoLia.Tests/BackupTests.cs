/*
 * Checks that deleting prayers, the backup folder and the tracking folder stay in step with
 * MyPrayers. Synchronisation runs on the bgWorkerFileCopier background worker, so the tests wait
 * for it to finish before checking files. The tests also cover the refusals of delete and backup,
 * the backup setting kept across a restart and turned off again, and prayers deleted or renamed
 * outside the program.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AlnoLia.Tests
{
    public class BackupTests
    {
        private static void SynchronisationEnds(Form1 form)
        {
            // Assert.True requires the wait to end with the copier worker idle.
            Assert.True(Ui.PumpUntil(() => !Ui.Get<System.ComponentModel.BackgroundWorker>(form, "bgWorkerFileCopier").IsBusy));
        }

        private static void ChooseBackupFolder(Form1 form, string folder)
        {
            // Choosing a folder passes through a message, a folder chooser and a second message,
            // answered in that order.
            Ui.Answer("OK", "folder:" + folder, "OK");
            Ui.Click(form, "copyNewFilesToBackupDirectoryToolStripMenuItem");
            SynchronisationEnds(form);
        }

        [Fact]
        public void DeletingPrayersRemovesTheirTrackingFilesAndBackups()
        {
            Ui.Fresh();
            string backup = Ui.Scratch("backup");
            Directory.CreateDirectory(backup);
            Ui.Run(() =>
            {
                Form1 form = Ui.Start();
                PrayerTests.WritePrayer(form, "a.prayer", "First.", "Anna", "x");
                PrayerTests.WritePrayer(form, "b.prayer", "Second.", "Anna", "x");
                PrayerTests.WritePrayer(form, "c.prayer", "Third.", "Anna", "x");
                ChooseBackupFolder(form, backup);
                // The three prayers were written before a folder was chosen, so the first
                // synchronisation copies all of them.
                Assert.Equal(3, Directory.GetFiles(backup).Length);

                Ui.Answer((Action<Form>)(f =>
                {
                    ListBox box = Ui.All(f).OfType<ListBox>().Single();
                    // Selecting two items shows that several prayers are deleted at once, leaving
                    // b.prayer.
                    box.SetSelected(box.Items.IndexOf("a.prayer"), true);
                    box.SetSelected(box.Items.IndexOf("c.prayer"), true);
                    Ui.All(f).OfType<Button>().Single(b => b.Text == "Delete").PerformClick();
                    f.Close();
                }), "Yes");
                Ui.Click(form, "deletePrayerToolStripMenuItem");
                // The Where filter keeps only .prayer names, so the marker file in the tracking
                // folder is ignored.
                foreach (string dir in new[] { Ui.MyPrayers, Ui.Tracking, backup })
                    Assert.Equal(new[] { "b.prayer" }, Directory.GetFiles(dir).Select(Path.GetFileName).Where(n => n.EndsWith(".prayer")));
                // The status label is updated after the click returns, so the test waits for "1
                // file".
                Assert.True(Ui.PumpUntil(() => Ui.Get<ToolStripStatusLabel>(form, "statusLabelFiles").Text.StartsWith("1 file ")));
            });
        }

        [Fact]
        public void DeleteIsRefusedWhileBusyOrWithAPrayerOpenOrNone()
        {
            Ui.WithProgram(form =>
            {
                Ui.Answer("OK");
                Ui.Click(form, "deletePrayerToolStripMenuItem");
                Assert.StartsWith("No Prayer Files Exist|", Ui.Seen.Last());

                PrayerTests.WritePrayer(form, "a.prayer", "First.", "Anna", "x");
                // A prayer open in the editor blocks deletion, and the Exit button with "Yes"
                // closes it again.
                Ui.Click(form, "newToolStripMenuItem");
                Ui.Answer("OK");
                Ui.Click(form, "deletePrayerToolStripMenuItem");
                Assert.StartsWith("Not So Fast! :)|", Ui.Seen.Last());
                Ui.Answer("Yes");
                Ui.Click(form, "btnExitMyPrayers");

                Ui.WhileBusy(form, "bgWorkerSearch", () =>
                {
                    Ui.Answer("OK");
                    Ui.Click(form, "deletePrayerToolStripMenuItem");
                });
                Assert.StartsWith("Background thread is busy|", Ui.Seen.Last());

                // A file holding another kind of object is refused before that object is made.
                using (var fs = File.Create(Path.Combine(Ui.MyPrayers, "version.prayer")))
                    new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(fs, new Version(1, 0));
                // The caption is empty here, so the expected text starts with "|".
                Ui.Answer("OK", (Action<Form>)(f => f.Close()));
                Ui.Click(form, "deletePrayerToolStripMenuItem");
                Assert.Contains(Ui.Seen, s => s.StartsWith("|Unexpected type in prayer file: System.Version"));
            });
        }

        [Fact]
        public void BackupFolderIsSynchronisedAndKeptAcrossStarts()
        {
            Ui.Fresh();
            string backup = Ui.Scratch("backup");
            Directory.CreateDirectory(backup);
            Ui.Run(() =>
            {
                Form1 form = Ui.Start();
                Ui.Answer("OK");
                Ui.Click(form, "viewBackupDirToolStripMenuItem");
                Assert.StartsWith("No backup directory|", Ui.Seen.Last());

                // MyPrayers itself is refused.
                Ui.Answer("OK", "folder:" + Ui.MyPrayers, "OK");
                Ui.Click(form, "copyNewFilesToBackupDirectoryToolStripMenuItem");
                Assert.Contains(Ui.Seen, s => s.StartsWith("Please Try Again|"));
                // After the refusal the backup menu item stays unchecked.
                Assert.False(Ui.Get<ToolStripMenuItem>(form, "copyNewFilesToBackupDirectoryToolStripMenuItem").Checked);

                PrayerTests.WritePrayer(form, "a.prayer", "First.", "Anna", "x");
                // A copy present only in the backup folder, under a new name, must be restored to
                // MyPrayers.
                File.Copy(Path.Combine(Ui.MyPrayers, "a.prayer"), Path.Combine(backup, "lost.prayer"));
                ChooseBackupFolder(form, backup);
                // A prayer only in the backup is restored, and gets a tracking file.
                Assert.True(File.Exists(Path.Combine(Ui.MyPrayers, "lost.prayer")));
                Assert.True(File.Exists(Path.Combine(backup, "a.prayer")));
                // A tracking file whose prayer is gone is removed at the next synchronisation; the
                // marker file stays.
                File.WriteAllText(Path.Combine(Ui.Tracking, "gone.prayer"), "");
                // Starting the copier again picks up the orphaned tracking file; the test waits
                // for lost.prayer's tracking file and then for the worker to finish.
                Ui.Call(form, "callFileCopier");
                Assert.True(Ui.PumpUntil(() => File.Exists(Path.Combine(Ui.Tracking, "lost.prayer"))));
                SynchronisationEnds(form);
                Assert.False(File.Exists(Path.Combine(Ui.Tracking, "gone.prayer")));
                Assert.True(File.Exists(Path.Combine(Ui.Tracking, "compatWithv1036AndLater")));

                // A prayer saved now is copied there too.
                PrayerTests.WritePrayer(form, "b.prayer", "Second.", "Anna", "x");
                Assert.True(File.Exists(Path.Combine(backup, "b.prayer")));
                // So is one saved outside MyPrayers.
                PrayerTests.NewPrayer(form, "Elsewhere.", "Anna", "x");
                Ui.Answer("file:" + Ui.Scratch("elsewhere.prayer"), "Yes");
                Ui.Click(form, "saveToolStripMenuItem");
                // A save outside MyPrayers reaches the backup folder in the background, so the
                // test waits for the copy to appear.
                Assert.True(Ui.PumpUntil(() => File.Exists(Path.Combine(backup, "elsewhere.prayer"))));
                Ui.Answer("Yes");
                Ui.Click(form, "exitToolStripMenuItem1");
                // A new form is started below to show that the backup folder is read back from
                // saved settings.
                form.Dispose();

                form = Ui.Start();
                Assert.True(Ui.Get<ToolStripMenuItem>(form, "copyNewFilesToBackupDirectoryToolStripMenuItem").Checked);
                Assert.Equal(backup, Ui.Get<string>(form, "backupDirectory"));
                // Clicking the checked item turns backup off, deletes backupDirectory.txt and
                // empties the field.
                Ui.Click(form, "copyNewFilesToBackupDirectoryToolStripMenuItem");
                Assert.False(File.Exists(Path.Combine(Ui.AppData, "backupDirectory.txt")));
                Assert.Equal("", Ui.Get<string>(form, "backupDirectory"));
            });
        }

        [Fact]
        public void PrayersDeletedOrRenamedByHandKeepTrackingInStep()
        {
            Ui.WithProgram(form =>
            {
                string a = PrayerTests.WritePrayer(form, "a.prayer", "First.", "Anna", "x");
                string b = PrayerTests.WritePrayer(form, "b.prayer", "Second.", "Anna", "y");
                // The prayer is deleted by hand, so the program must notice the missing file and
                // remove its tracking file itself.
                File.Delete(a);
                Assert.True(Ui.PumpUntil(() => !File.Exists(Path.Combine(Ui.Tracking, "a.prayer"))));
                Assert.True(Ui.PumpUntil(() => Ui.Get<ToolStripStatusLabel>(form, "statusLabelFiles").Text.StartsWith("1 file ")));

                // Renamed as a user does, with mv (Mono's File.Move links and unlinks instead).
                System.Diagnostics.Process.Start("mv", "\"" + b + "\" \"" + Path.Combine(Ui.MyPrayers, "renamed.prayer") + "\"").WaitForExit();
                Assert.True(Ui.PumpUntil(() => File.Exists(Path.Combine(Ui.Tracking, "renamed.prayer"))));
                // Tracking follows the rename, so the file under the old name is gone.
                Assert.False(File.Exists(Path.Combine(Ui.Tracking, "b.prayer")));
            });
        }
    }
}
