/*
 * Registers new customer records from a small Windows CE form. On construction it reads the data
 * folder, counts existing records to choose the next customer number, and shows a blank record.
 * When the user confirms, it copies the entry fields into the shared Client1 record and checks
 * their byte lengths. It then appends the record as one fixed-layout line to client.txt. Only if
 * that write succeeds does it append the same line to sinki.txt, add the number to the kanakey.txt
 * index, advance TokNo and show a fresh blank record. Path and TokNo must be set by init before
 * any file method runs.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.IO;
using Microsoft.WindowsCE.Forms;
using com;
namespace ClientNew
{
	public class frmClientNew : System.Windows.Forms.Form
	{
	
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Panel plBottom;
		private System.Windows.Forms.Button buttonCan;
		private System.Windows.Forms.Panel plTop;
		private System.Windows.Forms.Panel plFill;
		private System.Windows.Forms.Label label_Tel0;
		private System.Windows.Forms.TextBox text_Kana;
		private System.Windows.Forms.TextBox text_Name;
		private System.Windows.Forms.Label label_Kana0;
		private System.Windows.Forms.Button button_Sime;
		private System.Windows.Forms.Label label_KBan;
		private System.Windows.Forms.Label label_Name0;
		private System.Windows.Forms.Label label_KBan0;

		/// <summary> 
		/// 必要なデザイナ変数です。 
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox text_Tel;
		private System.Windows.Forms.Label label_Sime;
		private System.Windows.Forms.Button button_Copy;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		/// <summary>
		/// Set to "Menu1" when the form closes, so a caller can read it after the form is gone.
		/// </summary>
		public string ProgID;
		/// <summary>
		/// The single record being edited; every write method serialises this object, and
		/// ClientInit resets it after each successful registration.
		/// </summary>
		private Client Client1 = new Client();
		/// <summary>
		/// Base folder from IniLib; client.txt, sinki.txt and kanakey.txt are all resolved against
		/// it with a "/" separator.
		/// </summary>
		private string Path;
		/// <summary>
		/// Starts at the existing record count plus one and is formatted into KBAN as four digits.
		/// </summary>
		private int TokNo;	//次の番号
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;

		/// <summary>
		/// InitializeComponent must run before disp, because disp writes into the controls it
		/// creates; init must run before disp so that Client1 is filled.
		/// </summary>
		public frmClientNew()
		{
			// Windows フォーム デザイナ サポートに必要です。
			InitializeComponent();

			init();
			disp();
		}
		/// <summary>
		/// Path must be read before FileLib.ClientCount uses it. SBAN must be allocated before
		/// ClientInit writes its ten slots. Example: 12 existing records gives TokNo 13, which
		/// ClientInit turns into KBAN "0013".
		/// </summary>
		public void init()
		{
			IniLib ini = new IniLib();
			Path = ini.GetPath();
			ini = null;
			FileLib FL = new FileLib();
			TokNo = FL.ClientCount(Path) + 1; 
			FL = null;
			Client1.SBAN = new string[10];
			ClientInit();
		}
		/// <summary>
		/// Shows only the five fields that the form exposes; the other fields keep their ClientInit
		/// defaults.
		/// </summary>
		public void disp()
		{
			label_KBan.Text = Client1.KBAN;
			text_Name.Text = Client1.NAME;
			text_Kana.Text = Client1.KANA;
			text_Tel.Text = Client1.TEL;
			label_Sime.Text = Client1.SIME;
		}
		/// <summary>
		/// Resets every field to its blank or zero default. The trailing comments give each field's
		/// character positions in the written record.
		/// </summary>
		public void ClientInit()
		//顧客マスターの初期化
		{
			Client1.KBAN = TokNo.ToString("0000");			//0-3
			Client1.NAME = "";								//4-48
			Client1.KANA = "";								//49-63
			Client1.BIRTH = "00000000";						//64-71
			Client1.TEL = "";								//72-91
			Client1.YUBIN = "0000000";						//92-98
			Client1.JUSYO1 = "";							//99-143
			Client1.JUSYO2 = "";							//144-188
			Client1.KAIIN = "0";							//189
			Client1.KIGEN = "00000000";						//190-197
			Client1.SINKI = "00000000";						//198-205
			Client1.LAST = "00000000";						//206-213
			Client1.SIME = "99";							//214-215
			Client1.TORIHIKI = "0";							//216
			Client1.ZEIKEISAN = "0";						//217
			Client1.R_POINT = "00000000";					//218-225
			Client1.R_URIAGE = "00000000";					//226-233
			Client1.S_ZENKAI = "00000000";					//234-241
			Client1.S_URIAGE = "00000000";					//242-249
			Client1.S_NYUKIN = "00000000";					//250-257
			Client1.U_ZENKAI = "00000000";					//258-265
			Client1.U_URIAGE = "00000000";					//266-273
			Client1.U_NYUKIN = "00000000";					//274-281
			Client1.HFLG = "0";								//282
			Client1.SBAN[0]	= "0000";						//283-286
			Client1.SBAN[1]	= "0000";						//287-290
			Client1.SBAN[2]	= "0000";						//291-294
			Client1.SBAN[3]	= "0000";						//295-298
			Client1.SBAN[4]	= "0000";						//299-302
			Client1.SBAN[5]	= "0000";						//303-306
			Client1.SBAN[6]	= "0000";						//307-310
			Client1.SBAN[7]	= "0000";						//311-314
			Client1.SBAN[8]	= "0000";						//315-318
			Client1.SBAN[9]	= "0000";						//319-322

		}
		/// <summary>
		/// Returns 0 when the record can be saved; otherwise it returns the code of the first
		/// failing check, in the order empty name (10), name over 45 bytes (11), kana over 15 bytes
		/// (21), phone over 20 bytes (31). Lengths are counted as UTF-8 bytes of the trimmed text,
		/// so each Japanese character counts three. For example, 15 kanji in the name use 45 bytes
		/// and pass, while 16 use 48 and return 11. Half-width katakana are also three bytes each,
		/// so the kana limit allows five of them.
		/// </summary>
		public int ClientItemCheck()
		{
			byte[] WORK = new byte[100];
			string str;
			str = Client1.NAME;
			if (str.Trim().Equals(""))
			{
				return 10;
			}
			WORK = System.Text.Encoding.UTF8.GetBytes(str.Trim());	//バイト数算出
			if (WORK.Length > 45)
			{
				return 11;
			}
			str = Client1.KANA;
			WORK = System.Text.Encoding.UTF8.GetBytes(str.Trim());	//バイト数算出
			if (WORK.Length > 15)
			{
				return 21;
			}
			str = Client1.TEL;
			WORK = System.Text.Encoding.UTF8.GetBytes(str.Trim());	//バイト数算出
			if (WORK.Length > 20)
			{
				return 31;
			}
			return 0;
		}
		/// <summary>
		/// Appends the current record to client.txt and returns false if opening or writing failed,
		/// so the caller can skip the follow-up files. ErrMsg records the stage reached so the
		/// message box names it. The inner handler covers write errors and always closes the
		/// stream; the outer handler covers failures to open the file.
		/// </summary>
		public bool ClientWrite()
		{
			string ErrMsg = "";
			byte[] OutBuf = new byte[MyLib.ClientLen];	//顧客マスタ長
			int i;
			bool flg = true;	//正常
			try
			{
				ErrMsg = "FileStream";
				// Append mode creates the file if it is missing; FileShare.Read lets other readers
				// open it while this write is in progress.
				FileStream fs = new FileStream(Path + "/client.txt", FileMode.Append, FileAccess.Write, FileShare.Read);
				try
				{
					ErrMsg = "StringBuilder";
					StringBuilder WORK = new StringBuilder(MyLib.ClientLen);
					//Clear
					i = WORK.Length;
					WORK.Remove(0, i);
					WORK.Append(Client1.KBAN);			//0-3
					// The name, kana, phone and address areas start as spaces of their full width,
					// so every later field lands at its listed position.
					WORK.Append("".PadRight(45, ' '));	//4-48
					WORK.Append("".PadRight(15, ' '));	//49-63
					WORK.Append(Client1.BIRTH);			//64-71
					WORK.Append("".PadRight(20, ' '));	//72-91
					WORK.Append(Client1.YUBIN);			//92-98
					WORK.Append("".PadRight(45, ' '));	//99-143
					WORK.Append("".PadRight(45, ' '));	//144-188
					WORK.Append(Client1.KAIIN);			//189
					WORK.Append(Client1.KIGEN);			//190-197
					WORK.Append(Client1.SINKI);			//198-205
					WORK.Append(Client1.LAST);			//206-213
					WORK.Append(Client1.SIME);			//214-215
					WORK.Append(Client1.TORIHIKI);		//216
					WORK.Append(Client1.ZEIKEISAN);		//217
					WORK.Append(Client1.R_POINT);		//218-225
					WORK.Append(Client1.R_URIAGE);		//226-233
					WORK.Append(Client1.S_ZENKAI);		//234-241
					WORK.Append(Client1.S_URIAGE);		//242-249
					WORK.Append(Client1.S_NYUKIN);		//250-257
					WORK.Append(Client1.U_ZENKAI);		//258-265
					WORK.Append(Client1.U_URIAGE);		//266-273
					WORK.Append(Client1.U_NYUKIN);		//274-281
					WORK.Append(Client1.HFLG);			//282
					WORK.Append(Client1.SBAN[0]);		//283-286
					WORK.Append(Client1.SBAN[1]);		//287-290
					WORK.Append(Client1.SBAN[2]);		//291-294
					WORK.Append(Client1.SBAN[3]);		//295-298
					WORK.Append(Client1.SBAN[4]);		//299-302
					WORK.Append(Client1.SBAN[5]);		//303-306
					WORK.Append(Client1.SBAN[6]);		//307-310
					WORK.Append(Client1.SBAN[7]);		//311-314
					WORK.Append(Client1.SBAN[8]);		//315-318
					WORK.Append(Client1.SBAN[9]);		//319-322
					// The listed positions are character positions, and they equal byte positions
					// only while the preceding fields are single-byte; the numeric fields built by
					// ClientInit are digits.
					OutBuf = System.Text.Encoding.UTF8.GetBytes(WORK.ToString());
					// The user-entered text fields are handed to MyLib.StrToBytes with the byte
					// offset and width of their space-filled area: 4/45, 49/15, 72/20, 99/45 and
					// 144/45.
					MyLib.StrToBytes(OutBuf, 4, Client1.NAME, 45);
					MyLib.StrToBytes(OutBuf, 49, Client1.KANA, 15);
					MyLib.StrToBytes(OutBuf, 72, Client1.TEL, 20);
					MyLib.StrToBytes(OutBuf, 99, Client1.JUSYO1, 45);
					MyLib.StrToBytes(OutBuf, 144, Client1.JUSYO2, 45);

					// Each record is followed by CR LF.
					fs.Write(OutBuf, 0, OutBuf.Length);
					fs.WriteByte(13);
					fs.WriteByte(10);
				}
				catch(Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(ErrMsg + "\n" + ex.Message, "エラー[ClientWrite : Write]");
					flg = false;	//異常
				}
				finally
				{
					fs.Close();
				}
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ErrMsg + "\n" + ex.Message, "エラー[ClientWrite : Open]");
				flg = false;	//異常
			}
			return flg;
		}
		/// <summary>
		/// Builds the same record as ClientWrite into client.txt. It opens the file with
		/// FileShare.None, reports errors only through a message box and returns no status.
		/// </summary>
		public void xxClientWrite()
		{
			byte[] OutBuf = new byte[MyLib.ClientLen];	//顧客マスタ長
			try
			{
				int i;
				FileStream fs = new FileStream(Path + "/client.txt", FileMode.Append, FileAccess.Write, FileShare.None);
				StringBuilder WORK = new StringBuilder(MyLib.ClientLen);
				//Clear
				i = WORK.Length;
				WORK.Remove(0, i);
				WORK.Append(Client1.KBAN);			//0-3
				WORK.Append("".PadRight(45, ' '));	//4-48
				WORK.Append("".PadRight(15, ' '));	//49-63
				WORK.Append(Client1.BIRTH);			//64-71
				WORK.Append("".PadRight(20, ' '));	//72-91
				WORK.Append(Client1.YUBIN);			//92-98
				WORK.Append("".PadRight(45, ' '));	//99-143
				WORK.Append("".PadRight(45, ' '));	//144-188
				WORK.Append(Client1.KAIIN);			//189
				WORK.Append(Client1.KIGEN);			//190-197
				WORK.Append(Client1.SINKI);			//198-205
				WORK.Append(Client1.LAST);			//206-213
				WORK.Append(Client1.SIME);			//214-215
				WORK.Append(Client1.TORIHIKI);		//216
				WORK.Append(Client1.ZEIKEISAN);		//217
				WORK.Append(Client1.R_POINT);		//218-225
				WORK.Append(Client1.R_URIAGE);		//226-233
				WORK.Append(Client1.S_ZENKAI);		//234-241
				WORK.Append(Client1.S_URIAGE);		//242-249
				WORK.Append(Client1.S_NYUKIN);		//250-257
				WORK.Append(Client1.U_ZENKAI);		//258-265
				WORK.Append(Client1.U_URIAGE);		//266-273
				WORK.Append(Client1.U_NYUKIN);		//274-281
				WORK.Append(Client1.HFLG);			//282
				WORK.Append(Client1.SBAN[0]);		//283-286
				WORK.Append(Client1.SBAN[1]);		//287-290
				WORK.Append(Client1.SBAN[2]);		//291-294
				WORK.Append(Client1.SBAN[3]);		//295-298
				WORK.Append(Client1.SBAN[4]);		//299-302
				WORK.Append(Client1.SBAN[5]);		//303-306
				WORK.Append(Client1.SBAN[6]);		//307-310
				WORK.Append(Client1.SBAN[7]);		//311-314
				WORK.Append(Client1.SBAN[8]);		//315-318
				WORK.Append(Client1.SBAN[9]);		//319-322
				OutBuf = System.Text.Encoding.UTF8.GetBytes(WORK.ToString());
				MyLib.StrToBytes(OutBuf, 4, Client1.NAME, 45);
				MyLib.StrToBytes(OutBuf, 49, Client1.KANA, 15);
				MyLib.StrToBytes(OutBuf, 72, Client1.TEL, 20);
				MyLib.StrToBytes(OutBuf, 99, Client1.JUSYO1, 45);
				MyLib.StrToBytes(OutBuf, 144, Client1.JUSYO2, 45);
				fs.Write(OutBuf, 0, OutBuf.Length);
				fs.WriteByte(13);
				fs.WriteByte(10);
				fs.Close();
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, "エラー[ClientWrite]");
			}
		}
		/// <summary>
		/// Creates an empty sinki.txt only when none exists; an existing file is left as it is.
		/// </summary>
		public void SinkiMake()
		{
			FileInfo fi = new FileInfo(Path + "/sinki.txt");
			if (!fi.Exists)
			{
				try
				{
					FileStream fs = fi.Create();
					fs.Close();
				}
				catch(Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(ex.Message, "エラー[SinkiMake]");
				}
			}
		}
		/// <summary>
		/// Appends the same record layout to sinki.txt. It returns no status, so a failure here is
		/// only shown to the user and does not stop KanaKeyAdd from running.
		/// </summary>
		public void SinkiWrite()
		{
			byte[] OutBuf = new byte[MyLib.ClientLen];	//顧客マスタ長
			try
			{
				int i;
				FileStream fs = new FileStream(Path + "/sinki.txt", FileMode.Append, FileAccess.Write, FileShare.Read);
				try
				{
					StringBuilder WORK = new StringBuilder(MyLib.ClientLen);
					//Clear
					i = WORK.Length;
					WORK.Remove(0, i);
					WORK.Append(Client1.KBAN);			//0-3
					WORK.Append("".PadRight(45, ' '));	//4-48
					WORK.Append("".PadRight(15, ' '));	//49-63
					WORK.Append(Client1.BIRTH);			//64-71
					WORK.Append("".PadRight(20, ' '));	//72-91
					WORK.Append(Client1.YUBIN);			//92-98
					WORK.Append("".PadRight(45, ' '));	//99-143
					WORK.Append("".PadRight(45, ' '));	//144-188
					WORK.Append(Client1.KAIIN);			//189
					WORK.Append(Client1.KIGEN);			//190-197
					WORK.Append(Client1.SINKI);			//198-205
					WORK.Append(Client1.LAST);			//206-213
					WORK.Append(Client1.SIME);			//214-215
					WORK.Append(Client1.TORIHIKI);		//216
					WORK.Append(Client1.ZEIKEISAN);		//217
					WORK.Append(Client1.R_POINT);		//218-225
					WORK.Append(Client1.R_URIAGE);		//226-233
					WORK.Append(Client1.S_ZENKAI);		//234-241
					WORK.Append(Client1.S_URIAGE);		//242-249
					WORK.Append(Client1.S_NYUKIN);		//250-257
					WORK.Append(Client1.U_ZENKAI);		//258-265
					WORK.Append(Client1.U_URIAGE);		//266-273
					WORK.Append(Client1.U_NYUKIN);		//274-281
					WORK.Append(Client1.HFLG);			//282
					WORK.Append(Client1.SBAN[0]);		//283-286
					WORK.Append(Client1.SBAN[1]);		//287-290
					WORK.Append(Client1.SBAN[2]);		//291-294
					WORK.Append(Client1.SBAN[3]);		//295-298
					WORK.Append(Client1.SBAN[4]);		//299-302
					WORK.Append(Client1.SBAN[5]);		//303-306
					WORK.Append(Client1.SBAN[6]);		//307-310
					WORK.Append(Client1.SBAN[7]);		//311-314
					WORK.Append(Client1.SBAN[8]);		//315-318
					WORK.Append(Client1.SBAN[9]);		//319-322
					OutBuf = System.Text.Encoding.UTF8.GetBytes(WORK.ToString());
					MyLib.StrToBytes(OutBuf, 4, Client1.NAME, 45);
					MyLib.StrToBytes(OutBuf, 49, Client1.KANA, 15);
					MyLib.StrToBytes(OutBuf, 72, Client1.TEL, 20);
					MyLib.StrToBytes(OutBuf, 99, Client1.JUSYO1, 45);
					MyLib.StrToBytes(OutBuf, 144, Client1.JUSYO2, 45);
					fs.Write(OutBuf, 0, OutBuf.Length);
					fs.WriteByte(13);
					fs.WriteByte(10);
				}
				catch(Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(ex.Message, "エラー[SinkiWrite : Write]");
				}
				finally
				{
					// fs is always assigned at this point, because a failed constructor is handled
					// by the outer catch instead.
					if (fs != null)
						fs.Close();
				}
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, "エラー[SinkiWrite : Open]");
			}
		}
		/// <summary>
		/// Same record and target as SinkiWrite, but without a separate write handler; the stream
		/// is closed only after a successful write.
		/// </summary>
		public void xxSinkiWrite()
		{
			byte[] OutBuf = new byte[MyLib.ClientLen];	//顧客マスタ長
			try
			{
				int i;
				StringBuilder WORK = new StringBuilder(MyLib.ClientLen);
				FileStream fs = new FileStream(Path + "/sinki.txt", FileMode.Append, FileAccess.Write, FileShare.Read);
				//Clear
				i = WORK.Length;
				WORK.Remove(0, i);
				WORK.Append(Client1.KBAN);			//0-3
				WORK.Append("".PadRight(45, ' '));	//4-48
				WORK.Append("".PadRight(15, ' '));	//49-63
				WORK.Append(Client1.BIRTH);			//64-71
				WORK.Append("".PadRight(20, ' '));	//72-91
				WORK.Append(Client1.YUBIN);			//92-98
				WORK.Append("".PadRight(45, ' '));	//99-143
				WORK.Append("".PadRight(45, ' '));	//144-188
				WORK.Append(Client1.KAIIN);			//189
				WORK.Append(Client1.KIGEN);			//190-197
				WORK.Append(Client1.SINKI);			//198-205
				WORK.Append(Client1.LAST);			//206-213
				WORK.Append(Client1.SIME);			//214-215
				WORK.Append(Client1.TORIHIKI);		//216
				WORK.Append(Client1.ZEIKEISAN);		//217
				WORK.Append(Client1.R_POINT);		//218-225
				WORK.Append(Client1.R_URIAGE);		//226-233
				WORK.Append(Client1.S_ZENKAI);		//234-241
				WORK.Append(Client1.S_URIAGE);		//242-249
				WORK.Append(Client1.S_NYUKIN);		//250-257
				WORK.Append(Client1.U_ZENKAI);		//258-265
				WORK.Append(Client1.U_URIAGE);		//266-273
				WORK.Append(Client1.U_NYUKIN);		//274-281
				WORK.Append(Client1.HFLG);			//282
				WORK.Append(Client1.SBAN[0]);		//283-286
				WORK.Append(Client1.SBAN[1]);		//287-290
				WORK.Append(Client1.SBAN[2]);		//291-294
				WORK.Append(Client1.SBAN[3]);		//295-298
				WORK.Append(Client1.SBAN[4]);		//299-302
				WORK.Append(Client1.SBAN[5]);		//303-306
				WORK.Append(Client1.SBAN[6]);		//307-310
				WORK.Append(Client1.SBAN[7]);		//311-314
				WORK.Append(Client1.SBAN[8]);		//315-318
				WORK.Append(Client1.SBAN[9]);		//319-322
				OutBuf = System.Text.Encoding.UTF8.GetBytes(WORK.ToString());
				MyLib.StrToBytes(OutBuf, 4, Client1.NAME, 45);
				MyLib.StrToBytes(OutBuf, 49, Client1.KANA, 15);
				MyLib.StrToBytes(OutBuf, 72, Client1.TEL, 20);
				MyLib.StrToBytes(OutBuf, 99, Client1.JUSYO1, 45);
				MyLib.StrToBytes(OutBuf, 144, Client1.JUSYO2, 45);
				fs.Write(OutBuf, 0, OutBuf.Length);
				fs.WriteByte(13);
				fs.WriteByte(10);
				fs.Close();
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, "エラー[SinkiWrite]");
			}
		}
		/// <summary>
		/// Updates kanakey.txt. The file starts with a header of 100 four-digit counts, one per
		/// group, at bytes 0-399. Group data follows, each group holding four-byte codes and then
		/// two further bytes. The method walks the header, adds one to group 99's count and writes
		/// KBAN just past that group's existing codes. The bytes at that position are overwritten
		/// in place.
		/// </summary>
		public void KanaKeyAdd()
		{
			int i, w;
			byte[] WORK = new byte[4];
			StringBuilder wk = new StringBuilder(4);
			FileStream fi = null;

			try
			{
				fi = new FileStream(Path + "/kanakey.txt", FileMode.Open, FileAccess.ReadWrite, FileShare.Read);
				int key, pt, cnt;
				key = 99;	//未使用頭文字(ﾜ行)
				// The first group's data starts two bytes after the 400-byte header.
				pt = 4 * 100 + 2;
				for (i = 0; i < 100; i++)
				{
					// Each count is read from its own four-byte slot, i*4.
					fi.Seek(i * 4, SeekOrigin.Begin);
					fi.Read(WORK, 0, WORK.Length);
					//int型変換
					w = wk.Length;
					wk.Remove(0, w);
					// Each byte is turned into one character, so the slot is read as four ASCII
					// digits.
					wk.Append("" + (char)WORK[0]);
					wk.Append("" + (char)WORK[1]);
					wk.Append("" + (char)WORK[2]);
					wk.Append("" + (char)WORK[3]);
					try
					{
						// A slot that does not parse as a number counts as 0.
						cnt = int.Parse(wk.ToString());
					}
					catch
					{
						cnt = 0;
					}
					// Worked example: if every count is 0 except group 99, which holds 3, then
					// groups 0-98 add 2 each (198) and pt reaches 600. Group 99 adds 12, giving
					// 612, where the new code goes. The count is rewritten as "0004" at byte 396.
					if (i == key)
					{
						pt = pt + (cnt * 4);
						//件数＋１
						cnt++;
						//キーを登録
						WORK = System.Text.Encoding.UTF8.GetBytes(cnt.ToString("0000"));
						fi.Seek(4 * key, SeekOrigin.Begin);
						fi.Write(WORK, 0, WORK.Length);
					}
					else
					{
						// Skips a whole earlier group: its codes plus its two trailing bytes.
						pt = pt + cnt * 4 + 2;
					}
				}
				// The four-digit customer number is what gets stored in the index.
				WORK = System.Text.Encoding.UTF8.GetBytes(Client1.KBAN);	//顧客コード
				fi.Seek(pt, SeekOrigin.Begin);
				fi.Write(WORK, 0, WORK.Length);
				fi.Close();
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, "エラー[KanaKeyAdd]");
			}
			finally
			{
				if (fi != null)
					fi.Close();
			}
		}

		/// <summary>
		/// Disabling the bottom panel blocks repeated taps while the form closes; the menu item
		/// shares this handler.
		/// </summary>
		private void buttonCan_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			this.Close();
		}

		/// <summary>
		/// Copies the entry fields into Client1, validates them, asks for confirmation and saves.
		/// The bottom panel is disabled for the whole operation and re-enabled on every path. If
		/// ClientWrite fails, the record and TokNo stay unchanged, so the user can press OK again.
		/// </summary>
		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.DialogResult result;
			plBottom.Enabled = false;
			Client1.NAME = text_Name.Text;
			Client1.KANA = text_Kana.Text;
			// The phone number is stored after MyLib.MakeShort converts it, so the length check
			// applies to the converted text.
			Client1.TEL = MyLib.MakeShort(text_Tel.Text);
			int i;
			try
			{
				// A non-numeric label becomes 0 and is saved as "00".
				i = int.Parse(label_Sime.Text);
			}
			catch
			{
				i = 0;
			}
			Client1.SIME = i.ToString("00");
			i = ClientItemCheck();
			if (i == 0)
			{
				result = System.Windows.Forms.MessageBox.Show("入力内容の顧客マスタを登録しても。\r\nよろしいですか？　　　　", "確認", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1);
				if (result == System.Windows.Forms.DialogResult.Yes)
				{
					// The follow-up files are only touched when the client.txt append has
					// succeeded.
					if (ClientWrite())
					{
						SinkiMake();
						SinkiWrite();
						KanaKeyAdd();
						// The number advances only after a successful save, and the blank record
						// then shows the next number.
						TokNo++;
						ClientInit();
						disp();
					}
				}
			}
			else
			{
				// Maps ClientItemCheck codes to messages; the choice of button on the message box
				// is not used.
				switch (i)
				{
					case 10:
						System.Windows.Forms.MessageBox.Show("名前が空白です", "エラー", System.Windows.Forms.MessageBoxButtons.RetryCancel, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
						break;
					case 11:
						System.Windows.Forms.MessageBox.Show("名前の桁数オーバーです", "エラー", System.Windows.Forms.MessageBoxButtons.RetryCancel, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
						break;
					case 21:
						System.Windows.Forms.MessageBox.Show("カナの桁数オーバーです", "エラー", System.Windows.Forms.MessageBoxButtons.RetryCancel, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
						break;
					case 31:
						System.Windows.Forms.MessageBox.Show("TELの桁数オーバーです", "エラー", System.Windows.Forms.MessageBoxButtons.RetryCancel, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
						break;
					default:
						break;
				}
			}
			plBottom.Enabled = true;
		}

		/// <summary>
		/// Fills the kana field from the name through MyLib.MakeShort, but only when the kana field
		/// is blank, so typed kana is never overwritten.
		/// </summary>
		private void button_Copy_Click(object sender, System.EventArgs e)
		{
			plFill.Enabled = false;
			if (text_Kana.Text.Trim().Equals(""))	//空白か
			{
				text_Kana.Text = MyLib.MakeShort(text_Name.Text);
			}
			plFill.Enabled = true;
		}

		/// <summary>
		/// Opens the numeric entry dialog for the closing day. The starting value comes from
		/// Client1.SIME, which is updated only on OK, so it can differ from what the label
		/// currently shows.
		/// </summary>
		private void button_Sime_Click(object sender, System.EventArgs e)
		{
			plFill.Enabled = false;
			string Title = "締め日";
			int i;
			try
			{
				i = int.Parse(Client1.SIME);
			}
			catch
			{
				i = 0;
			}
			com.frmCalc frmC = new com.frmCalc(Title, i, true);
			frmC.ShowDialog();
			i = frmC.NewVal;
			frmC.Dispose();
			// Only 0-99 is accepted, since the field is two digits; any other value leaves the
			// label unchanged.
			if (i > 99 || i < 0)
			{
				System.Windows.Forms.MessageBox.Show("締め日の入力エラーです", "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
			}
			else
			{
				label_Sime.Text = i.ToString("00");
			}
			plFill.Enabled = true;
		}

		/// <summary>
		/// The soft input panel is shown while one of the three text boxes has focus and hidden
		/// when it loses focus.
		/// </summary>
		private void text_Name_GotFocus(object sender, System.EventArgs e)
		{
			this.inputPanel1.Enabled = true;
		}

		private void text_Name_LostFocus(object sender, System.EventArgs e)
		{
			this.inputPanel1.Enabled = false;
		}

		private void text_Kana_GotFocus(object sender, System.EventArgs e)
		{
			this.inputPanel1.Enabled = true;
		}

		private void text_Kana_LostFocus(object sender, System.EventArgs e)
		{
			this.inputPanel1.Enabled = false;
		}

		private void text_Tel_GotFocus(object sender, System.EventArgs e)
		{
			this.inputPanel1.Enabled = true;
		}

		private void text_Tel_LostFocus(object sender, System.EventArgs e)
		{
			this.inputPanel1.Enabled = false;
		}
		private void frmClientNew_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ProgID = "Menu1";
		}
		/// <summary>
		/// Standard disposal of the designer component container.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// Designer-built layout: a top spacer, a fill panel holding the entry fields and a bottom
		/// button panel. The menu items reuse the button handlers. Each text box's MaxLength (45,
		/// 15, 20) limits characters, while ClientItemCheck limits UTF-8 bytes.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonOk = new System.Windows.Forms.Button();
			this.plBottom = new System.Windows.Forms.Panel();
			this.buttonCan = new System.Windows.Forms.Button();
			this.plTop = new System.Windows.Forms.Panel();
			this.plFill = new System.Windows.Forms.Panel();
			this.label_Sime = new System.Windows.Forms.Label();
			this.button_Copy = new System.Windows.Forms.Button();
			this.text_Tel = new System.Windows.Forms.TextBox();
			this.label_Tel0 = new System.Windows.Forms.Label();
			this.text_Kana = new System.Windows.Forms.TextBox();
			this.text_Name = new System.Windows.Forms.TextBox();
			this.label_Kana0 = new System.Windows.Forms.Label();
			this.button_Sime = new System.Windows.Forms.Button();
			this.label_KBan = new System.Windows.Forms.Label();
			this.label_Name0 = new System.Windows.Forms.Label();
			this.label_KBan0 = new System.Windows.Forms.Label();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.plBottom.SuspendLayout();
			this.plFill.SuspendLayout();
			this.SuspendLayout();
			// buttonOk
			this.buttonOk.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonOk.Location = new System.Drawing.Point(123, 3);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(55, 32);
			this.buttonOk.TabIndex = 1;
			this.buttonOk.TabStop = false;
			this.buttonOk.Text = "登録";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// plBottom
			this.plBottom.Controls.Add(this.buttonOk);
			this.plBottom.Controls.Add(this.buttonCan);
			this.plBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.plBottom.Location = new System.Drawing.Point(0, 228);
			this.plBottom.Name = "plBottom";
			this.plBottom.Size = new System.Drawing.Size(240, 40);
			// buttonCan
			this.buttonCan.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonCan.Location = new System.Drawing.Point(62, 3);
			this.buttonCan.Name = "buttonCan";
			this.buttonCan.Size = new System.Drawing.Size(55, 32);
			this.buttonCan.TabIndex = 0;
			this.buttonCan.TabStop = false;
			this.buttonCan.Text = "中止";
			this.buttonCan.Click += new System.EventHandler(this.buttonCan_Click);
			// plTop
			this.plTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.plTop.Location = new System.Drawing.Point(0, 0);
			this.plTop.Name = "plTop";
			this.plTop.Size = new System.Drawing.Size(240, 40);
			// plFill
			this.plFill.Controls.Add(this.label_Sime);
			this.plFill.Controls.Add(this.button_Copy);
			this.plFill.Controls.Add(this.text_Tel);
			this.plFill.Controls.Add(this.label_Tel0);
			this.plFill.Controls.Add(this.text_Kana);
			this.plFill.Controls.Add(this.text_Name);
			this.plFill.Controls.Add(this.label_Kana0);
			this.plFill.Controls.Add(this.button_Sime);
			this.plFill.Controls.Add(this.label_KBan);
			this.plFill.Controls.Add(this.label_Name0);
			this.plFill.Controls.Add(this.label_KBan0);
			this.plFill.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plFill.Location = new System.Drawing.Point(0, 40);
			this.plFill.Name = "plFill";
			this.plFill.Size = new System.Drawing.Size(240, 188);
			// label_Sime
			this.label_Sime.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.label_Sime.Location = new System.Drawing.Point(77, 113);
			this.label_Sime.Name = "label_Sime";
			this.label_Sime.Size = new System.Drawing.Size(40, 25);
			this.label_Sime.Text = "99";
			this.label_Sime.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// button_Copy
			this.button_Copy.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.button_Copy.Location = new System.Drawing.Point(162, 0);
			this.button_Copy.Name = "button_Copy";
			this.button_Copy.Size = new System.Drawing.Size(60, 31);
			this.button_Copy.TabIndex = 0;
			this.button_Copy.Text = "コピー";
			this.button_Copy.Click += new System.EventHandler(this.button_Copy_Click);
			// text_Tel
			this.text_Tel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.text_Tel.Location = new System.Drawing.Point(77, 81);
			this.text_Tel.MaxLength = 20;
			this.text_Tel.Name = "text_Tel";
			this.text_Tel.Size = new System.Drawing.Size(145, 24);
			this.text_Tel.TabIndex = 3;
			this.text_Tel.Text = "textBox3";
			this.text_Tel.LostFocus += new System.EventHandler(this.text_Tel_LostFocus);
			this.text_Tel.GotFocus += new System.EventHandler(this.text_Tel_GotFocus);
			// label_Tel0
			this.label_Tel0.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.label_Tel0.Location = new System.Drawing.Point(10, 81);
			this.label_Tel0.Name = "label_Tel0";
			this.label_Tel0.Size = new System.Drawing.Size(60, 25);
			this.label_Tel0.Text = "TEL";
			this.label_Tel0.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// text_Kana
			this.text_Kana.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.text_Kana.Location = new System.Drawing.Point(77, 56);
			this.text_Kana.MaxLength = 15;
			this.text_Kana.Name = "text_Kana";
			this.text_Kana.Size = new System.Drawing.Size(145, 24);
			this.text_Kana.TabIndex = 2;
			this.text_Kana.Text = "textBox2";
			this.text_Kana.LostFocus += new System.EventHandler(this.text_Kana_LostFocus);
			this.text_Kana.GotFocus += new System.EventHandler(this.text_Kana_GotFocus);
			// text_Name
			this.text_Name.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.text_Name.Location = new System.Drawing.Point(77, 31);
			this.text_Name.MaxLength = 45;
			this.text_Name.Name = "text_Name";
			this.text_Name.Size = new System.Drawing.Size(145, 24);
			this.text_Name.TabIndex = 1;
			this.text_Name.Text = "textBox1";
			this.text_Name.LostFocus += new System.EventHandler(this.text_Name_LostFocus);
			this.text_Name.GotFocus += new System.EventHandler(this.text_Name_GotFocus);
			// label_Kana0
			this.label_Kana0.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.label_Kana0.Location = new System.Drawing.Point(10, 56);
			this.label_Kana0.Name = "label_Kana0";
			this.label_Kana0.Size = new System.Drawing.Size(60, 25);
			this.label_Kana0.Text = "カナ";
			this.label_Kana0.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// button_Sime
			this.button_Sime.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.button_Sime.Location = new System.Drawing.Point(10, 109);
			this.button_Sime.Name = "button_Sime";
			this.button_Sime.Size = new System.Drawing.Size(60, 29);
			this.button_Sime.TabIndex = 4;
			this.button_Sime.Text = "締め日";
			this.button_Sime.Click += new System.EventHandler(this.button_Sime_Click);
			// label_KBan
			this.label_KBan.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.label_KBan.Location = new System.Drawing.Point(76, 6);
			this.label_KBan.Name = "label_KBan";
			this.label_KBan.Size = new System.Drawing.Size(50, 25);
			this.label_KBan.Text = "0";
			this.label_KBan.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// label_Name0
			this.label_Name0.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.label_Name0.Location = new System.Drawing.Point(10, 31);
			this.label_Name0.Name = "label_Name0";
			this.label_Name0.Size = new System.Drawing.Size(60, 25);
			this.label_Name0.Text = "名前";
			this.label_Name0.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// label_KBan0
			this.label_KBan0.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.label_KBan0.Location = new System.Drawing.Point(10, 6);
			this.label_KBan0.Name = "label_KBan0";
			this.label_KBan0.Size = new System.Drawing.Size(60, 25);
			this.label_KBan0.Text = "番号";
			this.label_KBan0.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// mainMenu1
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			// menuItem1
			this.menuItem1.Text = "中止";
			this.menuItem1.Click += new System.EventHandler(this.buttonCan_Click);
			// menuItem2
			this.menuItem2.Text = "登録";
			this.menuItem2.Click += new System.EventHandler(this.buttonOk_Click);
			// frmClientNew
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.plFill);
			this.Controls.Add(this.plBottom);
			this.Controls.Add(this.plTop);
			this.Menu = this.mainMenu1;
			this.Name = "frmClientNew";
			this.Text = "新規顧客登録";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmClientNew_Closing);
			this.plBottom.ResumeLayout(false);
			this.plFill.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
