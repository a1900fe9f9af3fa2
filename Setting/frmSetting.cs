/*
 * A Windows Forms dialog that edits one item record, Dtal1: colour and pattern, quantity, unit
 * price, amount, due date and several on/off flags. The constructor reads settings and display
 * names, then resets Dtal1. Load calls disp, which fills the labels from Dtal1, loads four store
 * prices from wash.txt and a client price from tanka.txt into the shared Tanka array. The
 * right-hand 3×6 grid is drawn by vgSet_Paint into a bitmap that plSet_Resize creates, and
 * plSet_MouseUp maps taps back onto that same grid. The OK handler may write the client price back
 * to tanka.txt, and every closing button leaves "ok", "can" or "del" in Ret for the caller.
 */
namespace Setting
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.IO;
	using com;
	
	public class frmSetting : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Button buttonTag;
		private System.Windows.Forms.Button buttonSuu;
		private System.Windows.Forms.Button buttonTan;
		private System.Windows.Forms.Button buttonKin;
		private System.Windows.Forms.Button buttonYotei;
		private System.Windows.Forms.Button buttonDel;
		private System.Windows.Forms.Panel plBottom;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCan;
		private System.Windows.Forms.Panel plTop;
		private System.Windows.Forms.Panel plFill;
		private System.Windows.Forms.Panel plSet;
		private System.Windows.Forms.Panel plLeft;
		private System.Windows.Forms.Button buttonIroGara;
		private System.Windows.Forms.Label label_Kin;
		private System.Windows.Forms.Label label_Tan;
		private System.Windows.Forms.Label label_Suu;
		private System.Windows.Forms.Label label_Tag;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;

		/// <summary>
		/// Holds the Graphics of the current plTop paint event and is only meaningful during that
		/// call.
		/// </summary>
		private Graphics gTop		;
		/// <summary>
		/// Off-screen bitmap the size of plSet, replaced on every plSet resize; vgSet draws into it
		/// and plSet_Paint copies it to the screen.
		/// </summary>
		private Image offImgSet		= null;
		private Graphics vgSet		= null;
		private Graphics gSet		= null;
		private int windowWidth		= 0;
		private int windowHeight	= 0;
		/// <summary>
		/// Size of one grid cell, set in plSet_Resize; plTop_Paint also uses it to place its text
		/// columns, and plSet_MouseUp divides by it.
		/// </summary>
		private int iWidth			= 0;
		private int iHeight			= 0;
				
		/// <summary>
		/// Point size for text drawn by both paint routines; frmSetting_Resize switches it between
		/// 9 and 11.
		/// </summary>
		private int iFont			= 9;

		/// <summary>
		/// Controls whether the delete button is visible and whether cancelling reports "can" or
		/// "del".
		/// </summary>
		public bool UpdateFlg		= false;
		/// <summary>
		/// Left empty unless one of the bottom buttons or menu items closed the form.
		/// </summary>
		public string Ret			= "";
		/// <summary>
		/// Folder from the ini settings; client.txt, wash.txt and tanka.txt are all opened under
		/// it.
		/// </summary>
		private string Path;
		/// <summary>
		/// Five price strings compared with int.Parse, so their widths may differ; index i matches
		/// price type i+1 and grid cell 9+i.
		/// </summary>
		private string [] Tanka;
		/// <summary>
		/// When nonzero, lowering the unit price or amount below its previous value is refused, and
		/// the client price is not written back on OK.
		/// </summary>
		private int NebikiFuka;
	
		/// <summary>
		/// Labels for the three top-row grid cells, loaded once in init.
		/// </summary>
		private string KizuName;
		private string SimiName;
		private string BotanName;

		/// <summary>
		/// Pixel inset of text from a cell's or panel's top-left corner.
		/// </summary>
		const int mx = 2;
		const int my = 2;

		/// <summary>
		/// The record being edited; its fields are fixed-width digit strings that handlers read
		/// with int.Parse and write back with zero-padded formats.
		/// </summary>
		public Dtal Dtal1 = new Dtal();
		
		/// <summary>
		/// Display names for the current colour and pattern numbers; blank names are left out of
		/// the top panel text.
		/// </summary>
		private string Iro = "";
		private string Gara = "";
		
		public frmSetting()
		{
			// init touches no controls, so it can run before InitializeComponent creates them.
			this.init();
			// vgSet_Paint reads the three names and Dtal1 whenever plSet first resizes, so init
			// has to have set them before the controls exist.
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The menu items and the bottom buttons share the same OK and Cancel handlers, so both
		/// paths set Ret the same way.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.buttonDel = new System.Windows.Forms.Button();
			this.plBottom = new System.Windows.Forms.Panel();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCan = new System.Windows.Forms.Button();
			this.plTop = new System.Windows.Forms.Panel();
			this.plFill = new System.Windows.Forms.Panel();
			this.plSet = new System.Windows.Forms.Panel();
			this.plLeft = new System.Windows.Forms.Panel();
			this.label_Kin = new System.Windows.Forms.Label();
			this.label_Tan = new System.Windows.Forms.Label();
			this.label_Suu = new System.Windows.Forms.Label();
			this.label_Tag = new System.Windows.Forms.Label();
			this.buttonYotei = new System.Windows.Forms.Button();
			this.buttonKin = new System.Windows.Forms.Button();
			this.buttonTan = new System.Windows.Forms.Button();
			this.buttonSuu = new System.Windows.Forms.Button();
			this.buttonTag = new System.Windows.Forms.Button();
			this.buttonIroGara = new System.Windows.Forms.Button();
			this.plBottom.SuspendLayout();
			this.plFill.SuspendLayout();
			this.plLeft.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "中止";
			this.menuItem1.Click += new System.EventHandler(this.buttonCan_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "確定";
			this.menuItem2.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonDel
			// 
			this.buttonDel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonDel.Location = new System.Drawing.Point(153, 3);
			this.buttonDel.Name = "buttonDel";
			this.buttonDel.Size = new System.Drawing.Size(55, 32);
			this.buttonDel.TabIndex = 2;
			this.buttonDel.TabStop = false;
			this.buttonDel.Text = "削除";
			this.buttonDel.Click += new System.EventHandler(this.buttonDel_Click);
			// 
			// plBottom
			// 
			this.plBottom.Controls.Add(this.buttonDel);
			this.plBottom.Controls.Add(this.buttonOk);
			this.plBottom.Controls.Add(this.buttonCan);
			this.plBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.plBottom.Location = new System.Drawing.Point(0, 228);
			this.plBottom.Name = "plBottom";
			this.plBottom.Size = new System.Drawing.Size(240, 40);
			// 
			// buttonOk
			// 
			this.buttonOk.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonOk.Location = new System.Drawing.Point(92, 3);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(55, 32);
			this.buttonOk.TabIndex = 0;
			this.buttonOk.TabStop = false;
			this.buttonOk.Text = "確定";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonCan
			// 
			this.buttonCan.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonCan.Location = new System.Drawing.Point(31, 3);
			this.buttonCan.Name = "buttonCan";
			this.buttonCan.Size = new System.Drawing.Size(55, 32);
			this.buttonCan.TabIndex = 1;
			this.buttonCan.TabStop = false;
			this.buttonCan.Text = "中止";
			this.buttonCan.Click += new System.EventHandler(this.buttonCan_Click);
			// 
			// plTop
			// 
			this.plTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.plTop.Location = new System.Drawing.Point(0, 0);
			this.plTop.Name = "plTop";
			this.plTop.Size = new System.Drawing.Size(240, 40);
			this.plTop.Paint += new System.Windows.Forms.PaintEventHandler(this.plTop_Paint);
			// 
			// plFill
			// 
			this.plFill.Controls.Add(this.plSet);
			this.plFill.Controls.Add(this.plLeft);
			this.plFill.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plFill.Location = new System.Drawing.Point(0, 40);
			this.plFill.Name = "plFill";
			this.plFill.Size = new System.Drawing.Size(240, 188);
			// 
			// plSet
			// 
			this.plSet.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plSet.Location = new System.Drawing.Point(123, 0);
			this.plSet.Name = "plSet";
			this.plSet.Size = new System.Drawing.Size(117, 188);
			this.plSet.Resize += new System.EventHandler(this.plSet_Resize);
			this.plSet.Paint += new System.Windows.Forms.PaintEventHandler(this.plSet_Paint);
			this.plSet.MouseUp += new System.Windows.Forms.MouseEventHandler(this.plSet_MouseUp);
			// 
			// plLeft
			// 
			this.plLeft.Controls.Add(this.label_Kin);
			this.plLeft.Controls.Add(this.label_Tan);
			this.plLeft.Controls.Add(this.label_Suu);
			this.plLeft.Controls.Add(this.label_Tag);
			this.plLeft.Controls.Add(this.buttonYotei);
			this.plLeft.Controls.Add(this.buttonKin);
			this.plLeft.Controls.Add(this.buttonTan);
			this.plLeft.Controls.Add(this.buttonSuu);
			this.plLeft.Controls.Add(this.buttonTag);
			this.plLeft.Controls.Add(this.buttonIroGara);
			this.plLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.plLeft.Location = new System.Drawing.Point(0, 0);
			this.plLeft.Name = "plLeft";
			this.plLeft.Size = new System.Drawing.Size(123, 188);
			// 
			// label_Kin
			// 
			this.label_Kin.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.label_Kin.Location = new System.Drawing.Point(65, 128);
			this.label_Kin.Name = "label_Kin";
			this.label_Kin.Size = new System.Drawing.Size(50, 20);
			this.label_Kin.Text = "label4";
			this.label_Kin.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_Tan
			// 
			this.label_Tan.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.label_Tan.Location = new System.Drawing.Point(65, 98);
			this.label_Tan.Name = "label_Tan";
			this.label_Tan.Size = new System.Drawing.Size(50, 20);
			this.label_Tan.Text = "label3";
			this.label_Tan.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_Suu
			// 
			this.label_Suu.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.label_Suu.Location = new System.Drawing.Point(65, 68);
			this.label_Suu.Name = "label_Suu";
			this.label_Suu.Size = new System.Drawing.Size(50, 20);
			this.label_Suu.Text = "label2";
			this.label_Suu.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label_Tag
			// 
			this.label_Tag.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.label_Tag.Location = new System.Drawing.Point(65, 38);
			this.label_Tag.Name = "label_Tag";
			this.label_Tag.Size = new System.Drawing.Size(50, 20);
			this.label_Tag.Text = "label1";
			this.label_Tag.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// buttonYotei
			// 
			this.buttonYotei.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonYotei.Location = new System.Drawing.Point(4, 153);
			this.buttonYotei.Name = "buttonYotei";
			this.buttonYotei.Size = new System.Drawing.Size(55, 25);
			this.buttonYotei.TabIndex = 5;
			this.buttonYotei.Text = "予定";
			this.buttonYotei.Click += new System.EventHandler(this.buttonYotei_Click);
			// 
			// buttonKin
			// 
			this.buttonKin.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonKin.Location = new System.Drawing.Point(4, 123);
			this.buttonKin.Name = "buttonKin";
			this.buttonKin.Size = new System.Drawing.Size(55, 25);
			this.buttonKin.TabIndex = 4;
			this.buttonKin.Text = "金額";
			this.buttonKin.Click += new System.EventHandler(this.buttonKin_Click);
			// 
			// buttonTan
			// 
			this.buttonTan.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonTan.Location = new System.Drawing.Point(4, 93);
			this.buttonTan.Name = "buttonTan";
			this.buttonTan.Size = new System.Drawing.Size(55, 25);
			this.buttonTan.TabIndex = 3;
			this.buttonTan.Text = "単価";
			this.buttonTan.Click += new System.EventHandler(this.buttonTan_Click);
			// 
			// buttonSuu
			// 
			this.buttonSuu.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonSuu.Location = new System.Drawing.Point(4, 63);
			this.buttonSuu.Name = "buttonSuu";
			this.buttonSuu.Size = new System.Drawing.Size(55, 25);
			this.buttonSuu.TabIndex = 2;
			this.buttonSuu.Text = "数量";
			this.buttonSuu.Click += new System.EventHandler(this.buttonSuu_Click);
			// 
			// buttonTag
			// 
			this.buttonTag.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonTag.Location = new System.Drawing.Point(4, 33);
			this.buttonTag.Name = "buttonTag";
			this.buttonTag.Size = new System.Drawing.Size(55, 25);
			this.buttonTag.TabIndex = 1;
			this.buttonTag.Text = "タグ";
			this.buttonTag.Click += new System.EventHandler(this.buttonTag_Click);
			// 
			// buttonIroGara
			// 
			this.buttonIroGara.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.buttonIroGara.Location = new System.Drawing.Point(4, 3);
			this.buttonIroGara.Name = "buttonIroGara";
			this.buttonIroGara.Size = new System.Drawing.Size(55, 25);
			this.buttonIroGara.TabIndex = 0;
			this.buttonIroGara.Text = "色柄";
			this.buttonIroGara.Click += new System.EventHandler(this.buttonIroGara_Click);
			// 
			// frmSetting
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.plFill);
			this.Controls.Add(this.plBottom);
			this.Controls.Add(this.plTop);
			this.Menu = this.mainMenu1;
			this.Name = "frmSetting";
			this.Text = "預り品設定";
			this.Resize += new System.EventHandler(this.frmSetting_Resize);
			this.Load += new System.EventHandler(this.frmSetting_Load);
			this.plBottom.ResumeLayout(false);
			this.plFill.ResumeLayout(false);
			this.plLeft.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	//--------------------------------------------------------------------
		public void init()
		{
			IniLib iniLib = new IniLib();
			this.Path = iniLib.GetPath();
			// GetPath must run first because both EnvRead and GetMeisyo are given that folder.
			iniLib.EnvRead(this.Path);
			this.NebikiFuka = iniLib.NebikiFuka;
			
			iniLib.GetMeisyo(this.Path);
			this.KizuName  = iniLib.KizuName;
			this.SimiName  = iniLib.SimiName;
			this.BotanName = iniLib.BotanName;			
			iniLib = null;

			// Slots 0–3 are store prices and slot 4 is the client price; all start at zero.
			this.Tanka = new string[5];
			this.Tanka[0]="0000000";
			this.Tanka[1]="0000000";
			this.Tanka[2]="0000000";
			this.Tanka[3]="0000000";
			this.Tanka[4]="0000000";
			this.DtalInit();
		}
	//--------------------------------------------------------------------
		public void DtalInit()
		{
			// Fields are zero-padded digit strings because the form reads them back with
			// int.Parse.
			Dtal1.TAG	= "0000";
			// TANKA, KBAN and SNAME are not set here, yet disp and plTop_Paint parse them, so they
			// must be filled before the form loads.
			Dtal1.SBAN	= "0000"; 
			// Category 8 lies outside 1–3, so a default record skips the client price lookup in
			// disp and the write-back in buttonOk_Click.
			Dtal1.BUNRUI= "8";
			Dtal1.BUNSEKI="71";	
			Dtal1.ARAI	= "0";
			Dtal1.ZKBN	= "0";
			Dtal1.IRO	= "00"; 
			Dtal1.GARA	= "00";
			Dtal1.SURYO	= "00000"; 
			Dtal1.KINGAKU="0000000"; 
			Dtal1.SIYO	= "00";
			Dtal1.TKBN	= "0";
			// These flags hold "1" when on and a single space when off; plSet_MouseUp toggles
			// between the two.
			Dtal1.KIZU	= " ";
			Dtal1.SIMI	= " ";
			Dtal1.BTN	= " ";
			Dtal1.KYU	= " ";
			// All-zero date and time mean no due date, the same values buttonYotei_Click writes
			// when its dialog is not confirmed.
			Dtal1.YOTEIBI= "00000000";
			Dtal1.YOTEIJI= "000000";
		}
	//--------------------------------------------------------------------
		public void disp()
		{
			int iVal = 0;
			string StrVal;
			
			FileLib fl = new FileLib();
			
			// Only the delete button depends on UpdateFlg; the other controls look the same for
			// new and existing records.
			buttonDel.Visible = this.UpdateFlg;
			StrVal = Dtal1.TAG;
			// Tag "1234" is shown as "1-234", and only while the quantity is above 0.
			if (int.Parse(StrVal)!=0 && int.Parse(Dtal1.SURYO) > 0){
				label_Tag.Text = StrVal.Substring(0,1) + "-" + StrVal.Substring(1,3);
			}
			else{
				label_Tag.Text = "";
			}
			iVal = int.Parse(Dtal1.SURYO);
			// A "#" format prints nothing for zero, so a zero quantity, price or amount leaves its
			// label blank.
			label_Suu.Text = iVal.ToString("##,###");
			iVal = int.Parse(Dtal1.TANKA);
			label_Tan.Text = iVal.ToString("#,###,###");
			iVal = int.Parse(Dtal1.KINGAKU);
			label_Kin.Text = iVal.ToString("#,###,###");

			// plTop_Paint uses these names, so they are looked up before any paint of the top
			// panel.
			this.Iro  = fl.IroGet (this.Path ,int.Parse(Dtal1.IRO ));
			this.Gara = fl.GaraGet(this.Path ,int.Parse(Dtal1.GARA));
			iVal = int.Parse(Dtal1.SBAN);
			// WashGet clears all five Tanka slots, so the client price must be set after it, as
			// the branch below does.
			this.WashGet(iVal);
			if( Dtal1.BUNRUI.Equals("1") ||　		// クリーニング
				Dtal1.BUNRUI.Equals("2") ||　		// ノンパル
				Dtal1.BUNRUI.Equals("3"))
			{
				int iKBan = int.Parse( Dtal1.KBAN.Trim() );
				int iSBan = int.Parse( Dtal1.SBAN.Trim() );
				// A nonzero result from ClientGet replaces the client number for the price lookup.
				// buttonOk_Click does the same, so the price read here and the one written back
				// share a slot.
				int iDainou = this.ClientGet( iKBan );
				if( iDainou != 0 ){
					iKBan = iDainou;
				}
				iVal = TankaGet( iKBan ,iSBan );
				// Only this slot uses six digits; int.Parse reads it the same as the seven-digit
				// store prices.
				this.Tanka[4] = iVal.ToString("000000");
				// 店舗価格と決まった預り単価と協定単価以外なら単価区分を５：協定にする
				if( iVal != 0 && int.Parse(this.Tanka[0]) != iVal ) {
					Dtal1.TKBN = "5";
				}

			}
		}
	//--------------------------------------------------------------------
		public int ClientGet(int iKBan)
		{
			int iRet = 0;
			try {
				byte[] bBuff = new byte[MyLib.ClientLen + 2];
				FileStream fs = new FileStream( this.Path + "/client.txt",FileMode.Open,FileAccess.Read ,FileShare.Read);

				// client.txt holds fixed records of ClientLen + 2 bytes, numbered from 1. Client 3
				// starts at 2*(ClientLen+2).
				fs.Seek((iKBan-1)*(MyLib.ClientLen + 2), SeekOrigin.Begin);			
				// A client number past the last record reads zero bytes and keeps 0. Client 0
				// seeks to a negative offset, which throws and also gives 0.
				if (fs.Read(bBuff, 0, MyLib.ClientLen + 2) != 0){
					// Four characters at offset 283 give another client number. Any read or parse
					// failure returns 0, meaning the client's own number is used.
					iRet = int.Parse(System.Text.Encoding.UTF8.GetString(bBuff ,283 , 4));
				}
				fs.Close();
			}
			catch{}
			return iRet;
		}
	//--------------------------------------------------------------------
		public void WashGet(int No){
			// All five prices are cleared first, so item 0 or a failed read never leaves the
			// previous item's prices on the buttons.
			this.Tanka[0]="0000000";
			this.Tanka[1]="0000000";
			this.Tanka[2]="0000000";
			this.Tanka[3]="0000000";
			this.Tanka[4]="0000000";
			if( No == 0 ){
				return;
			}
			try {
				// wash.txt uses the same numbered fixed-record layout as client.txt, with item
				// numbers starting at 1.
				byte[] bBuff = new byte[MyLib.WashLen + 2];
				FileStream fs = new FileStream( this.Path + "/wash.txt",FileMode.Open,FileAccess.Read ,FileShare.Read);
				
				fs.Seek( ( No - 1 ) * ( MyLib.WashLen + 2 ) , SeekOrigin.Begin);			
				if (fs.Read(bBuff, 0, MyLib.WashLen + 2) != 0){
					// Four 7-character store prices sit at offsets 35, 42, 49 and 56. Tanka[4] is
					// the client price, which disp fills in, not this file.
					this.Tanka[0] = System.Text.Encoding.UTF8.GetString(bBuff , 35 , 7);
					this.Tanka[1] = System.Text.Encoding.UTF8.GetString(bBuff , 42 , 7);
					this.Tanka[2] = System.Text.Encoding.UTF8.GetString(bBuff , 49 , 7);
					this.Tanka[3] = System.Text.Encoding.UTF8.GetString(bBuff , 56 , 7);
				}
				fs.Close();
			}
			catch(Exception e)
			{
				// Unlike the other two readers, a failure here is shown to the user; Tanka keeps
				// whatever was set before the failure, normally all zeros.
				MessageBox.Show( e.Message , "エラー[WashGet]");
			}
		}
	//--------------------------------------------------------------------
		public int TankaGet(int iKBan ,int iSBan)
		{
			int iRet = 0;
			if( iKBan == 0 || iSBan == 0 ){
				return iRet;
			}
			try {
				int iSek,iBuff1,iBuff2 ;
				FileStream fs = new FileStream(this.Path + "/tanka.txt",FileMode.Open,FileAccess.Read ,FileShare.Read);
				// Each client owns 1000 two-byte slots, with the low byte first. For example,
				// client 2, item 5 gives slot 1004 at byte offset 2008, and bytes 0x10,0x27 read
				// as 10000.
				iSek  = ((iKBan-1)*1000+(iSBan-1));
				fs.Seek( iSek * 2 , SeekOrigin.Begin);			
				iBuff1 = fs.ReadByte();
				iBuff2 = fs.ReadByte();
				// ReadByte returns -1 at end of file, so a slot cut off after its first byte reads
				// as that low byte alone.
				if( iBuff1 < 0 ){
					iBuff1 = 0;
				}
				if( iBuff2 < 0 ){
					iBuff2 = 0;
				}
				// The slot is read unsigned, so a stored price runs from 0 to 65535. A missing
				// file, a slot past its end, zero keys or any exception give 0.
				iRet = iBuff2 * 256 + iBuff1;
				fs.Close();
			}
			catch{}
			return iRet;
		}
		public void xTankaSet(int iKBan ,int iSBan ,int iTanka)
		{
			if( iKBan == 0 || iSBan == 0 ){
				return;
			}
			try {
				byte bBuff1,bBuff2 ;
				FileStream fs = new FileStream(this.Path + "/tanka.txt",FileMode.Open,FileAccess.ReadWrite ,FileShare.Read);
				bBuff1 = (byte)( iTanka / 256 );
				bBuff2 = (byte)( iTanka - (bBuff1 * 256));
				fs.WriteByte( bBuff1 );
				fs.WriteByte( bBuff2 );
				fs.Close();
			}
			catch{
			}
		}
		public void TankaSet(int iKBan ,int iSBan ,int iTanka)
		{
			if( iKBan == 0 || iSBan == 0 ){
				return;
			}
			try {
				int iSek;
				// FileMode.Open does not create tanka.txt, so if the file is missing the exception
				// is swallowed and nothing is saved. Writing to a slot past the current end makes
				// the file longer.
				BinaryWriter bw = new BinaryWriter
					(new FileStream(this.Path + "/tanka.txt",FileMode.Open,FileAccess.ReadWrite ,FileShare.Read));
				// Same slot formula as TankaGet; the two must stay in step or the price is written
				// to a different item.
				iSek  = ((iKBan-1)*1000+(iSBan-1));
				bw.Seek( iSek * 2 , SeekOrigin.Begin);			
				// Writes the slot TankaGet reads, low byte first. The short cast keeps 16 bits, so
				// prices up to 65535 read back unchanged; larger ones lose their upper bits.
				// Failures are ignored.
				bw.Write((short)iTanka);
				bw.Close();
			}
			catch{}
		}
	//--------------------------------------------------------------------
		private void buttonCan_Click(object sender, System.EventArgs e)
		{
			// Disabling the bottom panel stops a second tap before Close runs.
			plBottom.Enabled = false;
			// A new entry cancelled here reports "del", the same result as the delete button.
			if( this.UpdateFlg ) {
				Ret ="can";
			}
			else {
				Ret ="del";
			}
			Close();
		}
	//--------------------------------------------------------------------
		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			// The client price is written back only for categories 1–3 whose price type is 5
			// (client price).
			if( Dtal1.BUNRUI.Equals("1") ||　		// クリーニング
				Dtal1.BUNRUI.Equals("2") ||　		// ノンパル
				Dtal1.BUNRUI.Equals("3"))
			{
				if (Dtal1.TKBN.Equals("5")){
					int iKBan = int.Parse( Dtal1.KBAN.Trim() );
					int iSBan = int.Parse( Dtal1.SBAN.Trim() );
					// Tanka[4] holds the latest client price, set either by disp or by a manual
					// entry in buttonTan_Click.
					int iTanka = int.Parse( this.Tanka[4].Trim() );
					// This applies the same client-number replacement as disp, so the write goes
					// to the slot disp read from.
					int iDainou = this.ClientGet( iKBan );
					if( iDainou != 0 ){
						iKBan = iDainou;
					}
					// 値引きフラグ＝非値引きの場合のみ更新を行う
					if (NebikiFuka==0){
						this.TankaSet( iKBan ,iSBan , iTanka );
					}
				}
			}
			// Ret is "ok" even if the write failed, because TankaSet ignores errors.
			Ret ="ok";
			Close();
		}
	//--------------------------------------------------------------------
		private void buttonDel_Click(object sender, System.EventArgs e)
		{
			plBottom.Enabled = false;
			Ret = "del";
			Close();
		}
	//--------------------------------------------------------------------
		private void buttonIroGara_Click(object sender, System.EventArgs e)
		{
			int iVal = 0;
			
			FileLib fl = new FileLib();
			
			// The dialog starts from the current numbers, and its values are read back however it
			// was closed, then stored as two digits.
			IroGara.frmIroGara fIroGara = new IroGara.frmIroGara();
			fIroGara.IroNo = int.Parse(Dtal1.IRO);
			fIroGara.GaraNo = int.Parse(Dtal1.GARA);
			fIroGara.ShowDialog();
			iVal = fIroGara.IroNo;
			Dtal1.IRO = iVal.ToString("00");
			iVal = fIroGara.GaraNo;
			Dtal1.GARA = iVal.ToString("00");
			fIroGara.Dispose();
			// The names are looked up again so the top panel redraws with the chosen colour and
			// pattern.
			this.Iro  = fl.IroGet (this.Path ,int.Parse(Dtal1.IRO ));
			this.Gara = fl.GaraGet(this.Path ,int.Parse(Dtal1.GARA));
			// 画面更新
			plTop.Refresh();
		}
	//--------------------------------------------------------------------
		private void buttonTag_Click(object sender, System.EventArgs e)
		{
		}
	//--------------------------------------------------------------------
		private void buttonSuu_Click(object sender, System.EventArgs e)
		{
			int iVal   = 0;
			string Msg = "";
			string Kaz;
			int iTmp=0;
			
			Msg = "数量";
			iVal = int.Parse(Dtal1.SURYO);
			// frmCalc opens with the current quantity, and NewVal is read only after the modal
			// dialog returns.
			frmCalc f = new com.frmCalc( Msg, iVal, true );
			f.ShowDialog();

			iVal = f.NewVal;
			f.Dispose();

			Kaz = iVal < 0 ? "0000" : "00000";
			// Only the quantity and amount change here; price type and grid cells are left as they
			// are, so the grid is not redrawn.
			Dtal1.SURYO = iVal.ToString( Kaz );
			// Amount is kept at seven characters; a negative one becomes, for example, "-000450".
			Kaz = (iVal * int.Parse( Dtal1.TANKA ))< 0 ? "000000" : "0000000";
			Dtal1.KINGAKU = (iVal * int.Parse( Dtal1.TANKA )).ToString( Kaz );

			// 数量表示
			iTmp = int.Parse(Dtal1.SURYO);
			label_Suu.Text = iTmp.ToString("#,###,###");
			// 金額表示
			iTmp = int.Parse(Dtal1.KINGAKU);
			label_Kin.Text = iTmp.ToString("#,###,###");
			// 画面更新
			plTop.Refresh();
		}
	//--------------------------------------------------------------------
		private void buttonTan_Click(object sender, System.EventArgs e)
		{
			int iVal   = 0;
			string Msg = "";
			string Kaz;
			int iTmp=0;
			
			Msg = "単価";
			iVal = int.Parse(Dtal1.TANKA);
			// The previous price is kept for the NebikiFuka check. For example, with old price
			// 1200 and entry 1000, the error is shown and 1200 is restored.
			int iOTanka = int.Parse(Dtal1.TANKA);
			frmCalc f = new com.frmCalc( Msg, iVal, true );
			f.ShowDialog();

			iVal = f.NewVal;
			f.Dispose();
			// 店舗単価値下げ時の処理（値引きＮＧ）
			if (NebikiFuka!=0 && iVal < iOTanka){
				MessageBox.Show("単価入力エラー","エラー");
				iVal = iOTanka;
			}
			// A negative price uses six digits after the sign, so the field stays seven
			// characters, for example "-000120".
			Kaz = iVal < 0 ? "000000" : "0000000";
			Dtal1.TANKA = iVal.ToString( Kaz );
			Kaz = (iVal * int.Parse( Dtal1.SURYO ))< 0 ? "000000" : "0000000";
			Dtal1.KINGAKU = (iVal * int.Parse( Dtal1.SURYO )).ToString( Kaz );

			// 単価表示
			iTmp = int.Parse(Dtal1.TANKA);
			label_Tan.Text = iTmp.ToString("#,###,###");
			// 金額表示
			iTmp = int.Parse(Dtal1.KINGAKU);
			label_Kin.Text = iTmp.ToString("#,###,###");

			//単価区分をセット
			if (int.Parse(Dtal1.TANKA) != 0 && int.Parse(Dtal1.TANKA) == int.Parse(Tanka[0])){
				Dtal1.TKBN = "1";
			}
			else if (int.Parse(Dtal1.TANKA) != 0 && int.Parse(Dtal1.TANKA) == int.Parse(Tanka[1])){
				Dtal1.TKBN = "2";
			}
			else if (int.Parse(Dtal1.TANKA) != 0 && int.Parse(Dtal1.TANKA) == int.Parse(Tanka[2])){
				Dtal1.TKBN = "3";
			}
			else if (int.Parse(Dtal1.TANKA) != 0 && int.Parse(Dtal1.TANKA) == int.Parse(Tanka[3])){
				Dtal1.TKBN = "4";
			}
			else {
				Dtal1.TKBN = "0";
			}
			// This runs after the store-price match, so any price that differs from Tanka[4]
			// becomes the new client price and type 5, even if it equals a store price.
			if (int.Parse(Dtal1.TANKA) != int.Parse(Tanka[4])){
				Tanka[4]=Dtal1.TANKA;
				Dtal1.TKBN = "5";
			}
			plTop.Refresh();
			// The bitmap must be redrawn before plSet.Refresh, because plSet_Paint only copies it.
			this.vgSet_Paint();
			plSet.Refresh();
		}
	//--------------------------------------------------------------------
		private void buttonKin_Click(object sender, System.EventArgs e)
		{
			int iVal   = 0;
			string Msg = "";
			string Kaz;
			int iTmp=0;
			
			Msg = "金額";
			iVal = int.Parse(Dtal1.KINGAKU);
			int iOKinGak = int.Parse(Dtal1.KINGAKU);
			frmCalc f = new com.frmCalc( Msg, iVal, true );
			f.ShowDialog();

			iVal = f.NewVal;
			f.Dispose();
			// The type is cleared first and worked out again below from the derived unit price.
			Dtal1.TKBN = "0";
			Kaz = iVal < 0 ? "000000" : "0000000";
			Dtal1.KINGAKU = iVal.ToString( Kaz );
			// Quantity 0 zeroes the unit price instead of dividing by zero.
			if (int.Parse(Dtal1.SURYO) == 0){
				Dtal1.TANKA = "000000";
			}
			else
			{
				// 店舗単価値下げ時の処理（値引きＮＧ）
				if (NebikiFuka!=0 && iVal < iOKinGak){
					MessageBox.Show("金額入力エラー","エラー");
					iVal = iOKinGak;
					Dtal1.KINGAKU = iVal.ToString( iVal < 0 ? "000000" : "0000000" );
				}

				// Integer division drops the remainder. For example, 1000 over 3 gives a unit
				// price of 333, while the amount stays 1000.
				Dtal1.TANKA = (iVal / int.Parse( Dtal1.SURYO )).ToString( Kaz );

			}

			// 単価表示
			iTmp = int.Parse(Dtal1.TANKA);
			label_Tan.Text = iTmp.ToString("#,###,###");
			// 金額表示
			iTmp = int.Parse(Dtal1.KINGAKU);
			label_Kin.Text = iTmp.ToString("#,###,###");

			//単価区分をセットしておく
			if (int.Parse(Dtal1.TANKA) == int.Parse(Tanka[0])){
				Dtal1.TKBN = "1";
			}
			else if (int.Parse(Dtal1.TANKA) == int.Parse(Tanka[1])){
				Dtal1.TKBN = "2";
			}
			else if (int.Parse(Dtal1.TANKA) == int.Parse(Tanka[2])){
				Dtal1.TKBN = "3";
			}
			else if (int.Parse(Dtal1.TANKA) == int.Parse(Tanka[3])){
				Dtal1.TKBN = "4";
			}
			else {
				Dtal1.TKBN = "0";
			}
			plTop.Refresh();
			this.vgSet_Paint();
			plSet.Refresh();
		}
	//--------------------------------------------------------------------
		/// <summary>
		/// 外枠
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void plTop_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			string StrBuff;
			int SetSuu	= 0;
			int Kingaku	= 0;
			int SurSu	= 0;
			Color cBrush = new Color();

			// The panel is cleared to white and redrawn in full on every paint.
			gTop = e.Graphics;
			gTop.Clear(Color.White) ;
			// 文字作成
			Font f1 = new Font("Tahoma",iFont,FontStyle.Bold);

			StringFormat sFormat = new	StringFormat();

			sFormat.Alignment = StringAlignment.Far;

			cBrush = Color.FromArgb(0,0,0);
			
			StrBuff = Dtal1.TAG;
			if (int.Parse(StrBuff)!=0 && int.Parse(Dtal1.SURYO) > 0){
				// The tag sits at the top-left, and the name text starts one cell width to the
				// right on the same line.
				gTop.DrawString(StrBuff.Substring(0,1) + "-" + StrBuff.Substring(1,3),f1, new SolidBrush(cBrush),mx               ,my)	;
			}
			// SNAME is trimmed and the colour and pattern names are joined with "・" only when they
			// are not blank.
			StrBuff = Dtal1.SNAME.Trim();
			if (!this.Iro.Trim().Equals("")){
				StrBuff = StrBuff + "・" + this.Iro;
			}
			if (!this.Gara.Trim().Equals("")){
				StrBuff = StrBuff + "・" + this.Gara;
			}
			gTop.DrawString(StrBuff				,f1, new SolidBrush(cBrush),iWidth      ,my);
			SetSuu = 0;
			if (int.Parse(Dtal1.SURYO) > 0){
				// Category 1 with SIYO 0 counts as one piece; otherwise pieces = quantity × SIYO.
				// For example, 2 × 3 gives 6.
				if (Dtal1.BUNRUI.Equals("1") && int.Parse(Dtal1.SIYO) == 0){
					SetSuu = 1;
				}
				else{
					SetSuu = int.Parse(Dtal1.SURYO) * int.Parse(Dtal1.SIYO);
				}
			}
			if (SetSuu != 0){
				// With far alignment the x value is the right edge, so these figures right-align
				// on column boundaries.
				gTop.DrawString(SetSuu.ToString("##,###") + "点"	,f1, new SolidBrush(cBrush),iWidth*3            ,my+(iHeight/2) ,sFormat)	;
			}
			SurSu = int.Parse(Dtal1.SURYO);
			if (SurSu != 0){
				// Columns are multiples of the cell width; with iWidth 39, the quantity's right
				// edge is at 156 and the amount's at 234.
				gTop.DrawString(SurSu.ToString("##,###")		,f1, new SolidBrush(cBrush),iWidth*4            ,my+(iHeight/2) ,sFormat)	;
			}
			Kingaku = int.Parse(Dtal1.KINGAKU);
			if (Kingaku != 0){
				gTop.DrawString(Kingaku.ToString("#,###,###") + "円",f1, new SolidBrush(cBrush),iWidth*6            ,my+(iHeight/2) ,sFormat)	;
			}
		}
	//--------------------------------------------------------------------
		// パネル再描画
		private void plSet_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			this.gSet = e.Graphics;
			// This relies on plSet_Resize having already built offImgSet; painting only copies
			// that bitmap.
			this.gSet.DrawImage( this.offImgSet , 0 , 0 );
		}		
//--------------------------------------------------------------------
		// コンポーネント描画
		private void vgSet_Paint()
		{
			// ----- オブジェクト作成
			string StrBuff,Msg;
			int i,iX,iY;
			int iVal;
			Color cBrush = new Color();
			
			// vgSet exists only after plSet_Resize, which creates it before its first call here.
			this.vgSet.Clear(Color.White) ;
			
			// 文字作成
			Font f1 = new Font("Tahoma",iFont,FontStyle.Bold);
			
			// ボタン表示
			for (i = 0; i < 18;i++){
				iY = i / 3;
				iX = i - iY * 3;
				
				// 項目名
				cBrush = Color.FromArgb(255,255,255);
				// Every cell starts white, so a cell with no state colour of its own stays white
				// when it is filled again below.
				this.vgSet.FillRectangle(new SolidBrush(cBrush),iWidth*iX , iHeight*iY , iWidth , iHeight);
				StrBuff = "";Msg = "";
				if (iY == 0 && iX == 0){
					// Names longer than three characters wrap, with the rest drawn on the cell's
					// second half-line.
					if (this.KizuName.Length > 3){
						StrBuff = this.KizuName.Substring(0,3);Msg =  this.KizuName.Substring(3);
					}
					else{
						StrBuff = this.KizuName;Msg = "";
					}
					if (Dtal1.KIZU.Equals("1")){
						cBrush = Color.FromArgb(128,255,192);
					}
					else{
						cBrush = Color.FromArgb(255,255,255);
					}
				}
				if (iY == 0 && iX == 1){
					if (this.SimiName.Length > 3){
						StrBuff = this.SimiName.Substring(0,3);Msg =  this.SimiName.Substring(3);
					}
					else{
						StrBuff = this.SimiName;Msg = "";
					}
					if (Dtal1.SIMI.Equals("1")){
						cBrush = Color.FromArgb(128,255,192);
					}
					else{
						cBrush = Color.FromArgb(255,255,255);
					}
				}
				if (iY == 0 && iX == 2){
					if (this.BotanName.Length > 3){
						StrBuff = this.BotanName.Substring(0,3);Msg =  this.BotanName.Substring(3);
					}
					else{
						StrBuff = this.BotanName;Msg = "";
					}
					if (Dtal1.BTN.Equals("1")){
						cBrush = Color.FromArgb(128,255,192);
					}
					else{
						cBrush = Color.FromArgb(255,255,255);
					}
				}
				if (iY == 2 && iX == 0){
					StrBuff =  "　－１";
				}
				if (iY == 2 && iX == 1){
					StrBuff =  "　＋１";				
				}
				if (iY == 2 && iX == 2){
					StrBuff =  "　Ｘ10";				
				}
				if (iY == 3 && iX == 0){
					// Store price cells show a formatted number, e.g. 12000 as "12,000", and stay
					// empty when the slot is zero.
					iVal = int.Parse(this.Tanka[0]);
					if (iVal!=0){
						StrBuff = iVal.ToString("#,###,###");
					}
					else{
						StrBuff ="";
					}
					if (Dtal1.TKBN.Equals("1")){
						cBrush = Color.FromArgb(128,255,192);
					}
					else{
						cBrush = Color.FromArgb(255,255,255);
					}
				}
				if (iY == 3 && iX == 1){
					iVal = int.Parse(this.Tanka[1]);
					if (iVal!=0){
						StrBuff = iVal.ToString("#,###,###");
					}
					else{
						StrBuff ="";
					}
					if (Dtal1.TKBN.Equals("2")){
						cBrush = Color.FromArgb(128,255,192);
					}
					else{
						cBrush = Color.FromArgb(255,255,255);
					}
				}
				if (iY == 3 && iX == 2){
					iVal = int.Parse(this.Tanka[2]);
					if (iVal!=0){
						StrBuff = iVal.ToString("#,###,###");
					}
					else{
						StrBuff ="";
					}
					if (Dtal1.TKBN.Equals("3")){
						cBrush = Color.FromArgb(128,255,192);
					}
					else{
						cBrush = Color.FromArgb(255,255,255);
					}
				}
				if (iY == 4 && iX == 0){
					iVal = int.Parse(this.Tanka[3]);
					if (iVal!=0){
						StrBuff = iVal.ToString("#,###,###");
					}
					else{
						StrBuff ="";
					}
					if (Dtal1.TKBN.Equals("4")){
						cBrush = Color.FromArgb(128,255,192);
					}
					else{
						cBrush = Color.FromArgb(255,255,255);
					}
				}
				if (iY == 4 && iX == 1){
					iVal = int.Parse(this.Tanka[4]);
					if (iVal!=0){
						StrBuff = iVal.ToString("#,###,###");
					}
					else{
						StrBuff ="";
					}
					if (Dtal1.TKBN.Equals("5")){
						cBrush = Color.FromArgb(128,255,192);
					}
					else{
						cBrush = Color.FromArgb(255,255,255);
					}
				}
				// Types 7 and 8 are set only by tapping these cells, which also zero the price and
				// amount.
				if (iY == 5 && iX == 0){
					StrBuff = "未定品";
					if (Dtal1.TKBN.Equals("7")){
						cBrush = Color.FromArgb(128,255,192);
					}
					else{
						cBrush = Color.FromArgb(255,255,255);
					}
				}
				if (iY == 5 && iX == 1){
					StrBuff = "再洗い";
					if (Dtal1.TKBN.Equals("8")){
						cBrush = Color.FromArgb(128,255,192);
					}
					else{
						cBrush = Color.FromArgb(255,255,255);
					}
				}
				if (iY == 5 && iX == 2){
					StrBuff = "至急品";
					if (Dtal1.KYU.Equals("1")){
						cBrush = Color.FromArgb(128,255,192);
					}
					else{
						cBrush = Color.FromArgb(255,255,255);
					}
				}
				// The cell is filled again with the state colour; the highlight marks the active
				// flag or price type.
				this.vgSet.FillRectangle(new SolidBrush(cBrush),iWidth*iX , iHeight*iY , iWidth , iHeight);
				cBrush = Color.FromArgb(0,0,0);
				this.vgSet.DrawString(StrBuff,f1,new SolidBrush(cBrush),mx + iWidth * iX , my + iHeight * iY);
				if (!Msg.Equals("")){
					this.vgSet.DrawString(Msg    ,f1,new SolidBrush(cBrush),mx + iWidth*iX , my + iHeight*iY + iHeight / 2);
				}

				cBrush = Color.FromArgb(0,0,0);
				this.vgSet.DrawRectangle( new Pen(cBrush), iWidth*iX , iHeight*iY , iWidth , iHeight);
			}
		}
		private void plSet_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int iX,iY,iVal,iTmp;
			int X1,Y1;
			string Kaz	= "";

			X1 = e.X;Y1 = e.Y;
			// Integer division turns the pixel into a cell. With 39×31 cells, a tap at (50,70) is
			// column 1, row 2, cell 7, which adds one. A tap in the leftover strip below row 5 or
			// right of column 2 gives a cell outside every range and does nothing.
			iY = Y1 / iHeight;
			iX = X1 / iWidth;

			// Cell number is row*3+column and must match the layout drawn in vgSet_Paint.
			iVal = iX + iY*3;

			// The three top cells toggle their flags independently of the price and quantity.
			if (iY == 0 && iX == 0){
				if (Dtal1.KIZU.Equals("1")){
					Dtal1.KIZU=" ";
				}
				else{
					Dtal1.KIZU="1";
				}
				this.vgSet_Paint();
				plSet.Refresh();
			}
			if (iY == 0 && iX == 1){
				if (Dtal1.SIMI.Equals("1")){
					Dtal1.SIMI=" ";
				}
				else{
					Dtal1.SIMI="1";
				}
				this.vgSet_Paint();
				plSet.Refresh();
			}
			if (iY == 0 && iX == 2){
				if (Dtal1.BTN.Equals("1")){
					Dtal1.BTN=" ";
				}
				else{
					Dtal1.BTN="1";
				}
				this.vgSet_Paint();
				plSet.Refresh();
			}
			// Cells 6–8 change the quantity by −1, +1 or ×10 (e.g. 12 becomes 120) and recompute
			// the amount from the current unit price; the type and grid stay unchanged.
			if (iVal >= 6 && iVal <= 8 ){
				iTmp = int.Parse(Dtal1.SURYO);
				if (iVal == 6){
					iTmp--;
				}
				else if (iVal == 7){
					iTmp++;
				}
				else{
					iTmp *= 10;
				}
				// A negative quantity uses "0000" so the field stays five characters. For example,
				// -3 becomes "-0003".
				Dtal1.SURYO = iTmp < 0 ? iTmp.ToString( "0000" ) : iTmp.ToString( "00000" );
				label_Suu.Text = iTmp.ToString( "##,###" );
				iTmp = int.Parse(Dtal1.TANKA);Kaz = iTmp * int.Parse(Dtal1.SURYO) < 0 ? "000000" : "0000000";
				Dtal1.KINGAKU = (iTmp * int.Parse(Dtal1.SURYO)).ToString( Kaz );
				iTmp = int.Parse(Dtal1.KINGAKU);
				label_Kin.Text = iTmp.ToString( "#,###,###" );
				plTop.Refresh();
			}
			if (iVal >= 9 && iVal <= 13 ){
				// Cells 9 to 13 select price type 1 to 5 and copy the matching Tanka slot into the
				// unit price.
				Dtal1.TKBN = "" + (iVal-8);
				// Cell 13 gives type 5 and copies Tanka[4], the client price, so the mapping
				// relies on the grid placing that price in row 4, column 1.
				Dtal1.TANKA = Tanka[iVal - 9];
				iTmp = int.Parse(Dtal1.TANKA);Kaz = iTmp * int.Parse(Dtal1.SURYO) < 0 ? "000000" : "0000000";
				Dtal1.KINGAKU = (iTmp * int.Parse(Dtal1.SURYO)).ToString( Kaz );
				label_Tan.Text = iTmp.ToString( "#,###,###" );
				iTmp = int.Parse(Dtal1.KINGAKU);
				label_Kin.Text = iTmp.ToString( "#,###,###" );
				plTop.Refresh();
				this.vgSet_Paint();
				plSet.Refresh();
			}
			if (iVal >= 15 && iVal <=16 ){
				// Cells 15 and 16 set type 7 or 8 and zero the price and amount; the unit price
				// label shows asterisks for these.
				Dtal1.TKBN = "" + (iVal-8);
				Dtal1.TANKA = "0000000";
				Dtal1.KINGAKU = "0000000";
				label_Tan.Text = "*******";
				label_Kin.Text = "0";
				plTop.Refresh();
				this.vgSet_Paint();
				plSet.Refresh();
			}

			// The urgent flag is toggled on its own, like the top-row flags.
			if (iY == 5 && iX == 2){
				if (Dtal1.KYU.Equals("1")){
					Dtal1.KYU=" ";
				}
				else{
					Dtal1.KYU="1";
				}
				this.vgSet_Paint();
				plSet.Refresh();
			}
		}

		private void buttonYotei_Click(object sender, System.EventArgs e)
		{
			// The dialog starts with the current date and time and returns new ones only when its
			// Ret is "ok".
			com.frmCalend frmCalend = new com.frmCalend();
			frmCalend.Yoteibi = Dtal1.YOTEIBI;
			frmCalend.Yoteiji = Dtal1.YOTEIJI;
			frmCalend.ShowDialog();			
			if (frmCalend.Ret == "ok"){
				Dtal1.YOTEIBI = frmCalend.Yoteibi;
				Dtal1.YOTEIJI = frmCalend.Yoteiji;
				// Characters 5–6 and 7–8 of the date are shown on the button as "xx/xx".
				buttonYotei.Text = frmCalend.Yoteibi.Substring(4,2) + "/" + frmCalend.Yoteibi.Substring(6,2);
			}
			else{
				// Any result other than "ok" clears the due date and time.
				Dtal1.YOTEIBI = "00000000";
				Dtal1.YOTEIJI = "000000";
				buttonYotei.Text = " 予定 ";
			}
			frmCalend.Close();
		}

		private void plSet_Resize(object sender, System.EventArgs e)
		{
			// パネル
			windowWidth		= plSet.Width;
			windowHeight	= plSet.Height;
			// Cell size is the panel divided into 3 columns and 6 rows. For example, 117×188 gives
			// 39×31.
			this.iWidth  = windowWidth / 3;
			this.iHeight = windowHeight / 6;
			// ボタン
			buttonIroGara.Height = iHeight - 2;
			buttonIroGara.Top    = 1;
			buttonTag.Height     = iHeight - 2;
			buttonTag.Top        = 1+iHeight;
			buttonSuu.Height     = iHeight - 2;
			buttonSuu.Top        = 1+iHeight*2;
			buttonTan.Height     = iHeight - 2;
			buttonTan.Top        = 1+iHeight*3;
			buttonKin.Height     = iHeight - 2;
			buttonKin.Top        = 1+iHeight*4;
			buttonYotei.Height   = iHeight - 2;
			buttonYotei.Top      = 1+iHeight*5;
			// ラベル
			label_Tag.Height     = iHeight - 2;
			label_Tag.Top        = 1+iHeight;
			label_Suu.Height     = iHeight - 2;
			label_Suu.Top        = 1+iHeight*2;
			label_Tan.Height     = iHeight - 2;
			label_Tan.Top        = 1+iHeight*3;
			label_Kin.Height     = iHeight - 2;
			label_Kin.Top        = 1+iHeight*4;
			
			// 画像作成
			if (this.offImgSet != null) { this.offImgSet.Dispose();}
			this.offImgSet = new System.Drawing.Bitmap(this.windowWidth, this.windowHeight);
			if (this.vgSet != null){this.vgSet.Dispose();}
			this.vgSet = Graphics.FromImage(this.offImgSet);
			// The new bitmap is filled at once, so the next plSet_Paint copies a finished image.
			this.vgSet_Paint();
		}
//------------------------------------------------------------------------
		private void frmSetting_Resize(object sender, System.EventArgs e)
		{
			// Integer division: the large font is used when the form height is 400 or more. It
			// affects text drawn after this point.
			if (this.Height / 80 > 4){
				this.iFont = 11;
			}
			else{
				this.iFont = 9;
			}
		}
		
		private void frmSetting_Load(object sender, System.EventArgs e)
		{
			// disp runs at Load, so it shows Dtal1 and UpdateFlg as they were set before the form
			// was shown.
			this.disp();
		}
	}
}
