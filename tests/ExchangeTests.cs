using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace GaikoMain.Tests
{
    public class ExchangeTests : DataTest
    {
        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>交換 on frmDataExchange against 127.0.0.1:port, exchange folder Dir/exch.</summary>
        List<string> Exchange(int port)
        {
            Write("exchhost.ini", "127.0.0.1", port.ToString());
            Write("exchpath.ini", Dir + "/exch");
            var f = new DataExchange.frmDataExchange();
            var seen = Modal.Answer(() => Modal.Call(f, "buttonOk_Click", f, EventArgs.Empty), "Yes", "OK");
            f.Dispose();
            return seen;
        }

        [Fact]
        public void ExchangeSendsSlipsAndReceivesCustomers()
        {
            Directory.CreateDirectory(Dir + "/seed");
            Write("seed/client.txt", Client(1, "青木商店", sUriage: 1000), Client(2, "井上様"));
            int port = FreePort();
            var server = new ExchServer.Server(port, Dir + "/store", Dir + "/exch", Dir + "/seed");
            new Thread(server.Run) { IsBackground = true }.Start();

            Write("corp.txt", "01クリーニング");
            Write("client.txt", Client(1, "青木商店", sUriage: 1000), Client(2, "井上様"));
            Write("sinki.txt", Client(3, "上田様"));
            string head = Head(1, "20261214", "093000", 1, 1, 3000, zei: 240, nebiki: 100, nyukin: 1000);
            Write("head.txt", head);
            Write("dtal.txt", Dtal(1, 1, "20261214", "093000", 1, 1, 5, "1", "01", 3000));
            Assert.Equal("確認: データ交換が成功しました。", Exchange(port)[1]);
            for (int i = 0; i < 100 && Directory.GetFiles(Dir + "/exch/Down").Length > 0; i++) Thread.Sleep(50);
            server.Stop();

            // 3000 + 240 - 100 sold, 1000 paid, last visit the slip's day.
            Assert.Equal(Client(1, "青木商店", last: "20261214", sUriage: 4140, sNyukin: 1000) + "\r\n"
                + Client(2, "井上様") + "\r\n" + Client(3, "上田様") + "\r\n", Read("client.txt"));
            Assert.Equal(head + "\r\n", Read("store/head.txt"));
            Assert.False(File.Exists(Dir + "/sinki.txt") || File.Exists(Dir + "/head.txt") || File.Exists(Dir + "/dtal.txt"));
            Assert.Empty(Directory.GetFiles(Dir + "/exch/Up"));
            Assert.Empty(Directory.GetFiles(Dir + "/exch/Down"));
        }

        [Fact]
        public void ExchangeWithoutServerDeletesNothing()
        {
            Write("sinki.txt", Client(3, "上田様"));
            Write("head.txt", Head(1, "20261214", "093000", 1, 1, 3000));
            Write("dtal.txt", Dtal(1, 1, "20261214", "093000", 1, 1, 5, "1", "01", 3000));
            Assert.Equal("エラー: データ交換サーバーの接続に失敗しました。", Exchange(FreePort())[1]);
            Assert.True(File.Exists(Dir + "/sinki.txt") && File.Exists(Dir + "/head.txt") && File.Exists(Dir + "/dtal.txt"));
        }
    }
}
