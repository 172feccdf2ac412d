/*
 * Drives the main form through the Ui helpers to check four things. Options must persist in
 * preferences.txt across starts. Start-up prompts must appear and act. The update check must
 * download and verify an installer from a local server. Exit must be held back by unsaved prayers,
 * busy workers or a running download. Each test queues answers with Ui.Answer before an action,
 * then reads the prompts back from Ui.Seen; entries there carry a caption before the first bar,
 * which the StartsWith and Split('|') checks rely on. CheckForUpdate points updateURL.txt at a
 * server that Serve starts, and kills that server when the check ends.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace AlnoLia.Tests
{
    public class OptionsTests
    {
        [Fact]
        public void OptionsAreKeptAcrossStarts()
        {
            Ui.WithProgram(form =>
            {
                // Each click toggles a menu option on; the saved file below shows the result as
                // splashDuration|3000 and showDidYouKnow|1.
                Ui.Click(form, "showTheSplashScreenToolStripMenuItem");
                Ui.Click(form, "showDidYouKnowToolStripMenuItem");
                Ui.Get<ToolStripComboBox>(form, "cboFontSizes").SelectedItem = "14";
                Ui.Get<ToolStripComboBox>(form, "cboFontFaces").SelectedItem = "Verdana";
                Ui.Get<ComboBox>(form, "cboColorScheme").SelectedItem = "boldlime";
                Ui.Get<ComboBox>(form, "cboSearchType").SelectedIndex = 2;
                // Exiting through the menu is what writes the preferences, so the file is read
                // only after this click.
                Ui.Click(form, "exitToolStripMenuItem1");
                // The whole array is compared, so adding, renaming or reordering any of the seven
                // name|value lines breaks this check.
                Assert.Equal(new[] { "startWithWindows|0", "splashDuration|3000", "colorScheme|boldlime", "showDidYouKnow|1",
                    "preferredFontSize|14", "searchType|2", "preferredFontFace|Verdana" },
                    File.ReadAllLines(Path.Combine(Ui.AppData, "preferences.txt")));

                // The next start shows the splash and the tips, and takes the choices back.
                File.WriteAllLines(Path.Combine(Ui.AppData, "preferences.txt"), File.ReadAllLines(Path.Combine(Ui.AppData, "preferences.txt"))
                    .Select(l => l == "splashDuration|3000" ? "splashDuration|1" : l));
                // The closing action is queued for a form the restart opens; the tips form is the
                // one recorded last. splashDuration was lowered from 3000 to 1 just above so the
                // restart's splash is short.
                Ui.Answer((Action<Form>)(f => f.Close()));
                // Ui.Start builds a new main form, so the checks below read what it loaded from
                // the file rather than the values set above.
                form = Ui.Start();
                Assert.StartsWith("Did You Know?", Ui.Seen.Last());
                Assert.True(Ui.Get<ToolStripMenuItem>(form, "showTheSplashScreenToolStripMenuItem").Checked);
                Assert.Equal("14", Ui.Get<ToolStripComboBox>(form, "cboFontSizes").Text);
                Assert.Equal("Verdana", Ui.Get<ToolStripComboBox>(form, "cboFontFaces").Text);
                Assert.Equal("boldlime", Ui.Get<ComboBox>(form, "cboColorScheme").Text);
                Assert.Equal(2, Ui.Get<ComboBox>(form, "cboSearchType").SelectedIndex);
            });
        }

        [Fact]
        public void StartUpPromptsForDonationInstallerAndUpdateCheck()
        {
            // With splash and tips off in these preferences, Seen must hold exactly the three
            // prompts compared below.
            Ui.Fresh();
            Ui.Preferences(9, "startWithWindows|0", "splashDuration|0", "colorScheme|antiquewhite", "showDidYouKnow|0",
                "preferredFontSize|11", "searchType|0", "preferredFontFace|Tahoma");
            // An installer left on the desktop makes start-up ask to delete it, and the Yes answer
            // removes it.
            File.WriteAllText(Path.Combine(Ui.Desktop, "AlnoLiaSetup.zip"), "old installer");
            // A last check 20 days old brings an update prompt whose text gives that count.
            File.WriteAllText(Path.Combine(Ui.AppData, "lastUpdateCheck.txt"), DateTime.Now.AddDays(-20) + Environment.NewLine);
            Ui.Run(() =>
            {
                // Yes, No, No answer the delete, donation and update prompts, in the order they
                // are asserted.
                Ui.Answer("Yes", "No", "No");
                Form1 form = Ui.Start();
                Assert.Equal(new[] { "Permission to delete installation files?", "Make Donation?", "Check for update?" },
                    Ui.Seen.Select(s => s.Split('|')[0]));
                Assert.Contains("It has been 20 days", Ui.Seen[2]);
                Assert.False(File.Exists(Path.Combine(Ui.Desktop, "AlnoLiaSetup.zip")));
                // Even after No to the update prompt, the file is rewritten with the current time,
                // checked here to within five minutes.
                string checkedOn = File.ReadAllText(Path.Combine(Ui.AppData, "lastUpdateCheck.txt"));
                Assert.True((DateTime.Now - Convert.ToDateTime(checkedOn.Trim())).TotalMinutes < 5, checkedOn);
            });
        }

        // The update text and installer a publisher would put up, served by python3's http.server.
        private static System.Diagnostics.Process Serve(string version, int installerSize, int announcedSize, out string updateUrl)
        {
            string dir = Ui.Scratch("server");
            Directory.CreateDirectory(dir);
            // Binding port 0 lets the system pick a free port; the listener is stopped at once so
            // python3 can bind that same port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // The served installer is installerSize zero bytes while the text announces
            // announcedSize, so passing unequal values makes the download come up short.
            File.WriteAllBytes(Path.Combine(dir, "AlnoLiaSetup.zip"), new byte[installerSize]);
            // The update text is name|value lines: the version, the installer URL on the same
            // port, and the announced size.
            File.WriteAllLines(Path.Combine(dir, "AlnoLiaUpdate.txt"), new[] { "version|" + version,
                "installer|http://127.0.0.1:" + port + "/AlnoLiaSetup.zip", "size|" + announcedSize });
            var server = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("python3",
                "-m http.server " + port + " --bind 127.0.0.1 --directory \"" + dir + "\"") { UseShellExecute = false, RedirectStandardError = true });
            updateUrl = "http://127.0.0.1:" + port + "/AlnoLiaUpdate.txt";
            string url = updateUrl;
            // The server starts in the background, so the text is fetched again and again until it
            // succeeds; a WebException counts as not up yet.
            Assert.True(Ui.PumpUntil(() => { try { new WebClient().DownloadString(url); return true; } catch (WebException) { return false; } }), "server up");
            return server;
        }

        /// <summary>
        /// Any prompt left in Ui.Seen already meets the wait's second condition, which is why the
        /// test clears Seen before the later calls. The server is killed even when an assertion
        /// fails.
        /// </summary>
        private static void CheckForUpdate(Form1 form, string version, int installerSize, int announcedSize, params object[] answers)
        {
            var server = Serve(version, installerSize, announcedSize, out string url);
            try
            {
                File.WriteAllText(Path.Combine(Ui.AppData, "updateURL.txt"), url);
                Ui.Answer(answers);
                Ui.Click(form, "updateToolStripMenuItem");
                Assert.True(Ui.PumpUntil(() => !Ui.Get<bool>(form, "blnDownloadingUpdateInstaller") && Ui.Seen.Count > 0, 20000), "update checked");
            }
            finally { server.Kill(); }
        }

        [Fact]
        public void UpdateCheckDownloadsANewerInstallerAndRefusesAShortOne()
        {
            Ui.Fresh();
            // The log is deleted first, so its appearance at the end shows that the corrupted
            // download caused the launch.
            string explorerLog = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "explorer.log");
            File.Delete(explorerLog);
            // stubs/bin, five folders up from the test output, goes first on PATH with the ':'
            // separator, so a program launched by name is found there first. The explorer.log read
            // at the end is expected from that launch.
            string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/bin"));
            Environment.SetEnvironmentVariable("PATH", stubs + ":" + Environment.GetEnvironmentVariable("PATH"));
            Ui.Run(() =>
            {
                Form1 form = Ui.Start();
                string installer = Path.Combine(Ui.Desktop, "AlnoLiaSetup.zip");
                CheckForUpdate(form, "1.0.0.0", 100, 100, "OK");
                Assert.StartsWith("No update is currently available|", Ui.Seen.Last());
                Assert.False(File.Exists(installer));

                // Declining to discard a new prayer keeps it, and leaves Update ready for another try.
                PrayerTests.NewPrayer(form, "Amen.", "Anna", "x");
                // With a new prayer open, a newer version first asks to discard it; No leaves the
                // prayer, the Update item and the title as they were.
                CheckForUpdate(form, "9.0.0.0", 100, 100, "No");
                Assert.StartsWith("Discard modified prayer and download update?|You're currently working on a new prayer", Ui.Seen.Last());
                Assert.Equal("Amen.", Ui.Get<RichTextBox>(form, "rtbMyPrayers").Text);
                Assert.True(Ui.Get<ToolStripMenuItem>(form, "updateToolStripMenuItem").Enabled);
                Assert.DoesNotContain("update", form.Text);
                Assert.False(File.Exists(installer));
                // Yes confirms leaving the new prayer, so the next check starts with no prayer
                // open.
                Ui.Answer("Yes");
                Ui.Click(form, "btnExitMyPrayers");

                Ui.Seen.Clear();
                // Served and announced sizes agree at 50000, so the installer lands at that
                // length; it is deleted so the next case starts without it.
                CheckForUpdate(form, "9.0.0.0", 50000, 50000, "No");
                Assert.StartsWith("Download Completed|", Ui.Seen.Last());
                Assert.Equal(50000, new FileInfo(installer).Length);
                File.Delete(installer);

                Ui.Seen.Clear();
                // Only 1000 bytes arrive against 50000 announced. The download is reported
                // corrupted and removed, and the stub log records a path ending in the installer
                // name.
                CheckForUpdate(form, "9.0.0.0", 1000, 50000, "OK");
                Assert.StartsWith("Corrupted Download Detected|", Ui.Seen.Last());
                Assert.False(File.Exists(installer));
                Assert.True(Ui.PumpUntil(() => File.Exists(explorerLog), 5000));
                Assert.EndsWith("/AlnoLiaSetup.zip", File.ReadAllText(explorerLog).Trim());
            });
        }

        [Fact]
        public void ExitAsksAboutUnsavedPrayersAndRunningJobs()
        {
            Ui.WithProgram(form =>
            {
                Ui.Click(form, "newToolStripMenuItem");
                Ui.Answer("No");
                // Escape is sent straight to the form's KeyDown handler; with an unsaved new
                // prayer it asks first, and No keeps the prayer.
                Ui.Call(form, "Form1_KeyDown", form, new KeyEventArgs(Keys.Escape));
                Assert.StartsWith("Exit without saving?|You're working on a new prayer", Ui.Seen.Last());
                Ui.Answer("Yes");
                Ui.Click(form, "btnExitMyPrayers");

                string path = PrayerTests.WritePrayer(form, "a.prayer", "Amen.", "Anna", "x");
                Ui.Answer("file:" + path);
                Ui.Click(form, "loadToolStripMenuItem");
                Ui.Get<RichTextBox>(form, "rtbMyPrayers").Text = "Amen and amen.";
                Ui.Answer("No");
                // Closing the whole form is held back the same way; No leaves the form visible.
                form.Close();
                Assert.StartsWith("Exit without saving?|You've modified a loaded prayer", Ui.Seen.Last());
                Assert.True(form.Visible);
                Ui.Answer("Yes");
                Ui.Click(form, "btnExitMyPrayers");

                // Each worker is kept busy while exit is tried. The copier prompt is only
                // acknowledged, while the search prompt asks and No keeps the program open.
                foreach (var (worker, caption, answer) in new[] {
                    ("bgWorkerFileCopier", "Copying files...", "OK"),
                    ("bgWorkerSearch", "Search is busy", "No") })
                {
                    Ui.WhileBusy(form, worker, () =>
                    {
                        Ui.Answer(answer);
                        Ui.Click(form, "exitToolStripMenuItem1");
                    });
                    Assert.StartsWith(caption + "|", Ui.Seen.Last());
                }
                // Setting the download flag by hand makes exit warn of a download in progress; it
                // is cleared again before the last exit.
                Ui.Set(form, "blnDownloadingUpdateInstaller", true);
                Ui.Answer("OK");
                Ui.Click(form, "exitToolStripMenuItem1");
                Assert.StartsWith("Download in progress...|", Ui.Seen.Last());
                Ui.Set(form, "blnDownloadingUpdateInstaller", false);
                // Deleting preferences.txt lets the final exit show that it writes the file
                // afresh.
                File.Delete(Path.Combine(Ui.AppData, "preferences.txt"));
                Assert.True(form.Visible);

                Ui.Click(form, "exitToolStripMenuItem1");
                Assert.True(File.Exists(Path.Combine(Ui.AppData, "preferences.txt")));
                Assert.False(form.Visible);
            });
        }
    }
}
