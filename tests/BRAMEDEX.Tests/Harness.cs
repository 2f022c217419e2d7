/*
 * Puts every test body on one background STA thread that drains a queue of actions, while a 50 ms
 * Windows Forms timer on that same thread answers any message box, file or folder dialog, upload
 * progress dialog or text window the program opens. Dialogs are recognised by type name and driven
 * through their private fields, with answers taken from a queue the test fills beforehand. Run
 * clears the shared lists, runs the body, closes all open forms and then restores the user's
 * registry values, in that order. WaitUntil and Pump keep messages flowing while a test waits, and
 * Field, SetField and Call reach private members by reflection.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BRAMEDEX.Tests
{
    /// <summary>
    /// Runs test bodies on one UI thread, answers the program's modal dialogs the way a user
    /// would, and reaches the program's private members.
    /// </summary>
    public static class Ui
    {
        /// <summary>
        /// Static fields initialise in declaration order, so the queue and the registry snapshot
        /// both exist before the thread that reads them starts.
        /// </summary>
        private static readonly BlockingCollection<Action> _work = new BlockingCollection<Action>();
        /// <summary>
        /// The snapshot is taken once, before any test runs, so every restore returns to the values
        /// held at start-up.
        /// </summary>
        private static readonly Action _restoreUsersSettings = KeepUsersSettings();
        private static readonly Thread _thread = StartThread();

        /// <summary>Every message box, file dialog and text window shown, as "caption: text".</summary>
        public static readonly List<string> Shown = new List<string>();
        /// <summary>Answers for the next dialogs: a DialogResult for a message box, a path (or null
        /// to cancel) for a file or folder dialog, Abort to cancel the upload progress dialog. With
        /// none queued, the first button is pressed.</summary>
        public static readonly Queue<object> Answers = new Queue<object>();

        private static Thread StartThread()
        {
            Thread t = new Thread(() =>
            {
                Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory; // ZedGraph.dll
                System.Windows.Forms.Timer responder = new System.Windows.Forms.Timer { Interval = 50 };
                responder.Tick += (s, e) =>
                {
                    try { AnswerDialogs(); }
                    catch (Exception ex) { Shown.Add("responder: " + ex); }
                };
                responder.Start();
                // The loop never completes because nothing calls CompleteAdding; being a
                // background thread, it ends with the process.
                foreach (Action a in _work.GetConsumingEnumerable()) a();
            });
            t.IsBackground = true;
            // STA is needed for Windows Forms dialogs and for the clipboard that the text window's
            // copy button uses.
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            return t;
        }

        /// <summary>The program saves its settings in the user's registry whenever its window closes;
        /// the user's own values are put back after each test.</summary>
        private static Action KeepUsersSettings()
        {
            RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\BRAMEDEX International\\Logger");
            Dictionary<string, object> saved = key.GetValueNames().ToDictionary(n => n, n => key.GetValue(n));
            return () =>
            {
                // Every current value is deleted before the snapshot is written back, so values
                // added by a test are removed as well; subkeys are left alone.
                foreach (string name in key.GetValueNames()) key.DeleteValue(name);
                foreach (KeyValuePair<string, object> value in saved) key.SetValue(value.Key, value.Value);
                key.Flush();
            };
        }

        public static void Run(Action body)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                _work.Add(() =>
                {
                    Shown.Clear();
                    Answers.Clear();
                    _answered.Clear();
                    try { body(); }
                    catch (Exception ex) { error = ex; }
                    finally
                    {
                        // The list is copied first because closing a form removes it from
                        // OpenForms. Closing makes the program save its settings, which is why the
                        // restore comes after it.
                        foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) { f.Close(); f.Dispose(); }
                        _restoreUsersSettings();
                        done.Set();
                    }
                });
                done.Wait();
            }
            // The failure is rethrown on the test's own thread with the same message, keeping the
            // original exception as the inner one.
            if (error != null) throw new Exception(error.Message, error);
        }

        /// <summary>Lets the program's timers and events run for a while.</summary>
        public static void Pump(int ms)
        {
            int end = Environment.TickCount + ms;
            // The ticks are compared by subtraction, so the wait still ends correctly if TickCount
            // wraps past int.MaxValue.
            while (Environment.TickCount - end < 0) { Application.DoEvents(); Thread.Sleep(10); }
        }

        public static bool WaitUntil(Func<bool> condition, int timeoutMs = 15000)
        {
            int end = Environment.TickCount + timeoutMs;
            while (!condition())
            {
                // The condition is checked before the timeout, so a condition that is already true
                // returns true immediately, even with a zero timeout.
                if (Environment.TickCount - end > 0) return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        public static bool WasShown(string text) => Shown.Any(s => s.Contains(text));

        private static readonly HashSet<Form> _answered = new HashSet<Form>();

        /// <summary>Each dialog is answered once, by clicks posted after the timer's tick, so a dialog
        /// that a click opens is answered in turn.</summary>
        private static void AnswerDialogs()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                // A dialog that stays visible after being answered would otherwise be clicked
                // again on every tick; Run clears this set for each test.
                if (!f.Visible || _answered.Contains(f)) continue;
                Button click = null;
                string typeName = f.GetType().Name;
                if (typeName == "MessageBoxForm")
                {
                    Shown.Add(f.Text + ": " + Field<string>(f, "msgbox_text"));
                    // A queued DialogResult is used only if it is at the head of the queue.
                    // Otherwise None selects the first button. Button text such as "&Yes" becomes
                    // "Yes" to match the DialogResult name. If no button matches, First throws and
                    // the tick handler records the error in Shown.
                    DialogResult answer = (Answers.Count > 0 && Answers.Peek() is DialogResult) ? (DialogResult)Answers.Dequeue() : DialogResult.None;
                    click = Field<Button[]>(f, "buttons").First(b => b != null && (answer == DialogResult.None || b.Text.Replace("&", "") == answer.ToString()));
                }
                else if (typeName == "DialogForm")
                {
                    object owner = Field<object>(f, "owner");
                    // A path is taken only when the head of the queue is not a DialogResult; with
                    // none queued, path stays null and the dialog is cancelled.
                    string path = (Answers.Count > 0 && !(Answers.Peek() is DialogResult)) ? (string)Answers.Dequeue() : null;
                    Shown.Add(f.Text + ": " + path);
                    if (path == null)
                        click = Field<Button>(owner, "cancelButton");
                    else if (owner is FileDialog)
                    {
                        Field<ComboBox>(owner, "fileNameComboBox").Text = path;
                        click = Field<Button>(owner, "openSaveButton");
                    }
                    else
                    {
                        ((FolderBrowserDialog)owner).SelectedPath = path;
                        click = Field<Button>(owner, "okButton");
                    }
                }
                else if (f is CloneProgress && Answers.Count > 0 && Answers.Peek() is DialogResult && (DialogResult)Answers.Peek() == DialogResult.Abort)
                {
                    Answers.Dequeue();
                    Shown.Add(f.Text + ": Cancel");
                    click = f.Controls.OfType<Button>().Single(b => b.Text == "Cancel");
                }
                else if (f is TextBoxForm)
                {
                    Shown.Add(f.Text + ": " + Field<TextBox>(f, "mainTextBox").Text);
                    Form form = f;
                    // The text window gets no button click below. Its copy button is pressed and
                    // the window closed in a posted call, so both run after the tick handler
                    // returns.
                    f.BeginInvoke((Action)(() => { Field<Button>(form, "btnCopyToClipboard").PerformClick(); form.Close(); }));
                }
                else continue;
                _answered.Add(f);
                // The click is posted rather than made here, so a modal dialog it opens runs its
                // own message loop while the timer keeps ticking and answers that dialog too.
                if (click != null) f.BeginInvoke((Action)click.PerformClick);
            }
        }

        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Field<T>(object o, string name)
        {
            // The loop walks up the base types because GetField with NonPublic does not return
            // private fields declared on a base class.
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Any);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        public static void SetField(object o, string name, object value)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Any);
                if (f != null) { f.SetValue(o, value); return; }
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        public static object Call(object o, string name, params object[] args)
        {
            // The method is picked by name and number of arguments only; with overloads of the
            // same arity, the first one found is invoked.
            MethodInfo m = o.GetType().GetMethods(Any).First(x => x.Name == name && x.GetParameters().Length == args.Length);
            // The reflection wrapper is removed so the test sees the exception the program's
            // method threw.
            try { return m.Invoke(o, args); }
            catch (TargetInvocationException ex) { throw ex.InnerException; }
        }

        public static void Click(object form, string button) => Field<Button>(form, button).PerformClick();

        public static string NewFolder()
        {
            // Each call makes a new folder named with 8 hex characters of a GUID under a shared
            // temp subfolder.
            string path = Path.Combine(Path.GetTempPath(), "bramedex-tests", Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
