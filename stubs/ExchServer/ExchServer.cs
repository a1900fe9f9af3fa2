// Stand-in for the shop's exchange server, which cannot be had: the other end of データ交換
// (DataExchange). Usage: mono ExchServer.exe <port> <store folder> <exchange folder> <seed folder>
// It listens on 127.0.0.1:<port>. The store folder holds the masters it hands out (client.txt and
// the others in Masters) and its own sales files head.txt and dtal.txt; when empty it is seeded
// with whatever masters the seed folder has. The handheld copies its files into <exchange>/Up and
// sends "<START>\r\n"; the server adds the new customers (sinki.txt) to client.txt, applies the
// slips (head.txt) to the balances, appends head and dtal to its sales files, empties Up, writes
// its masters into Down and replies "<END>\r\n". When the handheld disconnects it empties Down.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace ExchServer
{
    public class Server
    {
        static readonly string[] Masters = { "client.txt", "wash.txt", "bunrui.txt", "iro.txt", "gara.txt", "tankamei.txt", "itumo.txt", "return.txt" };
        const int ClientRec = 325, HeadRec = 88;
        readonly string store, up, down;
        readonly TcpListener listener;

        public Server(int port, string store, string exch, string seed)
        {
            this.store = store;
            up = Path.Combine(exch, "Up");
            down = Path.Combine(exch, "Down");
            Directory.CreateDirectory(up);
            Directory.CreateDirectory(down);
            Directory.CreateDirectory(store);
            if (Directory.GetFiles(store).Length == 0)
                foreach (string m in Masters)
                    if (File.Exists(Path.Combine(seed, m))) File.Copy(Path.Combine(seed, m), Path.Combine(store, m));
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
        }

        static void Main(string[] a)
        {
            Server s = new Server(int.Parse(a[0]), a[1], a[2], a[3]);
            Console.WriteLine("ExchServer: 127.0.0.1:" + a[0]);
            s.Run();
        }

        /// <summary>Serves one handheld at a time until Stop.</summary>
        public void Run()
        {
            while (true)
            {
                TcpClient c;
                try { c = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                try
                {
                    using (c)
                    using (NetworkStream ns = c.GetStream())
                    {
                        StreamReader r = new StreamReader(ns, Encoding.ASCII);
                        for (string l = r.ReadLine(); l != null; l = r.ReadLine())
                        {
                            if (l != "<START>") continue;
                            Exchange();
                            byte[] end = Encoding.ASCII.GetBytes("<END>\r\n");
                            ns.Write(end, 0, end.Length);
                        }
                    }
                }
                catch (Exception e) { Console.Error.WriteLine(e); }
                Empty(down);
            }
        }

        public void Stop()
        {
            listener.Stop();
        }

        void Exchange()
        {
            string clientTxt = Path.Combine(store, "client.txt");
            // sinki.txt records already carry KBAN = their record number after the known customers.
            Append(clientTxt, Path.Combine(up, "sinki.txt"));
            byte[] c = File.ReadAllBytes(clientTxt);
            byte[] h = Read(Path.Combine(up, "head.txt"));
            for (int i = 0; i + HeadRec <= h.Length; i += HeadRec)
            {
                string s = Encoding.ASCII.GetString(h, i, HeadRec - 2);
                if (s.Substring(15, 6) == "******") continue;
                int at = (int.Parse(s.Substring(21, 4)) - 1) * ClientRec;
                long kingaku = long.Parse(s.Substring(29, 7)), nyukin = long.Parse(s.Substring(65, 7));
                // A payment slip (KINGAKU 0, NYUKIN not 0) adds no sale.
                long uriage = kingaku == 0 && nyukin != 0 ? 0
                    : kingaku + long.Parse(s.Substring(36, 5)) - long.Parse(s.Substring(51, 7)) - long.Parse(s.Substring(44, 7));
                Add(c, at + 242, uriage);   // S_URIAGE
                Add(c, at + 266, uriage);   // U_URIAGE
                Add(c, at + 250, nyukin);   // S_NYUKIN
                Add(c, at + 274, nyukin);   // U_NYUKIN
                if (string.CompareOrdinal(s.Substring(7, 8), Encoding.ASCII.GetString(c, at + 206, 8)) > 0)
                    Encoding.ASCII.GetBytes(s.Substring(7, 8), 0, 8, c, at + 206);   // LAST = UKEBI
            }
            File.WriteAllBytes(clientTxt, c);
            Append(Path.Combine(store, "head.txt"), Path.Combine(up, "head.txt"));
            Append(Path.Combine(store, "dtal.txt"), Path.Combine(up, "dtal.txt"));
            Empty(up);
            foreach (string m in Masters)
                if (File.Exists(Path.Combine(store, m))) File.Copy(Path.Combine(store, m), Path.Combine(down, m), true);
        }

        /// <summary>Adds v to the 8-digit number at byte at ("-" plus 7 digits when negative).</summary>
        static void Add(byte[] c, int at, long v)
        {
            v += long.Parse(Encoding.ASCII.GetString(c, at, 8));
            Encoding.ASCII.GetBytes(v < 0 ? "-" + (-v).ToString("0000000") : v.ToString("00000000"), 0, 8, c, at);
        }

        static byte[] Read(string f)
        {
            return File.Exists(f) ? File.ReadAllBytes(f) : new byte[0];
        }

        static void Append(string to, string from)
        {
            byte[] b = Read(from);
            using (FileStream fs = new FileStream(to, FileMode.Append)) fs.Write(b, 0, b.Length);
        }

        static void Empty(string dir)
        {
            foreach (string f in Directory.GetFiles(dir)) File.Delete(f);
        }
    }
}
