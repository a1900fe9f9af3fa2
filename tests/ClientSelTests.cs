/*
 * Exercises the customer selection form by calling its key, mouse and paint handlers directly,
 * with route.txt naming route 02 and route2.txt giving the start position and the route order. The
 * selected customer is read from Client1[2], and its marks are found by painting plFill into a
 * bitmap and looking for pure blue, yellow and red pixels. Nested frmCalc, frmCSearch and
 * confirmation dialogs are answered through Modal.Answer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace GaikoMain.Tests
{
    /// <summary>ClientSel (顧客選択): moving along the route and its marks, 一覧, 再印字.</summary>
    public class ClientSelTests : DataTest
    {
        /// <summary>Route 2 is current: route2.txt holds the saved position, then the customers.</summary>
        ClientSel.frmClientSel Open(string position, params int[] route)
        {
            Write("route.txt", "02" + F("南", 15));
            // The position line comes first, then one line for each customer number in route
            // order.
            Write("route2.txt", new[] { position }.Concat(route.Select(k => N(k, 4))).ToArray());
            var f = new ClientSel.frmClientSel();
            f.ClientSize = new Size(240, 269);   // under Mono plFill's Resize (its grid) runs only on a change of size
            return f;
        }

        static void Key(Form f, Keys k) { Modal.Call(f, "frmClientSel_KeyDown", f, new KeyEventArgs(k)); }

        // A tap on row 0-7 of plFill's 8 rows.
        static void Tap(Form f, int row)
        {
            // y = (2 * row + 1) * iHeight / 2 is the middle of the row; with an iHeight of 30, row
            // 6 gives 195.
            Modal.Call(f, "plFill_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 5, (2 * row + 1) * Modal.Get<int>(f, "iHeight") / 2, 0));
        }

        /// <summary>The selected customer's number and the marks painted in its block (blue 訪問, yellow 返却, red 請求).</summary>
        static string Shown(Form f)
        {
            var p = Modal.Get<Panel>(f, "plFill");
            var colours = new HashSet<int>();
            using (var b = new Bitmap(p.Width, p.Height))
            {
                using (var g = Graphics.FromImage(b))
                    Modal.Call(f, "plFill_Paint", p, new PaintEventArgs(g, p.ClientRectangle));
                for (int x = 0; x < b.Width; x++)
                    for (int y = 0; y < b.Height; y++) colours.Add(b.GetPixel(x, y).ToArgb());
            }
            return Modal.Get<com.Client[]>(f, "Client1")[2].KBAN
                + (colours.Contains(Color.Blue.ToArgb()) ? " 訪問" : "")
                + (colours.Contains(Color.Yellow.ToArgb()) ? " 返却" : "")
                + (colours.Contains(Color.Red.ToArgb()) ? " 請求" : "");
        }

        [Fact]
        public void KeysAndTapsMoveAlongTheRouteWrappingAtBothEnds()
        {
            Write("client.txt", Client(1, "青木商店", last: DateTime.Now.ToString("yyyyMMdd")), Client(2, "井上様", hflg: "1"),
                Client(3, "上田様", sZenkai: 500, sNyukin: 200), Client(4, "江藤様", sZenkai: 500, sNyukin: 500));
            using (var f = Open("0001", 1, 2, 3, 4))
            {
                // Customer 1's last visit is today, 2 has hflg 1, 3 has 200 paid against 500 and 4
                // has 500 against 500, which gives the four expected mark sets.
                Assert.Equal("0001 訪問", Shown(f));
                // Up and Down one customer, Left and Right two; past an end wraps to the other.
                Key(f, Keys.Down);
                Assert.Equal("0002 返却", Shown(f));
                Key(f, Keys.Right);
                Assert.Equal("0004", Shown(f));
                Key(f, Keys.Down);
                Assert.Equal("0001 訪問", Shown(f));
                Key(f, Keys.Right);
                Assert.Equal("0003 請求", Shown(f));
                Key(f, Keys.Up);
                Assert.Equal("0002 返却", Shown(f));
                Key(f, Keys.Left);
                Assert.Equal("0004", Shown(f));
                // Rows 0-1 show the two before, rows 6-7 the two after.
                Tap(f, 6);
                // From 0004, row 6 is one after and wraps to 0001; from there row 1 is one before,
                // 0004; row 0 is two before, 0002; and row 7 is two after, back to 0004.
                Assert.Equal("0001 訪問", Shown(f));
                Tap(f, 1);
                Assert.Equal("0004", Shown(f));
                Tap(f, 0);
                Assert.Equal("0002 返却", Shown(f));
                Tap(f, 7);
                Assert.Equal("0004", Shown(f));
            }
        }

        [Fact]
        public void ListOpensOnTheCurrentPageJumpsThroughFrmCalcAndShowsThePick()
        {
            // Route order is the reverse of client.txt: position p holds customer 36 - p.
            Write("client.txt", Enumerable.Range(1, 35).Select(i => Client(i, "客" + i)).ToArray());
            // Position 30 holds customer 36 - 30 = 6, so the form opens with that customer
            // selected.
            using (var f = Open("0030", Enumerable.Range(1, 35).Select(p => 36 - p).ToArray()))
            {
                Modal.Answer(() => Modal.Call(f, "buttonList_Click", null, EventArgs.Empty), (Action<Form>)(w =>
                {
                    // 28 cells a page: position 30 is on page 2.
                    Assert.Equal(" 2頁 ", Modal.Get<Button>(w, "buttonPage").Text);
                    // The page button opens frmCalc, which the second action answers with 1, so
                    // the list moves to page 1.
                    Modal.Click(w, "2頁");
                    Assert.Equal(" 1頁 ", Modal.Get<Button>(w, "buttonPage").Text);
                    w.ClientSize = new Size(240, 269);
                    var p = Modal.Get<Panel>(w, "plFill");
                    // The strip below the seventh row picks nothing.
                    int h = Modal.Get<int>(w, "iHeight");
                    // Seven rows of iHeight leave a strip at the bottom; a tap at y = 7 * iHeight
                    // lands in it and leaves Sel_P at 30.
                    Assert.True(7 * h < p.Height);
                    Modal.Call(w, "plFill_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 5, 7 * h, 0));
                    Assert.Equal(30, Modal.Get<int>(w, "Sel_P"));
                    // Column 2 of row 1 of the 4 x 7 cells: position 7.
                    Modal.Call(w, "plFill_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 5 * p.Width / 8, 3 * p.Height / 14, 0));
                }), (Action<Form>)(c =>
                {
                    Assert.Equal("何頁目？(1～2)", Modal.Get<Label>(c, "label_Title").Text);
                    Modal.Click(c, "1");
                    Modal.Click(c, "確定");
                }));
                // The last tap, at x = 5 * Width / 8 and y = 3 * Height / 14, hits column 2 of row
                // 1, which is position 1 * 4 + 2 + 1 = 7 and holds customer 36 - 7 = 29.
                Assert.Equal("0029", Shown(f));
            }
        }

        [Fact]
        public void RePrintResendsPrintTxtToThePortAfterYes()
        {
            byte[] job = Encoding.GetEncoding(932).GetBytes("預り伝票\r\n");
            File.WriteAllBytes(Path.Combine(Dir, "print.txt"), job);
            // The port is a file named com6: in the test folder, so what reprint sends can be read
            // back.
            string port = Path.Combine(Dir, "com6:");
            using (var f = new ClientSel.frmClientSel())
            {
                Assert.Equal(new[] { "確認: プリンタの準備をしてください。\r\nよろしいですか？　　　　" },
                    Modal.Answer(() => Modal.Call(f, "buttonRePrint_Click", null, EventArgs.Empty), "No"));
                // No sends nothing, so the port file is not created.
                Assert.False(File.Exists(port));
                Modal.Answer(() => Modal.Call(f, "buttonRePrint_Click", null, EventArgs.Empty), "Yes");
            }
            Assert.Equal(job, File.ReadAllBytes(port));
        }

        [Fact]
        public void RePrintBeforeAnyPrintSendsNothingAndStays()
        {
            using (var f = new ClientSel.frmClientSel())
                Modal.Answer(() => Modal.Call(f, "buttonRePrint_Click", null, EventArgs.Empty), "Yes");
            // With no print.txt written, even a Yes leaves the port file absent.
            Assert.False(File.Exists(Path.Combine(Dir, "com6:")));
        }

        [Fact]
        public void SearchForACustomerOffTheRouteAnsweredNoKeepsTheSelectedOne()
        {
            Write("client.txt", Client(1, "青木商店"), Client(2, "井上様"), Client(3, "上田様"));
            using (var f = Open("0001", 1, 2))
            {
                var seen = Modal.Answer(() => Modal.Call(f, "buttonSearch_Click", null, EventArgs.Empty),
                    (Action<Form>)(w => { ((CSearch.frmCSearch)w).KBan = "0003"; w.Close(); }), "No");
                Assert.Equal("確認: ルートには登録されていません。\r\nルートに登録しますか？", seen[1]);
                // After No the selection stays on 0001 and Client1[2] still holds that customer;
                // the name is matched by prefix only.
                Assert.Equal("0001", Shown(f));
                Assert.StartsWith("青木商店", Modal.Get<com.Client[]>(f, "Client1")[2].NAME);
            }
        }
    }
}
