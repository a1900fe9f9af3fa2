/*
 * Reprints one stored slip as an ESC/P byte stream and hands it to a Bluetooth sender. DenpyoPrint
 * is the entry point: after an optional yes/no prompt it calls init to load settings, company
 * lines, memo and delivery date, then HeadRead and DtalRead to fill Head1, the client balances and
 * the Dtal1 rows from fixed-length record files. For each copy enabled in the settings, PrintJob2
 * rewrites print.txt under Path and PrintLib.BlueToothOut sends it before the next copy overwrites
 * the same file. All state lives in instance fields, so the loading methods must run in that order
 * before PrintJob2.
 */
using System;
using System.Collections;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using com;

namespace RePrint
{
	/// <summary>
	/// 伝票を印刷するクラス
	/// </summary>
	public class Denpyo
	{
		//パス
		private string Path;
		//担当者名
		private string TantoName;
		//Env関係
		private int TankaDisp;
		/// <summary>
		/// Each of these three flags, when 1, makes DenpyoPrint print one copy: 1 and 2 get the
		/// receipt titles, 3 the delivery slip title; any other value skips that copy.
		/// </summary>
		private int Denpyo1;
		private int Denpyo2;
		private int Denpyo3;
		/// <summary>
		/// Rounding mode for the inclusive tax sum in PrintJob2: 1 adds 0.5 and 2 adds 0.9 before
		/// truncation, other values just truncate.
		/// </summary>
		private int ZeiHasu;
		/// <summary>
		/// 0 lets PrintJob2 print the external or inclusive tax line; any other value suppresses
		/// both and leaves the external tax out of the printed total and the balance, though the
		/// change amount still subtracts it.
		/// </summary>
		private int UtizeiDisp;
		/// <summary>
		/// 0 prints the scheduled visit date on copies 1 and 2 when one is set.
		/// </summary>
		private int YoteiDisp;
		/// <summary>
		/// With 1, a positive remaining balance prints the 前残 and 新残 lines; with 0, any
		/// underpayment prints the unpaid notice.
		/// </summary>
		private int ZanDisp;
		/// <summary>
		/// 1 selects full tag mode, where every extra tag is listed and price-class letters are
		/// upper case; other values select the simple mode with a "～" last-tag range and lower-case
		/// letters.
		/// </summary>
		private int TagPrint;
		/// <summary>
		/// Tax rate in percent, used only to back inclusive tax out of ZKBN 1 lines.
		/// </summary>
		private int Zeiritu;
		//Col5(回収品などで使用)
		private string KizuName;
		/// <summary>
		/// Together with KizuName above, these labels are printed for detail rows whose KIZU, SIMI
		/// or BTN flag is "1".
		/// </summary>
		private string SimiName;
		private string BotanName;
		//納品日
		private string Nohinbi;

		/// <summary>
		/// Company lines from the settings, printed one per row under the title.
		/// </summary>
		private ArrayList Corp2 = new ArrayList();
		//Header
		private Head Head1 = new Head();
		//Detail
		private Dtal[] Dtal1;
		//Memo
		private ArrayList Memo = new ArrayList();
		/// <summary>
		/// Number of Dtal1 rows filled for the current slip; PrintJob2 prints rows 0 to dmax - 1
		/// only.
		/// </summary>
		private int dmax;
		//取引区分
		int Torihiki;

		//確認結果
		private System.Windows.Forms.DialogResult result;

		//前残
		int Zenkai;
		/// <summary>
		/// With Zenkai, the client's previous billing, sales and payment totals read from
		/// client.txt; PrintJob2 derives the balance lines from them.
		/// </summary>
		int Uriage;
		int Nyukin;

		/// <summary>
		/// Returns true once every enabled copy has been written and sent, and also when no copy is
		/// enabled. With MsgFg false the prompt is skipped and the stored result is ignored; with
		/// MsgFg true a No answer returns false before anything is read. A failure on a later copy
		/// returns false even though earlier copies have already gone out.
		/// </summary>
		public bool DenpyoPrint(int DenNo, bool MsgFg)
		{

			if (MsgFg)
			{
				// The "#######" format drops leading zeros, so slip 42 shows as No.42.
				this.result = MessageBox.Show("No."+DenNo.ToString("#######")+"の伝票を再発行します。\r\nよろしいですか？　　　　",
					"確認",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
			}
			if (this.result == DialogResult.Yes || !MsgFg)
			{
				// init re-reads every setting and replaces the detail array on each call, so a
				// reused instance does not print the previous slip's rows.
				init();
				// A slip that can't be read or built is not sent, and the caller gets false.
				if (!HeadRead(DenNo) || !DtalRead(DenNo))
				{
					return false;
				}

				if (Denpyo1 == 1)
				{
					// PrintJob2 writes print.txt and BlueToothOut sends it right away; the next
					// copy recreates the same file, so each send must come before the next
					// PrintJob2 call.
					if (!PrintJob2(1))
					{
						return false;
					}
                    PrintLib pl1 = new PrintLib();
					pl1.BlueToothOut(Path);
                    pl1 = null;
				}
				if (Denpyo2 == 1)
				{
					if (!PrintJob2(2))
					{
						return false;
					}
                    PrintLib pl2 = new PrintLib();
					pl2.BlueToothOut(Path);
                    pl2 = null;
				}
				if (Denpyo3 == 1)
				{
					if (!PrintJob2(3))
					{
						return false;
					}
                    PrintLib pl3 = new PrintLib();
					pl3.BlueToothOut(Path);
                    pl3 = null;
				}

				return true;
			}
			return false;
		}

		//初期化
		public void init()
		{
			//Detailの初期化
			Dtal1 = new Dtal[80];
			// Dtal1 holds at most 80 detail rows per slip; an 81st matching record in dtal.txt
			// takes the index out of range inside DtalRead's try block, which then reports
			// failure.
			for (int i = 0; i < 80; i++)
			{
				Dtal1[i] = new Dtal();
			}

			// IniLib loads each group of settings into its own properties, so each Read or Open
			// call must come before its properties are copied.
			IniLib il = new IniLib();
			//パスの取得
			this.Path = il.GetPath();

			//従業員NO
			il.NowTantoRead(this.Path);
			TantoName = il.TantoName;
			//法人2
			il.Corp2Open(this.Path);
			this.Corp2 = il.Corp2;
			//環境設定ファイルの読み込み
			il.EnvRead(this.Path);
			this.TankaDisp = il.TankaDisp;
			this.Denpyo1 = il.Denpyo1;
			this.Denpyo2 = il.Denpyo2;
			this.Denpyo3 = il.Denpyo3;
			this.ZeiHasu = il.ZeiHasu;
			this.UtizeiDisp = il.UtizeiDisp;
			this.YoteiDisp = il.YoteiDisp;
			this.ZanDisp = il.ZanDisp;
			this.TagPrint = il.TagPrint;
			this.Zeiritu = il.Zeiritu;

			//Column5読み込み
			il.GetMeisyo(this.Path);
			this.KizuName = il.KizuName;
			this.SimiName = il.SimiName;
			this.BotanName = il.BotanName;
			
			il = null;

			//メモの読み込み
			int No = MemoNoRead();
			// Memo is cleared only inside MemoRead, so when the memo file is absent the list keeps
			// any lines loaded by an earlier call on this instance.
			if(MemoExists(No))
			{
				MemoRead(No);
			}

			//納品日
			this.Nohinbi = NohinbiRead();

		}

		//メモ番号の読み込み
		public int MemoNoRead()
		{
			string buf;
			// Memo number 1 is used when memono.ini is missing, empty or not a number, since the
			// exception is swallowed.
			int MemoNo = 1;

			try
			{
				//ファイルの読み込み
				StreamReader sr = new StreamReader(this.Path+"/memono.ini",System.Text.Encoding.UTF8);
				if((buf=sr.ReadLine())!=null)
				{
					MemoNo = int.Parse(buf);
				}
				//Close
				sr.Close();
			}
			catch
			{
			}
			return MemoNo;
		}

		//メモの存在チェック
		public bool MemoExists(int No)
		{
			// The number selects the file by name, e.g. No 3 checks memo3.txt under Path.
			FileInfo fi = new FileInfo(this.Path+"/memo"+No+".txt");

			return fi.Exists;
		}

		//メモファイルの読み込み
		public void MemoRead(int No)
		{
			// Cleared first so the file's lines replace rather than extend the list; a read error
			// shows a message and keeps the lines read so far.
			Memo.Clear();

			try
			{
				string buf;

				//ファイルの読み込み
				StreamReader sr = new StreamReader(this.Path+"/memo"+No+".txt",System.Text.Encoding.UTF8);

				while((buf = sr.ReadLine())!=null)
				{
					Memo.Add(buf);
				}
				//Close
				sr.Close();
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message,"エラー[MemoRead]");
			}
		}

		//納品日の取得
		public string NohinbiRead()
		{
			string buf;
			// All zeros stands for no delivery date; PrintJob2 then prints blanks in its place.
			string nohinbi = "00000000";

			try
			{
				//ファイルの読み込み
				StreamReader sr = new StreamReader(this.Path+"/date.ini",System.Text.Encoding.UTF8);
				if((buf=sr.ReadLine())!=null)
				{
					nohinbi = buf;
				}
				//Close
				sr.Close();

				// Any line that is not all digits, including an empty one, falls back to zeros; a
				// digits-only line is kept at any length, and PrintJob2 reads it as yyyyMMdd, so
				// it needs at least eight digits.
				Regex cls = new Regex("^[0-9]+$");
				if (!cls.IsMatch(nohinbi))
				{
					nohinbi = "00000000" ;
				}
			}
			catch
			{
			}

			return nohinbi;

		}

		//Headerの読込み
		public bool HeadRead(int DenNo)
		{
			try
			{
				// Each head.txt record is HeadLen bytes plus two trailing bytes, read whole so
				// each Read starts on the next record.
				byte[] buf1 = new byte[MyLib.HeadLen+2];
				byte[] buf2 = new byte[MyLib.ClientLen+2];
				string str;
				int pos;

				// The header, name, trade class and balances are reset first, so a slip not found,
				// a customer 0 or one past the end of client.txt keeps nothing of an earlier slip.
				Head1 = new Head();
				Head1.KNAME = "";
				Torihiki = 0;
				Zenkai = 0;
				Uriage = 0;
				Nyukin = 0;

				System.IO.FileStream fs1 = new System.IO.FileStream(Path + "/head.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
				System.IO.FileStream fs2 = new System.IO.FileStream(Path + "/client.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);

				fs1.Seek(0, System.IO.SeekOrigin.Begin);
				while (fs1.Read(buf1, 0, MyLib.HeadLen+2) != 0)
				{
					// The first seven bytes hold the slip number zero-padded, so DenNo 42 is
					// matched as "0000042"; only the first matching record is used.
					str = System.Text.Encoding.UTF8.GetString(buf1, 0, 7);
					if (str.Equals(DenNo.ToString("0000000")) == true)
					{
						// Offsets are byte positions within the record decoded as UTF-8; UKEBI and
						// YOTEIBI are read by PrintJob2 as yyyyMMdd, and UKEJI and YOTEIJI as
						// starting with hour then minute.
						Head1.DENNO = System.Text.Encoding.UTF8.GetString(buf1, 0, 7);
						Head1.UKEBI = System.Text.Encoding.UTF8.GetString(buf1, 7, 8);
						Head1.UKEJI = System.Text.Encoding.UTF8.GetString(buf1, 15, 6);
						Head1.KBAN = System.Text.Encoding.UTF8.GetString(buf1, 21, 4);
						Head1.TENSU = System.Text.Encoding.UTF8.GetString(buf1, 25, 4);
						Head1.KINGAKU = System.Text.Encoding.UTF8.GetString(buf1, 29, 7);
						Head1.SHOHIZEI = System.Text.Encoding.UTF8.GetString(buf1, 36, 5);
						Head1.RITU = System.Text.Encoding.UTF8.GetString(buf1, 41, 3);
						Head1.WARIBIKI = System.Text.Encoding.UTF8.GetString(buf1, 44, 7);
						Head1.NEBIKI = System.Text.Encoding.UTF8.GetString(buf1, 51, 7);
						Head1.AZUKARI = System.Text.Encoding.UTF8.GetString(buf1, 58, 7);
						Head1.NYUKIN = System.Text.Encoding.UTF8.GetString(buf1, 65, 7);
						Head1.YOTEIBI = System.Text.Encoding.UTF8.GetString(buf1, 72, 8);
						Head1.YOTEIJI = System.Text.Encoding.UTF8.GetString(buf1, 80, 6);

						//依頼主
						pos = int.Parse(Head1.KBAN);
						// KBAN is a 1-based record index into client.txt; 0 leaves the name blank
						// and the balances at 0.
						if (pos <= 0)
						{
							break;
						}
						//位置づけ
						fs2.Seek((pos - 1) * (MyLib.ClientLen+2), System.IO.SeekOrigin.Begin);
						if (fs2.Read(buf2, 0, MyLib.ClientLen+2) == 0)
						{
							break;
						}
						// The name is bytes 4 to 48, the trade class one byte at 216 and the three
						// balances 8-byte fields from 234; a blank balance field makes int.Parse
						// throw and the whole read fail.
						Head1.KNAME = System.Text.Encoding.UTF8.GetString(buf2, 4, 45);
						//取引と区分による課税
						Torihiki = int.Parse(System.Text.Encoding.UTF8.GetString(buf2, 216, 1).Trim());
						//前回請求、前回納品、前回入金
						Zenkai = int.Parse(System.Text.Encoding.UTF8.GetString(buf2, 234, 8).Trim());
						Uriage = int.Parse(System.Text.Encoding.UTF8.GetString(buf2, 242, 8).Trim());
						Nyukin = int.Parse(System.Text.Encoding.UTF8.GetString(buf2, 250, 8).Trim());

						break;
					}
				}
				fs1.Close();
				fs2.Close();
				// False when the slip is not in head.txt.
				return Head1.DENNO != null;
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message,"エラー[HeadRead]");
				return false;
			}
		}

		//Detailの読込み
		public bool DtalRead(int DenNo)
		{
			int pos;
			string str;
			string ironame;
			string garaname;
			int dnum;
			
			// FileLib supplies the colour, pattern and price-class names by number.
			FileLib fl = new FileLib();

			int i = 0;
			dmax = 0;

			FileInfo fi = new FileInfo(this.Path+"/dtal.txt");

			// Without dtal.txt the slip has no rows: true is returned with dmax 0, so the slip
			// prints with an empty detail section.
			if (!fi.Exists)
			{
				return true;
			}

			try
			{
				byte[] buf1 = new byte[MyLib.WashLen+2];
				byte[] buf2 = new byte[MyLib.DtalLen+2];

				// wash.txt is the product master; it is opened even when no row needs it, so its
				// absence fails the whole read.
				System.IO.FileStream fs1 = new System.IO.FileStream(Path + "/wash.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
				System.IO.FileStream fs2 = new System.IO.FileStream(Path + "/dtal.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);

				fs2.Seek(0, System.IO.SeekOrigin.Begin);
				// Every dtal.txt record whose first seven bytes match the padded slip number
				// becomes the next Dtal1 row, in file order.
				while (fs2.Read(buf2, 0, MyLib.DtalLen+2) != 0)
				{
					str = System.Text.Encoding.UTF8.GetString(buf2, 0, 7);
					if (str.Equals(DenNo.ToString("0000000")) == true)
					{
						Dtal1[i].DENNO = System.Text.Encoding.UTF8.GetString(buf2, 0, 7);
						Dtal1[i].EDA = System.Text.Encoding.UTF8.GetString(buf2, 7, 2);
						Dtal1[i].UKEBI = System.Text.Encoding.UTF8.GetString(buf2, 9, 8);
						Dtal1[i].UKEJI = System.Text.Encoding.UTF8.GetString(buf2, 17, 6);
						Dtal1[i].KBAN = System.Text.Encoding.UTF8.GetString(buf2, 23, 4);
						Dtal1[i].TAG = System.Text.Encoding.UTF8.GetString(buf2, 27, 4);
						Dtal1[i].SBAN = System.Text.Encoding.UTF8.GetString(buf2, 31, 4);
						Dtal1[i].BUNRUI = System.Text.Encoding.UTF8.GetString(buf2, 35, 1);
						Dtal1[i].BUNSEKI = System.Text.Encoding.UTF8.GetString(buf2, 36, 2);
						Dtal1[i].ARAI = System.Text.Encoding.UTF8.GetString(buf2, 38, 1);
						Dtal1[i].ZKBN = System.Text.Encoding.UTF8.GetString(buf2, 39, 1);
						Dtal1[i].IRO = System.Text.Encoding.UTF8.GetString(buf2, 40, 2);
						Dtal1[i].GARA = System.Text.Encoding.UTF8.GetString(buf2, 42, 2);
						Dtal1[i].SURYO = System.Text.Encoding.UTF8.GetString(buf2, 44, 5);
						Dtal1[i].KINGAKU = System.Text.Encoding.UTF8.GetString(buf2, 49, 7);
						Dtal1[i].SIYO = System.Text.Encoding.UTF8.GetString(buf2, 56, 2);
						Dtal1[i].TKBN = System.Text.Encoding.UTF8.GetString(buf2, 58, 1);
						Dtal1[i].KIZU = System.Text.Encoding.UTF8.GetString(buf2, 59, 1);
						Dtal1[i].SIMI = System.Text.Encoding.UTF8.GetString(buf2, 60, 1);
						Dtal1[i].BTN = System.Text.Encoding.UTF8.GetString(buf2, 61, 1);
						Dtal1[i].KYU = System.Text.Encoding.UTF8.GetString(buf2, 62, 1);

						//商品マスタ存在チェック
						Dtal1[i].SNAME = "";
						// SBAN is a 1-based record index into wash.txt, located the same way as
						// client records in HeadRead; 0 means a row with no product, named only
						// for the two discount kinds below.
						pos = int.Parse(Dtal1[i].SBAN);
						if (pos > 0)
						{
							fs1.Seek((pos - 1) * (MyLib.WashLen+2), System.IO.SeekOrigin.Begin);
							// A record past the end of wash.txt reads 0 bytes and leaves SNAME
							// empty.
							if (fs1.Read(buf1, 0, MyLib.WashLen+2) != 0)
							{
								// The product name is bytes 5 to 28 of the master record.
								str=System.Text.Encoding.UTF8.GetString(buf1, 5, 24).Trim();
								//名称(追加除外)
								if ((Dtal1[i].BUNRUI.Equals("6") && Dtal1[i].BUNSEKI.Equals("85"))
									||(Dtal1[i].BUNRUI.Equals("6") && Dtal1[i].BUNSEKI.Equals("86")))
								{
									// For class 6 with subclass 85 or 86, the master's 7-byte
									// number at offset 35 is appended as a percentage, e.g. name
									// plus " 10%".
									dnum = int.Parse(System.Text.Encoding.UTF8.GetString(buf1, 35, 7));
									str = str + " " + dnum + "%";
								}
								else if ((Dtal1[i].BUNRUI.Equals("5") && Dtal1[i].BUNSEKI.Equals("83"))
									||(Dtal1[i].BUNRUI.Equals("5") && Dtal1[i].BUNSEKI.Equals("84")))
								{
								}
								else
								{
									//色名
									ironame = fl.IroGet(this.Path,int.Parse(Dtal1[i].IRO));
									// Other kinds append the colour and pattern names looked up
									// from IRO and GARA with "・" when non-blank, then "至急" when
									// KYU is "1"; classes 5/83 and 5/84 keep the bare name.
									if (!ironame.Trim().Equals(""))
									{
										str = str + "・" + ironame;
									}
									//柄名
									garaname = fl.GaraGet(this.Path,int.Parse(Dtal1[i].GARA));
									if (!garaname.Trim().Equals(""))
									{
										str = str + "・" + garaname;
									}
									//至急処理追加
									if(Dtal1[i].KYU.Equals("1"))
									{
										str += "・" + "至急";
									}
								}
								Dtal1[i].SNAME = str;
							}
						}
						else
						{
							// Without a product, class 6/81 is labelled 割引 and 5/82 値引; other such
							// rows print with a blank name.
							if (Dtal1[i].BUNRUI.Equals("6") && Dtal1[i].BUNSEKI.Equals("81"))
							{
								Dtal1[i].SNAME = "割引";
							}
							else if (Dtal1[i].BUNRUI.Equals("5") && Dtal1[i].BUNSEKI.Equals("82"))
							{
								Dtal1[i].SNAME = "値引";
							}

							
						}
						i++;
					}
				}
				// dmax is set only after a full read. If the read fails partway, it stays 0 and
				// DenpyoPrint prints nothing.
				dmax = i;

				fs1.Close();
				fs2.Close();
				return true;
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message,"エラー[DtalRead]");
				return false;
			}
		}

		//伝票の印刷
		public bool PrintJob2(int Denpyo)
		{
			// Writes one copy to print.txt from Head1, Dtal1, dmax and the settings left by init,
			// HeadRead and DtalRead. Denpyo picks the title and footer: 1 and 2 print receipt
			// titles and the visit date, 3 the delivery title, delivery date and receipt date. Any
			// exception, such as a non-numeric field, shows a message and returns false.
			int nebiki = 0;
			int tensu = 0;
			int tanka = 0;
			int kingaku = 0;
			int zei = 0;
			int waribiki = 0;
			int azukari = 0;
			int kinsen = 0;
			int total = 0;

			int sl;

			int i,suryo;
			int mlen,lastTag;
			string tagch,tmpstr,str;
			string tankamei;

			double utizei = 0;

			FileLib fl = new FileLib();

			//印刷クラスのインスタンスオブジェクトの生成
			EscP vprn = new EscP();
			//イメージの送り量位置決め
			vprn.Path = Path;

			// Declared outside the try block so the catch can close it.
			System.IO.BinaryWriter Out = null;

			//tempファイルへの書き込み開始

			try
			{
				//バッファ確保
				System.Text.StringBuilder sb = new System.Text.StringBuilder(72);
				
				//黒印字
				//漢字モード
				Out = new System.IO.BinaryWriter(System.IO.File.Create(this.Path+"/print.txt"), System.Text.Encoding.ASCII);

				vprn.EscpMode(Out);						//プリンタをESC/Pモードにする
				vprn.EscpInitial(Out);					//EscpIntial;
				vprn.EscpAnkPitch(Out, 0);				//ESC/PのANKのピッチ設定
				vprn.EscpKanjiPitch(Out, 0, 0);			//漢字のピッチ設定
				vprn.EscpKanjiMode(Out);
				//4倍角
				vprn.Escp4TimesSet(Out, 1);
				//文字列をUTF-8→SJISに変換してデータセット
				sl =sb.Length;
				sb.Remove(0, sl);
				if (Denpyo == 1)
				{
					// With cash received the customer copy doubles as a receipt and gets the
					// longer title.
					if(int.Parse(Head1.AZUKARI)==0){
						sb.Append("　お預り証");
					}else{
						sb.Append("お預り証兼領収書");
					}
					
				}
				if (Denpyo == 2)
				{
					sb.Append("　預り証（控え）");
				}
				if (Denpyo == 3)
				{
					sb.Append("　納品伝票");
				}
				vprn.UTF8ToSJIS(Out, sb.ToString());

				//4倍角解除
				vprn.Escp4TimesSet(Out, 0);

				vprn.EscpKanjiOff(Out);					//漢字キャラクタモード解除
				Out.Write((byte)'\n');

				Out.Write((byte)'\n');

				//オーナー情報
				for (i=0;i<Corp2.Count;i++)
				{
					vprn.EscpKanjiMode(Out);
					sl =sb.Length;
					sb.Remove(0, sl);
					sb.Append(Corp2[i]);
					vprn.UTF8ToSJIS(Out, sb.ToString());
					vprn.EscpKanjiOff(Out);
					Out.Write((byte)'\n');
				}

				vprn.EscpKanjiMode(Out);
				sl =sb.Length;
				sb.Remove(0, sl);
				sb.Append("                      ");
				// DENNO is parsed back to an int so "0000042" prints as No.42.
				sb.Append("No." + int.Parse(Head1.DENNO).ToString("#######"));
				vprn.UTF8ToSJIS(Out, sb.ToString());
				vprn.EscpKanjiOff(Out);
				Out.Write((byte)'\n');

				vprn.EscpKanjiMode(Out);
				sl =sb.Length;
				sb.Remove(0, sl);
				// KNAME is blank when the client record could not be found, leaving only the
				// honorific.
				sb.Append(Head1.KNAME.Trim() + "　様");
				vprn.UTF8ToSJIS(Out, sb.ToString());
				vprn.EscpKanjiOff(Out);
				Out.Write((byte)'\n');

				//日時
				vprn.EscpKanjiMode(Out);
				sl =sb.Length;
				sb.Remove(0, sl);	
				if (Denpyo == 3)
				{
					// Copy 3 shows the delivery date from date.ini instead of the receipt date, or
					// 15 spaces when it is zero.
					if (int.Parse(this.Nohinbi) != 0)
					{
						sb.Append(this.Nohinbi.Substring(0, 4) + "年" + this.Nohinbi.Substring(4, 2) + "月" + this.Nohinbi.Substring(6, 2) + "日 ");
					}
					else
					{
						sb.Append("               ");
					}
					sb.Append("     ");
				}
				else
				{
					sb.Append(Head1.UKEBI.Substring(0, 4) + "年" + Head1.UKEBI.Substring(4, 2) + "月" + Head1.UKEBI.Substring(6, 2) + "日 ");
					//曜日の取得
					DateTime dt = DateTime.ParseExact(Head1.UKEBI,"yyyyMMdd",null);
					sb.Append("(" + dt.ToString("ddd") + ") ");
					sb.Append(Head1.UKEJI.Substring(0, 2) + ":" + Head1.UKEJI.Substring(2, 2));
				}
				vprn.UTF8ToSJIS(Out, sb.ToString());
				vprn.EscpKanjiOff(Out);
				Out.Write((byte)'\n');

				sl =sb.Length;
				sb.Remove(0, sl);
				// Separator lines are written outside kanji mode.
				sb.Append("--------------------------------");
				vprn.UTF8ToSJIS(Out, sb.ToString());
				Out.Write((byte)'\n');

				vprn.EscpKanjiMode(Out);
				sl =sb.Length;
				sb.Remove(0, sl);
				sb.Append("タグ    品  名");
				vprn.UTF8ToSJIS(Out, sb.ToString());
				vprn.EscpKanjiOff(Out);
				Out.Write((byte)'\n');

				vprn.EscpKanjiMode(Out);
				sl =sb.Length;
				sb.Remove(0, sl);
				sb.Append("            点  数   単価   金額");
				vprn.UTF8ToSJIS(Out, sb.ToString());
				vprn.EscpKanjiOff(Out);
				Out.Write((byte)'\n');

				sl =sb.Length;
				sb.Remove(0, sl);
				sb.Append("--------------------------------");
				vprn.UTF8ToSJIS(Out, sb.ToString());
				Out.Write((byte)'\n');


				for (int l=0;l<dmax;l++)
				{
					vprn.EscpKanjiMode(Out);
					sl =sb.Length;
					sb.Remove(0, sl);

					//タグ番号の作成
					lastTag = 0;
					mlen=0;
					// Tags print only for classes 1 and 2 with a nonzero TAG and a positive SURYO;
					// TAG "1234" prints as "1-234".
					if (Dtal1[l].BUNRUI.Equals("1") || Dtal1[l].BUNRUI.Equals("2"))
					{
						tmpstr = Dtal1[l].TAG;
						if ((int.Parse(tmpstr) != 0) && (int.Parse(Dtal1[l].SURYO) > 0))
						{
							sb.Append(tmpstr.Substring(0, 1) + "-" + tmpstr.Substring(1, 3));
							// mlen is the number of tags on the item: 1 for class 1 with SIYO 0,
							// otherwise SURYO times SIYO, e.g. 2 times 3 gives 6 tags; class 2
							// with SIYO 0 gives 0.
							if ((Dtal1[l].BUNRUI.Equals("1") && (int.Parse(Dtal1[l].SIYO) == 0)))
							{
								mlen = 1;
							}
							else
							{
								mlen = int.Parse(Dtal1[l].SURYO) * int.Parse(Dtal1[l].SIYO);
							}
							//2チケットの場合のみ
							if (mlen > 1)
							{
								// lastTag is the last tag number of a multi-tag item, wrapping past
								// 9999 back to 1. Example: tag 9998 with 3 tags gives 10000 - 9999
								// = 1.
								lastTag = int.Parse(Dtal1[l].TAG) + mlen - 1;
								if(lastTag > 9999)
								{
									lastTag -= 9999;
								}
							}
						}
						else
						{
							sb.Append("     ");
						}
					}
					else
					{
						sb.Append("     ");
					}
					//商品名
					tmpstr = Dtal1[l].SNAME.Trim();
					// Padding with 12 full-width spaces and cutting to 12 characters fits every
					// name to one width, e.g. a 5-character name gets 7 spaces; longer names are
					// cut.
					tmpstr = tmpstr + "　　　　　　　　　　　　";

					sb.Append(" " + tmpstr.Substring(0, 12));
					vprn.UTF8ToSJIS(Out, sb.ToString());
					vprn.EscpKanjiOff(Out);
					Out.Write((byte)'\n');

					//単価名
					tankamei = fl.TankameiGet(this.Path, int.Parse(Dtal1[l].TKBN));
					// The price-class name gets its own indented line only when FileLib returns a
					// non-blank one.
					if (!tankamei.Trim().Equals(""))
					{
						vprn.EscpKanjiMode(Out);
						sl =sb.Length;
						sb.Remove(0, sl);
						sb.Append("      ");
						sb.Append(tankamei);
						vprn.UTF8ToSJIS(Out, sb.ToString());
						vprn.EscpKanjiOff(Out);
						Out.Write((byte)'\n');
					}

					//キズ・シミ・ボタン
					if (Dtal1[l].KIZU.Equals("1") || Dtal1[l].SIMI.Equals("1") || Dtal1[l].BTN.Equals("1"))
					{
						// Labels are joined with "・" only after a non-blank one, e.g. KIZU and BTN
						// set give KizuName・BotanName.
						tmpstr = "";
						vprn.EscpKanjiMode(Out);
						sl =sb.Length;
						sb.Remove(0, sl);
						sb.Append("      ");
						if (Dtal1[l].KIZU.Equals("1"))
						{
							tmpstr = this.KizuName;
						}
						if (Dtal1[l].SIMI.Equals("1"))
						{
							if (!tmpstr.Trim().Equals(""))
							{
								tmpstr += "・";
							}
							tmpstr += this.SimiName;
						}
						if (Dtal1[l].BTN.Equals("1"))
						{
							if (!tmpstr.Trim().Equals(""))
							{
								tmpstr += "・";
							}
							tmpstr += this.BotanName;
						}
						sb.Append(tmpstr);
						vprn.UTF8ToSJIS(Out, sb.ToString());
						vprn.EscpKanjiOff(Out);
						Out.Write((byte)'\n');
					}

					//簡易モードで表示しない
					if(TagPrint==1)
					{
						// In full mode an item with three or more tags lists the tags after the
						// first, five per line; flg marks a line begun but not yet written.
						// Example: mlen 8 fills one line with i 1 to 5, flushed at i 5, and i 6
						// and 7 are flushed after the loop.
						if ((lastTag != 0) && (mlen > 2))
						{
							bool flg = false;

							for (i = 1; i < mlen; i++)
							{
								//5番目の後は次に移す
								if((i % 5) == 1)
								{
									vprn.EscpKanjiMode(Out);
									sl =sb.Length;
									sb.Remove(0, sl);
									flg = true;
								
								}
							
								// Each extra tag wraps the same way as lastTag. Example: tag 9999 + 2
								// = 10001 prints as 0-002.
								tagch = int.Parse(Dtal1[l].TAG) + i + "";
								if(int.Parse(tagch)>9999)
								{
									tagch=(int.Parse(tagch)-9999)+"";
								}

								// Left-pads to four digits and splits as d-ddd, e.g. 5 becomes
								// "0005" and prints as "0-005".
								tmpstr = "0000" + tagch;
								tmpstr = tmpstr.Substring(tmpstr.Length-4, 4);
								sb.Append(tmpstr.Substring(0, 1) + "-" + tmpstr.Substring(1, 3) + " ");

								if((i % 5) == 0)
								{
									vprn.UTF8ToSJIS(Out, sb.ToString());
									vprn.EscpKanjiOff(Out);
									Out.Write((byte)'\n');

									flg = false;
								}
							}
							if(flg)
							{
								vprn.UTF8ToSJIS(Out, sb.ToString());
								vprn.EscpKanjiOff(Out);
								Out.Write((byte)'\n');
							}

						}

						// Starts the quantity row; with exactly two tags it begins with the second
						// tag, otherwise with eight spaces since longer lists were printed above.
						vprn.EscpKanjiMode(Out);
						sl =sb.Length;
						sb.Remove(0, sl);

						if ((lastTag != 0) && (mlen == 2))
						{
							str = lastTag + "";
							tmpstr = "0000" + str;
							tmpstr = tmpstr.Substring(tmpstr.Length-4, 4);
							sb.Append(tmpstr.Substring(0, 1) + "-" + tmpstr.Substring(1, 3) + " ");
							sb.Append("  ");
						}
						else
						{
							sb.Append("        ");
						}
					}
					else
					{
						//簡易モード
						vprn.EscpKanjiMode(Out);
						sl =sb.Length;
						sb.Remove(0, sl);

						// Simple mode shows only the range end, "～" and the last tag, for any item
						// with two or more tags.
						if (lastTag != 0)
						{
							tmpstr = lastTag + "";
							tmpstr = "0000" + tmpstr;
							tmpstr = tmpstr.Substring(tmpstr.Length-4, 4);

							sb.Append("～" + tmpstr.Substring(0, 1) + "-" + tmpstr.Substring(1, 3) + " ");
						}
						else
						{
							sb.Append("        ");
						}
					}

					//点数
					mlen = 0;
					// The points column repeats the tag-count rule, so rows without tags still
					// show a count, e.g. class 3 with SURYO 2 and SIYO 1 shows 2点.
					if (int.Parse(Dtal1[l].SURYO) > 0)
					{
						if ((Dtal1[l].BUNRUI.Equals("1") && (int.Parse(Dtal1[l].SIYO) == 0)))
						{
							mlen = 1;
						} else
						{
							mlen = int.Parse(Dtal1[l].SURYO) * int.Parse(Dtal1[l].SIYO);
						}
					}

					if (mlen != 0)
					{
						// Right-aligns by prefixing spaces and cutting after the digit count plus
						// one, giving a field one shorter than the padding: four spaces give width
						// 3, so 6 becomes "  6" and the column "   6点". The same pattern sizes the
						// price, amount and total fields below.
						sl = mlen.ToString("####").Length;
						str = ("    " + mlen.ToString("####")).Substring(sl+1);
						sb.Append(" " + str + "点");
					}
					else
					{
						sb.Append("      ");
					}
					//数量
					suryo = int.Parse(Dtal1[l].SURYO);
					if (suryo != 0)
					{
						sl = suryo.ToString("####").Length;
						str = ("    " + suryo.ToString("####")).Substring(sl+1);
						sb.Append(" " + str);
					}
					else
					{
						sb.Append("    ");
					}

					//金額
					kinsen = int.Parse(Dtal1[l].KINGAKU);
					//単価
					if (suryo == 0)
					{
						tanka = 0;
					}
					else
					{
						// The unit price is the line amount divided by the quantity in integer
						// arithmetic, e.g. 1,000 over 3 gives 333.
						tanka = kinsen / suryo;
					}
					if ((tanka != 0))
					{
						// When TankaDisp is 1 and Torihiki is 0, unit prices, amounts, subtotal
						// and total are masked with asterisks and the tax is left out.
						if(this.TankaDisp==1&&Torihiki==0){
							sb.Append(" *****");
						}else{
							sl = tanka.ToString("###,###").Length;
							str = ("       " + tanka.ToString("###,###")).Substring(sl+1);
							sb.Append(str);
						}
					}
					else if(Dtal1[l].TKBN.Equals("7"))
					{
						sb.Append("  未定");
					}
					else
					{
						sb.Append("      ");
					}
					// TKBN 2 to 5 add a one-letter price-class marker after the unit price; other
					// classes add a space so the columns stay aligned.
					switch(Dtal1[l].TKBN)
					{
						case "2":
							sb.Append(TagPrint == 1 ? "A" : "a");
							break;
						case "3":
							sb.Append(TagPrint == 1 ? "B" : "b");
							break;
						case "4":
							sb.Append(TagPrint == 1 ? "C" : "c");
							break;
						case "5":
							sb.Append(TagPrint == 1 ? "K" : "k");
							break;
						default:
							//税別肩 to 内税肩_通常表示ならスペースを表示
							sb.Append(" ");
							break;
					}
					kinsen = int.Parse(Dtal1[l].KINGAKU);
					if (kinsen != 0)
					{
						if( TankaDisp == 1 && Torihiki == 0)
						{
							sb.Append("*******");
						}else{
							sl = kinsen.ToString("####,###").Length;
							str = ("        " + kinsen.ToString("####,###")).Substring(sl+1);
							sb.Append(str);
						}
						
					}
					else
					{
						sb.Append("       ");
					}
					vprn.UTF8ToSJIS(Out, sb.ToString());
					vprn.EscpKanjiOff(Out);
					Out.Write((byte)'\n');

					kinsen = int.Parse(Dtal1[l].KINGAKU);
					if (Dtal1[l].ZKBN.Equals("1") == true)
					{
						// Inclusive tax is backed out of each taxed line at the env.ini rate (the
						// header's RITU is the discount rate). Example: at 10 a 1,100 line adds
						// 100.0 to utizei.
						utizei += (kinsen * (double)Zeiritu) / (100.0 + Zeiritu);
					}
				}

				sl =sb.Length;
				sb.Remove(0, sl);
				sb.Append("--------------------------------");
				vprn.UTF8ToSJIS(Out, sb.ToString());
				Out.Write((byte)'\n');

				//総合計
				vprn.EscpKanjiMode(Out);
				sl =sb.Length;
				sb.Remove(0, sl);
				sb.Append("       ");

				// The total points come from the header, not from a sum of the rows.
				tensu = int.Parse(Head1.TENSU);
				if (tensu != 0)
				{
					sl = tensu.ToString("##,###").Length;
					str = ("      " + tensu.ToString("##,###")).Substring(sl+1);
					sb.Append(str + "点");
				}
				else {
					sb.Append("       ");
				}

				sb.Append("     ");

				kingaku = int.Parse(Head1.KINGAKU);
				// A zero subtotal appends nothing, so the line ends after the points field.
				if (kingaku != 0)
				{
					if(this.TankaDisp==1 && Torihiki == 0){
						sb.Append(" 小計 *******");
					}else{
						sl = kingaku.ToString("#,###,###").Length;
						str = ("         " + kingaku.ToString("#,###,###")).Substring(sl+1);
						sb.Append(" 小計" + str);
					}
				}
				vprn.UTF8ToSJIS(Out, sb.ToString());
				vprn.EscpKanjiOff(Out);
				Out.Write((byte)'\n');
				
				//商品引き
				vprn.EscpKanjiMode(Out);
				sl =sb.Length;
				sb.Remove(0, sl);
				sb.Append("      ");

				nebiki = int.Parse(Head1.NEBIKI);
				if (nebiki != 0)
				{
					sl = nebiki.ToString("#,###,###").Length;
					str = ("         " + nebiki.ToString("#,###,###")).Substring(sl+1);
					sb.Append(" 値引" + str);
				}
				else
				{
					sb.Append("             ");
				}

				//消費税
				// Loaded even when prices are hidden, since the change and balances below take it.
				zei = int.Parse(Head1.SHOHIZEI);
				// In hidden mode the tax line is printed empty.
				if(Torihiki==0 && TankaDisp == 1)
				{
				}else{
					// The rounding setting is applied to utizei before truncation: 1 adds 0.5 (round
					// half up), 2 adds 0.9, anything else truncates. Example: utizei 49.6 prints 49,
					// 50 or 50 for settings 0, 1 and 2.
					switch(ZeiHasu)
					{
						case 1:
							utizei += 0.5;
							break;
						case 2:
							utizei += 0.9;
							break;
					}

					// External tax from the header takes precedence; the inclusive sum is shown
					// only when SHOHIZEI is 0, and both need UtizeiDisp 0.
					if ((zei != 0) && (UtizeiDisp == 0))
					{
						sl = zei.ToString("####,###").Length;
						str = ("         " + zei.ToString("####,###")).Substring(sl+1);
						sb.Append(" 外税" + str);
					} else if (((int) utizei != 0) && (UtizeiDisp == 0)) {
						sl = ((int) utizei).ToString("####,###").Length;
						str = ("        " + ((int) utizei).ToString("####,###")).Substring(sl+1);
						sb.Append("(内税" + str + ")");
					}
				}
				vprn.UTF8ToSJIS(Out, sb.ToString());
				vprn.EscpKanjiOff(Out);
				Out.Write((byte)'\n');

				//伝票引き
				vprn.EscpKanjiMode(Out);
				sl =sb.Length;
				sb.Remove(0, sl);
				sb.Append("      ");

				waribiki = int.Parse(Head1.WARIBIKI);
				if (waribiki != 0)
				{
					sl = waribiki.ToString("#,###,###").Length;
					str = ("         " + waribiki.ToString("#,###,###")).Substring(sl+1);
					sb.Append(" 割引" + str);
				}
				else
				{
					sb.Append("             ");
				}
				//総合計
				
				if(this.TankaDisp==1 && Torihiki == 0)
				{
					sb.Append(" 合計 *******");
				}else{
					// Example: subtotal 5,000, discounts 200 and 300 and external tax 360 give
					// 4,860; inclusive tax is already in the amounts and is not added. In hidden
					// mode total stays 0.
					if ((zei != 0) && (UtizeiDisp == 0))
					{
						total = kingaku - nebiki - waribiki + zei;
					}
					else
					{
						total = kingaku - nebiki - waribiki;
					}

					sl = total.ToString("#,###,###").Length;
					str = ("         " + total.ToString("#,###,###")).Substring(sl+1);
					sb.Append(" 合計" + str);
				}
				
				vprn.UTF8ToSJIS(Out, sb.ToString());
				vprn.EscpKanjiOff(Out);
				Out.Write((byte)'\n');

				//お預かり額
				azukari = int.Parse(Head1.AZUKARI);
				// kinsen is the cash minus the slip amount with tax always included, e.g. 5,000
				// against 4,860 gives 140; a negative value means less was paid than owed and
				// feeds the unpaid check below.
				kinsen = azukari - (kingaku - nebiki - waribiki + zei);
				if ((azukari != 0) || (kinsen > 0))
				{
					vprn.EscpKanjiMode(Out);
					sl =sb.Length;
					sb.Remove(0, sl);
					sb.Append("      ");
					if (azukari != 0)
					{
						sl = azukari.ToString("#,###,###").Length;
						str = ("         " + azukari.ToString("#,###,###")).Substring(sl+1);
						sb.Append(" 現金" + str);
					}
					else
					{
						sb.Append("             ");
					}

					if (kinsen > 0)
					{
						sl = kinsen.ToString("#,###,###").Length;
						str = ("         " + kinsen.ToString("#,###,###")).Substring(sl+1);

						// A negative total labels the surplus a refund; since total stays 0 in
						// hidden mode, the label there is always 釣銭.
						if(total<0)
						{
							sb.Append(" 返金" + str);
						}else{
							sb.Append(" 釣銭" + str);
						}
					}
					else
					{
						sb.Append("");
					}
					vprn.UTF8ToSJIS(Out, sb.ToString());
					vprn.EscpKanjiOff(Out);
					Out.Write((byte)'\n');
				}

				//前残＋伝票金額−入金額額
				int remainder=0;
				int remain2=0;
				// remainder takes this slip's amount off the client's running balance and remain2
				// keeps it, e.g. Zenkai 10,000, Uriage 4,860, Nyukin 0 and a 4,860 slip give
				// 10,000 and 14,860.
				if(zei != 0 && UtizeiDisp == 0)
				{
					remainder = Zenkai+Uriage-Nyukin-(kingaku-nebiki-waribiki+zei);
					remain2 = Zenkai+Uriage-Nyukin;
				}
				else
				{
					remainder = Zenkai+Uriage-Nyukin-(kingaku-nebiki-waribiki);
					remain2 = Zenkai+Uriage-Nyukin;
				}

				// && binds tighter than ||, so the notice prints on an underpayment when ZanDisp
				// is 0, or when the remaining balance is not positive.
				if(kinsen<0 && ZanDisp==0 || kinsen<0 && remainder <= 0)
				{
					vprn.EscpKanjiMode(Out);
					sl =sb.Length;
					sb.Remove(0, sl);
					sb.Append("      ");
					sb.Append(" 未収伝票です");
					vprn.UTF8ToSJIS(Out, sb.ToString());
					vprn.EscpKanjiOff(Out);
					Out.Write((byte)'\n');
				}

				//新規ZAN_DISP

				//残高が0より大きい場合に表示する
				if(this.ZanDisp==1 &&remainder > 0)
				{
					vprn.EscpKanjiMode(Out);
					sl =sb.Length;
					sb.Remove(0, sl);
					sb.Append("      ");
					sb.Append("             ");
					// The "#,###,##0" format keeps a 0 visible, which matters for remain2 since
					// only remainder is checked to be positive.
					sl = remainder.ToString("#,###,##0").Length;
					str = ("         " + remainder.ToString("#,###,##0")).Substring(sl+1);
					sb.Append(" 前残" + str);
					vprn.UTF8ToSJIS(Out, sb.ToString());
					vprn.EscpKanjiOff(Out);
					Out.Write((byte)'\n');

					vprn.EscpKanjiMode(Out);
					sl =sb.Length;
					sb.Remove(0, sl);
					sb.Append("      ");
					sb.Append("             ");
					sl = remain2.ToString("#,###,##0").Length;
					str = ("         " + remain2.ToString("#,###,##0")).Substring(sl+1);
					sb.Append(" 新残" + str);
					vprn.UTF8ToSJIS(Out, sb.ToString());
					vprn.EscpKanjiOff(Out);
					Out.Write((byte)'\n');
								
				}			

				sl =sb.Length;
				sb.Remove(0, sl);
				sb.Append("--------------------------------");
				vprn.UTF8ToSJIS(Out, sb.ToString());
				Out.Write((byte)'\n');


				if (Denpyo == 3)
				{
					// Copy 3's footer shows when the items were received, with the hour only when
					// UKEJI is nonzero, e.g. "14時頃".
					if (!Head1.UKEBI.Equals("00000000"))
					{
						vprn.EscpKanjiMode(Out);
						sl =sb.Length;
						sb.Remove(0, sl);
						sb.Append(Head1.UKEBI.Substring(0, 4) + "年" + Head1.UKEBI.Substring(4, 2) + "月" + Head1.UKEBI.Substring(6, 2) + "日 ");
						if (!Head1.UKEJI.Equals("000000"))
						{
							sb.Append(Head1.UKEJI.Substring(0, 2) + "時頃 ");
						}
						sb.Append("お預かり");
						vprn.UTF8ToSJIS(Out, sb.ToString());
						vprn.EscpKanjiOff(Out);
						Out.Write((byte)'\n');
					}
				}
				else
				{
					//訪問予定日
					if (!Head1.YOTEIBI.Equals("00000000")&&YoteiDisp==0)
					{
						// Copies 1 and 2 show the scheduled visit date instead, when it is set and
						// YoteiDisp is 0.
						vprn.EscpKanjiMode(Out);
						sl =sb.Length;
						sb.Remove(0, sl);
						sb.Append(Head1.YOTEIBI.Substring(0, 4) + "年" + Head1.YOTEIBI.Substring(4, 2) + "月" + Head1.YOTEIBI.Substring(6, 2) + "日 ");
						if (!Head1.YOTEIJI.Equals("000000"))
						{
							sb.Append(Head1.YOTEIJI.Substring(0, 2) + "時頃 ");
						}
						sb.Append("訪問予定");
						vprn.UTF8ToSJIS(Out, sb.ToString());
						vprn.EscpKanjiOff(Out);
						Out.Write((byte)'\n');
					}
				}
				//担当
				vprn.EscpKanjiMode(Out);
				sl =sb.Length;
				sb.Remove(0, sl);

				sb.Append("担当：" + this.TantoName);
				vprn.UTF8ToSJIS(Out, sb.ToString());
				vprn.EscpKanjiOff(Out);
				Out.Write((byte)'\n');

				//メモ
				for (i=0;i<Memo.Count;i++)
				{
					vprn.EscpKanjiMode(Out);
					sl =sb.Length;
					sb.Remove(0, sl);
					sb.Append(Memo[i]);
					vprn.UTF8ToSJIS(Out, sb.ToString());
					vprn.EscpKanjiOff(Out);
					Out.Write((byte)'\n');
				}
				// Four line feeds and a form feed end the copy so the paper advances past the memo
				// lines.
				Out.Write((byte)'\n');
				Out.Write((byte)'\n');
				Out.Write((byte)'\n');
				Out.Write((byte)'\n');
				Out.Write((byte)0x0c);			//ページ排出

				// Closing flushes the file before DenpyoPrint sends it.
				Out.Close();
				return true;
			}
			catch (Exception e) 
			{
				// Closes the file when writing fails partway, so the next print can recreate it.
				try
				{
					if (Out != null)
					{
						Out.Close();
					}
				}
				catch
				{
					;
				}
				MessageBox.Show(e.Message, "エラー[PrintJob2]");
				return false;
			}
		}
	}
}
