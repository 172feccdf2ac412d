/*
 * Checks the first start on an empty home: the welcome and tips dialogs, the folders and AppData
 * files created, a run count of 1, and varied values from the random-number helper over quick
 * calls.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AlnoLia.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartCreatesFoldersAndAppData()
        {
            // With firstStart set, no preferences or run count are written, so the program sees
            // its first run.
            Ui.Fresh(firstStart: true);
            Ui.Run(() =>
            {
                // The first start shows the welcome box, then "Did You Know?".
                Ui.Answer("OK", (System.Action<Form>)(f => f.Close()));
                Form1 form = Ui.Start();
                Assert.Contains(Ui.Seen, s => s.Contains("Welcome to"));
                Assert.Contains(Ui.Seen, s => s.StartsWith("Did You Know?"));
                Assert.True(Directory.Exists(Ui.MyPrayers));
                foreach (string file in new[] { "pminderLog.txt", "preferences.txt", "timesExecuted.txt", "updateURL.txt", "donateURL.txt" })
                    Assert.True(File.Exists(Path.Combine(Ui.AppData, file)), file);
                Assert.True(Directory.Exists(Ui.Tracking));
                Assert.True(Directory.Exists(Path.Combine(Ui.AppData, "passwords")));
                // The counter file is trimmed because it may end with a line break.
                Assert.Equal("1", File.ReadAllText(Path.Combine(Ui.AppData, "timesExecuted.txt")).Trim());
                // The background picture is drawn afresh each time, even within one clock tick.
                Assert.True(Enumerable.Range(0, 10).Select(i => Drarotra.OftenNeededMethods.beltalin.returnRandomIntegerBetweenMin_And_MaxMinusOne(1, 21)).Distinct().Count() > 1);
            });
        }
    }
}
