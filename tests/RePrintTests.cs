using System.IO;
using System.Linq;
using Xunit;

namespace GaikoMain.Tests
{
    /// <summary>RePrint: the slip print of 再発行 (Meisai's tap) and of the order sheet's 確定.</summary>
    public class RePrintTests : DataTest
    {
        static string Item(int sban, string name, string zkbn)
        {
            return N(sban, 4) + "1" + F(name, 24) + "01" + "00" + "0" + zkbn + new string('0', 42);
        }

        /// <summary>env.ini with the defaults but TankaDisp and Zeiritu.</summary>
        static string[] Env(int tankaDisp = 0, int zeiritu = 5)
        {
            string[] v = "1 0 1 0 0 0 0 0 0 0 0 6 0 0 0 0 0 0 0 0 0 5".Split(' ');
            v[1] = tankaDisp.ToString();
            v[21] = zeiritu.ToString();
            return v;
        }

        /// <summary>A customer with an ASCII name and kana, so that byte 216 (TORIHIKI) is character 216.</summary>
        static string Customer(int kban, string name, string torihiki = "1")
        {
            string c = Client(kban, name, kana: "A");
            return c.Substring(0, 216) + torihiki + c.Substring(217);
        }

        /// <summary>Prints the slip as Resheet does (no prompt), answering the windows that come up.</summary>
        static bool Print(RePrint.Denpyo d, int denno, params object[] answers)
        {
            bool ok = false;
            Modal.Answer(() => ok = d.DenpyoPrint(denno, false), answers);
            return ok;
        }

        [Fact]
        public void SlipTakesInclusiveTaxAtTheSetRateAndOutsideTaxIntoTheChangeWhenPricesAreHidden()
        {
            Write("client.txt", Customer(1, "Aoki"), Customer(2, "Inoue", torihiki: "0"));
            Write("wash.txt", Item(1, "ワイシャツ", "1"), Item(2, "コート", "2"));
            Write("head.txt", Head(1, "20261214", "100000", 1, 1, 1100), Head(2, "20261214", "110000", 2, 1, 1000, zei: 100, azukari: 2000));
            Write("dtal.txt", Dtal(1, 1, "20261214", "100000", 1, 1001, 1, "1", "11", 1100, zkbn: "1"),
                Dtal(2, 1, "20261214", "110000", 2, 1002, 2, "1", "11", 1000, zkbn: "2"));
            // 1,100 with tax in at 10%: 100 of it is tax.
            Write("env.ini", Env(zeiritu: 10));
            Assert.True(Print(new RePrint.Denpyo(), 1, "No"));
            Assert.Contains("(内税    100)", Printed());
            // Prices hidden for trade class 0: 2,000 cash for 1,000 and 100 tax gives 900 change.
            Write("env.ini", Env(tankaDisp: 1, zeiritu: 10));
            Assert.True(Print(new RePrint.Denpyo(), 2, "No"));
            Assert.Contains("釣銭     900", Printed());
        }

        [Fact]
        public void FailuresReachTheCallerAndNothingOfAnEarlierSlipPrints()
        {
            Write("client.txt", Customer(1, "Aoki"));
            Write("wash.txt", Item(1, "ワイシャツ", "1"));
            string bad = Head(3, "20261214", "120000", 1, 1, 500);
            Write("head.txt", Head(1, "20261214", "100000", 1, 1, 500), Head(2, "20261214", "110000", 0, 1, 500),
                bad.Substring(0, 58) + "       " + bad.Substring(65));
            Write("dtal.txt", new[] { 1, 2, 3 }.Select(n => Dtal(n, 1, "20261214", "100000", n == 2 ? 0 : 1, 1000 + n, 1, "1", "11", 500)).ToArray());
            var d = new RePrint.Denpyo();
            Assert.True(Print(d, 1, "No"));
            Assert.Contains("Aoki　様", Printed());
            // The same print with slip 2 of no customer, then with slip 9 that isn't there.
            Assert.True(Print(d, 2, "No"));
            Assert.DoesNotContain("Aoki", Printed());
            Assert.False(Print(d, 9));
            // A blank cash field, a missing item file, a missing customer file: the error only.
            Assert.False(Print(d, 3, "OK"));
            File.Delete(Path.Combine(Dir, "wash.txt"));
            Assert.False(Print(d, 1, "OK"));
            File.Delete(Path.Combine(Dir, "client.txt"));
            Assert.False(Print(d, 1, "OK"));
        }
    }
}
