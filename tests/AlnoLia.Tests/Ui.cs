/*
 * Test harness that runs every test body on one long-lived STA thread, reaches the forms' private
 * controls and handlers by reflection, and answers modal dialogs from a queue of scripted replies.
 * Run posts the body to that thread and waits up to two minutes for it. It then disposes the open
 * forms and resets the replies, the answered set and the answering timer, so the next test starts
 * clean. Answer starts a 50 ms timer that picks the newest visible modal form not yet handled,
 * records it in Seen, and replies with the next queued item. The tests run one at a time because
 * they share these static fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlnoLia.Tests
{
    // Runs the program's forms on a UI thread of their own and answers their dialogs as a user would.
    // Mono reads HOME once per process, so .ci/run gives the test run a fresh HOME and Fresh() clears it.
    public static class Ui
    {
        /// <summary>
        /// Lets the reflection helpers reach private, public and static members alike.
        /// </summary>
        public const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        public static string AppData => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Drarotra", "AlnoLia");
        public static string MyPrayers => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "MyPrayers");
        public static string Tracking => Path.Combine(AppData, "Tracking");
        public static string Desktop => Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);

        // Every dialog seen, as "caption|message".
        public static List<string> Seen = new List<string>();
        /// <summary>
        /// Replies waiting for the dialogs still to come, taken one per dialog in the order the
        /// dialogs are found.
        /// </summary>
        private static Queue<object> replies = new Queue<object>();
        /// <summary>
        /// Dialogs already handled. A dialog stays open until its deferred reply runs, and this set
        /// keeps later ticks from answering it twice.
        /// </summary>
        private static HashSet<Form> answered = new HashSet<Form>();
        /// <summary>
        /// Created by the first Answer in a run and disposed at the end of Run.
        /// </summary>
        private static System.Windows.Forms.Timer answerer;

        // A clean home; unless it is to be the first start, preferences without splash or tips.
        public static void Fresh(bool firstStart = false)
        {
            // Removes the folder above AppData, the prayers and the desktop, so no test sees files
            // left by an earlier one.
            foreach (string dir in new[] { MyPrayers, Path.GetDirectoryName(AppData), Desktop, Path.Combine(Path.GetTempPath(), "AlnoLiaTests") })
            {
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
            // The desktop and scratch folders are recreated empty because tests write to them.
            Directory.CreateDirectory(Desktop);
            Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "AlnoLiaTests"));
            // Without firstStart, the preferences turn off splash and tips so startup opens no
            // dialogs, and the run count is set to 1.
            if (!firstStart) Preferences(1, "startWithWindows|0", "splashDuration|0", "colorScheme|antiquewhite", "showDidYouKnow|0",
                "preferredFontSize|11", "searchType|0", "preferredFontFace|Tahoma");
        }

        /// <summary>
        /// Writes the run counter followed by a line break, and writes each preference as one
        /// "name|value" line.
        /// </summary>
        public static void Preferences(int timesExecuted, params string[] lines)
        {
            Directory.CreateDirectory(AppData);
            File.WriteAllText(Path.Combine(AppData, "timesExecuted.txt"), timesExecuted + Environment.NewLine);
            File.WriteAllLines(Path.Combine(AppData, "preferences.txt"), lines);
        }

        public static string Scratch(string name) => Path.Combine(Path.GetTempPath(), "AlnoLiaTests", name);

        // Every body runs on one STA thread with the Windows Forms context, as under Application.Run:
        // Mono's WindowsFormsSynchronizationContext posts to the first thread that made one.
        private static readonly System.Collections.Concurrent.BlockingCollection<Action> work = new System.Collections.Concurrent.BlockingCollection<Action>();
        /// <summary>
        /// Made by the first Run and kept for the whole test process. As a background thread, it
        /// does not keep the process alive.
        /// </summary>
        private static Thread uiThread;

        public static void Run(Action body)
        {
            Exception failure = null;
            // Seen is cleared for each run, so checks on Seen.Last() see only this test's dialogs.
            Seen.Clear();
            if (uiThread == null)
            {
                uiThread = new Thread(() =>
                {
                    SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                    // Runs the queued bodies one after another for the life of the process.
                    foreach (Action next in work.GetConsumingEnumerable()) next();
                });
                uiThread.SetApartmentState(ApartmentState.STA);
                uiThread.IsBackground = true;
                uiThread.Start();
            }
            var done = new ManualResetEventSlim();
            work.Add(() =>
            {
                // Answer() with no replies still starts the timer, so a dialog nobody expected is
                // recorded and closed instead of blocking the body.
                try { Answer(); body(); }
                catch (Exception e) { failure = e; }
                finally
                {
                    // The open forms are copied to a list first, because disposing a form changes
                    // Application.OpenForms during the loop.
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
                    // Takes up a quit left by File > Exit, which would end the next test's first dialog.
                    Application.DoEvents();
                    answerer?.Dispose();
                    answerer = null;
                    replies.Clear();
                    answered.Clear();
                    done.Set();
                }
            });
            // If the UI thread stays stuck for two minutes, the test fails with a timeout.
            if (!done.Wait(120000)) failure = new TimeoutException("The program's window stopped answering.");
            // Adds every dialog caption and message seen to the failure, showing what the program
            // displayed before it failed.
            if (failure != null) throw new Exception(failure.Message + " Dialogs seen: " + string.Join(" / ", Seen), failure);
        }

        // A clean home, then the body with the program started, on the UI thread.
        public static void WithProgram(Action<Form1> body)
        {
            Fresh();
            Run(() => body(Start()));
        }

        public static Form1 Start()
        {
            var form = new Form1();
            form.Show();
            // Startup counts as done once tmrDonate is disabled and bgWorkerFileCopier is idle.
            Assert.True(PumpUntil(() => !Get<System.Windows.Forms.Timer>(form, "tmrDonate").Enabled && !Get<System.ComponentModel.BackgroundWorker>(form, "bgWorkerFileCopier").IsBusy), "started");
            return form;
        }

        /// <summary>
        /// GetField returns null for a name that does not exist, so a misspelt name fails here with
        /// a NullReferenceException.
        /// </summary>
        public static T Get<T>(object o, string name) => (T)o.GetType().GetField(name, Any).GetValue(o);
        public static void Set(object o, string name, object value) => o.GetType().GetField(name, Any).SetValue(o, value);
        /// <summary>
        /// Takes the first method with that name and argument count; overloads with the same count
        /// are not told apart.
        /// </summary>
        public static object Call(object o, string name, params object[] args) =>
            o.GetType().GetMethods(Any).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(o, args);

        public static void Click(object form, string item)
        {
            object control = Get<object>(form, item);
            // Menu items and buttons both have PerformClick, but on different types; any other
            // control fails the cast.
            if (control is ToolStripItem t) t.PerformClick(); else ((Button)control).PerformClick();
        }

        // Replies to the next dialogs, in order: a button's text, "file:PATH" for a file dialog,
        // "folder:PATH" for a folder dialog, or an Action<Form> for the program's own dialogs.
        public static void Answer(params object[] next)
        {
            foreach (object r in next) replies.Enqueue(r);
            // Replies are always queued, but the timer is created only once per run.
            if (answerer != null) return;
            answerer = new System.Windows.Forms.Timer { Interval = 50 };
            answerer.Tick += (s, e) =>
            {
                // LastOrDefault takes the most recently opened modal form, so a dialog raised from
                // inside another is answered first.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !answered.Contains(f));
                if (dialog == null) return;
                answered.Add(dialog);
                // Message boxes keep their text in a private msgbox_text field. For other forms
                // the message part of the record is empty.
                FieldInfo text = dialog.GetType().GetField("msgbox_text", Any);
                Seen.Add(dialog.Text + "|" + (text == null ? "" : text.GetValue(dialog)));
                // When no reply is queued, null becomes "unexpected" in Reply, which matches no
                // button and so closes the dialog.
                object reply = replies.Count > 0 ? replies.Dequeue() : null;
                // BeginInvoke lets the tick return first; the reply then runs from the dialog's
                // own message loop.
                dialog.BeginInvoke((Action)(() => Reply(dialog, reply)));
            };
            answerer.Start();
        }

        private static void Reply(Form dialog, object reply)
        {
            if (reply is Action<Form> act) { act(dialog); return; }
            string r = reply as string ?? "unexpected";
            if (r.StartsWith("file:"))
            {
                // For a file dialog, the path goes into the editable combo box, and then Save or
                // Open is pressed, depending on which button the dialog has.
                dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = r.Substring(5);
                r = dialog.Controls.OfType<Button>().Any(b => b.Text == "Save") ? "Save" : "Open";
            }
            else if (r.StartsWith("folder:"))
            {
                ((FolderBrowserDialog)dialog.GetType().GetField("owner", Any).GetValue(dialog)).SelectedPath = r.Substring(7);
                r = "OK";
            }
            // Ampersands are removed so that a caption with a mnemonic, such as "&Yes", matches
            // "Yes". With no matching button, the dialog is simply closed.
            Button button = All(dialog).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == r);
            if (button != null) button.PerformClick(); else dialog.Close();
        }

        /// <summary>
        /// Walks the control tree depth-first, giving each control before its children.
        /// </summary>
        public static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(All(k)));

        // Runs a print job and gives the text of the PDF that the default printer (cups-pdf) writes.
        public static string Printed(Action print)
        {
            string dir = Environment.GetEnvironmentVariable("ALNOLIA_PDF_DIR") ?? "/root/PDF";
            Directory.CreateDirectory(dir);
            // PDFs already in the folder are excluded, so only the file this job writes is read.
            var before = Directory.GetFiles(dir, "*.pdf");
            print();
            string pdf = null;
            Assert.True(PumpUntil(() => (pdf = Directory.GetFiles(dir, "*.pdf").Except(before).FirstOrDefault()) != null, 30000), "printed");
            // The extra second lets the printer finish writing the file before it is converted.
            Pump(1000);
            // With "-" as its output, pdftotext writes the text to standard output. The output is
            // read to the end before the process is awaited, so a full pipe cannot stall it.
            var pdftotext = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("pdftotext", "\"" + pdf + "\" -")
                { UseShellExecute = false, RedirectStandardOutput = true });
            string text = pdftotext.StandardOutput.ReadToEnd();
            pdftotext.WaitForExit();
            return text;
        }

        // Runs the job while a stand-in for one of the form's background workers is busy.
        public static void WhileBusy(Form1 form, string worker, Action job)
        {
            var busy = new System.ComponentModel.BackgroundWorker();
            var hold = new ManualResetEventSlim();
            // The worker only waits on hold, at most 5 seconds, which keeps IsBusy true while the
            // job runs.
            busy.DoWork += (s, e) => hold.Wait(5000);
            var real = Get<System.ComponentModel.BackgroundWorker>(form, worker);
            // The form's field is swapped, so its busy checks see this worker instead of the real
            // one.
            Set(form, worker, busy);
            busy.RunWorkerAsync();
            job();
            hold.Set();
            // Releasing hold and pumping until the worker ends lets its completion run before the
            // real worker is put back.
            PumpUntil(() => !busy.IsBusy);
            Set(form, worker, real);
        }

        /// <summary>
        /// The condition never holds, so this always pumps for the full time.
        /// </summary>
        public static void Pump(int ms) => PumpUntil(() => false, ms);

        public static bool PumpUntil(Func<bool> done, int ms = 10000)
        {
            // Processes messages, tests done, then sleeps 20 ms, until done holds or the deadline
            // passes. It returns false on timeout, so callers assert on the result.
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                if (done()) return true;
                Thread.Sleep(20);
            }
            return false;
        }
    }
}
