/*
 * Drives the environment-maintenance form through its private handlers and answers its modal
 * windows, then checks what it left on disk. The first test reads the results back through IniLib.
 * The second only lists the files in the temp folder that DataTest links to the data path. Tap and
 * Type stand in for the user: a tap on a row of the settings list, and text entered in the input
 * window.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GaikoMain.Tests
{
    public class EnvMtnTests : DataTest
    {
        /// <summary>
        /// Aims at the middle of a row: y is row * iHeight + iHeight / 2, so with a height of 30,
        /// row 2 lands at y 75, clear of both borders; x is fixed at 20.
        /// </summary>
        static void Tap(Form f, int row)
        {
            int h = Modal.Get<int>(f, "iHeight");
            Modal.Call(f, "plFill_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 20, row * h + h / 2, 0));
        }

        /// <summary>
        /// Builds an answer for Modal.Answer: it fills the window's text_Name box and presses 決定.
        /// </summary>
        static Action<Form> Type(string text)
        {
            return w => { Modal.Get<TextBox>(w, "text_Name").Text = text; Modal.Click(w, "決定"); };
        }

        [Fact]
        public void RegisterWritesZeirituAndExchangePort()
        {
            Write("env.ini", Enumerable.Range(11, 22).Select(n => n.ToString()).ToArray());
            Write("exchhost.ini", "192.168.0.5", "2001");
            var f = new EnvMtn.frmEnvMtn();
            f.ClientSize = new System.Drawing.Size(240, 269);
            // Seven rows a page: 税率 and the port are rows 0 and 2 of page 4.
            for (int i = 0; i < 3; i++) Modal.Call(f, "buttonDw_Click", null, EventArgs.Empty);
            // Row 0 opens the number pad; pressing 8 and 確定 sets 税率 to 8, and the number pad is
            // the only window that appears.
            Assert.Equal(new[] { "数値入力: " }, Modal.Answer(() => Tap(f, 0),
                (Action<Form>)(w => { Modal.Click(w, "8"); Modal.Click(w, "確定"); })));
            // Row 2 opens the text window, and 2002 replaces the 2001 written above.
            Assert.Equal(new[] { "データ交信相手ポート番号: " }, Modal.Answer(() => Tap(f, 2), Type("2002")));
            Modal.Call(f, "buttonOk_Click", null, EventArgs.Empty);
            f.Dispose();

            // The reads come after buttonOk_Click and Dispose, so they see the files as the OK
            // handler left them.
            var il = new com.IniLib();
            il.EnvRead(Link);
            Assert.Equal(8, il.Zeiritu);
            Assert.Equal(11, il.Interface);
            Assert.Equal(22, il.ComX);
            Assert.Equal(31, il.WaribikiHasu);
            il.GetExchHost(Link);
            Assert.Equal("192.168.0.5", il.ExchIP);
            Assert.Equal("2002", il.ExchPort);
        }

        [Fact]
        public void PasswordGuardsTheScreen()
        {
            Write("pw.ini", "1234");
            // A wrong password closes the screen before it shows, writing nothing.
            var f = new EnvMtn.frmEnvMtn();
            // The password window is answered with 9999, and the error box that follows is closed
            // with OK.
            Assert.Equal(new[] { "環境設定: ", "エラー: パスワードが違います" },
                Modal.Answer(() => f.ShowDialog(), Type("9999"), "OK"));
            Assert.Equal("Menu5", f.ProgID);
            f.Dispose();
            // Only pw.ini remains, so the rejected screen created no setting file.
            Assert.Equal(new[] { "pw.ini" }, Directory.GetFiles(Dir).Select(Path.GetFileName));

            // The right one (frmMojiInput pads it to 15) opens it; 中止 leaves the files alone.
            f = new EnvMtn.frmEnvMtn();
            // The first 環境設定 window is the password entry and the second is the form itself,
            // closed by 中止.
            Assert.Equal(new[] { "環境設定: ", "環境設定: " },
                Modal.Answer(() => f.ShowDialog(), Type("1234"), "中止"));
            Assert.Equal("Menu5", f.ProgID);
            f.Dispose();
            Assert.Equal(new[] { "pw.ini" }, Directory.GetFiles(Dir).Select(Path.GetFileName));
        }
    }
}
