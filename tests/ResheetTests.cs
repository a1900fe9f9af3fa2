/*
 * Runs an order from item selection through the order sheet to the saved slip, the way ClientSel
 * does, then checks the files, the printed slip, a reprint by Meisai and a delete by DenMtn. Shop
 * writes the master files each test starts from. Pick, Keys and the inline callbacks are answers
 * handed to Modal.Answer, one per window in the order the windows open: WashSel, one Setting per
 * chosen item, then the sheet and whatever windows its buttons open. Panels are grown by a pixel
 * so their Resize sizes the grids before any tap.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace GaikoMain.Tests
{
    public class ResheetTests : DataTest
    {
        static string Wash(int sban, string name, int siyo, string zkbn, int tanka)
        {
            // 77 bytes: number, name padded to 24, the siyo count, zkbn, the 7-digit price and
            // five zero 7-digit fields.
            return N(sban, 4) + "1" + F(name, 24) + N(siyo, 2) + "00" + "0" + zkbn + N(tanka, 7) + string.Concat(Enumerable.Repeat(N(0, 7), 5));
        }

        void Shop(params string[] env)
        {
            // Starting totals of 1,000 and 200, so additions by the order and their removal by
            // DenMtn show.
            Write("client.txt", Client(1, "青木商店", sUriage: 1000, sNyukin: 200));
            // 背広's siyo of 2 gives it two tags (0-042 and 0-043); its zkbn 2 is the one the
            // outside tax is taken on, as the expected 60 shows.
            Write("wash.txt", Wash(1, "ワイシャツ", 1, "1", 300), Wash(2, "背広", 2, "2", 1215));
            // Category 01 lists items 0001 and 0002, then 98 empty slots.
            Write("bunrui.txt", "01" + F("衣類", 24) + "0001" + "0002" + string.Concat(Enumerable.Repeat("0000", 98)));
            Write("iro.txt", "01" + F("白", 15));
            Write("gara.txt", "01" + F("無地", 15));
            File.WriteAllBytes(Path.Combine(Dir, "tanka.txt"), new byte[2000]);
            // Next slip 7 and next tag 41; the order test expects 8 and 44 afterwards.
            Write("denno.ini", "7");
            Write("tagno.ini", "41");
            // Without arguments no env.ini is written at all.
            if (env.Length > 0) Write("env.ini", env);
        }

        static MouseEventArgs At(int x, int y)
        {
            return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
        }

        /// <summary>WashSel: category 1, then a tap on each item (each opens Setting), then 小計 or 中止.</summary>
        static Action<Form> Pick(string close, params int[] items)
        {
            return w =>
            {
                Grow(w, "plBunrui", "plWash");
                Modal.Call(w, "plBunrui_MouseDown", null, At(5, 5));
                // Item n is tapped 5 pixels into its row: item 1 at y = iHeight2 + 5.
                foreach (int n in items) Modal.Call(w, "plWash_MouseUp", null, At(5, n * Modal.Get<int>(w, "iHeight2") + 5));
                Modal.Click(w, close);
            };
        }

        /// <summary>Under Mono a panel's Resize (which sizes its grid) runs only on a change of size.</summary>
        static void Grow(Form f, params string[] panels)
        {
            foreach (var p in panels)
            {
                var c = Modal.Get<Panel>(f, p);
                c.Size = new System.Drawing.Size(c.Width, c.Height + 1);
            }
        }

        static Action<Form> Keys(params string[] keys)
        {
            return f => { foreach (var k in keys) Modal.Click(f, k); };
        }

        static Resheet.frmResheet Sheet()
        {
            var f = new Resheet.frmResheet();
            f.KBAN = "0001";
            f.KNAME = F("青木商店", 45);
            f.Cl_P = 1;
            return f;
        }

        /// <summary>As ClientSel runs it: InitSeldisp, then the sheet only when Ret0 is "ok".</summary>
        static void Run(Resheet.frmResheet f)
        {
            // With no window manager to size it, Setting paints plSet before its Resize has made the
            // bitmap; that paint fails (the next one, after Grow, draws). Nothing else may fail.
            var errors = new List<Exception>();
            // Collects exceptions thrown on the UI thread instead of letting them end the run; the
            // handler is removed in finally.
            ThreadExceptionEventHandler h = (o, e) => errors.Add(e.Exception);
            Application.ThreadException += h;
            try
            {
                f.InitSeldisp();
                if (f.Ret0 == "ok") f.ShowDialog();
            }
            finally { Application.ThreadException -= h; }
            // Any collected exception that did not come from Setting's plSet_Paint fails the test.
            Assert.All(errors, e => Assert.Contains("Setting.frmSetting.plSet_Paint", e.StackTrace));
        }

        [Fact]
        public void OrderIsSavedListedPrintedAndDeletedBack()
        {
            Shop();
            string today = com.MyLib.TodayGet();
            var f = Sheet();
            Modal.Answer(() => Run(f),
                Pick("小計", 0, 1),
                Keys("色柄", "確定"),                                                    // Setting of ワイシャツ: colour
                (Action<Form>)(c => { Grow(c, "plIro"); Modal.Call(c, "plIro_MouseDown", null, At(5, 5)); Modal.Click(c, "確定"); }),
                (Action<Form>)(s =>                                                       // Setting of 背広: 至急
                {
                    Grow(s, "plSet");
                    // Taps the cell in the third column and sixth row of plSet, which the expected
                    // slip shows as 至急.
                    Modal.Call(s, "plSet_MouseUp", null, At(2 * Modal.Get<int>(s, "iWidth") + 5, 5 * Modal.Get<int>(s, "iHeight") + 5));
                    Modal.Click(s, "確定");
                }),
                Keys("値引", "現金", "確定"),                                             // the sheet
                Keys("1", "0", "0", "確定"), Keys("2", "0", "0", "0", "確定"),
                "Yes");
            Assert.Equal("ok", f.Ret);

            // 小計 300 + 1,215; 外税 5% of 1,215 = 60 (cut); 合計 1,475 of the 2,000 cash.
            string head = Read("head.txt");
            string time = head.Substring(15, 6);
            // 3 pieces and 1,515; paid 1,515 - 100 + 60 = 1,475, change 2,000 - 1,475 = 525.
            Assert.Equal(Head(7, today, time, 1, 3, 1515, zei: 60, nebiki: 100, azukari: 2000, nyukin: 1475) + "\r\n", head);
            var dtal = Read("dtal.txt").Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(3, dtal.Length);
            // The third detail line is the -100 discount, with its own three-digit code.
            Assert.Equal("0000007" + "03" + today + time + "0001" + "0000" + "0000" + "582" + "000000" + "00000" + "-000100", dtal[2].Substring(0, 56));
            Assert.Equal("8", Read("denno.ini").Trim());
            // Three tags used: 41 for the shirt, 42 and 43 for the suit's two pieces.
            Assert.Equal("44", Read("tagno.ini").Trim());
            // 1,000 + 1,475 = 2,475 and 200 + 1,475 = 1,675.
            Assert.Equal(Client(1, "青木商店", last: today, sUriage: 2475, sNyukin: 1675) + "\r\n", Read("client.txt"));

            string p = Printed();
            Assert.Contains("0-041 ワイシャツ・白", p);
            Assert.Contains("0-042 背広・至急", p);
            Assert.Contains("0-043", p);
            Assert.Contains("小計   1,515", p);
            Assert.Contains("値引     100 外税      60", p);
            Assert.Contains("合計   1,475", p);
            Assert.Contains("現金   2,000 釣銭     525", p);

            var m = new Meisai.frmMeisai();
            m.PrintJob2();
            m.Dispose();
            p = Printed();
            Assert.Contains("ワイシャツ・  1(  1)   300", p);
            Assert.Contains("背広          1(  2) 1,215", p);
            Assert.Contains("値引                  -100", p);
            // 300 + 1,215 - 100 = 1,415, with no tax on this print.
            Assert.Contains("計       1,415", p);

            // DenMtn's delete gives the customer back, all but the visit date.
            var d = new DenMtn.frmDenMtn();
            Grow(d, "plFill");
            // Taps the first row, the only slip, before deleting it.
            Modal.Call(d, "plFill_MouseDown", null, At(5, 5));
            Modal.Answer(() => Modal.Call(d, "buttonOk_Click", null, EventArgs.Empty), "Yes");
            d.Dispose();
            Assert.Equal(Client(1, "青木商店", last: today, sUriage: 1000, sNyukin: 200) + "\r\n", Read("client.txt"));
        }

        [Fact]
        public void NebikiIsRefusedWhileNebikiFuka()
        {
            // Differs from the defaults in RePrintTests.Env only in the twentieth value.
            Shop("1", "0", "1", "0", "0", "0", "0", "0", "0", "0", "0", "6", "0", "0", "0", "0", "0", "0", "0", "1", "0", "5");
            var f = Sheet();
            var seen = Modal.Answer(() => Run(f), Pick("小計", 0), Keys("確定"),
                (Action<Form>)(s => { Modal.Click(s, "値引"); Modal.Click(s, "中止"); }), "OK");
            Assert.Equal("エラー: 値引できません", seen[3]);
            Assert.Equal("can", f.Ret);
            Assert.False(File.Exists(Path.Combine(Dir, "head.txt")));
        }

        [Fact]
        public void CancelInWashSelWritesNothing()
        {
            Shop();
            var f = Sheet();
            Modal.Answer(() => Run(f), Pick("中止", 0), Keys("確定"));
            // Ret0 "can" means Run never shows the sheet.
            Assert.Equal("can", f.Ret0);
            // Exactly the eight files Shop wrote: no slip, detail or env.ini is created.
            Assert.Equal(new[] { "bunrui.txt", "client.txt", "denno.ini", "gara.txt", "iro.txt", "tagno.ini", "tanka.txt", "wash.txt" },
                Directory.GetFiles(Dir).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray());
            Assert.Equal("7", Read("denno.ini").Trim());
        }

        /// <summary>The sheet's lines as dtal.txt holds them: tag, pieces, item number.</summary>
        string[] Lines()
        {
            // Offsets 27, 44 and 31 hold the tag, the piece count and the item number of each
            // detail line.
            return Read("dtal.txt").Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries)
                .Select(l => l.Substring(27, 4) + " " + l.Substring(44, 5) + " " + l.Substring(31, 4)).ToArray();
        }

        [Fact]
        public void LineEditOnTheSheetGivesTheNewPiecesTagsOfTheirOwn()
        {
            Shop();
            var f = Sheet();
            // WashSel, two Setting windows, then the sheet, where the first line is tapped.
            Modal.Answer(() => Run(f), Pick("小計", 0, 1), Keys("確定"), Keys("確定"),
                (Action<Form>)(s =>                                                       // ワイシャツ (tag 41) to 3 pieces
                {
                    Grow(s, "plFill");
                    // (5, 5) is the first line, ワイシャツ; the edit window then opens 数量, whose
                    // calculator is given 3.
                    Modal.Call(s, "plFill_MouseUp", null, At(5, 5));
                    Modal.Click(s, "確定");
                }),
                Keys("数量", "確定"), Keys("3", "確定"), "Yes");
            // 背広's two pieces move on past ワイシャツ's three, as WashSel numbers them.
            Assert.Equal(new[] { "0041 00003 0001", "0044 00001 0002" }, Lines());
            // Shirt tags 41-43, suit tags 44-45, so the next tag is 46.
            Assert.Equal("46", Read("tagno.ini").Trim());
        }

        [Fact]
        public void TapOnWashSelsEmptyLineBoxAfterAddDoesNothing()
        {
            Shop();
            var f = Sheet();
            // 追加 on the sheet opens WashSel again for the callback below.
            Modal.Answer(() => Run(f), Pick("小計", 0), Keys("確定"),
                Keys("追加", "確定"),
                (Action<Form>)(w =>
                {
                    // A tap on WashSel's empty line box before anything is chosen must add
                    // nothing.
                    Modal.Call(w, "plDtal_MouseUp", null, At(5, 5));
                    Pick("小計", 1)(w);
                }),
                Keys("確定"), "Yes");
            Assert.Equal(new[] { "0041 00001 0001", "0042 00001 0002" }, Lines());
            // The shirt takes 41, the suit 42 and 43, so the next tag is 44.
            Assert.Equal("44", Read("tagno.ini").Trim());
        }
    }
}
