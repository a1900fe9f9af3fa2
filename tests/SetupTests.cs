/*
 * Drives the setup screens by calling their handlers and tapping their panels directly, then
 * checks the fixed-width text files they write under Dir. The screens are stand and staff
 * selection, stand list maintenance, the delivery-date calendar, new customers and index building.
 * Each test writes its input files, opens a form, and hands Modal.Answer the replies for the
 * dialogs it expects, in the order they come. It then compares the files with records built by the
 * same helpers. Tap and Pick turn a row number into a tap at the middle of that row, using the
 * form's own row height, so the form is sized first.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GaikoMain.Tests
{
    public class SetupTests : DataTest
    {
        /// <summary>
        /// A single left click with no wheel movement at the given client point, as the panel mouse
        /// handlers take it.
        /// </summary>
        static MouseEventArgs At(int x, int y) { return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0); }
        /// <summary>
        /// A run of n '0' characters, used to pad the numeric tails of the records below.
        /// </summary>
        static string Z(int n) { return new string('0', n); }
        /// <summary>
        /// Runs a handler by name with a null sender, so no real button is needed.
        /// </summary>
        static void Call(Form f, string handler) { Modal.Call(f, handler, null, EventArgs.Empty); }

        /// <summary>Shows a selection screen at a new size (Mono fires Resize only on a change).</summary>
        static T Open<T>(T f) where T : Form
        {
            f.ClientSize = new Size(240, 269);
            f.Show();
            return f;
        }

        /// <summary>Taps row n of a stand or staff list.</summary>
        static void Tap(Form f, int row)
        {
            // Row centre: with a row height h of 30, row 2 is tapped at y = 2 * 30 + 15 = 75; x =
            // 60 only has to fall inside the list.
            int h = Modal.Get<int>(f, "iHeight");
            Modal.Call(f, "plFill_MouseDown", null, At(60, row * h + h / 2));
        }

        /// <summary>Types a name on a name screen and presses 登録.</summary>
        static Action<Form> Name(string name)
        {
            // Returned as an action so it can be one of the answers given to Modal.Answer, or
            // called several times on one screen as the refusal test does.
            return w => { Modal.Get<TextBox>(w, "text_Name").Text = name; Modal.Click(w, "登録"); };
        }

        /// <summary>In 分類選択, taps the first category, then its item on that row.</summary>
        static Action<Form> Pick(int row)
        {
            return w =>
            {
                // The category screen is sized first so the two row heights read next are set; the
                // category tap uses row 0 and the item tap the given row, each at the row's
                // middle.
                w.ClientSize = new Size(240, 269);
                int h = Modal.Get<int>(w, "iHeight1");
                Modal.Call(w, "plBunrui_MouseDown", null, At(5, h / 2));
                h = Modal.Get<int>(w, "iHeight2");
                Modal.Call(w, "plWash_MouseUp", null, At(5, row * h + h / 2));
            };
        }

        /// <summary>stand.txt / tanto.txt: the current slot, then slots 01-08 (2-digit code + 15-byte name).</summary>
        static string Slots(int now, Func<int, string> name)
        {
            // Nine lines: the first repeats the current slot's code with name(now), then slots 01
            // to 08 follow in order, so Slots(1, ...) lists 01 twice.
            return string.Concat(new[] { now }.Concat(Enumerable.Range(1, 8)).Select(i => N(i, 2) + F(name(i), 15) + "\r\n"));
        }

        void Items()
        {
            // Items 0001 ワイシャツ, 0002 スーツ and 0003 コート are numbered from the Select index, so
            // Pick(0), Pick(1) and Pick(2) choose them in that order.
            Write("wash.txt", new[] { "ワイシャツ", "スーツ", "コート" }.Select((s, i) =>
                N(i + 1, 4) + "1" + F(s, 24) + "01" + "00" + "0" + "1" + Z(42)).ToArray());
            // Category 01 衣類 lists items 0001, 0002 and 0003; the zeros fill its remaining item
            // codes.
            Write("bunrui.txt", "01" + F("衣類", 24) + "000100020003" + Z(388));
        }

        [Fact]
        public void StandChosenRenamedAndItsListEdited()
        {
            // Slot 01, named 冬物, is current; every other slot is 定番.
            File.WriteAllText(Dir + "/stand.txt", Slots(1, i => i == 1 ? "冬物" : "定番"));
            // Stand 3 starts with items 1 and 2; row 2, tapped next, is slot 03.
            Write("stand3.txt", "0001", "0002");
            Items();
            var f = Open(new StandSel.frmStandSel());
            Tap(f, 2);
            // 名称 saves the new name and makes the stand the current one.
            Assert.Equal(new[] { "定番名: " }, Modal.Answer(() => Call(f, "buttonMei_Click"), Name("夏物")));
            // The first line, the current slot, now holds slot 03 with its new name.
            Assert.StartsWith("03" + F("夏物", 15) + "\r\n", Read("stand.txt"));

            // 保守: 削除 ワイシャツ, 追加 コート at the end, 挿入 ワイシャツ before the selected コート.
            Modal.Answer(() => Call(f, "buttonMtn_Click"), (Action<Form>)(w =>
            {
                // Answers are used in order: Yes confirms 削除 of ワイシャツ, leaving 0002; Pick(2) makes
                // 追加 add コート, giving 0002 0003; Pick(0) makes 挿入 put ワイシャツ before it, giving 0002
                // 0001 0003.
                Modal.Click(w, "削除");
                Modal.Click(w, "追加");
                Modal.Click(w, "挿入");
                Modal.Click(w, "戻る");
            }), "Yes", Pick(2), Pick(0));
            Assert.Equal("0002\r\n0001\r\n0003\r\n", Read("stand3.txt"));

            // Row 0 is slot 01, so confirming with Yes makes 冬物 current again while slot 03 keeps
            // 夏物.
            Tap(f, 0);
            Modal.Answer(() => Call(f, "buttonOk_Click"), "Yes");
            Assert.Equal("Menu1", f.ProgID);
            Assert.Equal(Slots(1, i => i == 1 ? "冬物" : i == 3 ? "夏物" : "定番"), Read("stand.txt"));
            f.Dispose();
        }

        [Fact]
        public void StandMtnRefusesAnItemAlreadyListed()
        {
            // Stand 1 already lists ワイシャツ and スーツ, so Pick(1), スーツ, is a duplicate.
            Write("stand1.txt", "0001", "0002");
            Items();
            var m = new StandMtn.frmStandMtn();
            m.StandNo = 1;
            m.disp();
            // スーツ again: No stays, Yes jumps to it; 中止 in 分類選択 adds nothing.
            var seen = Modal.Answer(() => m.ShowDialog(), (Action<Form>)(w =>
            {
                // The first 追加 meets the duplicate and No keeps the position; 挿入 is cancelled with
                // 中止; the second 追加 meets it again and Yes jumps, so Sel_P reads 2, スーツ being the
                // second entry.
                Modal.Click(w, "追加");
                Modal.Click(w, "挿入");
                Modal.Click(w, "追加");
                Assert.Equal(2, Modal.Get<int>(w, "Sel_P"));
                Modal.Click(w, "戻る");
            }), Pick(1), "No", "中止", Pick(1), "Yes");
            Assert.Equal("確認: 既に定番に登録されています。\r\nジャンプしますか？", seen[2]);
            // Neither the refused picks nor the cancelled insert changes the file.
            Assert.Equal("0001\r\n0002\r\n", Read("stand1.txt"));
            m.Dispose();
        }

        [Fact]
        public void TantoChosenAndRenamed()
        {
            // No tanto.txt: it is made with 担当 in slots 01-08 and 01 current.
            var f = Open(new TantoSel.frmTantoSel());
            // Row 1 is slot 02; the rename also makes it current, so the file begins with 02 佐藤.
            Tap(f, 1);
            Assert.Equal(new[] { "担当者名: " }, Modal.Answer(() => Call(f, "buttonMei_Click"), Name("佐藤")));
            Assert.StartsWith("02" + F("佐藤", 15), Read("tanto.txt"));
            // Row 4 is slot 05; after Yes the current line is 05 with the default 担当, and slot 02
            // keeps 佐藤.
            Tap(f, 4);
            Modal.Answer(() => Call(f, "buttonOk_Click"), "Yes");
            Assert.Equal("Menu1", f.ProgID);
            Assert.Equal(Slots(5, i => i == 2 ? "佐藤" : "担当"), Read("tanto.txt"));
            f.Dispose();
        }

        [Fact]
        public void NamesMustBeNonBlankAndFitFifteenBytes()
        {
            // Blank, then six kanji (18 bytes), are refused; 中止 then leaves the file as it was.
            Action<Form> refuse = w => { Name(" ")(w); Name("六文字の名前")(w); Modal.Click(w, "中止"); };
            foreach (var s in new[] { "定番", "担当者" })
            {
                var f = Open(s == "定番" ? (Form)new StandSel.frmStandSel() : new TantoSel.frmTantoSel());
                // The baseline is read after Open, so for tanto.txt it is the file the screen made
                // itself.
                string file = s == "定番" ? "stand.txt" : "tanto.txt", made = Read(file);
                // Each Retry answers one error and returns to the name screen, where refuse tries
                // the next name.
                Assert.Equal(new[] { s + "名: ", "エラー: " + s + "名が空白です", "エラー: " + s + "名の桁数オーバーです" },
                    Modal.Answer(() => Call(f, "buttonMei_Click"), refuse, "Retry", "Retry"));
                Assert.Equal(made, Read(file));
                f.Dispose();
            }
        }

        [Fact]
        public void DateSetTakesDayAndHourFromCalendar()
        {
            var f = new DateSet.frmDateSet();
            f.Show();
            // With no date.ini the label shows the zero date.
            Assert.Equal("00月00日", Modal.Get<Label>(f, "label_Nohinbi").Text);
            // Next month from today; in December this rolls into the next year, which the yyyy in
            // the label check covers.
            DateTime next = DateTime.Today.AddMonths(1);
            // ▼ to next month, tap the 15th (rows below the weekday row), hour 9 through 数値入力.
            Modal.Answer(() => Call(f, "button_Nohinbi_Click"), (Action<Form>)(w =>
            {
                w.ClientSize = new Size(240, 269);
                Modal.Click(w, "▼");
                Assert.Equal(next.ToString("yyyy年MM月"), Modal.Get<Label>(w, "label_Date").Text);
                int cw = Modal.Get<int>(w, "iWidth"), ch = Modal.Get<int>(w, "iHeight");
                // Cell index of the 15th is 7 header cells, plus the weekday of the 1st as day 1's
                // offset, plus 14 more days. If the 1st is a Wednesday (3), t = 24: column 24 % 7
                // = 3, row 24 / 7 = 3.
                int t = 7 + (int)new DateTime(next.Year, next.Month, 1).DayOfWeek + 14;
                // Down and up are both sent at the centre of that cell, as a real tap gives both.
                Modal.Call(w, "plDate_MouseDown", null, At(t % 7 * cw + cw / 2, t / 7 * ch + ch / 2));
                Modal.Call(w, "plDate_MouseUp", null, At(t % 7 * cw + cw / 2, t / 7 * ch + ch / 2));
                // This tap on the time panel opens the number pad, which the second action answers
                // with 9 and 確定.
                Modal.Call(w, "plTime_MouseUp", null, At(cw / 2, 5));
                Modal.Click(w, "決定");
            }), (Action<Form>)(w => { Modal.Click(w, "9"); Modal.Click(w, "確定"); }));
            Assert.Equal(next.ToString("MM") + "月15日", Modal.Get<Label>(f, "label_Nohinbi").Text);
            // The hour is kept as hhmmss, so 9 becomes 090000.
            Assert.Equal("090000", Modal.Get<string>(f, "Nohinji"));
            Call(f, "buttonOk_Click");
            // OK writes only the date as yyyyMMdd and returns to Menu1.
            Assert.Equal(next.ToString("yyyyMM") + "15", Read("date.ini").TrimEnd());
            Assert.Equal("Menu1", f.ProgID);
            f.Dispose();
        }

        [Fact]
        public void CalendarRefusesHour25AndItsCancelClearsTheDate()
        {
            Write("date.ini", "20261214");
            var f = new DateSet.frmDateSet();
            f.Show();
            Assert.Equal("12月14日", Modal.Get<Label>(f, "label_Nohinbi").Text);
            var seen = Modal.Answer(() => Call(f, "button_Nohinbi_Click"), (Action<Form>)(w =>
            {
                w.ClientSize = new Size(240, 269);
                // h is read before the tap so it can be compared after the refused entry.
                int h = Modal.Get<int>(w, "h");
                // The pad enters 2 then 5, asking for hour 25; OK answers the 1 to 24 warning, and
                // h stays as it was.
                Modal.Call(w, "plTime_MouseUp", null, At(5, 5));
                Assert.Equal(h, Modal.Get<int>(w, "h"));
                // 中止 on the calendar clears the date: the label returns to 00月00日 and OK then
                // writes eight zeros.
                Modal.Click(w, "中止");
            }), (Action<Form>)(w => { Modal.Click(w, "2"); Modal.Click(w, "5"); Modal.Click(w, "確定"); }), "OK");
            Assert.Equal("確認: 時間は1～24で指定してください。", seen[2]);
            Assert.Equal("00月00日", Modal.Get<Label>(f, "label_Nohinbi").Text);
            Call(f, "buttonOk_Click");
            Assert.Equal("00000000", Read("date.ini").TrimEnd());
            f.Dispose();
        }

        /// <summary>A record as ClientNew writes it: zeros, 締め日 99, the name, kana and TEL.</summary>
        static string New(int kban, string name, string kana = "", string tel = "")
        {
            // Name, kana and TEL are passed through F; every other field is zeros or spaces, with
            // 9900 carrying the 99.
            return N(kban, 4) + F(name, 45) + F(kana, 15) + Z(8) + F(tel, 20) + Z(7) + F("", 90) + Z(25) + "9900" + Z(105) + "\r\n";
        }

        static void Enter(Form n, string name, string kana = "", string tel = "")
        {
            // All three boxes are set on each call so an earlier entry cannot carry over.
            Modal.Get<TextBox>(n, "text_Name").Text = name;
            Modal.Get<TextBox>(n, "text_Kana").Text = kana;
            Modal.Get<TextBox>(n, "text_Tel").Text = tel;
            Call(n, "buttonOk_Click");
        }

        [Fact]
        public void ClientNewAppendsCustomersAndAddsThemToSlot99()
        {
            Write("client.txt", Client(1, "青木商店"), Client(2, "井上様"));
            // counts is 100 four-digit zero counts, 400 characters, one per kana slot; the 100
            // empty lines written after it are the slot lists.
            string old = Read("client.txt"), counts = string.Concat(Enumerable.Repeat("0000", 100));
            Write("kanakey.txt", new[] { counts }.Concat(Enumerable.Repeat("", 100)).ToArray());
            var n = new ClientNew.frmClientNew();
            // The form clears for the next one after each: 0003, then 0004.
            Modal.Answer(() => { Enter(n, "上田様", "ｳｴﾀﾞ", "0312345678"); Enter(n, "江藤様"); }, "Yes", "Yes");
            n.Dispose();
            string added = New(3, "上田様", "ｳｴﾀﾞ", "0312345678") + New(4, "江藤様");
            Assert.Equal(old + added, Read("client.txt"));
            // sinki.txt holds only the records added here.
            Assert.Equal(added, Read("sinki.txt"));
            // Slot 99 is the last one: the numbers go where its CR LF was, and none follows them.
            Assert.Equal(counts.Remove(396) + "0002" + string.Concat(Enumerable.Repeat("\r\n", 100)) + "00030004",
                Read("kanakey.txt"));
        }

        [Fact]
        public void ClientNewRefusesBlankOrLongNameAndLongKana()
        {
            Write("client.txt", Client(1, "青木商店"));
            string old = Read("client.txt");
            var n = new ClientNew.frmClientNew();
            // 45 bytes for the name (16 kanji are 48); 15 for kana, so six half-width kana (18).
            var seen = Modal.Answer(() => { Enter(n, " "); Enter(n, new string('山', 16)); Enter(n, "山田", "ﾔﾏﾀﾞﾀﾛｳ"); },
                "Retry", "Retry", "Retry");
            n.Dispose();
            Assert.Equal(new[] { "エラー: 名前が空白です", "エラー: 名前の桁数オーバーです", "エラー: カナの桁数オーバーです" }, seen);
            Assert.Equal(old, Read("client.txt"));
            // Dir holds nothing else, so a refused entry creates neither sinki.txt nor
            // kanakey.txt.
            Assert.Equal(new[] { "client.txt" }, Directory.GetFiles(Dir).Select(Path.GetFileName));
        }

        [Fact]
        public void IdxMakeIndexesKanaAndArea()
        {
            Write("client.txt",
                Client(1, "青木商店", kana: "ｱｵｷ", yubin: "1000001"),
                Client(2, "井上様", kana: "ｲﾉｳｴ", yubin: "1230042"),
                Client(3, "石田様", kana: "ｲｼﾀﾞ", yubin: "1230042"),
                Client(4, "ABC", kana: "abc", yubin: "5550001"),
                Client(5, "無名", kana: "", yubin: "0000000"),
                Client(6, "山田様", kana: "やまだ", yubin: "1230042"));
            var f = new IdxMake.frmIdxMake();
            f.Show();
            Modal.Answer(() => Call(f, "buttonOk_Click"), "Yes");
            Assert.Equal("Menu5", f.ProgID);
            f.Dispose();
            // a → 10, ｱ → 40, ｲ → 41, blank → 88 (other); hiragana gets no slot at all.
            var slots = Enumerable.Range(0, 100).Select(i =>
                i == 10 ? "0004" : i == 40 ? "0001" : i == 41 ? "00020003" : i == 88 ? "0005" : "").ToArray();
            // The first line gives each slot's count as the number of four-digit codes in it, so
            // 00020003 counts as 0002 and an empty slot as 0000.
            Assert.Equal(string.Concat(slots.Select(s => N(s.Length / 4, 4))) + "\r\n" + string.Concat(slots.Select(s => s + "\r\n")),
                Read("kanakey.txt"));
            // Areas (YUBIN bytes 3-6) in the order first met.
            Assert.Equal("00010002" + "00420003" + "00000001" + "\r\n" + "00010004\r\n" + "000200030006\r\n" + "0005\r\n",
                Read("tikukey.txt"));
        }

        [Fact]
        public void IdxMakeStopsWhenAnAreaCannotBeCounted()
        {
            // 1230-42 gives the area 0-42, which is not a number, so counting it fails.
            Write("client.txt", Client(1, "青木商店", kana: "ｱｵｷ", yubin: "1000001"), Client(2, "井上様", kana: "ｲﾉｳｴ", yubin: "1230-42"));
            var f = new IdxMake.frmIdxMake();
            f.Show();
            // Yes starts the build and OK answers the error, which is seen[1].
            var seen = Modal.Answer(() => Call(f, "buttonOk_Click"), "Yes", "OK");
            Assert.StartsWith("エラー[TikuKeyMake]: ", seen[1]);
            // No area index from half the customers, and the form stays open.
            Assert.False(File.Exists(Path.Combine(Dir, "tikukey.txt")));
            Assert.False(f.IsDisposed);
            Assert.Null(f.ProgID);
            f.Dispose();
        }
    }
}
