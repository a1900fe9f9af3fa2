using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GaikoMain.Tests
{
    public class RouteTests : DataTest
    {
        // Taps the middle of cell (col, row) of a cols x rows grid on the form's plFill.
        static void Tap(Form w, int col, int row, int cols, int rows, string handler = "plFill_MouseUp")
        {
            // Under Mono the panel's Resize only fires on a change of size.
            w.ClientSize = new Size(240, 269);
            var p = Modal.Get<Panel>(w, "plFill");
            Modal.Call(w, handler, p, new MouseEventArgs(MouseButtons.Left, 1,
                (2 * col + 1) * p.Width / (2 * cols), (2 * row + 1) * p.Height / (2 * rows), 0));
        }
        // RouteSel: route k (0-based) is row k % 8 of column k / 8.
        static void Pick(Form w, int k) { Tap(w, k / 8, k % 8, 2, 8, "plFill_MouseDown"); }
        static void Click(Form w, string handler) { Modal.Call(w, handler, null, EventArgs.Empty); }
        // RouteMtn: the customer in the selected block (slot Now_Sel = 2).
        static string Shown(Form w) { return Modal.Get<com.Client[]>(w, "Client1")[2].KBAN; }
        // CSearch: a kana key, then the first customer listed.
        static Action<Form> Search(int col, int row) { return w => { Tap(w, col, row, 10, 9); Tap(w, 0, 0, 1, 8); }; }

        /// <summary>route.txt text: record 0, then routes 01-16 named from names, the rest "ルート".</summary>
        static string Routes(string current, params string[] names)
        {
            return current + "\r\n" + string.Concat(Enumerable.Range(1, 16).Select(i =>
                N(i, 2) + F(i <= names.Length ? names[i - 1] : "ルート", 15) + "\r\n"));
        }
        void WriteRoutes(string current, params string[] names) { File.WriteAllText(Path.Combine(Dir, "route.txt"), Routes(current, names)); }

        [Fact]
        public void RouteSelCompletesAShortOrMissingRouteTxt()
        {
            // Header and fifteen routes: 16 follows, with no second 01.
            string[] names = Enumerable.Range(1, 15).Select(i => "北" + i).ToArray();
            Write("route.txt", new[] { "02" + F("北2", 15) }.Concat(names.Select((n, i) => N(i + 1, 2) + F(n, 15))).ToArray());
            new RouteSel.frmRouteSel().Dispose();
            Assert.Equal(Routes("02" + F("北2", 15), names), Read("route.txt"));
            // An empty file and no file both get the header and 01-16.
            Write("route.txt");
            new RouteSel.frmRouteSel().Dispose();
            Assert.Equal(Routes("01" + F("ルート", 15)), Read("route.txt"));
            File.Delete(Path.Combine(Dir, "route.txt"));
            new RouteSel.frmRouteSel().Dispose();
            Assert.Equal(Routes("01" + F("ルート", 15)), Read("route.txt"));
        }

        [Fact]
        public void ChoosingARouteRewritesRecordZeroOnlyWhenConfirmed()
        {
            WriteRoutes("01" + F("北", 15), "北", "南");
            var f = new RouteSel.frmRouteSel();
            f.ClientSize = new Size(240, 269);   // paints an image made in the Resize handler
            var seen = Modal.Answer(() => f.ShowDialog(),
                (Action<Form>)(w =>
                {
                    Pick(w, 1);
                    Modal.Click(w, "確定");     // No: record 0 stays
                    Assert.StartsWith("01北", Read("route.txt"));
                    Modal.Click(w, "確定");
                }), "No", "Yes");
            Assert.StartsWith("確認: 選択のルートを設定しても。", seen[1]);
            Assert.Equal(3, seen.Count);
            Assert.Equal("Menu1", f.ProgID);
            f.Dispose();
            Assert.Equal(Routes("02" + F("南", 15), "北", "南"), Read("route.txt"));
        }

        [Fact]
        public void RenameChecksTheNameThenWritesItAndMakesTheRouteCurrent()
        {
            WriteRoutes("01" + F("北", 15), "北", "南");
            var f = new RouteSel.frmRouteSel();
            Pick(f, 1);
            // 中止 writes nothing.
            Modal.Answer(() => Click(f, "buttonMei_Click"), (Action<Form>)(w =>
            {
                Assert.Equal("南", Modal.Get<TextBox>(w, "text_Name").Text);
                Modal.Click(w, "中止");
            }));
            Assert.Equal(Routes("01" + F("北", 15), "北", "南"), Read("route.txt"));
            // Blank and over 15 bytes (six kana, 18) are refused; the form stays for another try.
            var seen = Modal.Answer(() => Click(f, "buttonMei_Click"), (Action<Form>)(w =>
            {
                foreach (var s in new[] { " ", "ルートミナミ", "南ルート" })
                {
                    Modal.Get<TextBox>(w, "text_Name").Text = s;
                    Modal.Click(w, "登録");
                }
            }), "Retry", "Retry");
            Assert.Equal(new[] { "ルート名: ", "エラー: ルート名が空白です", "エラー: ルート名の桁数オーバーです" }, seen);
            f.Dispose();
            Assert.Equal(Routes("02" + F("南ルート", 15), "北", "南ルート"), Read("route.txt"));
        }

        [Fact]
        public void InsertFromMaintenancePutsTheCustomerAtTheCurrentPositionOrJumpsToIt()
        {
            Write("client.txt", Client(1, "青木商店", kana: "ｱｵｷ"), Client(2, "井上様", kana: "ｲﾉｳｴ"), Client(3, "上田様", kana: "ｳｴﾀﾞ"));
            var idx = new IdxMake.frmIdxMake();
            Modal.Answer(() => Click(idx, "buttonOk_Click"), "Yes");
            idx.Dispose();
            WriteRoutes("01" + F("北", 15), "北", "南");
            Write("route2.txt", "0002", "0001", "0003");
            var f = new RouteSel.frmRouteSel();
            Pick(f, 1);
            // 保守 makes route 2 current and edits route2.txt: 挿入 井上様 before 上田様 (position
            // 2), then 挿入 上田様 again only jumps to it; 戻る saves the route and the position.
            var seen = Modal.Answer(() => Click(f, "buttonMtn_Click"), (Action<Form>)(w =>
            {
                Modal.Click(w, "挿入");
                Assert.Equal("0002", Shown(w));
                Modal.Click(w, "挿入");
                Assert.Equal("0003", Shown(w));
                Modal.Click(w, "戻る");
            }), Search(0, 1), Search(0, 2), "Yes");
            Assert.StartsWith("確認: 既にルートに登録されています。", seen[3]);
            f.Dispose();
            Assert.StartsWith("02" + F("南", 15) + "\r\n", Read("route.txt"));
            Assert.Equal("0003\r\n0001\r\n0002\r\n0003\r\n", Read("route2.txt"));
        }

        [Fact]
        public void TapShowsTheNextEntryAndDeleteRemovesTheEntryShown()
        {
            Write("client.txt", Client(1, "青木商店"), Client(2, "井上様"), Client(3, "上田様"));
            Write("route1.txt", "0001", "0001", "0002", "0003");
            var f = new RouteMtn.frmRouteMtn();
            f.disp();
            Tap(f, 0, 3, 6, 8);     // the selected block is rows 2-5 of 8
            Assert.Equal("0002", Shown(f));
            Assert.Equal(new[] { "確認: この顧客をルートから削除します。\r\nよろしいですか？" },
                Modal.Answer(() => Click(f, "buttonDel_Click"), "Yes"));
            Assert.Equal("0003", Shown(f));
            // Deleting the last entry moves to the new last one.
            Modal.Answer(() => Click(f, "buttonDel_Click"), "Yes");
            Assert.Equal("0001", Shown(f));
            Click(f, "buttonCan_Click");
            f.Dispose();
            Assert.Equal("0001\r\n0001\r\n", Read("route1.txt"));
        }

        [Fact]
        public void ListFromMaintenanceOpensOnThePageOfTheCurrentCustomer()
        {
            Write("client.txt", Enumerable.Range(1, 35).Select(i => Client(i, "客" + i)).ToArray());
            Write("route1.txt", new[] { "0030" }.Concat(Enumerable.Range(1, 35).Select(i => N(i, 4))).ToArray());
            var f = new RouteMtn.frmRouteMtn();
            f.disp();
            // 28 cells a page: entry 30 is on page 2, whose first cell is entry 29.
            Modal.Answer(() => Click(f, "buttonList_Click"), (Action<Form>)(w =>
            {
                Assert.Equal(" 2頁 ", Modal.Get<Button>(w, "buttonPage").Text);
                Tap(w, 0, 0, 4, 7);
            }));
            Assert.Equal("0029", Shown(f));
            f.Dispose();
        }
    }
}
