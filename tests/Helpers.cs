using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GaikoMain.Tests
{
    /// <summary>
    /// The data path: IniLib.GetPath falls back to /Storage Card/CleanData; each test points that
    /// link at a fresh temp folder and builds the files it needs there.
    /// </summary>
    public abstract class DataTest : IDisposable
    {
        public const string Link = "/Storage Card/CleanData";
        protected readonly string Dir;
        static readonly Encoding Utf8 = new UTF8Encoding(false);

        // The link is one for the whole machine: test runs in other processes wait their turn.
        static FileStream machineLock;

        protected DataTest()
        {
            if (machineLock == null)
            {
                machineLock = new FileStream("/run/lock/GaikoMain.Tests.lock", FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                flock(machineLock.SafeFileHandle.DangerousGetHandle().ToInt32(), 2);
            }
            Dir = Path.Combine(Path.GetTempPath(), "gaiko-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            Directory.CreateDirectory(Path.GetDirectoryName(Link));
            unlink(Link);
            Assert.Equal(0, symlink(Dir, Link));
            Directory.SetCurrentDirectory(Dir);
        }

        [System.Runtime.InteropServices.DllImport("libc")]
        static extern int symlink(string target, string link);
        [System.Runtime.InteropServices.DllImport("libc")]
        static extern int unlink(string path);
        [System.Runtime.InteropServices.DllImport("libc")]
        static extern int flock(int fd, int operation);

        public void Dispose()
        {
            Directory.SetCurrentDirectory(Path.GetTempPath());
            Directory.Delete(Dir, true);
        }

        /// <summary>Field s padded with spaces (or cut) to n bytes of UTF-8.</summary>
        public static string F(string s, int n)
        {
            while (Utf8.GetByteCount(s) > n) s = s.Substring(0, s.Length - 1);
            return s + new string(' ', n - Utf8.GetByteCount(s));
        }

        /// <summary>Number v zero-padded to n characters, "-" plus one digit fewer when negative.</summary>
        public static string N(long v, int n)
        {
            return v < 0 ? "-" + (-v).ToString().PadLeft(n - 1, '0') : v.ToString().PadLeft(n, '0');
        }

        protected void Write(string name, params string[] lines)
        {
            File.WriteAllText(Path.Combine(Dir, name), string.Concat(lines.Select(l => l + "\r\n")), Utf8);
        }

        protected string Read(string name)
        {
            return File.ReadAllText(Path.Combine(Dir, name), Utf8);
        }

        /// <summary>What a print job sent: print.txt as Shift_JIS text.</summary>
        protected string Printed(string name = "print.txt")
        {
            return Encoding.GetEncoding(932).GetString(File.ReadAllBytes(Path.Combine(Dir, name)));
        }

        /// <summary>A client.txt record (323 bytes) with digits in every numeric field.</summary>
        public static string Client(int kban, string name, string kana = "ｱ", string yubin = "0000000",
            string last = "20000101", long sZenkai = 0, long sUriage = 0, long sNyukin = 0,
            long rPoint = 0, long rUriage = 0, string kaiin = "0", string hflg = "0")
        {
            return N(kban, 4) + F(name, 45) + F(kana, 15) + "19700101" + F("0000000000", 20) + F(yubin, 7)
                + F("", 45) + F("", 45) + kaiin + "20991231" + "20000101" + last + "20" + "1" + "1"
                + N(rPoint, 8) + N(rUriage, 8) + N(sZenkai, 8) + N(sUriage, 8) + N(sNyukin, 8)
                + N(sZenkai, 8) + N(sUriage, 8) + N(sNyukin, 8) + hflg + string.Concat(Enumerable.Repeat("0000", 10));
        }

        /// <summary>A head.txt record (86 bytes).</summary>
        public static string Head(int denno, string ukebi, string ukeji, int kban, int tensu, long kingaku,
            long zei = 0, int ritu = 0, long waribiki = 0, long nebiki = 0, long azukari = 0, long nyukin = 0)
        {
            return N(denno, 7) + ukebi + ukeji + N(kban, 4) + N(tensu, 4) + N(kingaku, 7) + N(zei, 5) + N(ritu, 3)
                + N(waribiki, 7) + N(nebiki, 7) + N(azukari, 7) + N(nyukin, 7) + "00000000" + "000000";
        }

        /// <summary>A dtal.txt record (77 bytes).</summary>
        public static string Dtal(int denno, int eda, string ukebi, string ukeji, int kban, int tag, int sban,
            string bunrui, string bunseki, long kingaku, int suryo = 1, string tkbn = "1", string kyu = "0",
            int iro = 0, int gara = 0, string zkbn = "1", int siyo = 1)
        {
            return N(denno, 7) + N(eda, 2) + ukebi + ukeji + N(kban, 4) + N(tag, 4) + N(sban, 4) + bunrui + bunseki
                + "0" + zkbn + N(iro, 2) + N(gara, 2) + N(suryo, 5) + N(kingaku, 7) + N(siyo, 2) + tkbn + "000" + kyu
                + "00000000" + "000000";
        }
    }

    /// <summary>
    /// Answers the modal windows (message boxes, dialogs) that come up while an action runs, in
    /// order, as a user would: a string clicks the button with that caption ("Yes", "OK", "確定"),
    /// an Action&lt;Form&gt; does what it likes with the window. Returns each window's caption and
    /// message text, "caption: text".
    /// </summary>
    public static class Modal
    {
        public static List<string> Answer(Action act, params object[] answers)
        {
            var seen = new List<string>();
            var done = new HashSet<Form>();
            var queue = new Queue<object>(answers);
            var timer = new Timer { Interval = 30 };
            Exception failure = null;
            timer.Tick += delegate
            {
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !done.Contains(f));
                if (top == null) return;
                done.Add(top);
                var msg = top.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                seen.Add(top.Text + ": " + (msg != null ? msg.GetValue(top) : ""));
                object a = queue.Count > 0 ? queue.Dequeue() : null;
                // Answered from the message loop, not inside the tick, so that a window the
                // answer opens is answered in turn.
                top.BeginInvoke((MethodInvoker)delegate
                {
                    try
                    {
                        if (a == null) throw new InvalidOperationException("unanswered window " + seen.Last());
                        if (a is string) Click(top, (string)a);
                        else ((Action<Form>)a)(top);
                    }
                    catch (Exception e)
                    {
                        if (failure == null) failure = e;
                        top.Close();
                    }
                });
            };
            timer.Start();
            try { act(); }
            finally { timer.Stop(); timer.Dispose(); }
            if (failure != null) throw new Exception("answering a window failed", failure);
            Assert.True(queue.Count == 0, queue.Count + " answers left over; windows seen: " + string.Join(" / ", seen));
            return seen;
        }

        /// <summary>Clicks the button, or the MainMenu item, with that caption.</summary>
        public static void Click(Form form, string caption)
        {
            Button b = All(form).OfType<Button>().FirstOrDefault(c => c.Text.Replace("&", "").Trim() == caption);
            if (b != null) { b.PerformClick(); return; }
            if (form.Menu != null)
                foreach (MenuItem m in form.Menu.MenuItems)
                    if (m.Text == caption) { m.PerformClick(); return; }
            throw new InvalidOperationException("no button " + caption + " on " + form.Text);
        }

        static IEnumerable<Control> All(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control d in All(child)) yield return d;
            }
        }

        /// <summary>A private field of a form (a panel, a list) by name.</summary>
        public static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>Calls a private handler of a form, as its control would.</summary>
        public static void Call(object o, string name, params object[] args)
        {
            o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, args);
        }
    }
}
