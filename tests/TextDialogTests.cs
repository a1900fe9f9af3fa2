/*
 * Drives three dialog screens by calling their private handlers by name and answering, in order,
 * each window that opens, then checks the files they leave in the data folder. A slot is chosen
 * with a simulated tap before the action that works on it, so the chosen number decides which
 * numbered text file is read or written and what the .ini file records.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace GaikoMain.Tests
{
    public class TextDialogTests : DataTest
    {
        /// <summary>
        /// A left single click at (5,5), passed straight to the MouseUp handlers that pick a
        /// numbered slot.
        /// </summary>
        static readonly MouseEventArgs Tap = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);

        /// <summary>Types text into the open 文章保守 dialog and presses the button.</summary>
        static Action<Form> Edit(string text, string button)
        {
            return w => { Modal.Get<TextBox>(w, "text_Memo").Text = text; Modal.Click(w, button); };
        }

        [Fact]
        public void MemoUpkeepChangesTheTextAndSettingRecordsTheChoice()
        {
            var f = new Memo.frmMemo();
            // Tapping panel 2 first makes the edit and OK below work on memo2.txt and store 2 in
            // memono.ini.
            Modal.Call(f, "plMemo2_MouseUp", null, Tap);
            Modal.Answer(() => Modal.Call(f, "buttonMent_Click", null, EventArgs.Empty), Edit("またのご利用を", "登録"));
            Assert.Equal("またのご利用を", Read("memo2.txt").TrimEnd());
            // 中止, or closing the window, leaves the text as it was.
            Modal.Answer(() => Modal.Call(f, "buttonMent_Click", null, EventArgs.Empty), Edit("捨てる", "中止"));
            // Closing the dialog without a button must behave like 中止, so the file keeps the
            // registered text.
            Modal.Answer(() => Modal.Call(f, "buttonMent_Click", null, EventArgs.Empty), (Action<Form>)(w => w.Close()));
            Assert.Equal("またのご利用を", Read("memo2.txt").TrimEnd());
            // The dialog is gone, but the memo screen's own text box lives on.
            TextBox box = Modal.Get<TextBox>(f, "text_Memo2");
            Assert.False(box.IsDisposed);
            Assert.Equal("またのご利用を", box.Text);

            Modal.Answer(() => Modal.Call(f, "buttonOk_Click", null, EventArgs.Empty), "OK");
            Assert.Equal("2\r\n", Read("memono.ini"));
            Assert.Equal("Menu1", f.ProgID);
            f.Dispose();
        }

        [Fact]
        public void FuzaiPrintsTheNoteAndRecordsTheVisit()
        {
            Write("tanto.txt", "01山田");
            Write("client.txt", Client(1, "青木商店"), Client(2, "井上"));
            Write("fuzai3.txt", "明日また伺います。");
            var f = new Fuzai.frmFuzai();
            f.KBAN = "0002";
            f.KNAME = F("井上", 45);
            // Panel 3 picks note 3, so fuzai3.txt is printed and fuzaino.ini records 3.
            Modal.Call(f, "panel3_MouseUp", null, Tap);
            Modal.Answer(() => Modal.Call(f, "buttonOk_Click", null, EventArgs.Empty), "OK", "Yes");
            f.Dispose();

            string p = Printed();
            Assert.Contains("不在票", p);
            Assert.Contains("井上　様", p);
            Assert.Contains("明日また伺います。", p);
            Assert.Contains("担当：山田", p);
            byte[] c = File.ReadAllBytes(Path.Combine(Dir, "client.txt"));
            // Client records are 325 bytes long, with an 8-digit date at offset 206; customer 1's
            // date stays unchanged.
            Assert.Equal("20000101", Encoding.ASCII.GetString(c, 206, 8));
            // Customer 0002 is the second record, so its date sits at 325 + 206 = 531 and must now
            // be today.
            Assert.Equal(DateTime.Now.ToString("yyyyMMdd"), Encoding.ASCII.GetString(c, 325 + 206, 8));
            Assert.Equal("3\r\n", Read("fuzaino.ini"));
        }

        /// <summary>
        /// Opens the message dialog modally for customer 0002 and answers the windows it shows in
        /// turn.
        /// </summary>
        static void MsgMtn(params object[] answers)
        {
            var f = new MsgMtn.frmMsgMtn();
            f.KBAN = "0002";
            f.KNAME = F("井上", 45);
            Modal.Answer(() => f.ShowDialog(), answers);
            f.Dispose();
        }

        /// <summary>Presses the button after the answer returns, so the box it opens gets answered too.</summary>
        static Action<Form> Later(string button)
        {
            // Deferring the click lets this answer finish first, so the confirmation that 削除 opens
            // is answered by the next answer, "Yes".
            return w => w.BeginInvoke((MethodInvoker)(() => Modal.Click(w, button)));
        }

        [Fact]
        public void MsgMtnWritesAndDeletesTheMessage()
        {
            string file = Path.Combine(Dir, "msg0002.txt");
            MsgMtn((Action<Form>)(w => { Modal.Get<TextBox>(w, "text_Msg").Text = "鍵は裏口\r\n午後のみ"; Modal.Click(w, "登録"); }));
            Assert.Equal("鍵は裏口\r\n午後のみ", Read("msg0002.txt"));

            // It shows the customer and the message; 中止 leaves the file.
            MsgMtn((Action<Form>)(w =>
            {
                Assert.Equal("井上　様", Modal.Get<Label>(w, "label_Name").Text);
                Assert.Equal("鍵は裏口\r\n午後のみ", Modal.Get<TextBox>(w, "text_Msg").Text);
                Modal.Click(w, "中止");
            }));
            Assert.True(File.Exists(file));

            MsgMtn(Later("削除"), "Yes");
            Assert.False(File.Exists(file));
        }
    }
}
