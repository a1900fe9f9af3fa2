/*
 * Checks that 至急品一覧表 and 未定品一覧表 each show and print only their own line from dtal.txt. It also
 * checks that a line with no customer or item does not print the names of the line before it.
 * Check drives both forms alike: show them, print with two Yes answers, then read the private list
 * fields through Base and the printed text through Printed.
 */
using System.Linq;
using System.Reflection;
using Xunit;

namespace GaikoMain.Tests
{
    public class SikyuListTests : DataTest
    {
        [Fact]
        public void EachListShowsAndPrintsOnlyItsOwnLiveLine()
        {
            Write("tanto.txt", "01" + F("山田", 15));
            Write("client.txt", Client(1, "青木商店"), Client(2, "井上様"), Client(3, "上田様"));
            Write("wash.txt", "0001" + "1" + F("ワイシャツ", 24) + "01" + "00" + "0" + "1" + new string('0', 7 * 6));
            Write("dtal.txt",
                Dtal(1, 1, "20261214", "093000", 1, 1001, 1, "1", "00", 300, kyu: "1"),
                Dtal(2, 1, "20261214", "100000", 2, 2002, 1, "1", "00", 400, tkbn: "7"),
                Dtal(3, 1, "20261214", "******", 3, 3003, 1, "1", "00", 500, kyu: "1"));
            // frmSikyuList is passed where frmMiteiList is taken, so it derives from it; the two
            // calls expect opposite customers.
            Check(new SikyuList.frmSikyuList(), "至急品一覧表", "青木商店", "井上様");
            Check(new MiteiList.frmMiteiList(), "未定品一覧表", "井上様", "青木商店");
        }

        [Fact]
        public void ALineWithNoCustomerOrItemPrintsNoNameOfTheLineBefore()
        {
            Write("client.txt", Client(1, "青木商店"));
            Write("wash.txt", "0001" + "1" + F("ワイシャツ", 24) + "01" + "00" + "0" + "1" + new string('0', 7 * 6));
            Write("dtal.txt",
                Dtal(1, 1, "20261214", "093000", 1, 1001, 1, "1", "00", 300, tkbn: "7"),
                Dtal(2, 1, "20261214", "100000", 0, 0, 0, "1", "00", 400, tkbn: "7"));
            var f = new MiteiList.frmMiteiList();
            f.PrintJob2();
            f.Dispose();
            string p = Printed();
            // Split gives one more part than there are matches, so after Skip(1) Single demands
            // exactly one 青木商店.
            Assert.Single(p.Split(new[] { "青木商店" }, System.StringSplitOptions.None).Skip(1));
            Assert.Single(p.Split(new[] { "ワイシャツ" }, System.StringSplitOptions.None).Skip(1));
        }

        void Check(MiteiList.frmMiteiList f, string title, string own, string other)
        {
            f.Show();
            Assert.Equal(title, f.Text);
            var seen = Modal.Answer(() => Modal.Click(f, "印刷"), "Yes", "Yes");
            // TrimEnd drops the final 表, so 至急品一覧表 is asked about as 至急品一覧.
            Assert.StartsWith("確認: " + title.TrimEnd('表') + "を印刷します。", seen[0]);
            Assert.Equal(1, Base<int>(f, "Temp_Max"));
            Assert.StartsWith(own, Base<com.Dtal[]>(f, "Dtal1")[0].KNAME);
            string p = Printed();
            Assert.Contains("　" + title, p);
            Assert.Contains(own, p);
            Assert.DoesNotContain(other, p);
            Assert.DoesNotContain("上田様", p);
            Modal.Click(f, "戻る");
            Assert.Equal("Menu4", f.ProgID);
            f.Dispose();
        }

        // frmSikyuList inherits the list's fields, which Modal.Get does not see on the subclass.
        static T Base<T>(object f, string name)
        {
            return (T)typeof(MiteiList.frmMiteiList).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
        }
    }
}
