using System.IO;
using Xunit;

namespace GaikoMain.Tests
{
    public class TankaMakeTests : DataTest
    {
        // Shows the screen, taps the buttons in turn, answering the windows that come up.
        string Run(string[] taps, params object[] answers)
        {
            var f = new TankaMake.frmTankaMake();
            f.Show();
            Modal.Answer(() => { foreach (var t in taps) Modal.Click(f, t); }, answers);
            f.Dispose();
            return f.ProgID;
        }

        [Fact]
        public void RunCreatesThenExtendsKeepingPrices()
        {
            Write("client.txt", Client(1, "青木商店"));
            var run = new[] { "実行" };
            // No tanka.txt yet: 実行 creates it, one 2000-byte block per customer.
            Assert.Equal("Menu5", Run(run, "Yes"));
            Assert.Equal(2000, new FileInfo(Dir + "/tanka.txt").Length);
            new Setting.frmSetting().TankaSet(1, 5, 1234);

            Write("client.txt", Client(1, "青木商店"), Client(2, "井上様"), Client(3, "上田様"));
            Run(run, "Yes");
            Assert.Equal(6000, new FileInfo(Dir + "/tanka.txt").Length);
            var s = new Setting.frmSetting();
            Assert.Equal(1234, s.TankaGet(1, 5));
            // A new customer's slots read 0 (no customer price), not 65535 past the end.
            Assert.Equal(0, s.TankaGet(3, 1000));
        }

        [Fact]
        public void NoAndCancelLeaveTheFileAlone()
        {
            Write("client.txt", Client(1, "青木商店"));
            Assert.Equal("Menu5", Run(new[] { "実行", "中止" }, "No"));
            Assert.False(File.Exists(Dir + "/tanka.txt"));
        }
    }
}
