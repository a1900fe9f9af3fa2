/*
 * A Windows Forms screen that exchanges text files with a data-exchange server. After the user
 * confirms, the Exchange button or menu item copies corp, sinki, head and dtal text files from the
 * local data folder into the exchange folder's Up subfolder. It then opens a TCP connection and
 * sends a start command, copies every text file from the Down subfolder back into the data folder,
 * closes the connection and deletes three of the local files. xDataExchange is a second flow that
 * streams the same four files over the socket, each framed by tag lines, then receives client.txt
 * until an end tag. Paths, host and port come from IniLib in init; each step returns a bool, and
 * on failure the caller shows a message and re-enables the bottom button panel.
 */
using System;
using System.IO;
using System.Text;
using System.Net.Sockets;

using com;

namespace DataExchange
{
    /// <summary>
    ///     データ交換画面 </summary>
    public class frmDataExchange : System.Windows.Forms.Form
    {
         /// <summary>
         /// Set to "Menu5" whenever the form closes; nothing else in this class assigns or reads
         /// it.
         /// </summary>
         public string ProgID;

         /// <summary>
         /// Local data folder from IniLib: the source of uploaded files, the target of downloaded
         /// ones, and the root for the socket methods' corp, sinki, head, dtal and down/client
         /// files.
         /// </summary>
         private string DataPath;
         /// <summary>
         /// Shared exchange folder: files go up through its Up subfolder and come back from its
         /// Down subfolder. The empty default is replaced in init.
         /// </summary>
         private string ExchPath = "";
         /// <summary>
         /// Host and port defaults hold only until init overwrites them with IniLib's values; the
         /// port stays a string and is parsed on each OpenTCP call.
         /// </summary>
         private string ExchIP = "localhost";
         private string ExchPort = "2001";
         /// <summary>
         /// The single connection used by OpenTCP, CloseTCP, ExchangeStart and the socket send and
         /// receive methods. It is null until OpenTCP runs, so OpenTCP must come first in any
         /// sequence.
         /// </summary>
         private System.Net.Sockets.TcpClient client;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu1;
        /// <summary>
        /// Both menu items are wired to the same handlers as buttonExit and buttonOk.
        /// </summary>
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        /// <summary>
        /// Holds the Exchange and Back buttons; disabling this panel is how both flows lock the
        /// buttons during an exchange.
        /// </summary>
        private System.Windows.Forms.Panel plBottom;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonExit;
        private System.Windows.Forms.Panel plFill;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Reused for three phases in buttonOk_Click: uploads (0 to 4), downloads (0 to the Down
        /// file count) and cleanup.
        /// </summary>
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.StatusBar statusBar1;



		public frmDataExchange()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Paths, host and port are loaded once per form instance and are not reread before
            // each exchange.
            init();

		}

        ///-----------------------------------------------------------------
        /// <summary>
        ///     初期表示 </summary>
        ///-----------------------------------------------------------------
        public void init()
        {
            IniLib ini = new IniLib();

            // GetPath runs first because its result is the argument for both GetExchHost and
            // GetExchPath.
            DataPath         = ini.GetPath();
            ini.GetExchHost(DataPath);
            // ExchIP and ExchPort are read from the IniLib object only after GetExchHost(DataPath)
            // has been called on it.
            ExchIP = ini.ExchIP;
            ExchPort = ini.ExchPort;
            ExchPath = ini.GetExchPath(DataPath);

            ini = null;
        }

        ///-----------------------------------------------------------------
        /// <summary>
        ///     テキストファイルを交換フォルダにコピーします。 </summary>
        /// <param name="FileName">
        ///     コピーするテキストファイル名 </param>
        /// <param name="ErrMessage">
        ///     エラーメッセージ </param>
        /// <returns>
        ///     確認結果(true:成功/false:失敗) </returns>
        ///-----------------------------------------------------------------
        public bool UpText(string FileName, string ErrMessage)
        {
            try
            {
                // A missing source file counts as success, so an absent file is skipped without
                // failing the exchange. Example: FileName "head.txt" copies DataPath\head.txt to
                // ExchPath\Up\head.txt, replacing any file already there.
                if (File.Exists(DataPath + @"\" + FileName) == true)
                {
                    File.Copy(DataPath + @"\" + FileName, ExchPath + @"\Up\" + FileName, true);
                    return true;
                }
                else
                {
                    return true;
                }
            }
            catch(Exception e)
            {
                ErrMessage = e.Message;
                // Any failure of the check or the copy, such as a missing Up folder or a locked
                // file, ends here as false.
                return false;
            }
        }

        ///-----------------------------------------------------------------
        /// <summary>
        ///     テキストファイルを交換フォルダから取得します。 </summary>
        /// <param name="FileName">
        ///     取得するテキストファイル名 </param>
        /// <param name="ErrMessage">
        ///     エラーメッセージ </param>
        /// <returns>
        ///     確認結果(true:成功/false:失敗) </returns>
        ///-----------------------------------------------------------------
        public bool DownText(string FileName, string ErrMessage)
        {
            try
            {
                // There is no existence check here, so a missing source throws and the method
                // returns false. The local file of the same name is overwritten, so downloaded
                // files replace the local copies.
                File.Copy(ExchPath + @"\Down\" + FileName, DataPath + @"\" + FileName, true);

                return true;
            }
            catch(Exception e)
            {
                ErrMessage = e.Message;
                return false;
            }
        }

        ///-----------------------------------------------------------------
        /// <summary>
        ///     テキストファイルを削除します。 </summary>
        /// <param name="FileName">
        ///     削除するテキストファイル名 </param>
        /// <param name="ErrMessage">
        ///     エラーメッセージ </param>
        /// <returns>
        ///     確認結果(true:成功/false:失敗) </returns>
        ///-----------------------------------------------------------------
        public bool DeleteText(string FileName, string ErrMessage)
        {
            try
            {
                // Deleting a file that is not there counts as success, so running the cleanup
                // twice does not fail.
                if (File.Exists(DataPath + @"\" + FileName) == true)
                {
                    File.Delete(DataPath + @"\" + FileName);
                    return true;
                }
                else
                {
                    return true;
                }
            }
            catch(Exception e)
            {
                ErrMessage = e.Message;
                return false;
            }
        }

        ///-----------------------------------------------------------------
        /// <summary>
        ///     TCPソケットを生成し、サーバーに接続します。</summary>
        /// <param name="ErrCode">
        ///     エラーコード </param>
        /// <returns>
        ///     確認結果(true:成功/false:失敗) </returns>
        ///-----------------------------------------------------------------
        public bool OpenTCP(int ErrCode)
        {
            ErrCode = 0;
            // A new TcpClient replaces any earlier one held in the field on each call.
            client = new System.Net.Sockets.TcpClient();

            try
            {
                // Connect blocks the UI thread until it succeeds or fails. Only SocketException is
                // caught, so a port string that Int32.Parse rejects throws out of this method.
                client.Connect(ExchIP, Int32.Parse(ExchPort));

                return true;
            }
            catch(SocketException e)
            {
                ErrCode = e.ErrorCode;
        		return false;
            }
        }

        ///-----------------------------------------------------------------
        /// <summary>
        ///     TCP/IPを切断し、リモート リソースへの接続を閉じます。</summary>
        /// <param name="ErrCode">
        ///     エラーコード </param>
        /// <returns>
        ///     確認結果(true:成功/false:失敗) </returns>
        ///-----------------------------------------------------------------
        public bool CloseTCP(int ErrCode)
        {
            try
            {
                // Requires OpenTCP to have set client. Close releases the client and its stream,
                // so the socket methods cannot be used again until OpenTCP creates a new client.
                client.Close();

                return true;
            }
            catch(SocketException e)
            {
                ErrCode = e.ErrorCode;
        		return false;
            }
        }

        ///-----------------------------------------------------------------
        /// <summary>
        ///     サーバーにデータ交換の開始を通知します。</summary>
        /// <param name="ErrCode">
        ///     エラーコード </param>
        /// <returns>
        ///     確認結果(true:成功/false:失敗) </returns>
        ///-----------------------------------------------------------------
        public bool ExchangeStart(int ErrCode)
        {
            byte[]	recvBytes = new byte[2000];

            try
            {
                // Only socket and I/O failures become false; other exceptions, such as those from
                // a client that never connected, leave the method.
                NetworkStream ns = client.GetStream();

                // The 2000-byte buffer is replaced by the 9-byte command, so the reply read below
                // takes at most 9 bytes. Its content is not checked. The read only holds this call
                // until the server sends something or closes; a close or a dropped connection
                // fails the call.
                recvBytes = System.Text.Encoding.ASCII.GetBytes("<START>\r\n");

                ns.Write(recvBytes, 0, recvBytes.Length);
                // A connection closed before the reply reads 0 bytes.
                return ns.Read(recvBytes, 0, recvBytes.Length) > 0;
            }
            catch(SocketException e)
            {
                ErrCode = e.ErrorCode;
                return false;
            }
            catch(IOException)
            {
                return false;
            }
        }


        ///-----------------------------------------------------------------
        /// <summary>
        ///     corp.txtをサーバーに送信します。</summary>
        /// <returns>
        ///     確認結果(true:成功/false:失敗) </returns>
        ///-----------------------------------------------------------------
        public bool UpCorp()
        {
            try
            {
                byte[]	sendBytes;
                byte[]	tmpBytes = new byte[47];
                // The file is opened before anything is sent, so a missing corp.txt fails before
                // the <CORP> tag goes out and is reported by the IOException handler.
                FileStream fs = new FileStream(DataPath + "/corp.txt", FileMode.Open, FileAccess.Read, FileShare.Read);
                NetworkStream ns = client.GetStream();

                sendBytes = System.Text.Encoding.ASCII.GetBytes("<CORP>\r\n");
                ns.Write(sendBytes, 0, sendBytes.Length);
                fs.Seek(0, SeekOrigin.Begin);
                int len;
                // Copies the file in 47-byte blocks, writing only the len bytes that each read
                // returned. The block size only sets how the writes are split: a 100-byte file
                // goes out as 47, 47 and 6 bytes.
                while((len = fs.Read(tmpBytes, 0, 47)) != 0)
                {
                    ns.Write(tmpBytes, 0, len);
                }
                // Only corp.txt gets this extra CR LF before its closing tag; the other three send
                // the end tag straight after the file.
                sendBytes = System.Text.Encoding.ASCII.GetBytes("\r\n");
                ns.Write(sendBytes, 0, sendBytes.Length);
                sendBytes = System.Text.Encoding.ASCII.GetBytes("</CORP>\r\n");
                ns.Write(sendBytes, 0, sendBytes.Length);
                // This dialog blocks until it is dismissed, so xDataExchange pauses after each
                // file is sent.
                System.Windows.Forms.MessageBox.Show("</CORP>送信成功","実行結果");

                fs.Close();

                return true;
            }
            catch(System.Net.Sockets.SocketException e)
            {
                // SocketException is caught first, IOException next and any other exception last.
                // The first two show the full exception text; the last shows only its message.
                System.Windows.Forms.MessageBox.Show(e.ToString(),"実行結果");
                return false;
            }
            catch(System.IO.IOException e)
            {
                System.Windows.Forms.MessageBox.Show(e.ToString(),"実行結果");
                return false;
            }
            catch(System.Exception e1)
            {
                System.Windows.Forms.MessageBox.Show(e1.Message, "エラー");
                return false;
            }
        }

        ///-----------------------------------------------------------------
        /// <summary>
        ///     sinki.txtをサーバーに送信します。</summary>
        /// <returns>
        ///     確認結果(true:成功/false:失敗) </returns>
        ///-----------------------------------------------------------------
        public bool UpSinki()
        {
            try
            {
                byte[]	sendBytes;
                // Blocks are MyLib.SinkiLen + 2 bytes. As in UpCorp, this only sets how the file
                // is split across writes, and the last block may be shorter.
                byte[]	tmpBytes = new byte[MyLib.SinkiLen + 2];
                FileStream fs = new FileStream(DataPath + "/sinki.txt", FileMode.Open, FileAccess.Read, FileShare.Read);
                NetworkStream ns = client.GetStream();

                sendBytes = System.Text.Encoding.ASCII.GetBytes("<SINKI>\r\n");
                ns.Write(sendBytes, 0, sendBytes.Length);
                fs.Seek(0, SeekOrigin.Begin);
                int len;
                while((len = fs.Read(tmpBytes, 0, MyLib.SinkiLen + 2)) != 0)
                {
                    ns.Write(tmpBytes, 0, len);
                }
                // Unlike UpCorp, no CR LF is added before the end tag.
                sendBytes = System.Text.Encoding.ASCII.GetBytes("</SINKI>\r\n");
                ns.Write(sendBytes, 0, sendBytes.Length);
                System.Windows.Forms.MessageBox.Show("</SINKI>送信成功","実行結果");

                fs.Close();

                return true;
            }
            catch(System.Net.Sockets.SocketException e)
            {
                System.Windows.Forms.MessageBox.Show(e.ToString(),"実行結果");
                return false;
            }
            catch(System.IO.IOException e)
            {
                System.Windows.Forms.MessageBox.Show(e.ToString(),"実行結果");
                return false;
            }
            catch(System.Exception e1)
            {
                System.Windows.Forms.MessageBox.Show(e1.Message, "エラー");
                return false;
            }
        }

        ///-----------------------------------------------------------------
        /// <summary>
        ///     head.txtをサーバーに送信します。</summary>
        /// <returns>
        ///     確認結果(true:成功/false:失敗) </returns>
        ///-----------------------------------------------------------------
        public bool UpHead()
        {
            try
            {
                byte[]	sendBytes;
                // Same framing as UpSinki, with head.txt and blocks of MyLib.HeadLen + 2 bytes.
                byte[]	tmpBytes = new byte[MyLib.HeadLen + 2];
                FileStream fs = new FileStream(DataPath + "/head.txt", FileMode.Open, FileAccess.Read, FileShare.Read);
                NetworkStream ns = client.GetStream();

                sendBytes = System.Text.Encoding.ASCII.GetBytes("<HEAD>\r\n");
                ns.Write(sendBytes, 0, sendBytes.Length);
                fs.Seek(0, SeekOrigin.Begin);
                int len;
                while((len = fs.Read(tmpBytes, 0, MyLib.HeadLen + 2)) != 0)
                {
                    ns.Write(tmpBytes, 0, len);
                }
                sendBytes = System.Text.Encoding.ASCII.GetBytes("</HEAD>\r\n");
                ns.Write(sendBytes, 0, sendBytes.Length);
                System.Windows.Forms.MessageBox.Show("</HEAD>送信成功","実行結果");

                fs.Close();

                return true;
            }
            catch(System.Net.Sockets.SocketException e)
            {
                System.Windows.Forms.MessageBox.Show(e.ToString(),"実行結果");
                return false;
            }
            catch(System.IO.IOException e)
            {
                System.Windows.Forms.MessageBox.Show(e.ToString(),"実行結果");
                return false;
            }
            catch(System.Exception e1)
            {
                System.Windows.Forms.MessageBox.Show(e1.Message, "エラー");
                return false;
            }
        }

        ///-----------------------------------------------------------------
        /// <summary>
        ///     dtal.txtをサーバーに送信します。</summary>
        /// <returns>
        ///     確認結果(true:成功/false:失敗) </returns>
        ///-----------------------------------------------------------------
        public bool UpDtal()
        {
            try
            {
                byte[]	sendBytes;
                // Same framing as UpSinki, with dtal.txt and blocks of MyLib.DtalLen + 2 bytes.
                byte[]	tmpBytes = new byte[MyLib.DtalLen + 2];
                FileStream fs = new FileStream(DataPath + "/dtal.txt", FileMode.Open, FileAccess.Read, FileShare.Read);
                NetworkStream ns = client.GetStream();

                sendBytes = System.Text.Encoding.ASCII.GetBytes("<DTAL>\r\n");
                ns.Write(sendBytes, 0, sendBytes.Length);
                fs.Seek(0, SeekOrigin.Begin);
                int len;
                while((len = fs.Read(tmpBytes, 0, MyLib.DtalLen + 2)) != 0)
                {
                    ns.Write(tmpBytes, 0, len);
                }
                sendBytes = System.Text.Encoding.ASCII.GetBytes("</DTAL>\r\n");
                ns.Write(sendBytes, 0, sendBytes.Length);
                System.Windows.Forms.MessageBox.Show("</DTAL>送信成功","実行結果");

                fs.Close();

                return true;
            }
            catch(System.Net.Sockets.SocketException e)
            {
                System.Windows.Forms.MessageBox.Show(e.ToString(),"実行結果");
                return false;
            }
            catch(System.IO.IOException e)
            {
                System.Windows.Forms.MessageBox.Show(e.ToString(),"実行結果");
                return false;
            }
            catch(System.Exception e1)
            {
                System.Windows.Forms.MessageBox.Show(e1.Message, "エラー");
                return false;
            }
        }

        ///-----------------------------------------------------------------
        /// <summary>
        ///     client.txtをサーバーから受信します。</summary>
        /// <returns>
        ///     確認結果(true:成功/false:失敗) </returns>
        ///-----------------------------------------------------------------
        public bool DownClient()
        {
            byte[]	recvBytes = new byte[2000];

            try
            {
                // CreateNew throws if down/client.txt already exists. That IOException is caught
                // below, so a file left from an earlier run makes the receive fail before the
                // <CLIENT> request is sent.
                FileStream fs = new FileStream(DataPath + "/down/client.txt", FileMode.CreateNew, FileAccess.Write, FileShare.None);
                NetworkStream ns = client.GetStream();

                // The 2000-byte buffer is replaced by the 10-byte request, so each read below
                // takes at most 10 bytes. That is still enough to hold the 9-byte end tag.
                recvBytes = System.Text.Encoding.ASCII.GetBytes("<CLIENT>\r\n");

                ns.Write(recvBytes, 0, recvBytes.Length);
                int len = ns.Read(recvBytes, 0, recvBytes.Length);
                // Receiving stops when a block converts to "</CLIENT>", or fails when the server
                // closes first. Each block before it is written followed by CR LF.
                while(len > 0 && MyLib.ConvertBytesToStr(recvBytes, len) != "</CLIENT>")
                {
                    fs.Write(recvBytes, 0, len);
                    fs.WriteByte(0x0d);
                    fs.WriteByte(0x0a);

                    len = ns.Read(recvBytes, 0, recvBytes.Length);
                }
                fs.Close();

                // The file is closed on both exits from the loop, so a server that closes early
                // still leaves a partly written client.txt.
                return len > 0;
            }
            catch(Exception e)
            {
                // Any failure, including a CreateNew collision, shows the message and returns
                // false.
                System.Windows.Forms.MessageBox.Show(e.Message, "エラー");
                return false;
            }
        }

        ///-----------------------------------------------------------------
        /// <summary>
        ///     データ交換のメイン処理 </summary>
        ///-----------------------------------------------------------------
        public void xDataExchange()
        {
            bool flg;
            int ErrCode=0;

            // The panel with the Exchange and Back buttons stays disabled while sending and is
            // re-enabled on every return path.
            plBottom.Enabled = false;
            progressBar1.Minimum = 0;
            // One step per uploaded file: the bar reads 1 to 4 after corp, sinki, head and dtal.
            // Each value is set before the result is checked, so a failed file still advances the
            // bar.
            progressBar1.Maximum = 4;
            progressBar1.Value = 0;

            label1.Text = "データ送信しています。";
            label2.Text = "しばらくお待ちください。";
            // The work runs on the UI thread, so Refresh is needed for the new texts to appear
            // before the blocking calls start.
            label1.Refresh();
            label2.Refresh();

            // ---- tcpチャネルを確立 ----

            flg = OpenTCP(ErrCode);
            if(flg == false)
            {
                System.Windows.Forms.MessageBox.Show("データ交換サーバーの接続に失敗しました。" + ErrCode, "エラー");
                plBottom.Enabled = true;
                return;
            }
            // Files go in a fixed order (corp, sinki, head, dtal), and the first failure stops the
            // run without sending the rest.
            flg = UpCorp();
            progressBar1.Value = 1;
            if(flg == false)
            {
                System.Windows.Forms.MessageBox.Show("データ送信に失敗しました。:corp.txt", "エラー");
                plBottom.Enabled = true;
                return;
            }
            flg = UpSinki();
            progressBar1.Value = 2;
            if(flg == false)
            {
                System.Windows.Forms.MessageBox.Show("データ送信に失敗しました。:sinki.txt", "エラー");
                plBottom.Enabled = true;
                return;
            }
            flg = UpHead();
            progressBar1.Value = 3;
            if(flg == false)
            {
                System.Windows.Forms.MessageBox.Show("データ送信に失敗しました。:head.txt", "エラー");
                plBottom.Enabled = true;
                return;
            }
            flg = UpDtal();
            progressBar1.Value = 4;
            if(flg == false)
            {
                System.Windows.Forms.MessageBox.Show("データ送信に失敗しました。:dtal.txt", "エラー");
                plBottom.Enabled = true;
                return;
            }
            plBottom.Enabled = true;

            label1.Text = "データ受信しています。";
            label2.Text = "しばらくお待ちください。";
            label1.Refresh();
            label2.Refresh();
            // The receive reuses the same connection and starts only after all four uploads have
            // succeeded.
            flg = DownClient();
            if(flg == false)
            {
                System.Windows.Forms.MessageBox.Show("データ受信に失敗しました。:client.txt", "エラー");
                plBottom.Enabled = true;
                return;
            }

            // ---- tcpチャネルを切断 ----

            flg = CloseTCP(ErrCode);
            if(flg == false)
            {
                System.Windows.Forms.MessageBox.Show("データ交換サーバーの切断に失敗しました。", "エラー");
                plBottom.Enabled = true;
                return;
            }

            System.Windows.Forms.MessageBox.Show("データ交換が成功しました。", "確認",
                                                 System.Windows.Forms.MessageBoxButtons.OK,
                                                 System.Windows.Forms.MessageBoxIcon.Information,
                                                 System.Windows.Forms.MessageBoxDefaultButton.Button1);

            // Close raises Closing, which sets ProgID before the form goes away.
            Close();
        }
                                        
        private void buttonExit_Click(object sender, System.EventArgs e)
        {
            // Closes without any exchange; the Closing handler still sets ProgID.
            Close();
        }

        private void frmDataExchange_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
             // Runs on every close: from Back, from the menu, or after a successful exchange.
             // Failure paths never call Close, so the form stays open.
             ProgID = "Menu5";
        }

        ///-----------------------------------------------------------------
        /// <summary>
        ///     送信ボタンクリック時の処理 </summary>
        ///-----------------------------------------------------------------
        private void buttonOk_Click(object sender, System.EventArgs e)
        {
            // Both the Exchange button and the Exchange menu item are wired to this handler.
            System.Windows.Forms.DialogResult result =
                System.Windows.Forms.MessageBox.Show("データ交換を実行しても。\r\nよろしいですか？　　　　",
                                                     "確認",
                                                     System.Windows.Forms.MessageBoxButtons.YesNo,
                                                    System.Windows.Forms.MessageBoxIcon.Exclamation,
                                                     System.Windows.Forms.MessageBoxDefaultButton.Button1);

            //「はい」以外が選択されたときは何もせずに終了
            if(result != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }
            // Repaints the area where the dialog was before the long synchronous steps begin.
            this.Refresh();

            bool flg;
            int ErrCode=0;
            string ErrMessage="";
            plBottom.Enabled = false;
            progressBar1.Minimum = 0;
            progressBar1.Maximum = 4;
            progressBar1.Value = 0;

            label1.Text = "データ送信しています。";
            label2.Text = "しばらくお待ちください。";
            label1.Refresh();
            label2.Refresh();

            // The connection is opened before any file is copied, but nothing is sent on it until
            // ExchangeStart.
            flg = OpenTCP(ErrCode);
            if(flg == false)
            {
                System.Windows.Forms.MessageBox.Show("データ交換サーバーの接続に失敗しました。", "エラー");
                plBottom.Enabled = true;
                return;
            }
            statusBar1.Text = "接続中";
            statusBar1.Refresh();
            // Uploads are plain file copies into ExchPath\Up, not socket writes; a local file that
            // is missing is skipped as success.
            flg = UpText("corp.txt", ErrMessage);
            progressBar1.Value = 1;
            if(flg == false)
            {
                System.Windows.Forms.MessageBox.Show("データ送信に失敗しました。:corp.txt", "エラー");
                plBottom.Enabled = true;
                return;
            }
            flg = UpText("sinki.txt", ErrMessage);
            progressBar1.Value = 2;
            if(flg == false)
            {
                System.Windows.Forms.MessageBox.Show("データ送信に失敗しました。:sinki.txt", "エラー");
                plBottom.Enabled = true;
                return;
            }
            flg = UpText("head.txt", ErrMessage);
            progressBar1.Value = 3;
            if(flg == false)
            {
                System.Windows.Forms.MessageBox.Show("データ送信に失敗しました。:head.txt", "エラー");
                plBottom.Enabled = true;
                return;
            }
            flg = UpText("dtal.txt", ErrMessage);
            progressBar1.Value = 4;
            if(flg == false)
            {
                System.Windows.Forms.MessageBox.Show("データ送信に失敗しました。:dtal.txt", "エラー");
                plBottom.Enabled = true;
                return;
            }

            label1.Text = "データ変換の処理中です。";
            label2.Text = "しばらくお待ちください。";
            label1.Refresh();
            label2.Refresh();
            // ExchangeStart sends the start command and waits for any reply, so the Down folder is
            // read only after the server has answered or the call has failed.
            flg = ExchangeStart(ErrCode);
            if(flg == false)
            {
                System.Windows.Forms.MessageBox.Show("データ交換に失敗しました。:dtal.txt", "エラー");
                plBottom.Enabled = true;
                return;
            }

            plBottom.Enabled = true;

            label1.Text = "データ受信しています。";
            label2.Text = "しばらくお待ちください。";
            label1.Refresh();
            label2.Refresh();
            int recvCnt=0;
            string recvFile;

            // This first pass only counts the *.txt files in ExchPath\Down to size the progress
            // bar. With none, Maximum becomes 0, the copy loop below does nothing, and the run
            // still counts as success.
            foreach(string Filename in System.IO.Directory.GetFiles (ExchPath + @"\Down", "*.txt"))
            {
                recvCnt = recvCnt + 1;
            }
            progressBar1.Minimum = 0;
            progressBar1.Maximum = recvCnt;
            progressBar1.Value = 0;

            recvCnt = 0;
            // Each file found is copied into DataPath under its own name; the first failure stops
            // the loop and the remaining files are not copied.
            foreach(string Filename in System.IO.Directory.GetFiles (ExchPath + @"\Down", "*.txt"))
            {
                recvCnt = recvCnt + 1;
                recvFile = Path.GetFileName(Filename);
                flg = DownText(recvFile, ErrMessage);
                progressBar1.Value = recvCnt;
                if(flg == false)
                {
                    System.Windows.Forms.MessageBox.Show("データ受信に失敗しました。:" + recvFile, "エラー");
                    plBottom.Enabled = true;
                    return;
                }
            }

            // The connection is closed only after every download has succeeded.
            flg = CloseTCP(ErrCode);
            if(flg == false)
            {
                System.Windows.Forms.MessageBox.Show("データ交換サーバーの切断に失敗しました。", "エラー");
                plBottom.Enabled = true;
                return;
            }
            statusBar1.Text = "切断";
            statusBar1.Refresh();

            label1.Text = "後処理中です。";
            label2.Text = "しばらくお待ちください。";
            label1.Refresh();
            label2.Refresh();

            // corp.txt is not deleted, so only sinki, head and dtal are removed, and the bar moves
            // to 2, 3 and 4 out of 4.
            progressBar1.Maximum = 4;
            flg = DeleteText("sinki.txt", ErrMessage);
            progressBar1.Value = 2;
            if(flg == false)
            {
                System.Windows.Forms.MessageBox.Show("データ削除に失敗しました。:sinki.txt", "エラー");
                plBottom.Enabled = true;
                return;
            }
            flg = DeleteText("head.txt", ErrMessage);
            progressBar1.Value = 3;
            if(flg == false)
            {
                System.Windows.Forms.MessageBox.Show("データ削除に失敗しました。:head.txt", "エラー");
                plBottom.Enabled = true;
                return;
            }
            flg = DeleteText("dtal.txt", ErrMessage);
            progressBar1.Value = 4;
            if(flg == false)
            {
                System.Windows.Forms.MessageBox.Show("データ削除に失敗しました。:dtal.txt", "エラー");
                plBottom.Enabled = true;
                return;
            }


            System.Windows.Forms.MessageBox.Show("データ交換が成功しました。", "確認",
                                                 System.Windows.Forms.MessageBoxButtons.OK,
                                                 System.Windows.Forms.MessageBoxIcon.Information,
                                                 System.Windows.Forms.MessageBoxDefaultButton.Button1);

            // Reached only when every step has succeeded; closing here sets ProgID through the
            // Closing handler.
            Close();
        }
        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                // components is never assigned in InitializeComponent, so it stays null and only
                // the base disposal runs.
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        ///		Required method for Designer support. DO NOT MODIFY.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.plBottom = new System.Windows.Forms.Panel();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonExit = new System.Windows.Forms.Button();
            this.plFill = new System.Windows.Forms.Panel();
            this.statusBar1 = new System.Windows.Forms.StatusBar();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.plBottom.SuspendLayout();
            this.plFill.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "戻る";
            this.menuItem1.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "交換";
            this.menuItem2.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // plBottom
            // 
            this.plBottom.Controls.Add(this.buttonOk);
            this.plBottom.Controls.Add(this.buttonExit);
            this.plBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.plBottom.Location = new System.Drawing.Point(0, 228);
            this.plBottom.Name = "plBottom";
            this.plBottom.Size = new System.Drawing.Size(240, 40);
            // 
            // buttonOk
            // 
            this.buttonOk.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.buttonOk.Location = new System.Drawing.Point(123, 3);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(55, 32);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.TabStop = false;
            this.buttonOk.Text = "交換";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonExit
            // 
            this.buttonExit.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.buttonExit.Location = new System.Drawing.Point(62, 3);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(55, 32);
            this.buttonExit.TabIndex = 0;
            this.buttonExit.TabStop = false;
            this.buttonExit.Text = "戻る";
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // plFill
            // 
            this.plFill.Controls.Add(this.statusBar1);
            this.plFill.Controls.Add(this.progressBar1);
            this.plFill.Controls.Add(this.label2);
            this.plFill.Controls.Add(this.label1);
            this.plFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plFill.Location = new System.Drawing.Point(0, 0);
            this.plFill.Name = "plFill";
            this.plFill.Size = new System.Drawing.Size(240, 228);
            // 
            // statusBar1
            // 
            this.statusBar1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.statusBar1.Location = new System.Drawing.Point(0, 202);
            this.statusBar1.Name = "statusBar1";
            this.statusBar1.Size = new System.Drawing.Size(240, 26);
            this.statusBar1.Text = "statusBar1";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(27, 111);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(173, 20);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(27, 83);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(173, 25);
            this.label2.Text = "よろしいですか？";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(27, 58);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(173, 25);
            this.label1.Text = "データ交換を実行します。";
            // 
            // frmDataExchange
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.plFill);
            this.Controls.Add(this.plBottom);
            this.Menu = this.mainMenu1;
            this.Name = "frmDataExchange";
            this.Text = "データ交換";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmDataExchange_Closing);
            this.plBottom.ResumeLayout(false);
            this.plFill.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion




    }
}
