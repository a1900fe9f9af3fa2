/*
 * Tests frmDataExchange's TCP exchange on loopback. The cases are a full exchange against
 * ExchServer.Server, a port with no listener, a connection dropped early, and the exact bytes the
 * upload methods send. Exchange writes exchhost.ini and exchpath.ini to point the form at a port
 * and folder. It then runs the form's OK handler, answering the confirm with Yes and the result
 * box with OK. The tests check the result message and which local slip files were deleted or kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace GaikoMain.Tests
{
    public class ExchangeTests : DataTest
    {
        /// <summary>
        /// Binding port 0 lets the OS pick a free port; stopping the listener releases it, so the
        /// port is free for the server, or has nothing listening on it when the connect should
        /// fail.
        /// </summary>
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
            // seen[0] is the Yes confirm and seen[1] the result box that the tests assert on.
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
            // The server keeps its store, exchange and seed folders under Dir; it runs on a
            // background thread so a hung server cannot keep the test process alive.
            var server = new ExchServer.Server(port, Dir + "/store", Dir + "/exch", Dir + "/seed");
            new Thread(server.Run) { IsBackground = true }.Start();

            Write("corp.txt", "01クリーニング");
            Write("client.txt", Client(1, "青木商店", sUriage: 1000), Client(2, "井上様"));
            Write("sinki.txt", Client(3, "上田様"));
            // The sale of 3,000 with 240 tax and 100 値引 and 1,000 paid is what the expected
            // customer 1 below adds to sUriage and sNyukin.
            string head = Head(1, "20261214", "093000", 1, 1, 3000, zei: 240, nebiki: 100, nyukin: 1000);
            Write("head.txt", head);
            Write("dtal.txt", Dtal(1, 1, "20261214", "093000", 1, 1, 5, "1", "01", 3000));
            Assert.Equal("確認: データ交換が成功しました。", Exchange(port)[1]);
            // Waits up to 100 × 50 ms, 5 seconds, for the server to empty exch/Down before
            // stopping it, so the folder checks below do not race the server.
            for (int i = 0; i < 100 && Directory.GetFiles(Dir + "/exch/Down").Length > 0; i++) Thread.Sleep(50);
            server.Stop();

            // 3000 + 240 - 100 sold, 1000 paid, last visit the slip's day.
            Assert.Equal(Client(1, "青木商店", last: "20261214", sUriage: 4140, sNyukin: 1000) + "\r\n"
                + Client(2, "井上様") + "\r\n" + Client(3, "上田様") + "\r\n", Read("client.txt"));
            // The server's store holds the slip exactly as it was sent.
            Assert.Equal(head + "\r\n", Read("store/head.txt"));
            // After a successful exchange, the sent new customers, slips and lines are gone
            // locally.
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
            // Nothing listens on the free port, so the connect fails and the result box names the
            // connection error.
            Assert.Equal("エラー: データ交換サーバーの接続に失敗しました。", Exchange(FreePort())[1]);
            // A failed connection leaves every slip file in place.
            Assert.True(File.Exists(Dir + "/sinki.txt") && File.Exists(Dir + "/head.txt") && File.Exists(Dir + "/dtal.txt"));
        }

        /// <summary>A server for one connection on a free port: serve runs on it, then it closes.</summary>
        static Thread Peer(Action<TcpClient> serve, out int port)
        {
            // Accepts exactly one client on a background thread, runs serve, then closes the
            // connection and listener; the returned thread lets a test Join on the server being
            // done.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            port = ((IPEndPoint)l.LocalEndpoint).Port;
            var t = new Thread(() => { using (var c = l.AcceptTcpClient()) serve(c); l.Stop(); }) { IsBackground = true };
            t.Start();
            return t;
        }

        [Fact]
        public void ExchangeWithTheConnectionLostBeforeTheReplyKeepsTheSlips()
        {
            Directory.CreateDirectory(Dir + "/exch/Up");
            Directory.CreateDirectory(Dir + "/exch/Down");
            Write("head.txt", Head(1, "20261214", "093000", 1, 1, 3000));
            int port;
            // The server closes after START without a reply: the slips stay to be sent again.
            Peer(c => new StreamReader(c.GetStream()).ReadLine(), out port);
            // The server only reads one line and closes, so the error box names dtal.txt.
            Assert.Equal("エラー: データ交換に失敗しました。:dtal.txt", Exchange(port)[1]);
            Assert.True(File.Exists(Dir + "/head.txt"));
            // The connection reset before START is sent.
            Thread server = Peer(c => c.Client.LingerState = new LingerOption(true, 0), out port);
            Write("exchhost.ini", "127.0.0.1", port.ToString());
            var f = new DataExchange.frmDataExchange();
            // Joining the server thread ensures the reset has happened before ExchangeStart
            // writes, so the false below does not depend on timing.
            Assert.True(f.OpenTCP(0) && server.Join(3000));
            Assert.False(f.ExchangeStart(0));
            f.Dispose();
        }

        [Fact]
        public void SocketExchangeSendsEachFileAsItIsAndStopsReceivingWhenTheServerCloses()
        {
            Directory.CreateDirectory(Dir + "/down");
            Write("corp.txt", "01クリーニング");
            Write("sinki.txt", Client(3, "上田様"));
            // The last slip and line without their CR LF.
            File.WriteAllText(Dir + "/head.txt", Head(1, "20261214", "093000", 1, 1, 3000));
            File.WriteAllText(Dir + "/dtal.txt", Dtal(1, 1, "20261214", "093000", 1, 1, 5, "1", "01", 3000));
            var got = new MemoryStream();
            int port;
            Thread server = Peer(c =>
            {
                var ns = c.GetStream();
                var b = new byte[1000];
                while (!Encoding.UTF8.GetString(got.ToArray()).EndsWith("<CLIENT>\r\n")) got.Write(b, 0, ns.Read(b, 0, b.Length));
                // Four bytes are the whole reply; Peer then closes the connection, which is the
                // end DownClient must stop at.
                ns.Write(Encoding.ASCII.GetBytes("0001"), 0, 4);
            }, out port);
            Write("exchhost.ini", "127.0.0.1", port.ToString());
            var f = new DataExchange.frmDataExchange();
            Assert.True(f.OpenTCP(0));
            // Each upload shows one box, answered OK, and all four must return true.
            Modal.Answer(() => Assert.True(f.UpCorp() && f.UpSinki() && f.UpHead() && f.UpDtal()), "OK", "OK", "OK", "OK");
            bool received = true;
            // DownClient runs on its own thread so a hang fails the Join rather than blocking the
            // test; received starts true, so only a returned false passes.
            var recv = new Thread(() => received = f.DownClient()) { IsBackground = true };
            recv.Start();
            Assert.True(recv.Join(3000) && !received);
            f.CloseTCP(0);
            f.Dispose();
            Assert.True(server.Join(3000));
            Assert.Equal("<CORP>\r\n" + Read("corp.txt") + "\r\n</CORP>\r\n<SINKI>\r\n" + Read("sinki.txt") + "</SINKI>\r\n<HEAD>\r\n"
                + Read("head.txt") + "</HEAD>\r\n<DTAL>\r\n" + Read("dtal.txt") + "</DTAL>\r\n<CLIENT>\r\n", Encoding.UTF8.GetString(got.ToArray()));
            // The server's four bytes land in down/client.txt followed by CR LF.
            Assert.Equal("0001\r\n", Read("down/client.txt"));
        }
    }
}
