/*
 * Tests the day's list and maintenance screens: slip delete, search, totals list, category
 * analysis, daily report and goods detail. They all run on one day of data written by WriteDay.
 * Each screen is driven through its buttons or private handlers, and its in-memory rows are read
 * back with Modal.Get. Its printout is read from print.txt after Print answers the list's confirm
 * and the printer box. The expected amounts trace back to the figures in Heads and Dtals.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GaikoMain.Tests
{
    public class ListTests : DataTest
    {
        const string Day = "20261214";
        // Slip 1 a sale: 3,000 + 240 tax - 100 割引 - 40 値引 = 3,100, 1,000 taken; slip 2 a payment
        // of 2,000 (500 of it points); slip 3 deleted; slip 4 one 未定 item.
        static readonly string[] Heads = {
            Head(1, Day, "093000", 1, 3, 3000, zei: 240, ritu: 8, waribiki: 100, nebiki: 40, azukari: 1000, nyukin: 1000),
            Head(2, Day, "100000", 1, 0, 0, azukari: 2000, nyukin: 2000),
            Head(3, Day, "******", 2, 1, 400),
            Head(4, Day, "110000", 2, 1, 0) };
        /// <summary>
        /// Slip 1 has two goods lines, 1,000 for two pieces and 2,000 for one. Slip 2 has two 分類 8
        /// lines of 1,500 and 500. Slip 3 has one deleted 400 line, and slip 4 has one line of 0
        /// with tkbn 7.
        /// </summary>
        static readonly string[] Dtals = {
            Dtal(1, 1, Day, "093000", 1, 1001, 1, "1", "01", 1000, suryo: 2),
            Dtal(1, 2, Day, "093000", 1, 1003, 2, "1", "03", 2000),
            Dtal(2, 1, Day, "100000", 1, 0, 0, "8", "71", 1500),
            Dtal(2, 2, Day, "100000", 1, 0, 0, "8", "70", 500),
            Dtal(3, 1, Day, "******", 2, 2001, 1, "1", "01", 400),
            Dtal(4, 1, Day, "110000", 2, 2002, 2, "1", "03", 0, tkbn: "7") };

        /// <summary>
        /// Customer 1 starts at sUriage 5,000, sNyukin 3,000 and rUriage 800, the figures the
        /// delete test takes back.
        /// </summary>
        void WriteDay()
        {
            // Staff 01 山田 is what every printout shows after 担当.
            Write("tanto.txt", "01" + F("山田", 15));
            Write("client.txt", Client(1, "青木商店", kana: "ｱｵｷ", sUriage: 5000, sNyukin: 3000, rUriage: 800), Client(2, "井上様", kana: "ｲﾉｳｴ"));
            Write("wash.txt", Item(1, "ワイシャツ"), Item(2, "スーツ"));
            Write("head.txt", Heads);
            Write("dtal.txt", Dtals);
        }
        /// <summary>
        /// The item number links a line's sban to a name, so sban 1 lists as ワイシャツ and sban 2 as
        /// スーツ.
        /// </summary>
        static string Item(int sban, string name) { return N(sban, 4) + "1" + F(name, 24) + "01" + "00" + "0" + "1" + new string('0', 42); }

        /// <summary>A tap on the cell (col, row) of the panel's cols x rows grid, through its handler.</summary>
        static void Tap(Form f, string handler, int col, int cols, int row, int rows)
        {
            var p = Modal.Get<Panel>(f, "plFill");
            // Aims at the cell's centre, x = (2col+1)·Width/(2cols) and y =
            // (2row+1)·Height/(2rows); on a 269-high panel, row 2 of 7 gives y = 5·269/14 = 96.
            Modal.Call(f, handler, p, new MouseEventArgs(MouseButtons.Left, 1, (2 * col + 1) * p.Width / (2 * cols), (2 * row + 1) * p.Height / (2 * rows), 0));
        }
        /// <summary>
        /// Presses each character of keys as a button on the pad, then 確定.
        /// </summary>
        static Action<Form> Calc(string keys) { return w => { foreach (char k in keys) Modal.Click(w, k.ToString()); Modal.Click(w, "確定"); }; }

        /// <summary>印刷, Yes to the list's confirm and to the printer box; returns print.txt.</summary>
        string Print(Form f, string title)
        {
            var seen = Modal.Answer(() => Modal.Click(f, "印刷"), "Yes", "Yes");
            Assert.StartsWith("確認: " + title + "を印刷します。", seen[0]);
            Assert.StartsWith("確認: プリンタの準備をしてください。", seen[1]);
            return Printed();
        }
        static void Has(string p, params string[] parts) { foreach (var s in parts) Assert.Contains(s, p); }

        [Fact]
        public void DenMtnDeletesASaleAndAPaymentAndRestoresTheCustomer()
        {
            WriteDay();
            var f = new DenMtn.frmDenMtn();
            f.ClientSize = new Size(240, 269);   // Resize makes the painted image
            f.Show();
            // The sale: 売上 5,000 - 3,100 and 入金 3,000 - 1,000 taken, both this and next month's.
            Tap(f, "plFill_MouseDown", 0, 1, 0, 7);
            var seen = Modal.Answer(() => Modal.Click(f, "削除"), "Yes");
            Assert.StartsWith("確認: 選択の伝票を削除しても。", seen[0]);
            string c2 = Client(2, "井上様", kana: "ｲﾉｳｴ") + "\r\n";
            Assert.Equal(Client(1, "青木商店", kana: "ｱｵｷ", sUriage: 1900, sNyukin: 2000, rUriage: 800) + "\r\n" + c2, Read("client.txt"));
            // The payment: 入金 2,000 back off, and the 500 points back on.
            Tap(f, "plFill_MouseDown", 0, 1, 1, 7);
            Modal.Answer(() => Modal.Click(f, "削除"), "Yes");
            Assert.Equal(Client(1, "青木商店", kana: "ｱｵｷ", sUriage: 1900, sNyukin: 0, rUriage: 1300) + "\r\n" + c2, Read("client.txt"));
            // Overwrites six characters from position at with ******, the mark deleted slip 3
            // carries; the time starts at 15 in head (7 number + 8 day) and at 17 in dtal (7 + 2 +
            // 8).
            Func<string, int, string> del = (r, at) => r.Substring(0, at) + "******" + r.Substring(at + 6) + "\r\n";
            // Only slips 1 and 2 are marked, the first two heads and first four lines; the rest
            // stay as written.
            Assert.Equal(string.Concat(Heads.Select((r, i) => i < 2 ? del(r, 15) : r + "\r\n")), Read("head.txt"));
            Assert.Equal(string.Concat(Dtals.Select((r, i) => i < 4 ? del(r, 17) : r + "\r\n")), Read("dtal.txt"));
            // A deleted slip cannot be chosen: 削除 then asks nothing.
            Tap(f, "plFill_MouseDown", 0, 1, 2, 7);
            // An empty list means 削除 opened no window at all.
            Assert.Empty(Modal.Answer(() => Modal.Click(f, "削除")));
            f.Dispose();
        }

        [Fact]
        public void KensakuListsTheLinesOfASlipCustomerItemAndTag()
        {
            WriteDay();
            var idx = new IdxMake.frmIdxMake();
            // The index screen runs first, answered Yes, before the search screen opens.
            Modal.Answer(() => Modal.Call(idx, "buttonOk_Click", null, EventArgs.Empty), "Yes");
            idx.Dispose();
            var f = new Kensaku.frmKensaku();
            f.Show();
            // Lists the first Temp_Max lines of Dtal1 as slip-branch, customer name and item name.
            Func<string[]> rows = () => Modal.Get<com.Dtal[]>(f, "Dtal1").Take(Modal.Get<int>(f, "Temp_Max"))
                .Select(d => int.Parse(d.DENNO) + "-" + int.Parse(d.EDA) + " " + d.KNAME.Trim() + " " + d.SNAME).ToArray();
            // Slip number 1 finds its two lines.
            Modal.Answer(() => Modal.Click(f, "伝票番号"), Calc("1"));
            Assert.Equal(new[] { "1-1 青木商店 ワイシャツ", "1-2 青木商店 スーツ" }, rows());
            // 顧客 through 顧客検索: ｲ, then the first name; the deleted slip's line is listed too.
            Modal.Answer(() => Modal.Click(f, "顧客"), (Action<Form>)(w =>
            {
                w.ClientSize = new Size(240, 269);
                Tap(w, "plFill_MouseUp", 0, 10, 1, 9);
                Tap(w, "plFill_MouseUp", 0, 1, 0, 8);
            }));
            // Customer 2's lines are 3-1 and 4-1.
            Assert.Equal(new[] { "3-1 井上様 ワイシャツ", "4-1 井上様 スーツ" }, rows());
            // 預品番号 2 matches sban 2, スーツ, across both customers.
            Modal.Answer(() => Modal.Click(f, "預品番号"), Calc("2"));
            Assert.Equal(new[] { "1-2 青木商店 スーツ", "4-1 井上様 スーツ" }, rows());
            Modal.Answer(() => Modal.Click(f, "タグ"), Calc("1003"));
            Assert.Equal(new[] { "1-2 青木商店 スーツ" }, rows());
            f.Dispose();
        }

        [Fact]
        public void GokeiListShowsEverySlipAndPrintsSalesAndPayments()
        {
            WriteDay();
            var f = new GokeiList.frmGokeiList();
            f.Show();
            // Head1 holds all four slips in file order, deleted slip 3 still with its ****** time.
            Assert.Equal(new[] { "1 093000 青木商店", "2 100000 青木商店", "3 ****** 井上様", "4 110000 井上様" },
                Modal.Get<com.Head[]>(f, "Head1").Take(4).Select(h => int.Parse(h.DENNO) + " " + h.UKEJI + " " + h.KNAME.Trim()));
            // The 合計 figures add up per slip: sales of 3,100 from slip 1 plus 400 from deleted
            // slip 3 make 3,500, and payments of 1,000 + 2,000 make 3,000.
            string p = Print(f, "合計一覧表");
            // A deleted slip is marked 削, and its amounts still count in 合計.
            Has(p, "　合計一覧表", "2026年12月14日  担当：山田", "青木商店", "売   \\3,100", "No.1  ", "入   \\1,000",
                "No.2  ", "入   \\2,000", "No.3削", "売     \\400", "No.4  ", "売   \\3,500", "入   \\3,000");
            // Each control code and position argument is one byte, not an int of four.
            Assert.DoesNotContain("\0\0\0", p);
            f.Dispose();
        }

        [Fact]
        public void BunsekiListTotalsLiveGoodsByCategory()
        {
            WriteDay();
            // Three categories, 01 to 03, with names padded to 24 bytes.
            Write("bunrui.txt", new[] { "ワイシャツ類", "ズボン類", "スーツ類" }.Select((n, i) => N(i + 1, 2) + F(n, 24) + new string('0', 400)).ToArray());
            // Slip 5 adds one 分析 02 line of 1,234,567, giving a seven-digit amount to display and
            // print.
            System.IO.File.AppendAllText(System.IO.Path.Combine(Dir, "dtal.txt"), Dtal(5, 1, Day, "120000", 2, 2003, 2, "1", "02", 1234567) + "\r\n");
            var f = new BunsekiList.frmBunsekiList();
            f.Show();
            // The deleted line and the payment lines (分類 8) are left out.
            Assert.Equal(new[] { "01 ワイシャツ類 2 1000", "02 ズボン類 1 1234567", "03 スーツ類 2 2000" }, Enumerable.Range(0, Modal.Get<int>(f, "Temp_Max"))
                .Select(i => Modal.Get<string[]>(f, "dispBunseki")[i] + " " + Modal.Get<string[]>(f, "dispName")[i] + " "
                    + Modal.Get<int[]>(f, "dispSuryo")[i] + " " + Modal.Get<int[]>(f, "dispKingaku")[i]));
            // A seven-digit amount prints whole; line feeds, tabs and the position bytes go to the
            // printer as single bytes.
            string p = Print(f, "商品分析表");
            Has(p, "　商品分析表", "2026年12月14日  担当：山田", "[1]  ", "ワイシャツ類", "    2品   1,000",
                "[2]  ", "ズボン類", "    1品1,234,567", "[3]  ", "スーツ類", "    2品   2,000");
            // Compares ordinally so the raw control and position characters between the first
            // amount and the next heading must match one for one.
            Assert.Contains("\x1b$\x10\0\t\x1c&    2品   1,000\x1c.\n\x1b$\x15\0[2]  ", p, StringComparison.Ordinal);
            // No NUL may follow a line feed in the printout.
            Assert.DoesNotContain("\n\0", p, StringComparison.Ordinal);
            f.Dispose();
        }

        [Fact]
        public void NippoShowsAndPrintsTheDaysTotals()
        {
            WriteDay();
            // One record in sinki.txt is the single 新規客.
            Write("sinki.txt", Client(3, "上田様"));
            var f = new Nippo.frmNippo();
            // Show fills the labels: 伝票 3 is slips 1, 2 and 4; 預り 2 is slips 1 and 4; 入金 1 is slip
            // 2. 合計 is 3,000 + 240 - 100 - 40 = 3,100, with 1,000 現金 and 2,000 入金.
            f.Show();
            Assert.Equal("2026年12月14日", Modal.Get<Label>(f, "label_Date").Text);
            // Slips 1, 2 and 4 (3 is deleted): 未収 is 3,100 less the 1,000 taken on the sale.
            Assert.Equal(new[] { "3枚", "2枚", "1枚", "1件", "4枚", "4品", "3,000円", "40円", "240円", "100円", "3,100円", "1,000円", "2,100円", "2,000円" },
                new[] { "DenpyoSu", "AzukariSu", "NyukinSu", "SinkiSu", "TagSu", "WashSu", "Uriage", "Nebiki", "Shohizei", "Waribiki", "Gokei", "Genkin", "Misyu", "Nyukin" }
                .Select(n => Modal.Get<Label>(f, "label_" + n).Text));
            string p = Print(f, "日計表");
            Assert.DoesNotContain("\0\0\0", p);
            Has(p, "　　日計表", "2026年12月14日  担当：山田", "伝票枚数   3    売上額    \\3,000",
                "預り枚数   2    値引額       \\40", "入金枚数   1    外税額      \\240", "新規客数   1    割引額      \\100",
                "預り品数   4    合計額    \\3,100", "タグ枚数   4  前金入金    \\1,000", "                未収金    \\2,100",
                "              未収入金    \\2,000");
            f.Dispose();
        }

        [Fact]
        public void MeisaiListsAndPrintsTheGoodsAndATapReprintsTheSlip()
        {
            WriteDay();
            var f = new Meisai.frmMeisai();
            f.ClientSize = new Size(240, 269);   // Resize sets the row height the tap needs
            f.Show();
            // Only goods lines of live slips are listed: no 分類 8 payment lines and nothing from
            // slip 3.
            Assert.Equal(new[] { "1 青木商店 ワイシャツ", "1 青木商店 スーツ", "4 井上様 スーツ" }, Modal.Get<com.Dtal[]>(f, "Dtal1")
                .Take(Modal.Get<int>(f, "Temp_Max")).Select(d => int.Parse(d.DENNO) + " " + d.KNAME.Trim() + " " + d.SNAME));
            string p = Print(f, "預り明細表");
            Assert.DoesNotContain("\0\0\0", p);
            // Slip 4's 0 line prints as 未定 and adds nothing, so 合計 is 1,000 + 2,000.
            Has(p, "　預り明細表", "2026年12月14日  担当：山田", "()青木商店", "  No.1", "1-001",
                " ワイシャツ    2(  2) 1,000", "1-003", " スーツ        1(  1) 2,000", "--- 09:30 ---   計       3,000",
                "()井上様", "  No.4", "2-002", " スーツ        1(  1)  未定", "--- 11:00 ---   計        ", "合計       3,000");
            // The tap on slip 4's line reprints that slip.
            var seen = Modal.Answer(() => Tap(f, "plFill_MouseDown", 0, 1, 2, 7), "Yes", "Yes");
            Assert.StartsWith("確認: No.4の伝票を再発行します。", seen[0]);
            Has(Printed(), "お預り証", "No.4", "井上様　様");
            f.Dispose();
        }

        [Fact]
        public void ListsPrintNoNameForASlipWithoutCustomer()
        {
            // Slip 5 has no customer and follows slips of 井上様: no name is printed for it.
            WriteDay();
            // Slip 5 has customer number 0.
            Write("head.txt", Heads.Concat(new[] { Head(5, Day, "120000", 0, 1, 500) }).ToArray());
            Write("dtal.txt", Dtals.Concat(new[] { Dtal(5, 1, Day, "120000", 0, 3001, 1, "1", "01", 500) }).ToArray());
            var g = new GokeiList.frmGokeiList();
            g.Show();
            // Splitting on the name gives one part more than its count; slip 5 must add no further
            // 井上様 to either printout.
            Assert.Equal(2, Print(g, "合計一覧表").Split(new[] { "井上様" }, StringSplitOptions.None).Length - 1);
            g.Dispose();
            var m = new Meisai.frmMeisai();
            m.Show();
            Assert.Equal(1, Print(m, "預り明細表").Split(new[] { "井上様" }, StringSplitOptions.None).Length - 1);
            m.Dispose();
        }
    }
}
