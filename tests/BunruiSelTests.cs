using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GaikoMain.Tests
{
    /// <summary>BunruiSel (分類選択, from StandMtn): a category, then one of its items.</summary>
    public class BunruiSelTests : DataTest
    {
        /// <summary>Category 衣類 with items 1-8 (two pages of six); the picker sized as on screen.</summary>
        BunruiSel.frmBunruiSel Open()
        {
            Write("wash.txt", Enumerable.Range(1, 8).Select(n => N(n, 4) + "1" + F("品" + n, 24) + "01" + "11" + "0" + "1" + string.Concat(Enumerable.Repeat(N(100 * n, 7), 6))).ToArray());
            Write("bunrui.txt", "01" + F("衣類", 24) + string.Concat(Enumerable.Range(1, 100).Select(n => N(n <= 8 ? n : 0, 4))));
            var f = new BunruiSel.frmBunruiSel();
            f.ClientSize = new Size(240, 269);   // under Mono the panels' Resize (their grids) runs only on a change of size
            return f;
        }

        static void TapCategory(Form f) { Modal.Call(f, "plBunrui_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)); }
        static void Key(Form f, Keys k) { Modal.Call(f, "frmBunruiSel_KeyDown", f, new KeyEventArgs(k)); }

        [Fact]
        public void EnterAfterPagingTheItemsPicksTheFirstItemOfThePageShown()
        {
            using (var f = Open())
            {
                TapCategory(f);
                Modal.Call(f, "buttonDw2_Click", null, EventArgs.Empty);
                Key(f, Keys.Right);
                Key(f, Keys.Enter);
                Assert.Equal(7, f.SBan);
            }
        }

        [Fact]
        public void CategoryFileInUseShowsTheErrorAndNoItems()
        {
            using (var f = Open())
            using (new FileStream(Path.Combine(Dir, "bunrui.txt"), FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                var seen = Modal.Answer(() => TapCategory(f), "OK");
                Assert.StartsWith("エラー[WashRead]: ", seen[0]);
                Assert.Equal(new[] { "", "", "", "", "", "" }, Modal.Get<string[]>(f, "Wash"));
            }
        }
    }
}
