/*
 * Checks the shared com pieces one at a time: frmCalc through its buttons, EscP output captured in
 * a MemoryStream, the payment list printed from head.txt, frmCalend's hour picker, and the IniLib
 * and MyLib file and byte helpers.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace GaikoMain.Tests
{
    public class ComTests : DataTest
    {
        static int Calc(int init, params string[] keys)
        {
            // bFirst is true, so the first digit replaces init instead of being appended to it.
            var f = new com.frmCalc("数量", init, true);
            Modal.Answer(() => f.ShowDialog(), (System.Action<Form>)(w => { foreach (var k in keys) Modal.Click(w, k); }));
            int v = f.NewVal;
            f.Dispose();
            return v;
        }

        [Fact]
        public void CalcTakesDigitsMinusAndCancel()
        {
            // The first digit replaces the value shown; later ones append.
            Assert.Equal(305, Calc(7, "3", "0", "5", "確定"));
            // 4 then 2 gives 42, and － turns it into -42; on the next line C at -5 clears both the
            // value and the sign before 1 and 2 are entered.
            Assert.Equal(-42, Calc(0, "4", "2", "－", "確定"));
            Assert.Equal(12, Calc(-5, "C", "1", "2", "確定"));
            // 中止 leaves the value it came in with.
            Assert.Equal(-5, Calc(-5, "9", "中止"));
        }

        [Fact]
        public void EscPWritesKanjiLineInShiftJis()
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            var p = new com.EscP();
            p.EscpInitial(w);
            p.EscpKanjiMode(w);
            p.UTF8ToSJIS(w, "入金A");
            p.EscpKanjiOff(w);
            p.EscpHoriPos(w);
            w.Flush();
            // The expected array is each call's bytes back to back, with nothing written between
            // them and no line end after the text.
            Assert.Equal(new byte[] { 0x1B, 0x40, 0x1C, 0x26, 0x93, 0xFC, 0x8B, 0xE0, 0x41, 0x1C, 0x2E, 0x1B, 0x24 }, ms.ToArray());
        }

        [Fact]
        public void NyukinListPrintsPaymentsOfTheDay()
        {
            Write("tanto.txt", "01" + F("山田", 15));
            Write("client.txt", Client(1, "青木商店"), Client(2, "井上様"));
            // Slip 3, whose time is ******, is left out, and the expected total of 6,200 is the
            // payments of slips 2 and 4, 5,000 + 1,200.
            Write("head.txt",
                Head(1, "20261214", "093000", 1, 2, 3000),
                Head(2, "20261214", "100000", 2, 0, 0, nyukin: 5000),
                Head(3, "20261214", "******", 1, 0, 0, nyukin: 700),
                Head(4, "20261214", "110000", 1, 0, 1200, nyukin: 1200));
            var f = new NyukinList.frmNyukinList();
            f.PrintJob2();
            f.Dispose();
            string p = Printed();
            Assert.Contains("入金一覧表", p);
            Assert.Contains("2026年12月14日  担当：山田", p);
            Assert.Contains("井上様", p);
            Assert.Contains("No.2  ", p);
            // No.2 carries only a payment and prints with 入, while No.4's payment prints with 前.
            Assert.Contains("入   \\5,000", p);
            Assert.Contains("前   \\1,200", p);
            Assert.DoesNotContain("No.3", p);
            Assert.Contains("合計       \\6,200", p);
        }

        [Fact]
        public void NyukinListPrintsNoNameForNoCustomerAndATotalOfTenMillionWhole()
        {
            Write("client.txt", Client(1, "青木商店"));
            // Customer 0 is not in client.txt, so only slip 1 prints a name; the total is
            // 6,000,000 + 5,000,000 = 11,000,000.
            Write("head.txt",
                Head(1, "20261214", "100000", 1, 0, 0, nyukin: 6000000),
                Head(2, "20261214", "110000", 0, 0, 0, nyukin: 5000000));
            var f = new NyukinList.frmNyukinList();
            f.PrintJob2();
            f.Dispose();
            string p = Printed();
            // Splitting on the name and skipping the first piece counts its occurrences, which
            // must be exactly one.
            Assert.Single(p.Split(new[] { "青木商店" }, System.StringSplitOptions.None).Skip(1));
            Assert.Contains("入\\6,000,000", p);
            Assert.Contains("合計    \\11,000,000", p);
        }

        [Fact]
        public void CalendShowsTheHourTakenFromThePicker()
        {
            var f = new com.frmCalend();
            f.ClientSize = new System.Drawing.Size(240, 269);   // under Mono Resize (the grid) runs only on a change of size
            f.Show();
            var p = Modal.Get<Panel>(f, "plTime");
            // h % 24 + 1 is the next hour, 9 becoming 10 and 23 becoming 24, so the pick must
            // change what is painted.
            int v = Modal.Get<int>(f, "h") % 24 + 1, shown = 0;
            // The handler records h on each repaint of plTime, so shown holds the value drawn
            // after the picker closes.
            p.Paint += (s, e) => shown = Modal.Get<int>(f, "h");
            Modal.Answer(() => Modal.Call(f, "plTime_MouseUp", p, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)),
                (System.Action<Form>)(w => { foreach (char k in v.ToString()) Modal.Click(w, k.ToString()); Modal.Click(w, "確定"); }));
            Assert.Equal(v, shown);
            f.Dispose();
        }

        [Fact]
        public void BrandListAndFieldsReadAsWritten()
        {
            // Corp2Open leaves corp2.txt free for a writer.
            Write("corp2.txt", "クリーニング", "本店");
            var ini = new com.IniLib();
            ini.Corp2Open(Dir);
            Assert.Equal(new object[] { "クリーニング", "本店" }, ini.Corp2.ToArray());
            // Opening with FileShare.None throws if a handle to corp2.txt is still open, so
            // getting past this line shows Corp2Open released it.
            new FileStream(Path.Combine(Dir, "corp2.txt"), FileMode.Open, FileAccess.Write, FileShare.None).Close();
            // A UTF-8 field of byteSize bytes comes back as its text.
            byte[] b = new byte[12];
            // 青木 takes 6 bytes in UTF-8 within the 12-byte field, and 6 is the count given when
            // reading it back.
            com.MyLib.StrToBytes(b, 0, "青木", 12);
            Assert.Equal("青木", com.MyLib.ConvertBytesToStr(b, 6));
        }
    }
}
