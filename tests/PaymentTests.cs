/*
 * Drives the payment form (Nyukin.frmNyukin) and the return form (WashRet.frmWashRet) against
 * fixture files in the test directory, then checks what they wrote to head.txt, dtal.txt,
 * denno.ini, client.txt and return.txt and what Printed() returns. Records are built with the
 * fixed-width helpers N and F so that each field lands at the byte offset the forms read.
 * Modal.Answer runs an action, answers each window it opens in order with a button name or a
 * callback on that window, and returns what each window showed, which the tests index to check
 * prompts and errors.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GaikoMain.Tests
{
    public class PaymentTests : DataTest
    {
        /// <summary>
        /// Taken once when the class loads, in the same yyyyMMdd form the forms stamp into dates,
        /// so it can be compared directly with date fields in the written files.
        /// </summary>
        static readonly string Today = DateTime.Now.ToString("yyyyMMdd");
        /// <summary>
        /// Item record 0001 named ワイシャツ (padded to 24), then fixed single fields and 42 zeros (six
        /// 7-digit fields), which is the item file WashRet needs to read the return rows.
        /// </summary>
        static readonly string Wash = "0001" + "1" + F("ワイシャツ", 24) + "01" + "00" + "0" + "1" + new string('0', 7 * 6);

        /// <summary>A return.txt record (111 bytes); siabi blank = not yet shipped.</summary>
        static string Ret(int kban, int tag, long kingaku, string hinmei, string siabi = "20261210", string henbi = "", int suryo = 1)
        {
            // Field widths add up as 7+2+8+4+4+4+2+2+5+2+8+8+7+24+24 = 111; henbi defaults to
            // blank, and a record that has one is treated as already returned (see the セーター row in
            // the return test).
            return N(tag, 7) + "01" + "20261201" + N(kban, 4) + N(tag, 4) + "0001" + "00" + "00" + N(suryo, 5) + "01"
                + F(siabi, 8) + F(henbi, 8) + N(kingaku, 7) + F("", 24) + F(hinmei, 24);
        }

        // As ClientSel opens them: the name is the whole 45-byte field.
        static Nyukin.frmNyukin OpenNyukin(int kban, string name)
        {
            // Cl_P is given the same value as the number; every test here writes client.txt in
            // number order starting at 1.
            var f = new Nyukin.frmNyukin { KBAN = N(kban, 4), KNAME = F(name, 45), Cl_P = kban };
            // Show rather than ShowDialog, so the test can click the form's buttons itself.
            f.Show();
            return f;
        }
        static WashRet.frmWashRet OpenWashRet(int kban, string name, int point)
        {
            var f = new WashRet.frmWashRet { Point = point, KBAN = N(kban, 4), KNAME = F(name, 45) };
            // disp is called on the still hidden form after Point, KBAN and KNAME are set.
            f.disp();
            f.ClientSize = new Size(240, 269);   // Resize makes the painted image
            f.Show();
            return f;
        }
        static void Tap(Form f, int row)
        {
            var p = Modal.Get<Panel>(f, "plFill");
            // Taps near the left edge at the middle of one of seven equal rows: row 1 gives y = 3
            // * Height / 14.
            Modal.Call(f, "plFill_MouseDown", p, new MouseEventArgs(MouseButtons.Left, 1, 10, (2 * row + 1) * p.Height / 14, 0));
        }
        /// <summary>
        /// Answer for a calculator window: Calc("500") clicks 5, 0, 0, then 確定.
        /// </summary>
        static Action<Form> Calc(string keys) { return w => { foreach (char k in keys) Modal.Click(w, k.ToString()); Modal.Click(w, "確定"); }; }

        [Fact]
        public void PaymentWithPointsAndDiscountWritesTheSlipUpdatesTheCustomerAndPrintsTheReceipt()
        {
            // env.ini: PointSiyo 1 (line 8), NyukinNebiki 1 (line 17).
            Write("env.ini", "1", "0", "1", "0", "0", "0", "0", "1", "0", "0", "0", "6", "0", "0", "0", "0", "1", "0", "0", "0", "0", "5");
            Write("tanto.txt", "01" + F("山田", 15));
            // Next slip number; saving uses 12 and leaves 13.
            Write("denno.ini", "12");
            string other = Client(1, "青木商店");
            // The second customer owes 10,000 with 4,000 paid and holds 1,000 points.
            Write("client.txt", other, Client(2, "井上様", sZenkai: 10000, sUriage: 3000, sNyukin: 4000, rUriage: 1000));
            var f = OpenNyukin(2, "井上様");
            // Billed 10,000 less 4,000 paid: 6,000, less 500 points and 200 discount is 5,300 cash.
            var seen = Modal.Answer(() =>
            {
                Modal.Click(f, "ﾎﾟｲﾝﾄ引");
                Modal.Click(f, "値引");
                // 10,000 - 4,000 = 6,000, then 6,000 - 500 - 200 = 5,300.
                Assert.Equal("5,300", Modal.Get<Label>(f, "label_Nyukin").Text);
                Modal.Click(f, "登録");
            }, Calc("500"), Calc("200"), "Yes", "Yes");
            Assert.StartsWith("確認: 入金処理を実行しても。", seen[2]);
            Assert.True(f.IsDisposed);
            // The slip is the whole 6,000: cash plus points plus discount; the cash field keeps 6,000.
            string h = Read("head.txt"), time = h.Substring(15, 6);
            Assert.Equal(Head(12, Today, time, 2, 0, 0, azukari: 6000, nyukin: 6000) + "\r\n", h);
            var d = Read("dtal.txt").Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.All(d, l => Assert.StartsWith("0000012", l));
            Assert.All(d, l => Assert.Equal(Today + time + "0002" + "0000" + "0000", l.Substring(9, 26)));
            // One line per part of the payment, numbered 01-03: the 6,000 total, the 500 points
            // and the 200 discount, each with its own three-digit code at byte 35 and amount at
            // byte 49.
            Assert.Equal(new[] { "01 871 0006000", "02 870 0000500", "03 872 0000200" },
                d.Select(l => l.Substring(7, 2) + " " + l.Substring(35, 3) + " " + l.Substring(49, 7)));
            Assert.Equal("13\r\n", Read("denno.ini"));
            // S_NYUKIN and U_NYUKIN 4,000 + 6,000; points 1,000 - 500; LAST today.
            Assert.Equal(other + "\r\n" + Client(2, "井上様", last: Today, sZenkai: 10000, sUriage: 3000, sNyukin: 10000, rUriage: 500) + "\r\n", Read("client.txt"));
            string p = Printed();
            // The 700 change is 6,000 taken in against the 5,300 cash owed.
            foreach (var s in new[] { "領収証", "No.12", "井上様　様", "御入金額", "\\6,000-", "内訳　預り金    6,000円",
                "　　入金値引      200円", "ポイント値引      500円", "　　　お釣り      700円", "担当：山田" })
                Assert.Contains(s, p);
            // The same receipt bytes must also reach the file named com6: in the data directory.
            Assert.Equal(File.ReadAllBytes(Path.Combine(Dir, "print.txt")), File.ReadAllBytes(Path.Combine(Dir, "com6:")));
            // Each line feed is one byte.
            Assert.DoesNotContain("\n\0", p, StringComparison.Ordinal);
        }

        [Fact]
        public void APaymentWhoseDetailCannotBeWrittenSavesNothingElse()
        {
            Write("denno.ini", "12");
            Write("client.txt", Client(1, "青木商店", sZenkai: 5000));
            var f = OpenNyukin(1, "青木商店");
            // Holding dtal.txt open with FileShare.None makes the detail write fail.
            using (new FileStream(Path.Combine(Dir, "dtal.txt"), FileMode.Create, FileAccess.ReadWrite, FileShare.None))
            {
                // Yes confirms; OK dismisses the DtalWrite error.
                var seen = Modal.Answer(() => Modal.Click(f, "登録"), "Yes", "OK");
                Assert.StartsWith("エラー[DtalWrite]: ", seen[1]);
            }
            // The form still closes after the failure, but the slip number, head, print and
            // customer record stay as they were.
            Assert.True(f.IsDisposed);
            Assert.False(File.Exists(Path.Combine(Dir, "head.txt")) || File.Exists(Path.Combine(Dir, "print.txt")));
            Assert.Equal("12\r\n", Read("denno.ini"));
            Assert.Equal(Client(1, "青木商店", sZenkai: 5000) + "\r\n", Read("client.txt"));
        }

        [Fact]
        public void PointsOverTheBalanceAndAZeroPaymentAreRefused()
        {
            // Only eight env.ini values are written; the first is PointSiyo, as in the first test.
            Write("env.ini", "1", "0", "1", "0", "0", "0", "0", "1");
            Write("client.txt", Client(1, "青木商店", sZenkai: 5000, sNyukin: 5000, rUriage: 300));
            var f = OpenNyukin(1, "青木商店");
            // 301 points asked against 300 held is refused (OK); 登録 then finds no cash to take:
            // Yes to the confirmation, OK to the error.
            var seen = Modal.Answer(() => { Modal.Click(f, "ﾎﾟｲﾝﾄ引"); Modal.Click(f, "登録"); }, Calc("301"), "OK", "Yes", "OK");
            Assert.Equal("エラー: ポイント残がありません", seen[1]);
            // The refused points leave the points label blank.
            Assert.Equal("", Modal.Get<Label>(f, "label_Point").Text);
            Assert.Equal("エラー: 入金額がありません", seen[3]);
            // Unlike a failed write, a refused payment leaves the form open, so the test disposes
            // it itself.
            Assert.False(f.IsDisposed);
            Assert.False(File.Exists(Path.Combine(Dir, "head.txt")) || File.Exists(Path.Combine(Dir, "dtal.txt")));
            Assert.Equal(Client(1, "青木商店", sZenkai: 5000, sNyukin: 5000, rUriage: 300) + "\r\n", Read("client.txt"));
            f.Dispose();
        }

        [Fact]
        public void ReturnStampsHenbiAndPrintsTheSlipCancelClearsItListPrintsWhatStays()
        {
            Write("wash.txt", Wash);
            string[] rows = { Ret(2, 2001, 400, "ズボン"), Ret(1, 1001, 300, "ワイシャツ"), Ret(1, 1002, 800, "スーツ"),
                Ret(1, 1003, 1500, "コート", siabi: ""), Ret(1, 1004, 500, "セーター", henbi: "20261205") };
            Write("return.txt", rows);
            Write("client.txt", Client(1, "青木商店", rPoint: 2));
            var f = OpenWashRet(1, "青木商店", 2);
            // Only customer 1's four rows are read, in file order: the shirt and suit get 1, the
            // unshipped コート -1 and the already returned セーター 2.
            Assert.Equal(new[] { 1, 1, -1, 2 }, Modal.Get<com.RetSlip[]>(f, "RetSlip1").Select(r => r.SW));
            Tap(f, 1);   // スーツ stays
            Tap(f, 3);   // returned before: ignored
            // Only ワイシャツ is still marked, so only its HENBI is stamped with today.
            var seen = Modal.Answer(() => Modal.Click(f, "返却"), "Yes", "Yes");
            Assert.StartsWith("確認: 返却処理を実行しても、", seen[0]);
            rows[1] = Ret(1, 1001, 300, "ワイシャツ", henbi: Today);
            Assert.Equal(string.Concat(rows.Select(r => r + "\r\n")), Read("return.txt"));
            Assert.Equal(Client(1, "青木商店", last: Today, rPoint: 2) + "\r\n", Read("client.txt"));
            string p = Printed();
            Assert.Contains("納品書", p);
            Assert.Contains("青木商店　様", p);
            Assert.Contains("1-001 ワイシャツ", p);
            foreach (var s in new[] { "スーツ", "コート", "セーター", "ズボン" }) Assert.DoesNotContain(s, p);
            // 取消 writes blanks back over this return's HENBI only.
            Modal.Answer(() => Modal.Click(f, "取消"), "Yes");
            rows[1] = Ret(1, 1001, 300, "ワイシャツ");
            Assert.Equal(string.Concat(rows.Select(r => r + "\r\n")), Read("return.txt"));
            // リスト: what stays in the shop, the untaken and the unshipped.
            Modal.Answer(() => Modal.Click(f, "リスト"), "Yes");
            p = Printed();
            Assert.Contains("預りリスト", p);
            Assert.Contains("1-002 スーツ", p);
            Assert.Contains("1-003 コート", p);
            // ワイシャツ, the earlier-returned セーター and the other customer's ズボン are left off.
            foreach (var s in new[] { "ワイシャツ", "セーター", "ズボン" }) Assert.DoesNotContain(s, p);
            f.Dispose();
        }

        [Fact]
        public void ReturnRowsUnreadForWantOfTheItemFileStillPaint()
        {
            Write("return.txt", Ret(1, 1001, 300, "ワイシャツ"));
            Write("client.txt", Client(1, "青木商店", rPoint: 1));
            WashRet.frmWashRet f = null;
            // f is assigned inside the action, so the form exists after the ReturnRead error is
            // answered and can be disposed.
            Assert.StartsWith("エラー[ReturnRead]", Modal.Answer(() => f = OpenWashRet(1, "青木商店", 1), "OK")[0]);
            f.Dispose();
        }

        [Fact]
        public void PrepaidCustomerPaysWhatIsLeftThroughReceipt()
        {
            Write("wash.txt", Wash);
            Write("return.txt", Ret(1, 1001, 300, "*ワイシャツ"), Ret(1, 1002, 800, "スーツ"));
            // The leading * on the customer and on the shirt's name marks them as prepaid.
            Write("client.txt", Client(1, "*青木商店", rPoint: 1));
            var f = OpenWashRet(1, "*青木商店", 1);
            // Only the prepaid shirt: nothing is owed, so no Receipt.
            Tap(f, 1);
            // Only two windows (two Yes answers) open; with nothing owed no Receipt window
            // follows.
            Assert.Equal(2, Modal.Answer(() => Modal.Click(f, "返却"), "Yes", "Yes").Count);
            Assert.Contains("入金済", Printed());
            // Cancels the shirt's return, so both rows can be returned again.
            Modal.Answer(() => Modal.Click(f, "取消"), "Yes");
            // Both: 1,100 less 300 prepaid leaves 800, which Receipt offers and 登録 writes.
            Tap(f, 1);
            // Windows: two Yes answers, the Receipt window (seen[2]), whose callback checks 800 =
            // 300 + 800 - 300 prepaid and presses 登録, then two more Yes answers.
            var seen = Modal.Answer(() => Modal.Click(f, "返却"), "Yes", "Yes", (Action<Form>)(w =>
            {
                Assert.Equal("800", Modal.Get<Label>(w, "label_Seikyu").Text);
                Modal.Click(w, "登録");
            }), "Yes", "Yes");
            Assert.StartsWith("領収書印刷", seen[2]);
            string h = Read("head.txt"), d = Read("dtal.txt");
            Assert.Equal(Head(1, Today, h.Substring(15, 6), 1, 0, 0, azukari: 800, nyukin: 800) + "\r\n", h);
            Assert.Equal("000000101 871 0000800", d.Substring(0, 9) + " " + d.Substring(35, 3) + " " + d.Substring(49, 7));
            Assert.Contains("領収証", Printed());
            f.Dispose();
        }
    }
}
