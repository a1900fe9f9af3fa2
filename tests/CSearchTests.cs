/*
 * Drives the customer search form by sending MouseUp events at computed cell centres of its panel,
 * then checks what KBan and Ret hold after the dialog closes. The index is rebuilt through IdxMake
 * before searching, and one test reaches the same search from RouteMtn's add button.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace GaikoMain.Tests
{
    public class CSearchTests : DataTest
    {
        // The search form's panel: keys are 10 x 9 cells, lists 8 rows.
        static void Tap(Form w, int col, int row, int cols, int rows)
        {
            // Under Mono the panel's Resize only fires on a change of size.
            w.ClientSize = new Size(240, 269);
            var p = Modal.Get<Panel>(w, "plFill");
            // The x and y formulas aim at the centre of the cell; for column 7 of 10 on a panel
            // 240 wide, 15 * 240 / 20 gives x 180.
            Modal.Call(w, "plFill_MouseUp", p, new MouseEventArgs(MouseButtons.Left, 1,
                (2 * col + 1) * p.Width / (2 * cols), (2 * row + 1) * p.Height / (2 * rows), 0));
        }
        static void Key(Form w, int col, int row) { Tap(w, col, row, 10, 9); }
        static void Row(Form w, int row) { Tap(w, 0, row, 1, 8); }

        /// <summary>Opens the search with KBan, does the user's taps; returns "KBan Ret".</summary>
        static string Search(string kban, Action<Form> taps)
        {
            var f = new CSearch.frmCSearch();
            f.KBan = kban;
            Modal.Answer(() => f.ShowDialog(), taps);
            // Ret is read after the form has closed; the assertions expect ok after a pick and can
            // after 中止.
            string r = f.KBan + " " + f.Ret;
            f.Dispose();
            return r;
        }

        /// <summary>インデックス再編成, as from the menu.</summary>
        static void MakeIndex()
        {
            var f = new IdxMake.frmIdxMake();
            // Answering Yes lets the rebuild run, so the searches below read indexes made from the
            // client.txt just written.
            Modal.Answer(() => Modal.Call(f, "buttonOk_Click", null, EventArgs.Empty), "Yes");
            f.Dispose();
        }

        [Fact]
        public void ChoosesCustomerByKanaNewAndArea()
        {
            Write("client.txt",
                Client(1, "青木商店", kana: "ｱｵｷ", yubin: "1000001"),
                Client(2, "井上様", kana: "ｲﾉｳｴ", yubin: "1230042"),
                Client(3, "石田様", kana: "ｲｼﾀﾞ", yubin: "1230042"));
            MakeIndex();
            // A customer added on the handheld goes to 新規 (kanakey slot 99).
            var n = new ClientNew.frmClientNew();
            Modal.Get<TextBox>(n, "text_Name").Text = "上田様";
            // Yes confirms the save; the new customer gets 0004, after the three written above,
            // which the 新規 search then expects.
            Modal.Answer(() => Modal.Call(n, "buttonOk_Click", null, EventArgs.Empty), "Yes");
            n.Dispose();

            Assert.Equal("0003 ok", Search("0001", w =>
            {
                Key(w, 0, 1);   // ｲ
                Assert.Equal(new[] { "0002 井上様", "0003 石田様" }, Modal.Get<ArrayList>(w, "Names").ToArray());
                // Row 1 is the second name listed, 石田様, so the pick is 0003.
                Row(w, 1);
            }));
            Assert.Equal("0004 ok", Search("0001", w => { Key(w, 7, 8); Row(w, 0); }));   // 新規
            // 地区 lists the areas in the order IdxMake found them: 0001, 0042.
            Assert.Equal("0002 ok", Search("0001", w => { Key(w, 8, 8); Row(w, 1); Row(w, 0); }));
        }

        [Fact]
        public void CancelKeepsKBanAndMissingIndexListsNothing()
        {
            // No client.txt or index is written here, so both lists stay empty and 中止 hands back
            // the KBan it was given.
            Assert.Equal("0007 can", Search("0007", w =>
            {
                Key(w, 0, 0);   // ｱ
                Assert.Empty(Modal.Get<ArrayList>(w, "Names"));
                Modal.Click(w, "戻る");
                Key(w, 8, 8);   // 地区
                Assert.Empty(Modal.Get<ArrayList>(w, "Names"));
                Modal.Click(w, "中止");
            }));
        }

        [Fact]
        public void RouteMtnAddAppendsChosenCustomer()
        {
            Write("route.txt", "01" + F("北", 15));
            Write("route1.txt", "0001", "0001");
            Write("client.txt", Client(1, "青木商店", kana: "ｱｵｷ"), Client(2, "井上様", kana: "ｲﾉｳｴ"));
            MakeIndex();
            var f = new RouteMtn.frmRouteMtn();
            f.disp();
            Modal.Answer(() => Modal.Call(f, "buttonAdd_Click", null, EventArgs.Empty), (Action<Form>)(w => { Key(w, 0, 1); Row(w, 0); }));
            Modal.Call(f, "buttonCan_Click", null, EventArgs.Empty);
            f.Dispose();
            // 0002 is appended after 0001, and the first line changes from 0001 to 0002.
            Assert.Equal("0002\r\n0001\r\n0002\r\n", Read("route1.txt"));
        }
    }
}
