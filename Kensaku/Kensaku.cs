/*
 * Searches fixed-length detail records in dtal.txt by one key (slip number, customer, item number
 * or tag) and pages through the matches six rows at a time. A search handler gets the key from a
 * dialog, TempMake copies every matching record into temp.txt, TempCount sets Temp_Max, DtalInit
 * clears the rows, and TempOpen loads page 1 into Dtal1. TempOpen also looks up item names in
 * wash.txt and customer names in client.txt. Refreshing plFill then runs plFill_Paint, which draws
 * Dtal1 on a grid whose cell size plFill_Resize keeps up to date. Now_Page, Temp_Max and Dtal1 are
 * shared by every handler and must change together.
 */
using System;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

namespace Kensaku
{
    public class Kensaku
	{
		public Kensaku()
		{
		}
    }

    public class frmKensaku : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        public String ProgID;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Button buttonUp;
        private System.Windows.Forms.Panel plTop;
        private System.Windows.Forms.Button buttonCan;
        private System.Windows.Forms.Panel plBottom;
        private System.Windows.Forms.Button buttonDw;
        /// <summary>
        /// Holds the Graphics of the paint in progress and is only meaningful inside plFill_Paint.
        /// </summary>
        private System.Drawing.Graphics g;
        /// <summary>
        /// The panel size is cached on every resize and used only to work out the cell size.
        /// </summary>
        private int windowWidth;
        private int windowHeight;
        /// <summary>
        /// Cell width and height in pixels; every text and rectangle position in the paint handler
        /// is a multiple or fraction of these.
        /// </summary>
        private int iWidth;
        private int iHeight;
        /// <summary>
        /// Point size for the list text; the form resize switches it between 9 and 11.
        /// </summary>
        private int iFont = 9;
        /// <summary>
        /// Number of grid columns; the row rectangles span Yoko cells.
        /// </summary>
        private int Yoko = 6;
        /// <summary>
        /// Rows per page, which is also the length of Dtal1 and the record count used in the page
        /// seek and page-count arithmetic.
        /// </summary>
        private int Tate = 6;
        /// <summary>
        /// Folder that holds client.txt, wash.txt, dtal.txt and temp.txt; every file path is built
        /// from it.
        /// </summary>
        private string Path;
        /// <summary>
        /// Number of records in temp.txt after the last search; the paint handler and the page-down
        /// bound both depend on it.
        /// </summary>
        private int Temp_Max = 0;
        /// <summary>
        /// One-based page number; page 1 covers records 0 to Tate - 1 of temp.txt.
        /// </summary>
        private int Now_Page = 1;
        /// <summary>
        /// Pixel margin for the text inside each row.
        /// </summary>
        private int mx = 2;
        private int my = 2;

        /// <summary>
        /// One entry per visible row, reused for every page instead of being reallocated.
        /// </summary>
        private com.Dtal[] Dtal1;
        private Button buttonSban;
        private Button buttonTag;
        private Button buttonKban;
        private Button buttonDenno;

        /// <summary>
        /// Last search keys, kept as zero-padded text the width of their fields; the number dialogs
        /// are also seeded from them.
        /// </summary>
        private String KeyDenno = "0000000";
        private String KeyKban = "0000";
        private String KeySban = "0000";
        private String KeyTag = "0000";
        private Panel plFill;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        private MenuItem menuItem3;
        private MenuItem menuItem4;
        private MenuItem menuItem5;
        private MenuItem menuItem6;

        public frmKensaku()
        {
            //
            // 必要なデザイナサポートコードです。
            //
            InitializeComponent();
            // Loads Path and prepares the rows before the form is shown, because every search and
            // paint depends on them.
            init();
        }

        public void init()
        {
            com.IniLib ini = new com.IniLib();
            Path = ini.GetPath();
            ini = null;
            // The array gets Tate instances up front so that DtalInit and TempOpen can set fields
            // without creating objects.
            Dtal1 = new com.Dtal[Tate];
            for ( int i = 0; i < Tate; i++ ) Dtal1[i] = new com.Dtal();
            // A result file left over from an earlier run is removed, so the screen always opens
            // empty.
            TempDel();
            Temp_Max = 0;
            // Zero-filled fields let the paint handler's int.Parse calls succeed on rows that have
            // no record loaded.
            DtalInit();
        }

        /// <summary>
        /// Gives every field of every row a zero string of its own width and blanks both names, so
        /// a row with no record behind it shows nothing from an earlier page.
        /// </summary>
        public void DtalInit()
        {
            for ( int i = 0; i < Tate; i++ )
            {
                Dtal1[i].DENNO  = "0000000";
                Dtal1[i].EDA    = "00";
                Dtal1[i].UKEBI  = "00000000";
                Dtal1[i].UKEJI  = "000000";
                Dtal1[i].KBAN   = "0000";
                Dtal1[i].TAG    = "0000";
                Dtal1[i].SBAN   = "0000";
                Dtal1[i].BUNRUI = "0";
                Dtal1[i].BUNSEKI= "00";
                Dtal1[i].ARAI   = "0";
                Dtal1[i].ZKBN   = "0";
                Dtal1[i].IRO    = "00";
                Dtal1[i].GARA   = "00";
                Dtal1[i].SURYO  = "00000";
                Dtal1[i].KINGAKU= "0000000";
                Dtal1[i].SIYO   = "00";
                Dtal1[i].TKBN   = "0";
                Dtal1[i].KIZU   = "0";
                Dtal1[i].SIMI   = "0";
                Dtal1[i].BTN    = "0";
                Dtal1[i].KYU    = "0";
                Dtal1[i].KNAME  = "";
                Dtal1[i].SNAME  = "";
            }
        }

        /// <summary>
        /// Deleting a file that does not exist does nothing, so this also works on a first run.
        /// </summary>
        public void TempDel()
        {
            FileInfo f =new FileInfo( Path + "/temp.txt" );
            f.Delete();
        }

        /// <summary>
        /// Returns how many records temp.txt holds, or 0 when it is absent; each search sets
        /// Temp_Max from this value.
        /// </summary>
        public int TempCount()
        {
            FileInfo f =new FileInfo( Path + "/temp.txt" );
            // Integer division counts only whole records of DtalLen plus 2 bytes, so a short
            // trailing fragment is not counted as a match.
            if ( f.Exists == true ) return (int)(( f.Length / (com.MyLib.DtalLen + 2) ));
            return 0;
        }

        /// <summary>
        /// Loads one page of temp.txt, with Page counted from 1, into Dtal1 and resolves the item
        /// and customer names; rows past the end of the file keep what DtalInit left.
        /// </summary>
        public void TempOpen(int Page)
        {
            int ii, wir, wga;
            string s, si, sg;
            // Used only to turn colour and pattern codes into names.
            com.FileLib fileLib = new com.FileLib();
            // The streams start as null so the finally block closes only the ones that were
            // opened.
            FileStream fc = null, fw = null, fd = null;

            try
            {
                int i;
                // In the file each record takes its length plus 2 bytes, and each buffer holds
                // exactly one record.
                byte[] rc = new byte[com.MyLib.ClientLen + 2];
                byte[] rw = new byte[com.MyLib.WashLen + 2];
                byte[] rd = new byte[com.MyLib.DtalLen + 2];
                fc = new FileStream( Path + "/client.txt", FileMode.Open, FileAccess.Read, FileShare.Read );
                fw = new FileStream( Path + "/wash.txt", FileMode.Open, FileAccess.Read, FileShare.Read );
                fd = new FileStream( Path + "/temp.txt", FileMode.Open, FileAccess.Read, FileShare.Read );
                // Page N starts Tate records into the file per earlier page, each record being
                // DtalLen plus 2 bytes; with Tate 6, page 3 skips 12 records.
                fd.Seek( (Page-1) * Tate * ( com.MyLib.DtalLen + 2 ), System.IO.SeekOrigin.Begin );
                i=0;
                // The loop stops when Read returns 0 at end of file or after Tate rows, so a short
                // last page fills only its first rows.
                while( fd.Read( rd, 0, com.MyLib.DtalLen + 2 ) != 0 )
                {
                    // Field offsets and lengths are in bytes within the record and must match the
                    // ones TempMake compares against: slip number 0–6, customer 23–26, tag 27–30,
                    // item number 31–34.
                    Dtal1[i].DENNO  = System.Text.Encoding.UTF8.GetString( rd, 0, 7 );
                    Dtal1[i].EDA    = System.Text.Encoding.UTF8.GetString( rd, 7, 2 );
                    Dtal1[i].UKEBI  = System.Text.Encoding.UTF8.GetString( rd, 9, 8 );
                    Dtal1[i].UKEJI  = System.Text.Encoding.UTF8.GetString( rd, 17, 6 );
                    Dtal1[i].KBAN   = System.Text.Encoding.UTF8.GetString( rd, 23, 4 );
                    Dtal1[i].TAG    = System.Text.Encoding.UTF8.GetString( rd, 27, 4 );
                    Dtal1[i].SBAN   = System.Text.Encoding.UTF8.GetString( rd, 31, 4 );
                    Dtal1[i].BUNRUI = System.Text.Encoding.UTF8.GetString( rd, 35, 1 );
                    Dtal1[i].BUNSEKI= System.Text.Encoding.UTF8.GetString( rd, 36, 2 );
                    Dtal1[i].ARAI   = System.Text.Encoding.UTF8.GetString( rd, 38, 1 );
                    Dtal1[i].ZKBN   = System.Text.Encoding.UTF8.GetString( rd, 39, 1 );
                    Dtal1[i].IRO    = System.Text.Encoding.UTF8.GetString( rd, 40, 2 );
                    Dtal1[i].GARA   = System.Text.Encoding.UTF8.GetString( rd, 42, 2 );
                    Dtal1[i].SURYO  = System.Text.Encoding.UTF8.GetString( rd, 44, 5 );
                    Dtal1[i].KINGAKU= System.Text.Encoding.UTF8.GetString( rd, 49, 7 );
                    Dtal1[i].SIYO   = System.Text.Encoding.UTF8.GetString( rd, 56, 2 );
                    Dtal1[i].TKBN   = System.Text.Encoding.UTF8.GetString( rd, 58, 1 );
                    Dtal1[i].KIZU   = System.Text.Encoding.UTF8.GetString( rd, 59, 1 );
                    Dtal1[i].SIMI   = System.Text.Encoding.UTF8.GetString( rd, 60, 1 );
                    Dtal1[i].BTN    = System.Text.Encoding.UTF8.GetString( rd, 61, 1 );
                    Dtal1[i].KYU    = System.Text.Encoding.UTF8.GetString( rd, 62, 1 );
                    Dtal1[i].SNAME = "";
                    // These codes get a fixed label and never touch wash.txt.
                    if ( ( Dtal1[i].BUNRUI.Equals( "5" ) == true ) && ( Dtal1[i].BUNSEKI.Equals( "82" ) == true ) ) Dtal1[i].SNAME = "合計値引";
                    else if ( ( Dtal1[i].BUNRUI.Equals( "6" ) == true ) && ( Dtal1[i].BUNSEKI.Equals( "81" ) == true ) ) Dtal1[i].SNAME = "合計割引";
                    else if ( Dtal1[i].BUNRUI.Equals( "8" ) == true ) Dtal1[i].SNAME = "現金";
                    else
                    {
                        // The item number doubles as a record index into wash.txt; 0 means no
                        // item, and the name lookup is skipped.
                        ii = int.Parse( System.Text.Encoding.UTF8.GetString( rd, 31, 4 ) );
                        if ( ii>0 )
                        {
                            // Item n is the nth fixed-length record, so item 1 sits at offset 0.
                            fw.Seek( (ii-1) * (com.MyLib.WashLen + 2), System.IO.SeekOrigin.Begin);
                            // A seek past the end of wash.txt makes Read return 0, so an item
                            // number beyond the file leaves SNAME blank.
                            if ( fw.Read(rw,0,com.MyLib.WashLen + 2)!=0)
                            {
                                //主名称＋サブ名称（割引％／値引き金額）
                                s = System.Text.Encoding.UTF8.GetString(rw, 5, 24 ).Trim();
                                if ( ( Dtal1[i].BUNRUI.Equals( "6" ) == true ) && ( Dtal1[i].BUNSEKI.Equals( "85" ) == true ) )
                                {
                                    // ii is reused here for the percentage; the item index is no
                                    // longer needed, and ii is reassigned from KBAN further down.
                                    // A stored "0000010" prints as " 10%".
                                    ii = int.Parse( System.Text.Encoding.UTF8.GetString( rw, 35, 7 ) );
                                    s = s + " " + ii + "%";
                                }
                                else if ( ( Dtal1[i].BUNRUI.Equals( "6" ) == true ) && ( Dtal1[i].BUNSEKI.Equals( "86" ) == true ) )
                                {
                                    ii = int.Parse( System.Text.Encoding.UTF8.GetString( rw, 35, 7 ) );
                                    s = s + " " + ii + "%";
                                }
                                else if ( ( Dtal1[i].BUNRUI.Equals( "5" ) == true ) && ( Dtal1[i].BUNSEKI.Equals( "83" ) == true ) ) {}
                                else if ( ( Dtal1[i].BUNRUI.Equals( "5" ) == true ) && ( Dtal1[i].BUNSEKI.Equals( "84" ) == true ) ) {}
                                else
                                {
                                    //色＋柄
                                    si=fileLib.IroGet(Path,int.Parse(Dtal1[i].IRO));
                                    sg=fileLib.GaraGet(Path,int.Parse(Dtal1[i].GARA));
                                    // A separator is added only for a colour or pattern that
                                    // resolves to non-blank text, so an item with neither shows
                                    // its bare name.
                                    if ( !si.Trim().Equals( "" ) ) s = s + "・" + si;
                                    if ( !sg.Trim().Equals( "" ) ) s = s + "・" + sg;
                                }
                                Dtal1[i].SNAME = s;
                            }
                        }
                    }
                    // A customer field that is not a number makes int.Parse throw; the catch below
                    // reports it, and rows read before it stay loaded.
                    ii = int.Parse(Dtal1[i].KBAN );
                    if ( ii>0 )
                    {
                        // Customer numbers index client.txt the same way, with 0 meaning no
                        // customer; KNAME keeps the blank from DtalInit when there is no match.
                        fc.Seek( (ii-1) * (com.MyLib.ClientLen + 2), System.IO.SeekOrigin.Begin);
                        // As with items, a customer number beyond the end of client.txt reads 0
                        // bytes and leaves KNAME blank.
                        if ( fc.Read( rc, 0, com.MyLib.ClientLen + 2 ) != 0 )
                        {
                            // The 45-byte name is not trimmed; the padding is drawn as-is.
                            Dtal1[i].KNAME = System.Text.Encoding.UTF8.GetString(rc, 4, 45 );
                        }
                    }
                    i++;
                    // Dtal1 holds only Tate rows, so reading stops after one page even though the
                    // file continues.
                    if ( i >= Tate ) break;
                }
                fc.Close();
                fw.Close();
                fd.Close();
            }
            catch ( Exception ex )
            {
                // Any failure, such as a missing file or a bad number, is shown as a message and
                // ends the page load early.
                MessageBox.Show( ex.Message, "エラー[TempOpen]" );
            }
            finally
            {
                if ( fc != null ) fc.Close();
                if ( fw != null ) fw.Close();
                if ( fd != null ) fd.Close();
            }
            return;
        }

        /// <summary>
        /// Rebuilds temp.txt from dtal.txt: kbn 1 matches slip number, 2 customer, 3 item number
        /// and 4 tag, and any other value leaves temp.txt empty.
        /// </summary>
        public void TempMake(int kbn)
        {
            FileInfo f =new FileInfo( Path + "/dtal.txt" );
            // With no source file the result file is removed, so TempCount reports 0 and the list
            // comes up empty; Delete does nothing if the file is already absent.
            if ( f.Exists == false )
            {
                f =new FileInfo( Path + "/temp.txt" );
                f.Delete();
                return;
            }
            try
            {
                byte[] rd = new byte[com.MyLib.DtalLen + 2];
                // Create truncates, so each search replaces the previous result set rather than
                // appending to it.
                FileStream fd=new FileStream( Path + "/temp.txt", FileMode.Create, FileAccess.Write, FileShare.None );
                // Read from the start, one record of DtalLen plus 2 bytes at a time.
                FileStream fo=new FileStream( Path + "/dtal.txt", FileMode.Open, FileAccess.Read, FileShare.Read );
                fo.Seek(0 , System.IO.SeekOrigin.Begin );
                String d;
                while( fo.Read( rd, 0, com.MyLib.DtalLen + 2 ) != 0 )
                {
                    if ( kbn == 1 )
                    {
                        //伝票番号
                        d = System.Text.Encoding.UTF8.GetString( rd, 0, 7 );
                        // The comparison is on zero-padded text, so the key must have the same
                        // width as the field: 7 digits for the slip number, 4 for the others.
                        if ( d.Equals( KeyDenno ) == true ) fd.Write( rd, 0, rd.Length );
                    }
                    else if ( kbn == 2 )
                    {
                        //顧客
                        d = System.Text.Encoding.UTF8.GetString( rd, 23, 4 );
                        if ( d.Equals( KeyKban ) == true ) fd.Write( rd, 0, rd.Length );
                    }
                    else if ( kbn == 3 )
                    {
                        //預品番号
                        d = System.Text.Encoding.UTF8.GetString( rd, 31, 4 );
                        if ( d.Equals( KeySban ) == true ) fd.Write( rd, 0, rd.Length );
                    }
                    else if ( kbn == 4 )
                    {
                        //タグ
                        d = System.Text.Encoding.UTF8.GetString( rd, 27, 4 );
                        if ( d.Equals( KeyTag ) == true ) fd.Write( rd, 0, rd.Length );
                    }
                }
                fd.Close();
                fo.Close();
            }
            catch ( Exception ex )
            {
                // On an error the message is shown and the method returns; the caller then counts
                // whatever temp.txt holds.
                MessageBox.Show( ex.Message, "エラー[TempMake]" );
            }
            return;
        }

        private void buttonCan_Click(object sender, System.EventArgs e)
        {
            // Disabling the bottom panel stops its buttons from being pressed while the form
            // closes.
            plBottom.Enabled = false;
            Close();
        }

        private void buttonUp_Click(object sender, System.EventArgs e)
        {
            // Disabling the bottom panel stops a repeated press from starting another page load
            // partway through this one; page 1 is the lower limit.
            plBottom.Enabled=false;
            if ( Now_Page > 1 )
            {
                Now_Page--;
                // Clearing first keeps rows from the previous page from lingering when the new
                // page is short or a lookup fails.
                DtalInit();
                TempOpen( Now_Page );
                plFill.Refresh();
            }
            plBottom.Enabled=true;
        }

        private void buttonDw_Click(object sender, System.EventArgs e)
        {
            plBottom.Enabled=false;
            // Last page is the rounded-up quotient, so 13 matches give (13 + 5) / 6 = 3 pages and
            // 12 matches give exactly 2.
            if ( Now_Page < ( Temp_Max + ( Tate - 1 ) ) / Tate )
            {
                Now_Page++;
                DtalInit();
                TempOpen( Now_Page );
                plFill.Refresh();
            }
            plBottom.Enabled=true;
        }
        
        private void buttonDenno_Click(object sender, System.EventArgs e)
        {
            plTop.Enabled = false;
            int i = 0;
            string s;
            s="伝票番号？";
            // The stored key is turned back into an integer to seed the number dialog.
            i = int.Parse(KeyDenno);
            com.frmCalc frmCalc1 = new com.frmCalc(s,i,true);
            frmCalc1.ShowDialog();
            i = frmCalc1.NewVal;
            // Padding to 7 digits matches the slip-number field; 42 becomes "0000042".
            KeyDenno = i.ToString("0000000");
            frmCalc1.Dispose();

            // Each search runs the same steps: rebuild temp.txt, recount, go back to page 1, clear
            // the rows, load the page only when there are matches, and repaint.
            TempMake(1);
            Temp_Max = TempCount();
            Now_Page = 1;
            DtalInit();
            // With no matches the rows stay cleared, and the paint handler draws nothing because
            // Temp_Max is 0.
            if ( Temp_Max>0 ) TempOpen( Now_Page );
            plFill.Refresh();
            plTop.Enabled = true;
        }

        private void buttonKban_Click(object sender, System.EventArgs e)
        {
            plTop.Enabled = false;
            // The customer search dialog starts from the current key and hands back the chosen one
            // in KBan.
            CSearch.frmCSearch CSearch1 = new CSearch.frmCSearch();
            CSearch1.KBan = KeyKban;
            CSearch1.ShowDialog();
            // The customer key is compared as returned by the search dialog, without reformatting.
            KeyKban = CSearch1.KBan;
            CSearch1.Dispose();

            TempMake(2);
            Temp_Max = TempCount();
            Now_Page = 1;
            DtalInit();
            if ( Temp_Max>0 ) TempOpen( Now_Page );
            plFill.Refresh();
            plTop.Enabled = true;
        }

        private void buttonSban_Click(object sender, System.EventArgs e)
        {
            plTop.Enabled = false;
            int i = 0;
            string s;
            s="預品番号？";
            i = int.Parse(KeySban);
            com.frmCalc frmCalc1 = new com.frmCalc(s,i,true);
            frmCalc1.ShowDialog();
            i = frmCalc1.NewVal;
            // Padded to the 4-byte item-number field; 7 becomes "0007".
            KeySban = i.ToString("0000");
            frmCalc1.Dispose();

            TempMake(3);
            Temp_Max = TempCount();
            Now_Page = 1;
            DtalInit();
            if ( Temp_Max>0 ) TempOpen( Now_Page );
            plFill.Refresh();
            plTop.Enabled = true;
        }

        private void buttonTag_Click(object sender, System.EventArgs e)
        {
            plTop.Enabled = false;
            int i = 0;
            string s;
            s="タグ番号？";
            i = int.Parse(KeyTag);
            com.frmCalc frmCalc1 = new com.frmCalc(s,i,true);
            frmCalc1.ShowDialog();
            i = frmCalc1.NewVal;
            // Padded to the 4-byte tag field, so 123 becomes "0123".
            KeyTag = i.ToString("0000");
            frmCalc1.Dispose();

            TempMake(4);
            Temp_Max = TempCount();
            Now_Page = 1;
            DtalInit();
            if ( Temp_Max>0 ) TempOpen( Now_Page );
            plFill.Refresh();
            plTop.Enabled = true;
        }
        
        /// <summary>
        /// Draws each row that has a record behind it in two lines: the slip number and customer
        /// name on top, and the tag, item name, piece count and amount below.
        /// </summary>
        private void plFill_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            g = e.Graphics;
            g.Clear(Color.White);
            Color c = new Color();
            // Bold is used for normal lines and strikeout for cancelled ones, both at the current
            // iFont size.
            Font f = new System.Drawing.Font("Tahoma", iFont, FontStyle.Bold);
            Font s = new System.Drawing.Font("Tahoma", iFont, FontStyle.Strikeout);
            StringFormat sFmt = new StringFormat();
            // Far alignment makes the x coordinate the right edge of the text, which right-aligns
            // the count and the amount.
            sFmt.Alignment = StringAlignment.Far;
            for ( int i=0; i<Tate; i++ )
            {
                // Only rows that have a match behind them are drawn; with 13 matches, page 3 shows
                // just row 0 and leaves the other five blank.
                if ( i + (Now_Page-1) * Tate < Temp_Max )
                {
                    // A receipt time of all asterisks marks a cancelled line; it gets a pink
                    // background here and a strikeout font below.
                    if ( Dtal1[i].UKEJI.Equals( "******" ) == true )
                    {
                        c = Color.FromArgb( 255, 192, 192 );
                    }
                    else
                    {
                        c = Color.FromArgb( 255, 255, 255 );
                    }
                    // The background fills the full row, Yoko cells wide and one cell high.
                    g.FillRectangle(new SolidBrush(c), 0, i * iHeight, iWidth * Yoko, iHeight);
                    // "#######" drops leading zeros, so slip "0000042" is shown as "No.42".
                    int j = int.Parse (Dtal1[i].DENNO.Trim());
                    //受付時刻が"******"なら取消
                    if ( Dtal1[i].UKEJI.Equals( "******" ) == true )
                    {
                        g.DrawString("No." + j.ToString("#######"), s,new SolidBrush(Color.Black),mx,my + i * iHeight);
                    }
                    else
                    {
                        g.DrawString("No." + j.ToString("#######"), f,new SolidBrush(Color.Black),mx,my + i * iHeight);
                    }
                    string ss = Dtal1[i].KNAME;
                    // The customer name starts at column 2 on the top line of the row.
                    g.DrawString(ss,f,new SolidBrush(Color.Black),iWidth*2 ,my + i * iHeight);
                    //小売商品
                    if ( Dtal1[i].BUNRUI.Equals( "1" ) == true )
                    {
                        ss = Dtal1[i].TAG;
                        if ( int.Parse( ss ) != 0 )
                        {
                            // Tags are shown split after the first digit, so "1234" appears as
                            // "1-234"; a zero tag is not shown.
                            g.DrawString(ss.Substring(0,1)+"-"+ss.Substring(1,3),f,new SolidBrush(Color.Black),mx,my+i*iHeight+iHeight/2);
                        }
                    }
                    ss = Dtal1[i].SNAME;
                    // The item name starts at column 1, half a cell down, on the lower line of the
                    // row.
                    g.DrawString(ss,f,new SolidBrush(Color.Black),iWidth ,my + i * iHeight+iHeight/2);
                    j=0;
                    if ( int.Parse( Dtal1[i].SURYO) != 0 )
                    {
                        // Piece count is quantity times SIYO, e.g. 2 × 3 = 6 pieces; a BUNRUI "1"
                        // line with SIYO 0 counts as one piece. A zero quantity shows no count.
                        if ( ( Dtal1[i].BUNRUI.Equals( "1" ) == true ) && ( int.Parse( Dtal1[i].SIYO) == 0 ) ) j = 1;
                        else j = int.Parse( Dtal1[i].SURYO) * int.Parse( Dtal1[i].SIYO) ;
                    }
                    if ( j!= 0)
                    {
                        // Right-aligned at four and a half cells, leaving the last cell and a half
                        // for the amount.
                        g.DrawString(j.ToString("#####")+"点",f,new SolidBrush(Color.Black),iWidth * 5-iWidth/2,my+i*iHeight+iHeight/2,sFmt);
                    }
                    int iii=int.Parse(Dtal1[i].KINGAKU);
                    if ( iii != 0 )
                    {
                        // Thousands separators come from the format: 1234567 becomes "1,234,567円".
                        // A zero amount shows 未定 for TKBN 7, 再洗 for TKBN 8, and nothing otherwise.
                        g.DrawString(iii.ToString("#,###,###")+"円",f,new SolidBrush(Color.Black),iWidth * Yoko,my+i*iHeight+iHeight/2,sFmt);
                    }
                    else if ( Dtal1[i].TKBN.Equals( "7" ) == true )
                    {
                        g.DrawString("     未定  ",f,new SolidBrush(Color.Black),iWidth * Yoko,my+i*iHeight+iHeight/2,sFmt);
                    }
                    else if ( Dtal1[i].TKBN.Equals( "8" ) == true )
                    {
                        g.DrawString("     再洗  ",f,new SolidBrush(Color.Black),iWidth * Yoko,my+i*iHeight+iHeight/2,sFmt);
                    }
                    // The border is drawn last so that it stays on top of the fill.
                    g.DrawRectangle(new Pen(Color.Black), 0, i * iHeight, iWidth * Yoko, iHeight);
                }
            }
        }

        private void plFill_Resize(object sender, System.EventArgs e)
        {
            // Runs whenever the panel changes size, so the next paint uses the new cell size.
            windowWidth=plFill.Width;
            windowHeight=plFill.Height;
            // The panel is split into a 6 × 6 grid; at 240 × 188 a cell is 40 × 31 pixels, and all
            // text positions in the paint handler are multiples of these.
            iWidth=windowWidth / Yoko;
            iHeight=windowHeight / Tate;
        }

        private void frmKensaku_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // KeyPreview is on, so the arrow keys reach the form first and page the list even when
            // a button has focus.
            if ( e.KeyCode == System.Windows.Forms.Keys.Left )
            {
                this.buttonUp_Click(sender,e);
            }
            // The two checks are independent and each press matches at most one of them.
            if ( e.KeyCode == System.Windows.Forms.Keys.Right )
            {
                this.buttonDw_Click(sender,e);
            }
        }

        private void frmKensaku_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Set on every way of closing, whether by the return button, the menu or the window
            // itself.
            ProgID="Menu3";
        }

        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit dispose, before the base form
            // releases its own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.buttonUp = new System.Windows.Forms.Button();
            this.plTop = new System.Windows.Forms.Panel();
            this.buttonSban = new System.Windows.Forms.Button();
            this.buttonTag = new System.Windows.Forms.Button();
            this.buttonKban = new System.Windows.Forms.Button();
            this.buttonDenno = new System.Windows.Forms.Button();
            this.buttonCan = new System.Windows.Forms.Button();
            this.plBottom = new System.Windows.Forms.Panel();
            this.buttonDw = new System.Windows.Forms.Button();
            this.plFill = new System.Windows.Forms.Panel();
            this.plTop.SuspendLayout();
            this.plBottom.SuspendLayout();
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
            this.menuItem1.Click += new System.EventHandler(this.buttonCan_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.MenuItems.Add(this.menuItem3);
            this.menuItem2.MenuItems.Add(this.menuItem4);
            this.menuItem2.MenuItems.Add(this.menuItem5);
            this.menuItem2.MenuItems.Add(this.menuItem6);
            this.menuItem2.Text = "検索";
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "伝票番";
            this.menuItem3.Click += new System.EventHandler(this.buttonDenno_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Text = "顧客";
            this.menuItem4.Click += new System.EventHandler(this.buttonKban_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Text = "預品番";
            this.menuItem5.Click += new System.EventHandler(this.buttonSban_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Text = "タグ";
            this.menuItem6.Click += new System.EventHandler(this.buttonTag_Click);
            // 
            // buttonUp
            // 
            this.buttonUp.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.buttonUp.Location = new System.Drawing.Point(3, 3);
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Size = new System.Drawing.Size(32, 32);
            this.buttonUp.TabIndex = 1;
            this.buttonUp.TabStop = false;
            this.buttonUp.Text = "▲";
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // plTop
            // 
            this.plTop.Controls.Add(this.buttonSban);
            this.plTop.Controls.Add(this.buttonTag);
            this.plTop.Controls.Add(this.buttonKban);
            this.plTop.Controls.Add(this.buttonDenno);
            this.plTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.plTop.Location = new System.Drawing.Point(0, 0);
            this.plTop.Name = "plTop";
            this.plTop.Size = new System.Drawing.Size(240, 40);
            // 
            // buttonSban
            // 
            this.buttonSban.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.buttonSban.Location = new System.Drawing.Point(123, 4);
            this.buttonSban.Name = "buttonSban";
            this.buttonSban.Size = new System.Drawing.Size(55, 32);
            this.buttonSban.TabIndex = 2;
            this.buttonSban.TabStop = false;
            this.buttonSban.Text = "預品番号";
            this.buttonSban.Click += new System.EventHandler(this.buttonSban_Click);
            // 
            // buttonTag
            // 
            this.buttonTag.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.buttonTag.Location = new System.Drawing.Point(183, 4);
            this.buttonTag.Name = "buttonTag";
            this.buttonTag.Size = new System.Drawing.Size(55, 32);
            this.buttonTag.TabIndex = 3;
            this.buttonTag.TabStop = false;
            this.buttonTag.Text = "タグ";
            this.buttonTag.Click += new System.EventHandler(this.buttonTag_Click);
            // 
            // buttonKban
            // 
            this.buttonKban.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.buttonKban.Location = new System.Drawing.Point(63, 4);
            this.buttonKban.Name = "buttonKban";
            this.buttonKban.Size = new System.Drawing.Size(55, 32);
            this.buttonKban.TabIndex = 1;
            this.buttonKban.TabStop = false;
            this.buttonKban.Text = "顧客";
            this.buttonKban.Click += new System.EventHandler(this.buttonKban_Click);
            // 
            // buttonDenno
            // 
            this.buttonDenno.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.buttonDenno.Location = new System.Drawing.Point(3, 4);
            this.buttonDenno.Name = "buttonDenno";
            this.buttonDenno.Size = new System.Drawing.Size(55, 32);
            this.buttonDenno.TabIndex = 0;
            this.buttonDenno.TabStop = false;
            this.buttonDenno.Text = "伝票番号";
            this.buttonDenno.Click += new System.EventHandler(this.buttonDenno_Click);
            // 
            // buttonCan
            // 
            this.buttonCan.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.buttonCan.Location = new System.Drawing.Point(92, 3);
            this.buttonCan.Name = "buttonCan";
            this.buttonCan.Size = new System.Drawing.Size(55, 32);
            this.buttonCan.TabIndex = 0;
            this.buttonCan.TabStop = false;
            this.buttonCan.Text = "戻る";
            this.buttonCan.Click += new System.EventHandler(this.buttonCan_Click);
            // 
            // plBottom
            // 
            this.plBottom.Controls.Add(this.buttonDw);
            this.plBottom.Controls.Add(this.buttonCan);
            this.plBottom.Controls.Add(this.buttonUp);
            this.plBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.plBottom.Location = new System.Drawing.Point(0, 228);
            this.plBottom.Name = "plBottom";
            this.plBottom.Size = new System.Drawing.Size(240, 40);
            // 
            // buttonDw
            // 
            this.buttonDw.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.buttonDw.Location = new System.Drawing.Point(205, 3);
            this.buttonDw.Name = "buttonDw";
            this.buttonDw.Size = new System.Drawing.Size(32, 32);
            this.buttonDw.TabIndex = 2;
            this.buttonDw.TabStop = false;
            this.buttonDw.Text = "▼";
            this.buttonDw.Click += new System.EventHandler(this.buttonDw_Click);
            // 
            // plFill
            // 
            this.plFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plFill.Location = new System.Drawing.Point(0, 40);
            this.plFill.Name = "plFill";
            this.plFill.Size = new System.Drawing.Size(240, 188);
            this.plFill.Paint += new System.Windows.Forms.PaintEventHandler(this.plFill_Paint);
            this.plFill.Resize += new System.EventHandler(this.plFill_Resize);
            // 
            // frmKensaku
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.plFill);
            this.Controls.Add(this.plTop);
            this.Controls.Add(this.plBottom);
            this.KeyPreview = true;
            this.Menu = this.mainMenu1;
            this.Name = "frmKensaku";
            this.Text = "検索";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmKensaku_Closing);
            this.Resize += new System.EventHandler(this.frmKensaku_Resize);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmKensaku_KeyDown);
            this.plTop.ResumeLayout(false);
            this.plBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private void frmKensaku_Resize(object sender, EventArgs e)
        {
            // A form 400 pixels or taller gets the larger font; iFont is read on the next paint.
            if (Height / 80 > 4)
                iFont = 11;
            else iFont = 9;
        }
    }
}
