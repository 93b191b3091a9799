using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

// The program's windows share one WinForms message loop, so no two tests run at once.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DorteRo.Tests
{
    /// <summary>
    /// Finds controls and private fields of the program's forms and pumps their messages.
    /// </summary>
    public static class Ui
    {
        public static IEnumerable<Control> All(Control root)
        {
            foreach (Control c in root.Controls)
            {
                yield return c;
                foreach (Control d in All(c)) yield return d;
            }
        }

        /// <summary>The first control of type T, optionally with the given name or text.</summary>
        public static T Find<T>(Control root, string nameOrText = null) where T : Control
        {
            return All(root).OfType<T>().First(c => nameOrText == null || c.Name == nameOrText || c.Text == nameOrText);
        }

        public static T Get<T>(object o, string field)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, field);
        }

        public static object Call(object o, string method, params object[] args)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, args.Select(a => a.GetType()).ToArray(), null);
                if (m != null) return m.Invoke(o, args);
            }
            throw new MissingMethodException(o.GetType().Name, method);
        }

        public static void Pump()
        {
            for (int i = 0; i < 10; i++) System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>Clicks a button the way a user does: only when it is shown and enabled.</summary>
        public static void Click(Button b)
        {
            Pump();
            b.PerformClick();
            Pump();
        }

        public static string TempFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "dorytest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Writes a CSV file of a header and the given lines, separated by CRLF.</summary>
        public static string Csv(string dir, string name, params string[] lines)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, string.Join("\r\n", lines) + "\r\n");
            return path;
        }
    }

    /// <summary>
    /// Answers the modal dialogs that a path shows, from a WinForms timer, so no test is left
    /// waiting. The answer function gets each new dialog and its message text (for message
    /// boxes) and returns the text of the button to click, or null to leave the dialog alone.
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        private readonly Timer timer = new Timer { Interval = 50 };
        private readonly HashSet<Form> seen = new HashSet<Form>();
        private readonly Func<Form, string, string> answer;

        public Dialogs(Func<Form, string, string> answer)
        {
            this.answer = answer;
            timer.Tick += tick;
            timer.Start();
        }

        /// <summary>Answers every dialog with the first of the buttons that it has.</summary>
        public static Dialogs Answer(params string[] buttons)
        {
            return new Dialogs((f, m) => buttons.FirstOrDefault(b => Ui.All(f).OfType<Button>().Any(x => x.Text.Replace("&", "") == b)));
        }

        private void tick(object sender, EventArgs e)
        {
            foreach (Form f in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Visible || !f.Modal || seen.Contains(f)) continue;
                seen.Add(f);
                FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                string message = text != null ? (string)text.GetValue(f) : f.Text;
                Messages.Add(message);
                string button = answer(f, message);
                if (button != null)
                    Ui.All(f).OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
            }
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}
