/*
 * Exercises per-author passwords: setting, changing and removing one, refusing bad input, and
 * keeping an author's prayers from being saved, loaded, searched or deleted until session data
 * names that author. SetPassword, SessionData and the local remove helper build actions that fill
 * a dialog's boxes and press its button. Each is queued with Ui.Answer ahead of the menu click
 * that opens its dialog, followed by answers for the prompts after it.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AlnoLia.Tests
{
    public class PasswordTests
    {
        /// <summary>
        /// Callers pass the lower-case name, because Anna's password is stored as anna.dat, as the
        /// tests assert.
        /// </summary>
        private static string PasswordFile(string author) => Path.Combine(Ui.AppData, "passwords", author + ".dat");

        // Options > Password Protect Files By Author: author, Proceed, then old, new and confirmation, Set.
        public static Action<Form> SetPassword(string author, string oldPassword, string newPassword, string confirm, bool close = true) => f =>
        {
            // Proceed is pressed after the author is entered and before the password boxes are
            // filled.
            Ui.Get<TextBox>(f, "txtAuthor").Text = author;
            Ui.Click(f, "btnProceed");
            Ui.Get<TextBox>(f, "txtOldPassword").Text = oldPassword;
            Ui.Get<TextBox>(f, "txtNewPassword").Text = newPassword;
            Ui.Get<TextBox>(f, "txtConfirm").Text = confirm;
            Ui.Click(f, "btnSetPassword");
            if (close) f.Close();
        };

        // File > Session Data: author and password, then the button.
        public static Action<Form> SessionData(string author, string password) => f =>
        {
            Ui.Get<TextBox>(f, "txtSessionAuthor").Text = author;
            Ui.Get<TextBox>(f, "txtSessionPassword").Text = password;
            Ui.Click(f, "btnAssert");
            // Pressing btnAssert may already have closed or disposed the dialog, so it is closed
            // here only if it is still showing.
            if (!f.IsDisposed && f.Visible) f.Close();
        };

        /// <summary>
        /// Sets a first password with an empty old one; OK and No answer the success message and
        /// the prompt that follows it.
        /// </summary>
        public static void GivePassword(Form1 form, string author, string password)
        {
            Ui.Answer(SetPassword(author, "", password, password), "OK", "No");
            Ui.Click(form, "passwordProtectFilesByAuthorToolStripMenuItem");
        }

        [Fact]
        public void PasswordIsSetThenChangedWithTheOldOne()
        {
            Ui.WithProgram(form =>
            {
                PrayerTests.WritePrayer(form, "a.prayer", "Amen.", "Anna", "x");
                string[] listed = null;
                // The author list is waited for, up to 3000, and copied before the password is
                // set. It lists only Anna, the one author saved so far.
                Ui.Answer((Action<Form>)(f => { Ui.PumpUntil(() => Ui.Get<ListBox>(f, "lstExistingAuthors").Items.Count > 0, 3000);
                    listed = Ui.Get<ListBox>(f, "lstExistingAuthors").Items.Cast<string>().ToArray(); SetPassword("Anna", "", "amen1", "amen1")(f); }), "OK", "No");
                Ui.Click(form, "passwordProtectFilesByAuthorToolStripMenuItem");
                Assert.Equal(new[] { "Anna" }, listed);
                Assert.Contains(Ui.Seen, s => s.StartsWith("Success|A password was successfully saved for author Anna"));
                Assert.True(File.Exists(PasswordFile("anna")));

                // Author and old password differ in case from when they were set, yet the change
                // succeeds, so both are matched regardless of case.
                Ui.Answer(SetPassword("anna", "AMEN1", "grace2", "grace2"), "OK", "No");
                Ui.Click(form, "passwordProtectFilesByAuthorToolStripMenuItem");
                Assert.Contains(Ui.Seen, s => s.StartsWith("Success|New password was successfully assigned"));

                Ui.Answer(SessionData("Anna", "grace2"), "OK");
                Ui.Click(form, "sessionDataToolStripMenuItem");
                // Session data is taken up in the background; the author is kept in lower case,
                // the password as typed.
                Assert.True(Ui.PumpUntil(() => Ui.Get<string>(form, "sessionAuthor") == "anna", 5000));
                Assert.Equal("grace2", Ui.Get<string>(form, "sessionPassword"));
            });
        }

        [Fact]
        public void PasswordFormRefusesBadInput()
        {
            Ui.WithProgram(form =>
            {
                GivePassword(form, "Anna", "amen1");
                // Each row is one refusal, checked by its caption: wrong old password, mismatched
                // confirmation, a three-letter password, and a mismatch for a new author.
                foreach (var (author, old, pass, confirm, caption) in new[] {
                    ("Anna", "wrong", "grace2", "grace2", "Incorrect old password"),
                    ("Anna", "amen1", "grace2", "grace3", "Unconfirmed new password"),
                    ("Anna", "amen1", "abc", "abc", "Insufficient password length"),
                    ("Ben", "", "peace1", "peace2", "Unconfirmed new password") })
                {
                    Ui.Answer(SetPassword(author, old, pass, confirm), "OK");
                    Ui.Click(form, "passwordProtectFilesByAuthorToolStripMenuItem");
                    Assert.StartsWith(caption + "|", Ui.Seen.Last());
                }
                // Only the author and Proceed are done here, and the dialog is closed without a
                // password being set.
                Ui.Answer((Action<Form>)(f => { Ui.Get<TextBox>(f, "txtAuthor").Text = "A"; Ui.Click(f, "btnProceed"); f.Close(); }), "OK");
                Ui.Click(form, "passwordProtectFilesByAuthorToolStripMenuItem");
                Assert.StartsWith("No valid name specified|", Ui.Seen.Last());
                // After all those refusals Ben still has no password file.
                Assert.False(File.Exists(PasswordFile("ben")));

                // Every change above was refused, so Anna's password is still amen1 and grace2 is
                // invalid.
                Ui.Answer(SessionData("Anna", "grace2"), "OK");
                Ui.Click(form, "sessionDataToolStripMenuItem");
                Assert.StartsWith("Invalid password|", Ui.Seen.Last());
                // Ben has no password, so session data offers to set one. After No and a 2000
                // wait, the session author is still empty.
                Ui.Answer(SessionData("Ben", "peace1"), "No");
                Ui.Click(form, "sessionDataToolStripMenuItem");
                Assert.StartsWith("Set new author password?|", Ui.Seen.Last());
                Ui.Pump(2000);
                Assert.Equal("", Ui.Get<string>(form, "sessionAuthor"));
            });
        }

        [Fact]
        public void RemovePasswordNeedsTheRightPassword()
        {
            Ui.WithProgram(form =>
            {
                GivePassword(form, "Anna", "amen1");
                // The remove dialog is reached through its controls: the first text box takes the
                // author, the last the password, and its single button is pressed.
                Action<Form> remove(string author, string password) => f =>
                {
                    Ui.All(f).OfType<TextBox>().First().Text = author;
                    Ui.All(f).OfType<TextBox>().Last().Text = password;
                    Ui.All(f).OfType<Button>().Single().PerformClick();
                    if (f.Visible) f.Close();
                };
                Ui.Answer(remove("Anna", "wrong"), "OK");
                Ui.Click(form, "removePasswordFromParticularAuthorToolStripMenuItem");
                Assert.StartsWith("Invalid password|", Ui.Seen.Last());
                // An author with no password is refused, and Anna's file is left in place.
                Ui.Answer(remove("Ben", "amen1"), "OK");
                Ui.Click(form, "removePasswordFromParticularAuthorToolStripMenuItem");
                Assert.StartsWith("No password|", Ui.Seen.Last());
                Assert.True(File.Exists(PasswordFile("anna")));

                // A lower-case author with an upper-case password still removes Anna's file.
                Ui.Answer(remove("anna", "AMEN1"), "OK");
                Ui.Click(form, "removePasswordFromParticularAuthorToolStripMenuItem");
                Assert.StartsWith("Success|", Ui.Seen.Last());
                Assert.False(File.Exists(PasswordFile("anna")));
            });
        }

        [Fact]
        public void PasswordedAuthorsPrayersNeedTheSessionAuthor()
        {
            Ui.WithProgram(form =>
            {
                // Both prayers contain "my family" and share the tag, so the search below finds
                // Ben's alone only because Anna's is left out.
                string anna = PrayerTests.WritePrayer(form, "anna.prayer", "Keep my family safe.", "Anna", "family");
                PrayerTests.WritePrayer(form, "ben.prayer", "Keep my family well.", "Ben", "family");
                GivePassword(form, "Anna", "amen1");

                // Saving under Anna is refused, with the offer of session data.
                PrayerTests.NewPrayer(form, "Another prayer.", "Anna", "x");
                var rtb = Ui.Get<RichTextBox>(form, "rtbMyPrayers");
                // No declines session data, so nothing is saved and only the two earlier files
                // remain.
                Ui.Answer("No");
                Ui.Click(form, "saveToolStripMenuItem");
                Assert.StartsWith("Obtain Session Data Now?|", Ui.Seen.Last());
                Assert.Equal(2, Directory.GetFiles(Ui.MyPrayers).Length);
                // Yes offers the session data; leaving it without the password does not go on to save.
                Ui.Answer("Yes", (Action<Form>)(f => f.Close()));
                Ui.Click(form, "saveToolStripMenuItem");
                Assert.StartsWith("Session Data Dialog|", Ui.Seen.Last());
                Ui.Click(form, "btnExitMyPrayers");

                // Loading Anna's prayer is refused likewise.
                Ui.Answer("file:" + anna, "No");
                Ui.Click(form, "loadToolStripMenuItem");
                Assert.StartsWith("Set session author/password ?|", Ui.Seen.Last());
                Assert.NotEqual("Keep my family safe.", rtb.Text);

                // Search Within Files and Delete Prayer leave Anna's prayer out.
                Ui.Click(form, "searchToolStripMenuItem");
                Ui.Get<ComboBox>(form, "cboSearchType").SelectedIndex = 2;
                Ui.Get<TextBox>(form, "txtAddRemoveTag").Text = "my family";
                Ui.Answer("Yes", "OK");
                // The search finishes in the background and ends with the Search Results prompt,
                // which the wait looks for.
                Ui.Click(form, "btnBeginSearch");
                Assert.True(Ui.PumpUntil(() => Ui.Seen.Last().StartsWith("Search Results")));
                Assert.Equal(new[] { "ben.prayer" }, Ui.Get<ListBox>(form, "lstSearchResults").Items.Cast<string>().Select(Path.GetFileName));
                Ui.Click(form, "btnDismissSearch");
                string[] deletable = null;
                // The delete dialog's only list box is copied, and the dialog is closed without
                // deleting anything.
                Ui.Answer((Action<Form>)(f => { deletable = Ui.All(f).OfType<ListBox>().Single().Items.Cast<string>().ToArray(); f.Close(); }));
                Ui.Click(form, "deletePrayerToolStripMenuItem");
                Assert.Equal(new[] { "ben.prayer" }, deletable);

                // With Anna as session author, her prayer loads and is listed for deletion.
                Ui.Answer(SessionData("Anna", "amen1"), "OK");
                Ui.Click(form, "sessionDataToolStripMenuItem");
                Assert.True(Ui.PumpUntil(() => Ui.Get<string>(form, "sessionAuthor") == "anna", 5000));
                Ui.Answer("file:" + anna);
                Ui.Click(form, "loadToolStripMenuItem");
                Assert.Equal("Keep my family safe.", rtb.Text);
                Ui.Click(form, "btnExitMyPrayers");
                Ui.Answer((Action<Form>)(f => { deletable = Ui.All(f).OfType<ListBox>().Single().Items.Cast<string>().ToArray(); f.Close(); }));
                Ui.Click(form, "deletePrayerToolStripMenuItem");
                Assert.Equal(new[] { "anna.prayer", "ben.prayer" }, deletable);
            });
        }
    }
}
