/*
 * Loads and saves settings as small UTF-8 text files holding one value per CRLF-terminated line,
 * keeping the values in public fields. GetPath reads the data folder from a file in a fixed
 * program folder; the other methods take a folder argument Path and append a file name such as
 * /env.ini or /route.txt to it. Each reader first sets a default, then overwrites it from the file
 * and swallows any error, so a missing or malformed file leaves defaults or partly loaded values.
 * Each writer recreates its file with FileMode.Create and also ignores errors. Reader and writer
 * pairs share a line order, so they must change together.
 */
using System.Collections;
using System.IO;
using System.Text;

namespace com
{
	/// <summary>
	/// クリーニング外交用IniFile処理
	/// </summary>
	public class IniLib
	{
		public int RouteNo;					//担当地区のCODE
		public int TantoNo;					//担当者のCODE
		public int StandNo;					//定番のCODE
		/// <summary>
		/// DenNo and TagNo are loaded by DenNoRead and TagNoRead and saved by DenNoWrite and
		/// TagNoWrite; nothing in this class increments them.
		/// </summary>
		public int DenNo;					//伝票番号
		public int TagNo;					//ﾀｸﾞ番号
		public int Interface;				//ｲﾝﾀｰﾌｪｰｽ
		public int TankaDisp;				//単価表示
		public int Denpyo1;					//預かり伝票発行
		public int Denpyo2;					//店頭用控え発行
		public int Denpyo3;					//口分伝票発行
		public int ZeiHasu;					//消費税端数
		public int WaribikiHoho;			//割引方法
		public int PointSiyo;				//ポイント使用
		public int Ryoritu;					//料率
		public int UtizeiDisp;				//内税表示
		public int YoteiDisp;				//予定日表示
		/// <summary>
		/// EnvRead defaults this to 6; PrintLib.BlueToothOut turns 0 to 9 into a port name from
		/// com0: to com9:.
		/// </summary>
		public int ComX;					//通信ポート
		public int NebikiHoho;				//値引方法
		public int Dengon;					//伝言表示
		public int GenkinInit;				//現金支払初期値表示
		public int Turisen;					//釣銭線表示
		public int NyukinNebiki;			//入値値引問合
		public int ZanDisp;					//残高表示
		public int TagPrint;				//タグ印字
		public int NebikiFuka;				//値引不可
		public int WaribikiHasu;			//割引端数
		/// <summary>
		/// EnvRead defaults this to 5 when env.ini has no line for it.
		/// </summary>
		public int Zeiritu;					//税率
		public string RouteName;			//担当地区の名称
		public string TantoName;			//担当者の名称
		public string StandName;			//定番の名称
		/// <summary>
		/// Filled by Corp2Open with one string per line of corp2.txt, in file order.
		/// </summary>
		public ArrayList Corp2 = new ArrayList();			//ブランド
		public string ExchIP;				//データ交信相手ＩＰ　アドレス
		public string ExchPort;				//データ交信相手ポート番号
		public string KizuName;			//傷部分称
		public string SimiName;			//しみ部分称
		public string BotanName;			//ボタン部分称
		public string Pw;					//パスワード

		//パス格納用iniのﾊﾟｽ
		private string DataPathini_ = "/datapath.ini";
		/// <summary>
		/// Each name begins with a slash because it is appended to a folder with no separator, e.g.
		/// a Path of "/Storage Card/CleanData" plus "/env.ini" gives "/Storage
		/// Card/CleanData/env.ini".
		/// </summary>
		private string ExchPathini_ = "/exchpath.ini";
		private string DenNoini_ = "/denno.ini";
		private string TagNoini_ = "/tagno.ini";
		private string Envini_ = "/env.ini";
		private string ExchHostini_ = "/exchhost.ini";
		private string Meisyoini_ = "/meisyo.ini";
		private string Pwini_ = "/pw.ini";

		//データ パス取得
		public string GetPath()
		{
			// Returned when datapath.ini cannot be opened; this file lives in the fixed program
			// folder, not in a data folder.
			string Path = "/Storage Card/CleanData";

			try{
				StreamReader sr = new StreamReader("/Program Files/SeltezaGaiko" + DataPathini_, Encoding.UTF8);
				// If the file is empty, ReadLine returns null and the method returns null rather
				// than the fallback.
				Path = sr.ReadLine();
				sr.Close();
			}catch{
			}

			return Path;
		}

		//データ パス書込
		public void SetPath(string Path)
		{
			try{
				// FileMode.Create truncates any earlier content, and the trailing CR LF ends the
				// line that GetPath reads back.
				FileStream fs = new FileStream("/Program Files/SeltezaGaiko" + DataPathini_, FileMode.Create, FileAccess.Write, FileShare.None);
				fs.Write(Encoding.UTF8.GetBytes(Path), 0, Encoding.UTF8.GetBytes(Path).Length);
				fs.WriteByte(0x0D);
				fs.WriteByte(0x0A);
				fs.Close();
			}catch{
			}
		}

		//データ交換パス取得
		public string GetExchPath(string Path)
		{
			string ExchPath = "\\server\\path";
			try{
				// Unlike datapath.ini, exchpath.ini is looked up in the folder passed as Path.
				StreamReader sr = new StreamReader(Path + ExchPathini_, Encoding.UTF8);
				ExchPath = sr.ReadLine();
				sr.Close();
			}catch{
			}

			return ExchPath;
		}

		//データ交換パス書込
		public void SetExchPath(string Path, string ExchPath)
		{
			try{
				FileStream fs = new FileStream(Path + ExchPathini_, FileMode.Create, FileAccess.Write, FileShare.None);
				fs.Write(Encoding.UTF8.GetBytes(ExchPath), 0, Encoding.UTF8.GetBytes(ExchPath).Length);
				fs.WriteByte(0x0D);
				fs.WriteByte(0x0A);
				fs.Close();
			}catch{
			}
		}

		//通信相手ホスト情報取得
		public void GetExchHost(string Path)
		{
			// These defaults stay in place only if exchhost.ini cannot be opened.
			ExchIP = "localhost";
			ExchPort = "2001";
			try{
				StreamReader sr = new StreamReader(Path + ExchHostini_, Encoding.UTF8);
				ExchIP = sr.ReadLine();
				// Line one is the host and line two the port, both kept as text; a file with one
				// line sets ExchPort to null.
				ExchPort = sr.ReadLine();
				sr.Close();
			}catch{
			}
		}

		//通信相手ホスト情報書込
		public void SetExchHost(string Path)
		{
			try{
				FileStream fs = new FileStream(Path + ExchHostini_, FileMode.Create, FileAccess.Write, FileShare.None);
				// Writes ExchIP, then ExchPort, in the order GetExchHost reads them back. A null
				// field throws after the file has been truncated, and the error is swallowed.
				fs.Write(Encoding.UTF8.GetBytes(ExchIP), 0, Encoding.UTF8.GetBytes(ExchIP).Length);
				fs.WriteByte(0x0D);
				fs.WriteByte(0x0A);
				fs.Write(Encoding.UTF8.GetBytes(ExchPort), 0, Encoding.UTF8.GetBytes(ExchPort).Length);
				fs.WriteByte(0x0D);
				fs.WriteByte(0x0A);
				fs.Close();
			}catch{
			}
		}

		//伝票番号書込
		public void DenNoWrite(string Path)
		{
			try{
				FileStream fs = new FileStream(Path + DenNoini_, FileMode.Create, FileAccess.Write, FileShare.None);
				// Stores the number as decimal text, the form DenNoRead parses back, e.g. 42
				// becomes the line "42".
				fs.Write(Encoding.UTF8.GetBytes(DenNo.ToString()), 0, Encoding.UTF8.GetBytes(DenNo.ToString()).Length);
				fs.WriteByte(0x0D);
				fs.WriteByte(0x0A);
				fs.Close();
			}catch{
			}
		}

		//タグ番号書込
		public void TagNoWrite(string Path)
		{
			try{
				FileStream fs = new FileStream(Path + TagNoini_, FileMode.Create, FileAccess.Write, FileShare.None);
				// Same format as DenNoWrite: one decimal line that TagNoRead parses back.
				fs.Write(Encoding.UTF8.GetBytes(TagNo.ToString()), 0, Encoding.UTF8.GetBytes(TagNo.ToString()).Length);
				fs.WriteByte(0x0D);
				fs.WriteByte(0x0A);
				fs.Close();
			}catch{
			}
		}

		//設定書込
		public void EnvWrite(string Path)
		{
			try{
				FileStream fs = new FileStream(Path + Envini_, FileMode.Create, FileAccess.Write, FileShare.None);
				// Writes 22 settings, one per line, from Interface to Zeiritu. This order is the
				// file format and must match EnvRead line for line.
				fs.Write(Encoding.UTF8.GetBytes(Interface.ToString()), 0, Encoding.UTF8.GetBytes(Interface.ToString()).Length);
				fs.WriteByte(0x0D);
				fs.WriteByte(0x0A);
				fs.Write(Encoding.UTF8.GetBytes(TankaDisp.ToString()), 0, Encoding.UTF8.GetBytes(TankaDisp.ToString()).Length);
				fs.WriteByte(0x0D);
				fs.WriteByte(0x0A);
				fs.Write(Encoding.UTF8.GetBytes(Denpyo1.ToString()), 0, Encoding.UTF8.GetBytes(Denpyo1.ToString()).Length);
				fs.WriteByte(0x0D);
				fs.WriteByte(0x0A);
				fs.Write(Encoding.UTF8.GetBytes(Denpyo2.ToString()), 0, Encoding.UTF8.GetBytes(Denpyo2.ToString()).Length);
				fs.WriteByte(0x0D);
				fs.WriteByte(0x0A);
				fs.Write(Encoding.UTF8.GetBytes(Denpyo3.ToString()), 0, Encoding.UTF8.GetBytes(Denpyo3.ToString()).Length);
				fs.WriteByte(0x0D);
				fs.WriteByte(0x0A);
				fs.Write(Encoding.UTF8.GetBytes(ZeiHasu.ToString()), 0, Encoding.UTF8.GetBytes(ZeiHasu.ToString()).Length);
				fs.WriteByte(0x0D);
				fs.WriteByte(0x0A);
				fs.Write(Encoding.UTF8.GetBytes(WaribikiHoho.ToString()), 0, Encoding.UTF8.GetBytes(WaribikiHoho.ToString()).Length);
				fs.WriteByte(0x0D);
				fs.WriteByte(0x0A);
				fs.Write(Encoding.UTF8.GetBytes(PointSiyo.ToString()), 0, Encoding.UTF8.GetBytes(PointSiyo.ToString()).Length);
				fs.WriteByte(0x0D);
				fs.WriteByte(0x0A);
				fs.Write(Encoding.UTF8.GetBytes(Ryoritu.ToString()), 0, Encoding.UTF8.GetBytes(Ryoritu.ToString()).Length);
				fs.WriteByte(0x0D);
				fs.WriteByte(0x0A);
				fs.Write(Encoding.UTF8.GetBytes(UtizeiDisp.ToString()), 0, Encoding.UTF8.GetBytes(UtizeiDisp.ToString()).Length);
				fs.WriteByte(0x0D);
				fs.WriteByte(0x0A);
				fs.Write(Encoding.UTF8.GetBytes(YoteiDisp.ToString()), 0, Encoding.UTF8.GetBytes(YoteiDisp.ToString()).Length);
				fs.WriteByte(0x0D);
				fs.WriteByte(0x0A);
				fs.Write(Encoding.UTF8.GetBytes(ComX.ToString()), 0, Encoding.UTF8.GetBytes(ComX.ToString()).Length);
				fs.WriteByte(0x0D);
				fs.WriteByte(0x0A);
				fs.Write(Encoding.UTF8.GetBytes(NebikiHoho.ToString()), 0, Encoding.UTF8.GetBytes(NebikiHoho.ToString()).Length);
				fs.WriteByte(0x0D);
				fs.WriteByte(0x0A);
				fs.Write(Encoding.UTF8.GetBytes(Dengon.ToString()), 0, Encoding.UTF8.GetBytes(Dengon.ToString()).Length);
				fs.WriteByte(0x0D);
				fs.WriteByte(0x0A);
				fs.Write(Encoding.UTF8.GetBytes(GenkinInit.ToString()), 0, Encoding.UTF8.GetBytes(GenkinInit.ToString()).Length);
				fs.WriteByte(0x0D);
				fs.WriteByte(0x0A);
				fs.Write(Encoding.UTF8.GetBytes(Turisen.ToString()), 0, Encoding.UTF8.GetBytes(Turisen.ToString()).Length);
				fs.WriteByte(0x0D);
				fs.WriteByte(0x0A);
				fs.Write(Encoding.UTF8.GetBytes(NyukinNebiki.ToString()), 0, Encoding.UTF8.GetBytes(NyukinNebiki.ToString()).Length);
				fs.WriteByte(0x0D);
				fs.WriteByte(0x0A);
				fs.Write(Encoding.UTF8.GetBytes(ZanDisp.ToString()), 0, Encoding.UTF8.GetBytes(ZanDisp.ToString()).Length);
				fs.WriteByte(0x0D);
				fs.WriteByte(0x0A);
				fs.Write(Encoding.UTF8.GetBytes(TagPrint.ToString()), 0, Encoding.UTF8.GetBytes(TagPrint.ToString()).Length);
				fs.WriteByte(0x0D);
				fs.WriteByte(0x0A);
				fs.Write(Encoding.UTF8.GetBytes(NebikiFuka.ToString()), 0, Encoding.UTF8.GetBytes(NebikiFuka.ToString()).Length);
				fs.WriteByte(0x0D);
				fs.WriteByte(0x0A);
				fs.Write(Encoding.UTF8.GetBytes(WaribikiHasu.ToString()), 0, Encoding.UTF8.GetBytes(WaribikiHasu.ToString()).Length);
				fs.WriteByte(0x0D);
				fs.WriteByte(0x0A);
				// Zeiritu is the last line. EnvRead keeps defaults for lines a shorter file lacks,
				// so a new setting can be appended at the end of both methods without breaking
				// existing files.
				fs.Write(Encoding.UTF8.GetBytes(Zeiritu.ToString()), 0, Encoding.UTF8.GetBytes(Zeiritu.ToString()).Length);
				fs.WriteByte(0x0D);
				fs.WriteByte(0x0A);
				fs.Close();
			}catch{
			}			
		}


		//地区読込（現在設定されている地区）
		public void NowRouteRead(string Path)
		{
			// Kept when route.txt is missing or empty, or when its first line cannot be split and
			// parsed.
			RouteNo = 1;
			RouteName = "";
			try{
				string recBuf;
				StreamReader sr = new StreamReader(Path + "/route.txt", Encoding.UTF8);
				if ((recBuf = sr.ReadLine()) != null){
					// Only the first line is used: two characters of code, then the name, e.g.
					// "03North" gives RouteNo 3 and RouteName "North". A line that is too short,
					// or whose first two characters are not a number, throws before either field
					// changes.
					RouteNo = int.Parse(recBuf.Substring(0, 2));
					RouteName = recBuf.Substring(2);
				}
				sr.Close();
			}catch{
			}
		}

		//担当者読込（現在設定されている担当者）
		public void NowTantoRead(string Path)
		{
			TantoNo = 1;
			TantoName = "";
			try{
				string recBuf;
				StreamReader sr = new StreamReader(Path + "/tanto.txt", Encoding.UTF8);
				if ((recBuf = sr.ReadLine()) != null){
					// tanto.txt uses the same layout as route.txt: a two-character code followed
					// by the name, first line only.
					TantoNo = int.Parse(recBuf.Substring(0, 2));
					TantoName = recBuf.Substring(2);
				}
				sr.Close();
			}catch{
			}
		}

		//定番読込（現在設定されている定番）
		public void NowStandRead(string Path)
		{
			StandNo = 1;
			StandName = "";
			try{
				string recBuf;
				StreamReader sr = new StreamReader(Path + "/stand.txt", Encoding.UTF8);
				if ((recBuf = sr.ReadLine()) != null){
					// stand.txt uses the same two-character code plus name layout, first line
					// only.
					StandNo = int.Parse(recBuf.Substring(0, 2));
					StandName = recBuf.Substring(2);
				}
				sr.Close();
			}catch{
			}
		}

		//伝票番号読込（続番）
		public void DenNoRead(string Path)
		{
			// Stays 1 when denno.ini is missing or empty, or when its line is not a whole number.
			DenNo = 1;
			try{
				string recBuf;
				StreamReader sr = new StreamReader(Path + DenNoini_, Encoding.UTF8);
				if ((recBuf = sr.ReadLine()) != null){
					// The whole line must parse as an int; ReadLine has already removed the CR LF.
					DenNo = int.Parse(recBuf);
				}
				sr.Close();
			}catch{
			}
		}

		//タグ番号読込（続番）
		public void TagNoRead(string Path)
		{
			// Stays 1 when tagno.ini is missing or empty, or when its line does not parse.
			TagNo = 1;
			try{
				string recBuf;
				StreamReader sr = new StreamReader(Path + TagNoini_, Encoding.UTF8);
				if ((recBuf = sr.ReadLine()) != null){
					TagNo = int.Parse(recBuf);
				}
				sr.Close();
			}catch{
			}
		}

		//設定読込
		public void EnvRead(string Path)
		{
			// All 22 defaults are set before the file is opened, so any setting without a line
			// keeps its default.
			Interface = 1;
			TankaDisp = 0;
			Denpyo1 = 1;
			Denpyo2 = 0;
			Denpyo3 = 0;
			ZeiHasu = 0;
			WaribikiHoho = 0;
			PointSiyo = 0;
			Ryoritu = 0;
			UtizeiDisp = 0;
			YoteiDisp = 0;
			ComX = 6;
			NebikiHoho = 0;
			Dengon = 0;
			GenkinInit = 0;
			Turisen = 0;
			NyukinNebiki = 0;
			ZanDisp = 0;
			TagPrint = 0;
			NebikiFuka = 0;
			WaribikiHasu = 0;
			Zeiritu = 5;
			// Declared outside the try so that the catch can close the reader when a line fails to
			// parse.
			StreamReader sr = null;
			try{
				string recBuf;
				sr = new StreamReader(Path + Envini_, Encoding.UTF8);
				if ((recBuf = sr.ReadLine()) != null){
					// Line N fills the Nth field in this fixed order. The first line that fails
					// int.Parse stops the reading, so that field and every later one keep their
					// defaults while earlier ones keep the parsed values.
					Interface = int.Parse(recBuf);
				}
				if ((recBuf = sr.ReadLine()) != null){
					TankaDisp = int.Parse(recBuf);
				}
				if ((recBuf = sr.ReadLine()) != null){
					Denpyo1 = int.Parse(recBuf);
				}
				if ((recBuf = sr.ReadLine()) != null){
					Denpyo2 = int.Parse(recBuf);
				}
				if ((recBuf = sr.ReadLine()) != null){
					Denpyo3 = int.Parse(recBuf);
				}
				if ((recBuf = sr.ReadLine()) != null){
					ZeiHasu = int.Parse(recBuf);
				}
				if ((recBuf = sr.ReadLine()) != null){
					WaribikiHoho = int.Parse(recBuf);
				}
				if ((recBuf = sr.ReadLine()) != null){
					PointSiyo = int.Parse(recBuf);
				}
				if ((recBuf = sr.ReadLine()) != null){
					Ryoritu = int.Parse(recBuf);
				}
				if ((recBuf = sr.ReadLine()) != null){
					UtizeiDisp = int.Parse(recBuf);
				}
				if ((recBuf = sr.ReadLine()) != null){
					YoteiDisp = int.Parse(recBuf);
				}
				if ((recBuf = sr.ReadLine()) != null){
					// ComX is the twelfth line of env.ini.
					ComX = int.Parse(recBuf);
				}
				if ((recBuf = sr.ReadLine()) != null){
					NebikiHoho = int.Parse(recBuf);
				}
				if ((recBuf = sr.ReadLine()) != null){
					Dengon = int.Parse(recBuf);
				}
				if ((recBuf = sr.ReadLine()) != null){
					GenkinInit = int.Parse(recBuf);
				}
				if ((recBuf = sr.ReadLine()) != null){
					Turisen = int.Parse(recBuf);
				}
				if ((recBuf = sr.ReadLine()) != null){
					NyukinNebiki = int.Parse(recBuf);
				}
				if ((recBuf = sr.ReadLine()) != null){
					ZanDisp = int.Parse(recBuf);
				}
				if ((recBuf = sr.ReadLine()) != null){
					TagPrint = int.Parse(recBuf);
				}
				if ((recBuf = sr.ReadLine()) != null){
					NebikiFuka = int.Parse(recBuf);
				}
				if ((recBuf = sr.ReadLine()) != null){
					WaribikiHasu = int.Parse(recBuf);
				}
				if ((recBuf = sr.ReadLine()) != null){
					// The twenty-second and final line; any lines after it are ignored.
					Zeiritu = int.Parse(recBuf);
				}
				sr.Close();
			}catch{
				if (sr != null) sr.Close();
			}						
		}

		//ブランド読込（現在設定されているブランド）
		public void Corp2Open(string Path)
		{
			// Cleared first, so repeated calls do not pile up entries and a missing file leaves
			// the list empty.
			Corp2.Clear();
			try{
				string recBuf;
				StreamReader sr = new StreamReader(Path + "/corp2.txt", Encoding.UTF8);
				// Every line, empty ones included, becomes one entry; an error partway through
				// keeps the entries read so far.
				while ((recBuf = sr.ReadLine()) != null){
					Corp2.Add(recBuf);
				}
				sr.Close();
			}catch{
			}
		}

		//名称取得
		public void GetMeisyo(string Path)
		{
			// These defaults survive only if meisyo.ini cannot be opened.
			KizuName = "キズ";
			SimiName = "シミ";
			BotanName = "ボタン";

			try{
				StreamReader sr = new StreamReader(Path + Meisyoini_, Encoding.UTF8);
				// Three lines in fixed order; a file with fewer lines sets the missing names to
				// null instead of keeping the defaults.
				KizuName = sr.ReadLine();
				SimiName = sr.ReadLine();
				BotanName = sr.ReadLine();
				sr.Close();
			}catch{
			}

		}

		//部位名称書込
		public void SetMeisyo(string Path)
		{
			try{
				FileStream fs = new FileStream(Path + Meisyoini_, FileMode.Create, FileAccess.Write, FileShare.None);
				// Writes the three names in the order GetMeisyo reads them back.
				fs.Write(Encoding.UTF8.GetBytes(KizuName), 0, Encoding.UTF8.GetBytes(KizuName).Length);
				fs.WriteByte(0x0D);
				fs.WriteByte(0x0A);
				fs.Write(Encoding.UTF8.GetBytes(SimiName), 0, Encoding.UTF8.GetBytes(SimiName).Length);
				fs.WriteByte(0x0D);
				fs.WriteByte(0x0A);
				fs.Write(Encoding.UTF8.GetBytes(BotanName), 0, Encoding.UTF8.GetBytes(BotanName).Length);
				fs.WriteByte(0x0D);
				fs.WriteByte(0x0A);
				fs.Close();
			}catch{
			}
		}

		//パスワード取得
		public void GetPw(string Path)
		{
			Pw = "";

			try{
				StreamReader sr = new StreamReader(Path + Pwini_, Encoding.UTF8);
				// An empty pw.ini yields null rather than the empty default.
				Pw = sr.ReadLine();
				sr.Close();
			}catch{
			}

		}

		//パスワード書込
		public void SetPw(string Path)
		{
			try{
				FileStream fs = new FileStream(Path + Pwini_, FileMode.Create, FileAccess.Write, FileShare.None);
				fs.Write(Encoding.UTF8.GetBytes(Pw), 0, Encoding.UTF8.GetBytes(Pw).Length);
				fs.WriteByte(0x0D);
				fs.WriteByte(0x0A);
				fs.Close();
			}catch{
			}
		}



	}
}
