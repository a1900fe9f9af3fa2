/*
 * Shell form that reads its settings, shows itself, and then drives the rest of the program by
 * opening one modal screen after another. The constructor calls init, which uses IniLib to get the
 * data folder, the current Tanto code and name, and the Corp2 list, and then calls CorpOpen to
 * load Corp1 from corp.txt in that folder. After the first client selection, a loop maps the
 * ProgID string each screen leaves behind to the next screen to open. When ProgID becomes "End",
 * the form disposes itself. The two labels show Corp1 and Tanto1 whenever the form is activated.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using com;

namespace GaikoMain
{
	/// <summary>
	/// frmGaikoMain の概要の説明です。
	/// </summary>
	public partial class frmGaikoMain : System.Windows.Forms.Form
	{
        /// <summary>
        /// Set by CorpOpen from the first line of corp.txt. It falls back to code "00" and a
        /// full-width space as the name.
        /// </summary>
        com.Corp Corp1 = new com.Corp();
        /// <summary>
        /// CODE is the TantoNo from IniLib, formatted to at least two digits.
        /// </summary>
        com.Tanto Tanto1 = new com.Tanto();
        /// <summary>
        /// Replaced in init by the list that IniLib.Corp2Open builds.
        /// </summary>
        ArrayList Corp2 = new ArrayList();
        /// <summary>
        /// Folder that IniLib.GetPath returns. It is passed to the IniLib reads and used as the
        /// folder for corp.txt.
        /// </summary>
        string Path;
        /// <summary>
        /// Name of the next screen to open. "End" stops the loop, and any value no case matches is
        /// turned into "End".
        /// </summary>
        string ProgID;

        private System.Windows.Forms.Label label_Tanto;
        private System.Windows.Forms.Label label_Corp;

        private System.Windows.Forms.MainMenu mainMenu1;

		public frmGaikoMain()
		{
			// init must run before Show, because Activated calls disp, which reads Corp1 and
			// Tanto1.
			InitializeComponent();
            init();
            this.Show();
            // The first client selection runs outside the loop. The ProgID it returns picks the
            // first screen the loop opens.
            ClientSel.frmClientSel F0109 = new ClientSel.frmClientSel();
            F0109.ShowDialog();
            ProgID = F0109.ProgID;
            // ProgID is copied before Dispose, so it is read from a live form.
            F0109.Dispose();
            // Each screen runs modally and sets ProgID to the next screen to open. The loop runs
            // until ProgID becomes "End". The whole loop runs inside the constructor.
            do
            {
                // Every case follows the same steps: open the screen modally, take its ProgID,
                // dispose it. To add a screen, add a case with the same steps. Matching is exact
                // and case-sensitive, and a null ProgID goes to default.
                switch (ProgID)
                {
                    case "GaikoMenu":
                        GaikoMenu.frmGaikoMenu F0100 = new GaikoMenu.frmGaikoMenu();
                        F0100.ShowDialog();
                        ProgID = F0100.ProgID;
                        F0100.Dispose();
                        break;
                    case "Menu1":
                        Menu1.frmMenu1 F0101 = new Menu1.frmMenu1();
                        F0101.ShowDialog();
                        ProgID = F0101.ProgID;
                        F0101.Dispose();
                        break;
                    case "Menu3":
                        Menu3.frmMenu3 F0103 = new Menu3.frmMenu3();
                        F0103.ShowDialog();
                        ProgID = F0103.ProgID;
                        F0103.Dispose();
                        break;
                    case "Menu4":
                        Menu4.frmMenu4 F0400 = new Menu4.frmMenu4();
                        F0400.ShowDialog();
                        ProgID = F0400.ProgID;
                        F0400.Dispose();
                        break;
                    case "Menu5":
                        Menu5.frmMenu5 F0102 = new Menu5.frmMenu5();
                        F0102.ShowDialog();
                        ProgID = F0102.ProgID;
                        F0102.Dispose();
                        break;
                    case "RouteSel":
                        RouteSel.frmRouteSel F0131 = new RouteSel.frmRouteSel();
                        F0131.ShowDialog();
                        ProgID = F0131.ProgID;
                        F0131.Dispose();
                        break;
                    case "StandSel":
                        StandSel.frmStandSel F0132 = new StandSel.frmStandSel();
                        F0132.ShowDialog();
                        ProgID = F0132.ProgID;
                        F0132.Dispose();
                        break;
                    case "TantoSel":
                        TantoSel.frmTantoSel F0133 = new TantoSel.frmTantoSel();
                        F0133.ShowDialog();
                        ProgID = F0133.ProgID;
                        F0133.Dispose();
                        break;
                    case "Memo":
                        Memo.frmMemo F0134 = new Memo.frmMemo();
                        F0134.ShowDialog();
                        ProgID = F0134.ProgID;
                        F0134.Dispose();
                        break;
                    case "DateSet":
                        DateSet.frmDateSet F0170 = new DateSet.frmDateSet();
                        F0170.ShowDialog();
                        ProgID = F0170.ProgID;
                        F0170.Dispose();
                        break;
                    case "ClientNew":
                        ClientNew.frmClientNew F0110 = new ClientNew.frmClientNew();
                        F0110.ShowDialog();
                        ProgID = F0110.ProgID;
                        F0110.Dispose();
                        break;
                    // Client selection can be reopened from inside the loop, and here it uses the
                    // same steps as any other screen.
                    case "ClientSel":
                        ClientSel.frmClientSel F0111 = new ClientSel.frmClientSel();
                        F0111.ShowDialog();
                        ProgID = F0111.ProgID;
                        F0111.Dispose();
                        break;
                    case "DenMtn":
                        DenMtn.frmDenMtn F0120 = new DenMtn.frmDenMtn();
                        F0120.ShowDialog();
                        ProgID = F0120.ProgID;
                        F0120.Dispose();
                        break;
                    case "Kensaku":
                        Kensaku.frmKensaku F0121 = new Kensaku.frmKensaku();
                        F0121.ShowDialog();
                        ProgID = F0121.ProgID;
                        F0121.Dispose();
                        break;
                    case "GokeiList":
                        GokeiList.frmGokeiList F0410 = new GokeiList.frmGokeiList();
                        F0410.ShowDialog();
                        ProgID = F0410.ProgID;
                        F0410.Dispose();
                        break;
                    case "BunsekiList":
                        BunsekiList.frmBunsekiList F0412 = new BunsekiList.frmBunsekiList();
                        F0412.ShowDialog();
                        ProgID = F0412.ProgID;
                        F0412.Dispose();
                        break;
                    case "DataExchange":
                        DataExchange.frmDataExchange F0420 = new DataExchange.frmDataExchange();
                        F0420.ShowDialog();
                        ProgID = F0420.ProgID;
                        F0420.Dispose();
                        break;
                    case "Nippo":
                        Nippo.frmNippo F0210 = new Nippo.frmNippo();
                        F0210.ShowDialog();
                        ProgID = F0210.ProgID;
                        F0210.Dispose();
                        break;
                    case "Meisai":
                        Meisai.frmMeisai F0220 = new Meisai.frmMeisai();
                        F0220.ShowDialog();
                        ProgID = F0220.ProgID;
                        F0220.Dispose();
                        break;
                    case "NyukinList":
                        NyukinList.frmNyukinList F0230 = new NyukinList.frmNyukinList();
                        F0230.ShowDialog();
                        ProgID = F0230.ProgID;
                        F0230.Dispose();
                        break;
                    case "SikyuList":
                        SikyuList.frmSikyuList F0232 = new SikyuList.frmSikyuList();
                        F0232.ShowDialog();
                        ProgID = F0232.ProgID;
                        F0232.Dispose();
                        break;
                    case "MiteiList":
                        MiteiList.frmMiteiList F0233 = new MiteiList.frmMiteiList();
                        F0233.ShowDialog();
                        ProgID = F0233.ProgID;
                        F0233.Dispose();
                        break;
                    case "EnvMtn":
                        EnvMtn.frmEnvMtn F0140 = new EnvMtn.frmEnvMtn();
                        F0140.ShowDialog();
                        ProgID = F0140.ProgID;
                        F0140.Dispose();
                        break;
                    case "IdxMake":
                        IdxMake.frmIdxMake F0360 = new IdxMake.frmIdxMake();
                        F0360.ShowDialog();
                        ProgID = F0360.ProgID;
                        F0360.Dispose();
                        break;
                    case "TankaMake":
                        TankaMake.frmTankaMake F0340 = new TankaMake.frmTankaMake();
                        F0340.ShowDialog();
                        ProgID = F0340.ProgID;
                        F0340.Dispose();
                        break;
                    // An unknown name, for example a misspelt ProgID, ends the program instead of
                    // looping forever.
                    default:
                        ProgID = "End";
                        break;

                }
            } while(ProgID != "End");
            // The loop has ended, so the form disposes itself. The constructor then returns an
            // object that is already disposed, which Main never uses.
            Dispose();
		}

        public void init()
        {
            // Local reader. The values it reads are copied into fields, and then the reference is
            // dropped.
            com.IniLib InitRead1 = new com.IniLib();

            // Path must be set first, because the reads below and CorpOpen all use it.
            Path = InitRead1.GetPath();

            InitRead1.NowTantoRead(Path);
            // The "00" format pads to at least two digits: 5 gives "05", while 123 stays "123".
            Tanto1.CODE = InitRead1.TantoNo.ToString("00");
            Tanto1.NAME = InitRead1.TantoName;

            // Corp2Open fills InitRead1.Corp2, so it must run before Corp2 is copied.
            InitRead1.Corp2Open(Path);
            Corp2 = InitRead1.Corp2;
            InitRead1 = null;
            CorpOpen();
        }
        /// <summary>
        /// 発行元関連アクセス
        /// </summary>
        public void CorpOpen()
        {
            // Defaults stay in place if the file is empty or cannot be read.
            Corp1.CODE = "00";
            Corp1.NAME = "　";
            System.IO.StreamReader sr1 = null;

            try
            {
                sr1 = new System.IO.StreamReader(
                    Path + "/corp.txt"
                    , System.Text.Encoding.UTF8
                    );

                string strReadLine;

                // Only the first line is used. Its first two characters are the code and the rest
                // is the name: "01ABC" gives CODE "01" and NAME "ABC". A line of one character
                // makes Substring throw before anything is assigned, so the defaults remain and
                // the catch shows the error.
                if ((strReadLine = sr1.ReadLine()) != null)
                {
                    Corp1.CODE = strReadLine.Substring(0, 2);
                    Corp1.NAME = strReadLine.Substring(2);
                }
                sr1.Close();

            }
            catch (Exception err)
            {
                // The reader is closed on failure too. The error is shown in a message box titled
                // with the method name, and the program carries on with the default company.
                if (sr1 != null) sr1.Close();
                MessageBox.Show(err.Message, "エラー[CorpOpen]");
            }
        }

        public void disp()
        {
            // Both labels use the form "code:name", for example "01:ABC". Only the values already
            // in the fields are shown, and nothing is read again from disk.
            label_Corp.Text = Corp1.CODE + ":" + Corp1.NAME;
            label_Tanto.Text = Tanto1.CODE + ":" + Tanto1.NAME;
        }

        /// <summary>
        /// Activation also happens at startup when Show is called, so the labels are filled before
        /// the first dialog opens.
        /// </summary>
        private void frmGaikoMain_Activated(object sender, System.EventArgs e)
        {
            disp();
        }
    }
}
