using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace GaikoMain.Tests
{
    /// <summary>Issue 12: the plain slips in existing screens, one test per screen.</summary>
    public class SlipTests : DataTest
    {
        /// <summary>A wash.txt record (77 bytes): category 1, one tag, the same price in all six.</summary>
        static string Wash(int sban, string name, long tanka, string zkbn = "1")
        {
            return N(sban, 4) + "1" + F(name, 24) + "01" + "11" + "0" + zkbn + string.Concat(Enumerable.Repeat(N(tanka, 7), 6));
        }

        /// <summary>env.ini with the defaults but PointSiyo and Zeiritu.</summary>
        static string[] Env(int pointSiyo = 0, int zeiritu = 5)
        {
            string[] v = "1 0 1 0 0 0 0 0 0 0 0 6 0 0 0 0 0 0 0 0 0 5".Split(' ');
            v[7] = pointSiyo.ToString();
            v[21] = zeiritu.ToString();
            return v;
        }

        /// <summary>A byte field of a fixed-record file.</summary>
        string Field(string name, int off, int len)
        {
            return Encoding.UTF8.GetString(File.ReadAllBytes(Path.Combine(Dir, name)), off, len);
        }

        static void Click(Form f, string handler)
        {
            Modal.Call(f, handler, null, EventArgs.Empty);
        }

        static void Tap(Form f, string handler, int y)
        {
            Modal.Call(f, handler, null, new MouseEventArgs(MouseButtons.Left, 1, 20, y, 0));
        }

        // WashSel / Setting: the item list on the customer's slip.
        WashSel.frmWashSel WashSel()
        {
            // 衣類 holds all seven items: six on its first page, ネクタイ on the second.
            Write("bunrui.txt", "01" + F("衣類", 24) + "000100020003000400050006" + "0007" + string.Concat(Enumerable.Repeat("0000", 93)));
            Write("wash.txt", Wash(1, "ワイシャツ", 1000), Wash(2, "ズボン", 800), Wash(3, "カラーシャツ", 1200),
                Wash(4, "コート", 2000), Wash(5, "セーター", 900), Wash(6, "スカート", 800), Wash(7, "ネクタイ", 500));
            Write("client.txt", Client(1, "青木商店"));
            Write("stand1.txt", "0001");
            // Customer 1 pays 1000 for item 1, the list price.
            var tanka = new byte[2000];
            tanka[0] = 0xE8;
            tanka[1] = 0x03;
            File.WriteAllBytes(Path.Combine(Dir, "tanka.txt"), tanka);
            var f = new WashSel.frmWashSel { Cl_P = 1, Dtal1 = Enumerable.Range(0, 10).Select(i => new com.Dtal()).ToArray() };
            f.disp();
            return f;
        }

        static string[] Search(Form f, string text)
        {
            Modal.Answer(() => Click(f, "buttonSearch_Click"),
                (Action<Form>)(w => { Modal.Get<TextBox>(w, "text_Name").Text = text; Modal.Click(w, "決定"); }));
            return Modal.Get<string[]>(f, "Wash").Select(s => s.Trim()).ToArray();
        }

        [Fact]
        public void WashSelSearchListsEachHitOfThisSearchOnly()
        {
            var f = WashSel();
            Assert.Equal(new[] { "ワイシャツ", "カラーシャツ", "", "", "", "" }, Search(f, "シャツ"));
            Assert.Equal(new[] { "ズボン", "", "", "", "", "" }, Search(f, "ズボン"));
            f.Dispose();
        }

        static void Key(Form f, Keys k)
        {
            Modal.Call(f, "frmWashSel_KeyDown", null, new KeyEventArgs(k));
        }

        [Fact]
        public void WashSelListsFillFromTheFirstCellOfTheirFirstPage()
        {
            var f = WashSel();
            // Customer 1's いつも row: a blank slot, then ズボン.
            Write("itumo.txt", "0001" + "0000" + "0002" + string.Concat(Enumerable.Repeat("0000", 8)));
            Func<string[]> shown = () => Modal.Get<string[]>(f, "Wash").Select(s => s.Trim()).ToArray();
            // Each list after 衣類 paged on to ネクタイ's page; there → then Enter picks ネクタイ.
            Action paged = () => { Tap(f, "plBunrui_MouseDown", 5); Click(f, "buttonDw2_Click"); };
            // As in ResheetTests.Run: Setting may paint once before its Resize has made the bitmap.
            var errors = new System.Collections.Generic.List<Exception>();
            System.Threading.ThreadExceptionEventHandler h = (o, e) => errors.Add(e.Exception);
            Application.ThreadException += h;
            try
            {
                Modal.Answer(() => f.ShowDialog(), (Action<Form>)(w =>
                {
                    foreach (var p in new[] { "plBunrui", "plWash" }) Modal.Get<Panel>(w, p).Height++;
                    paged();
                    Key(f, Keys.Right);
                    Key(f, Keys.Enter);
                    paged();
                    Click(f, "buttonSearch_Click");
                    Assert.Equal(new[] { "ワイシャツ", "カラーシャツ", "", "", "", "" }, shown());
                    paged();
                    Click(f, "buttonStand_Click");
                    Assert.Equal("ワイシャツ", shown()[0]);
                    paged();
                    Click(f, "buttonItumo_Click");
                    Assert.Equal(new[] { "ズボン", "", "", "", "", "" }, shown());
                    Modal.Click(w, "小計");
                }), "確定", (Action<Form>)(m => { Modal.Get<TextBox>(m, "text_Name").Text = "シャツ"; Modal.Click(m, "決定"); }));
            }
            finally { Application.ThreadException -= h; }
            Assert.All(errors, e => Assert.Contains("Setting.frmSetting.plSet_Paint", e.StackTrace));
            Assert.Equal("ネクタイ", f.Dtal1[0].SNAME.Trim());
            f.Dispose();
        }

        [Fact]
        public void SettingKeepsPriceTypeWhenCustomerPriceIsTheListPrice()
        {
            var f = WashSel();
            // Customer 1 pays the list price; customer 2, added after tanka.txt was made, has no
            // slot in it, so no customer price.
            foreach (var kban in new[] { "0001", "0002" })
            {
                // As a tap on item 1 sets up Setting (WashGet, then SettingSub).
                f.WashGet(1);
                var line = Modal.Get<com.Dtal>(f, "Dtal2");
                line.KBAN = kban;
                var s = new Setting.frmSetting { Dtal1 = line };
                // Under Mono, Resize (which builds the painted image) fires only on a size change.
                s.ClientSize = new Size(240, 269);
                Modal.Answer(() => s.ShowDialog(), "確定");
                Assert.Equal("ok", s.Ret);
                Assert.Equal("1", line.TKBN);
                // WashSel's own lookup, which prices the line, reads the slot the same way.
                Assert.Equal(kban == "0001" ? 1000 : 0, f.TankaGet(int.Parse(kban), 1));
                s.Dispose();
            }
            f.Dispose();
        }

        // WashRet: the 納品書 of the items handed back.
        [Fact]
        public void WashRetSlipAddsTaxOfTaxExtraItems()
        {
            Write("env.ini", Env(zeiritu: 10));
            Write("client.txt", Client(1, "青木商店"));
            Write("wash.txt", Wash(1, "ワイシャツ", 1000, zkbn: "2"));
            Write("return.txt", N(5, 7) + "01" + "20261201" + "0001" + "1001" + "0001" + "00" + "00" + N(1, 5) + "01"
                + "20261205" + F("", 8) + N(1000, 7) + F("", 24) + F("ワイシャツ", 24));
            // As ClientSel sets it up: the customer's first return record, number and name.
            var f = new WashRet.frmWashRet { Point = 1, KBAN = "0001", KNAME = F("青木商店", 45) };
            f.disp();
            f.ClientSize = new Size(240, 269);
            Modal.Answer(() => Click(f, "buttonOk_Click"), "Yes", "No");
            f.Dispose();
            string p = Printed();
            Assert.Contains("外税     100", p);
            Assert.Contains("合計   1,100", p);
            Assert.DoesNotContain("\n\0", p, StringComparison.Ordinal);
        }

        [Fact]
        public void WashRetReceiptLeavesOutThePrepaidItemsTax()
        {
            Write("env.ini", Env(zeiritu: 10));
            Write("client.txt", Client(1, "*青木商店"));
            Write("wash.txt", Wash(1, "ワイシャツ", 1000, zkbn: "2"));
            Write("return.txt", new[] { "*ワイシャツ", "ワイシャツ" }.Select((h, i) => N(5, 7) + "0" + (i + 1) + "20261201" + "0001" + "100" + (i + 1)
                + "0001" + "00" + "00" + N(1, 5) + "01" + "20261205" + F("", 8) + N(1000, 7) + F("", 24) + F(h, 24)).ToArray());
            var f = new WashRet.frmWashRet { Point = 1, KBAN = "0001", KNAME = F("*青木商店", 45) };
            f.disp();
            f.ClientSize = new Size(240, 269);
            // 2,000 and 200 tax, of which 1,000 and its 100 tax are prepaid: 1,100 is due.
            Modal.Answer(() => Click(f, "buttonOk_Click"), "Yes", "No", (Action<Form>)(w =>
            {
                Assert.Equal("1,100", Modal.Get<Label>(w, "label_Seikyu").Text);
                Modal.Click(w, "中止");
            }));
            f.Dispose();
        }

        // Receipt: the payment screen WashRet opens for a "*" customer.
        [Fact]
        public void ReceiptPostsPaymentPointsAndVisit()
        {
            Write("env.ini", Env(pointSiyo: 1));
            Write("client.txt", Client(1, "*青木商店", sNyukin: 1000, rUriage: 500));
            var f = new Receipt.frmReceipt { KBAN = "0001", KNAME = F("*青木商店", 45), Seikyu = 3000, NyukinZumi = 1000 };
            Click(f, "frmReceipt_Load");   // as ShowDialog: the balance and the amount due
            Modal.Answer(() => Click(f, "button_Point_Click"),
                (Action<Form>)(w => { foreach (var k in new[] { "2", "0", "0", "確定" }) Modal.Click(w, k); }));
            Modal.Answer(() => Click(f, "buttonOk_Click"), "Yes", "No");
            f.Dispose();
            // 2000 due, the cash shown (2000) and 200 points: 200 change, 2000 paid.
            Assert.Equal(DateTime.Now.ToString("yyyyMMdd"), Field("client.txt", 206, 8));
            Assert.Equal(N(300, 8), Field("client.txt", 226, 8));
            Assert.Equal(N(3000, 8), Field("client.txt", 250, 8));
            Assert.Equal(N(3000, 8), Field("client.txt", 274, 8));
            Assert.DoesNotContain("\n\0", Printed(), StringComparison.Ordinal);
        }

        // DenMtn: 伝票削除.
        [Fact]
        public void DenMtnDeletesOnlyFromThePageShown()
        {
            Write("client.txt", Client(1, "青木商店"));
            Write("head.txt", Enumerable.Range(1, 9).Select(n => Head(n, "20261214", "100000", 1, 1, 1000)).ToArray());
            Write("dtal.txt", Enumerable.Range(1, 9).Select(n => Dtal(n, 1, "20261214", "100000", 1, n, 1, "1", "11", 1000)).ToArray());
            var f = new DenMtn.frmDenMtn();
            f.ClientSize = new Size(240, 269);
            int h = Modal.Get<int>(f, "iHeight");
            // It opens on page 2 (slips 8 and 9): slip 9 is picked, then ▲ shows page 1, where a
            // tap below the seventh row picks nothing.
            Tap(f, "plFill_MouseDown", h + 5);
            Click(f, "buttonUp_Click");
            Tap(f, "plFill_MouseDown", 7 * h + 2);
            Assert.Empty(Modal.Answer(() => Click(f, "buttonOk_Click")));
            Tap(f, "plFill_MouseDown", 2 * h + 5);
            Modal.Answer(() => Click(f, "buttonOk_Click"), "Yes");
            f.Dispose();
            Assert.Equal(new[] { "0000003" }, Read("head.txt").Split('\n').Where(l => l.Contains("******")).Select(l => l.Substring(0, 7)));
        }

        [Fact]
        public void DenMtnDeletesNothingWhileHeadIsInUseNorFromTheMenuWhenDeletionIsOff()
        {
            Write("client.txt", Client(1, "青木商店", sUriage: 1000));
            Write("head.txt", Head(1, "20261214", "100000", 1, 1, 1000));
            Write("dtal.txt", Dtal(1, 1, "20261214", "100000", 1, 1, 1, "1", "11", 1000));
            string client = Read("client.txt"), dtal = Read("dtal.txt");
            using (var f = new DenMtn.frmDenMtn())
            using (new FileStream(Path.Combine(Dir, "head.txt"), FileMode.Open, FileAccess.Read, FileShare.None))
            {
                f.ClientSize = new Size(240, 269);
                Tap(f, "plFill_MouseDown", 5);
                var seen = Modal.Answer(() => Click(f, "buttonOk_Click"), "Yes", "OK", "OK");
                Assert.StartsWith("エラー[HeadDelete]: ", seen[1]);
            }
            Assert.Equal(dtal, Read("dtal.txt"));
            Assert.Equal(client, Read("client.txt"));
            // 値引不可 (NebikiFuka, the 20th line of env.ini) hides 削除 and turns off its menu item.
            string[] env = Env();
            env[19] = "1";
            Write("env.ini", env);
            using (var f = new DenMtn.frmDenMtn())
            {
                f.Show();
                Assert.False(Modal.Get<MenuItem>(f, "menuItem2").Enabled);
            }
        }

        // StandMtn: the standard list of one stand.
        [Fact]
        public void StandMtnTapOnSelectionShowsTheNextEntryAndDeletesIt()
        {
            Write("wash.txt", Wash(1, "ワイシャツ", 1000), Wash(2, "ズボン", 800), Wash(3, "コート", 2000));
            Write("stand1.txt", "0001", "0002", "0003");
            var f = new StandMtn.frmStandMtn { StandNo = 1 };
            f.disp();
            f.ClientSize = new Size(240, 269);
            int h = Modal.Get<int>(f, "iHeight");
            Tap(f, "plFill_MouseUp", 3 * h);
            Assert.Equal("ズボン", Modal.Get<com.Wash[]>(f, "Wash1")[2].HINMEI.Trim());
            Modal.Answer(() => Click(f, "buttonDel_Click"), "Yes");
            Click(f, "buttonCan_Click");
            f.Dispose();
            Assert.Equal("0001\r\n0003\r\n", Read("stand1.txt"));
        }

        // BunsekiList, GokeiList, Meisai, NyukinList, MiteiList: 印刷 from the list.
        static void PrintKeepsFirstRow(Form f, Func<Form, string> firstRow, string want)
        {
            Assert.Equal(want, firstRow(f));
            Modal.Answer(() => Click(f, "buttonOk_Click"), "Yes", "No");
            Assert.Equal(want, firstRow(f));
            f.Dispose();
        }

        [Fact]
        public void ListsShowTheirFirstRowAgainAfterPrinting()
        {
            Write("client.txt", Client(1, "青木商店"), Client(2, "井上様"));
            Write("wash.txt", Wash(1, "ワイシャツ", 1000), Wash(2, "ズボン", 800));
            Write("bunrui.txt", "01" + F("衣類", 24) + "0001" + string.Concat(Enumerable.Repeat("0000", 99)));
            Write("head.txt", Head(1, "20261214", "100000", 1, 1, 1000, nyukin: 1000), Head(2, "20261214", "110000", 2, 1, 800, nyukin: 800));
            Write("dtal.txt", Dtal(1, 1, "20261214", "100000", 1, 1001, 1, "1", "11", 1000, tkbn: "7"), Dtal(2, 1, "20261214", "110000", 2, 1002, 2, "1", "12", 800, tkbn: "7"));
            PrintKeepsFirstRow(new BunsekiList.frmBunsekiList(), f => Modal.Get<string[]>(f, "dispBunseki")[0], "11");
            PrintKeepsFirstRow(new GokeiList.frmGokeiList(), f => Modal.Get<com.Head[]>(f, "Head1")[0].DENNO, "0000001");
            PrintKeepsFirstRow(new Meisai.frmMeisai(), f => Modal.Get<com.Dtal[]>(f, "Dtal1")[0].DENNO, "0000001");
            PrintKeepsFirstRow(new NyukinList.frmNyukinList(), f => Modal.Get<com.Head[]>(f, "Head1")[0].DENNO, "0000001");
            PrintKeepsFirstRow(new MiteiList.frmMiteiList(), f => Modal.Get<com.Dtal[]>(f, "Dtal1")[0].DENNO, "0000001");
        }

        // ClientNew / com.MyLib.MakeShort: コピー makes the half-width kana from the name.
        [Fact]
        public void ClientNewCopyMakesHalfWidthKanaWithDigits()
        {
            var f = new ClientNew.frmClientNew();
            Modal.Get<TextBox>(f, "text_Name").Text = "ガッコウ ０１";
            Click(f, "button_Copy_Click");
            // Voiced kana split into kana and ﾞ, the space dropped, ０ and １ made half-width.
            Assert.Equal("ｶﾞｯｺｳ01", Modal.Get<TextBox>(f, "text_Kana").Text);
            f.Dispose();
        }
    }
}
