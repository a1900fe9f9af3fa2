/*
 * Shows a paged grid of customer names, 7 rows by 4 columns, on a panel and lets the user pick one
 * by tapping a cell. Construction runs InitializeComponent, then init, which reads the data path
 * and route number and sizes the five per-cell arrays, then disp, which counts entries and fills
 * the arrays for the page holding Sel_P. When RouteNo is above zero, each cell comes from a route
 * file entry that points into client.txt. Otherwise client.txt is read in file order and only
 * names are filled. The page buttons, the menu and the arrow keys reload the arrays and repaint,
 * and releasing the pointer on a cell within the entry count stores that cell's 1-based overall
 * number in Sel_P and closes the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Text;
using System.IO;
using com;

namespace ClientList
{
		/// <summary>
		/// frmClientList の概要の説明です。
		/// </summary>
		public class frmClientList : Form
		{
				private IContainer components;
			
				private MainMenu mainMenu1;
				private Button buttonDw;
				private Button buttonExit;
				private Panel plBottom;
				private Button buttonUp;
				private Panel plFill;
				private MenuItem menuItem1;
				private MenuItem menuItem2;
				private Button buttonPage;
				private Graphics g;

				private int windowWidth;
				private int windowHeight;
				private int iWidth;
				private int iHeight;
				private int iFont=9;
				/// <summary>
				/// The grid is Yoko columns by Tate rows, so Disp_Max, set in init, is 28 cells per
				/// page.
				/// </summary>
				private const int Yoko=4;
				private const int Tate=7;
				private int Disp_Max;
				
				/// <summary>
				/// Current page, 1-based; slot iPtr on page P is overall entry
				/// iPtr+1+(P-1)*Disp_Max.
				/// </summary>
				private int Page=1;
				/// <summary>
				/// Total entries from the route or client count; it bounds paging and which cells
				/// can be selected.
				/// </summary>
				private int Kensu;
				public int RouteNo;
				/// <summary>
				/// 1-based overall number of the selected entry; it keeps the tapped cell's number
				/// when the form closes.
				/// </summary>
				public int Sel_P;
				private int Old_P;
				
				/// <summary>
				/// Parallel per-cell arrays for the current page, indexed row-major; each load
				/// clears all slots before filling.
				/// </summary>
				private string   [] Client;
				private string   [] LAST;
				private string   [] HFLG;
				private string   [] S_ZENKAI;
				private string   [] S_NYUKIN;
				private string    Path;
				private string    Today;
				
				private void InitializeComponent()
				{
						this.mainMenu1 = new System.Windows.Forms.MainMenu();
						this.menuItem1 = new System.Windows.Forms.MenuItem();
						this.menuItem2 = new System.Windows.Forms.MenuItem();
						this.buttonDw = new System.Windows.Forms.Button();
						this.buttonExit = new System.Windows.Forms.Button();
						this.plBottom = new System.Windows.Forms.Panel();
						this.buttonPage = new System.Windows.Forms.Button();
						this.buttonUp = new System.Windows.Forms.Button();
						this.plFill = new System.Windows.Forms.Panel();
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
						this.menuItem1.Click += new System.EventHandler(this.buttonExit_Click);
						// 
						// menuItem2
						// 
						this.menuItem2.Text = "頁";
						this.menuItem2.Click += new System.EventHandler(this.buttonPage_Click);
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
						// plBottom
						// 
						this.plBottom.Controls.Add(this.buttonPage);
						this.plBottom.Controls.Add(this.buttonDw);
						this.plBottom.Controls.Add(this.buttonExit);
						this.plBottom.Controls.Add(this.buttonUp);
						this.plBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
						this.plBottom.Location = new System.Drawing.Point(0, 228);
						this.plBottom.Name = "plBottom";
						this.plBottom.Size = new System.Drawing.Size(240, 40);
						// 
						// buttonPage
						// 
						this.buttonPage.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
						this.buttonPage.Location = new System.Drawing.Point(123, 3);
						this.buttonPage.Name = "buttonPage";
						this.buttonPage.Size = new System.Drawing.Size(55, 32);
						this.buttonPage.TabIndex = 3;
						this.buttonPage.TabStop = false;
						this.buttonPage.Text = "頁";
						this.buttonPage.Click += new System.EventHandler(this.buttonPage_Click);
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
						// plFill
						// 
						this.plFill.Dock = System.Windows.Forms.DockStyle.Fill;
						this.plFill.Location = new System.Drawing.Point(0, 0);
						this.plFill.Name = "plFill";
						this.plFill.Size = new System.Drawing.Size(240, 228);
						this.plFill.MouseDown += new System.Windows.Forms.MouseEventHandler(this.plFill_MouseDown);
						this.plFill.Resize += new System.EventHandler(this.plFill_Resize);          
						this.plFill.Paint += new System.Windows.Forms.PaintEventHandler(this.plFill_Paint);
						this.plFill.MouseUp += new System.Windows.Forms.MouseEventHandler(plFill_MouseUp);
						// 
						// frmClientList
						// 
						this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
						this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
						this.AutoScroll = true;
						this.ClientSize = new System.Drawing.Size(240, 268);
						this.Controls.Add(this.plFill);
						this.Controls.Add(this.plBottom);
						this.KeyPreview = true;
						this.Menu = mainMenu1;
						this.Name = "frmClientList";
						this.Text = "顧客一覧";
						this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmClientList_KeyDown);
						this.plBottom.ResumeLayout(false);
						this.ResumeLayout(false);

				}
				/// <summary>
				/// 使用されているリソースに後処理を実行します。
				/// </summary>
				protected override void Dispose( bool disposing )
				{
						if( disposing )
						{
								// Disposes the container only when one exists.
								if(components != null)
								{
										components.Dispose();
								}
						}
						base.Dispose( disposing );
				}

		//	Client Initial
				public frmClientList()
				{
						// The controls must exist before disp, which writes the page caption into
						// buttonPage and menuItem2.
						InitializeComponent();
						
					//Initialize process
						init();
						disp();
				}

			// Stock Load
				public void init()
				{
					// DISPLAY COUNT
						Disp_Max=Tate*Yoko;

					//  PATH
						IniLib ini=new IniLib();
						Path = ini.GetPath();
					//  Route Read
						ini.NowRouteRead(Path);
						// A RouteNo above zero routes every load through RouteRead; zero or less
						// uses ClientRead.
						RouteNo=ini.RouteNo;
						ini=null;
					// Tera_Array Initialize
						Client=new string[Disp_Max];
						LAST=new string[Disp_Max];
						S_ZENKAI=new string[Disp_Max];
						S_NYUKIN=new string[Disp_Max];
						HFLG=new string[Disp_Max];
					// Data Read
						// Today
						// Same eight-digit form as the LAST field, so plFill_Paint can compare
						// them directly.
						Today=DateTime.Now.ToString("yyyyMMdd"); // 当日
				}

				/// <summary>
				/// Picks the page holding Sel_P: Sel_P 29 gives 28/28+1 = page 2, and Sel_P 0, as
				/// at construction, gives -1/28+1 = page 1 because integer division truncates
				/// toward zero.
				/// </summary>
				public void disp()
				{
					// Page
						Page=(Sel_P-1)/Disp_Max+1;
						
						buttonPage.Text=" "+Page+"頁 ";
						menuItem2.Text=" "+Page+"頁 ";
						if(RouteNo>0)
						{	// Kensu
								FileLib fl=new FileLib();
								// Kensu must be set here, because buttonDw_Click and the page
								// dialog derive the last page from it.
								Kensu=fl.RouteCount(Path,RouteNo);
								fl=null;
							// DATA READ
								RouteRead(Page);
						}
						else
						{
							// Kensu
								FileLib fl=new FileLib();
								Kensu=fl.ClientCount(Path);
								fl=null;
							// DATA READ
								ClientRead(Page);
						}
						Old_P=Sel_P;
				}
			/////////////  DATA READ　Client without Route
				public void ClientRead(int wPage)
				{
						// Fills only Client, so LAST, S_ZENKAI, S_NYUKIN and HFLG keep their
						// cleared values and no markers are drawn in this mode.
						int i;

						// Array Clear
						for(i=0;i<Disp_Max;i++)
						{
								// The cleared values parse as 0 in plFill_Paint and never equal
								// Today, so slots past the data draw as plain blank cells.
								Client[i]="";
								LAST[i]="00000000";
								S_ZENKAI[i]="00000000";
								S_NYUKIN[i]="00000000";
								HFLG[i]="0";
						}
				// Data Read
						try
						{
								// Each record takes ClientLen+2 bytes, so page 2 starts 28 records
								// in.
								byte [] byteData=new byte[MyLib.ClientLen+2];
								FileStream fs1 = new FileStream(Path+"/client.txt",
										FileMode.Open,FileAccess.Read,FileShare.Read);
								// i counts filled cells; each name is bytes 4 through 48 decoded
								// as UTF-8, with any padding kept.
								i=0;
							// Seek
								fs1.Seek(((wPage-1)*Disp_Max)*(MyLib.ClientLen+2),SeekOrigin.Begin);
							// File read
								while(fs1.Read(byteData,0,MyLib.ClientLen+2)!=0)
								{
										// The record read on the 29th pass belongs to the next
										// page and is discarded.
										if(i>=Disp_Max)
												break;
									// 顧客名
										Client[i]=Encoding.UTF8.GetString(byteData,4,45);
										i++;
								}
								fs1.Close();
						}
						catch(Exception ex)
						{
								// On error the arrays keep whatever was filled before the failure.
								MessageBox.Show(ex.Message,"エラー[ClientRead]");
						}
				}
				/// <summary>
				/// Each route entry holds a 1-based record number in client.txt, which is sought
				/// out and decoded at fixed byte offsets into all five arrays.
				/// </summary>
				public int RouteRead(int wPage)
				{
						int i;
						int Now_P=0;

						// Array Clear
						for(i=0;i<Disp_Max;i++)
						{
								Client[i]="";
								LAST[i]="00000000";
								S_ZENKAI[i]="00000000";
								S_NYUKIN[i]="00000000";
								HFLG[i]="0";
						}
					// Client Read
						FileStream fs1=null,fs2=null;
						try
						{
							byte [] byteData=new byte[MyLib.ClientLen+2];
							string strRoute;
							int No;
							string st1;
							string sL1;
							string sSZ;
							string sSN;
							string Hflg;
 							// load_File
							fs1 = new FileStream(Path+"/client.txt",
									FileMode.Open,FileAccess.Read,FileShare.Read);
							fs2 = new FileStream(Path+"/route"+this.RouteNo+".txt",
									FileMode.Open,FileAccess.Read,FileShare.Read);
						//	先頭
							fs2.Seek(0,SeekOrigin.Begin);
							// The route file uses 6-byte entries. The first entry's leading 4
							// characters hold the saved route position, and customers start at
							// entry 1. Page 2 therefore seeks to (1+28)*6 = 174.
							if(fs2.Read(byteData,0,6)!=0)
							{
								//	ルート先頭４バイトから現在位置Get
									strRoute=Encoding.UTF8.GetString(byteData,0,4);
									// int.Parse throws on a non-numeric header, which leads to the
									// catch with Now_P still 0.
									Now_P=int.Parse(strRoute.Substring(0,4)); // 現在位置
									i=0;
								// Seek
									fs2.Seek((1+(wPage-1)*Disp_Max)*6,SeekOrigin.Begin);
								// File read
									while(fs2.Read(byteData,0,6)!=0)
									{
											if(i>=Disp_Max)
													break;
										strRoute=Encoding.UTF8.GetString(byteData,0,4);
										// The entry number comes from its first 4 characters; 0 or
										// below leaves the cell blank.
										No=int.Parse(strRoute.Substring(0,4));
										// Clear
												st1="";
												// Reset for each entry so that a skipped or
												// unreadable record never inherits the previous
												// cell's values.
												sL1 ="00000000";
												sSZ ="00000000";
												sSN ="00000000";
												Hflg="0";
										if(No>0)
										{
												// Record No starts at (No-1)*(ClientLen+2); No 3
												// starts two records in.
												fs1.Seek((No-1)*(MyLib.ClientLen+2),SeekOrigin.Begin);
												// A seek past the end reads 0 bytes, which keeps the
												// cleared values for this cell.
												if(fs1.Read(byteData,0,MyLib.ClientLen+2)!=0)
												{
														// 顧客名
														st1=Encoding.UTF8.GetString(byteData,4,45);
														// LAst
													 sL1=Encoding.UTF8.GetString(byteData,206,8);
														// S_ZENKAI
													 sSZ=Encoding.UTF8.GetString(byteData,234,8);
														// S_NYUKIN
													 sSN=Encoding.UTF8.GetString(byteData,250,8);
														// HFLG
													 Hflg=Encoding.UTF8.GetString(byteData,282,1);
												}
										}
											//	Client
												Client[i]=st1;
											//	LAST
												LAST[i]=sL1;
											//	売掛残
												S_ZENKAI[i]=sSZ;
											//	未入金残
												S_NYUKIN[i]=sSN;
												// i advances even for blank entries, so cell
												// positions follow route order.
												HFLG[i]=Hflg;
												i++;
									}
							}
							fs1.Close();
							fs2.Close();
						}
						catch(Exception ex)
						{
								// Closes both streams here because the exception skipped the Close
								// calls above.
								if(fs1!=null) fs1.Close();
								if(fs2!=null) fs2.Close();
								MessageBox.Show(ex.Message,"エラー[RouteRead]");
						}
						// Returns the saved route position from the header, or 0 when the route file
						// is empty or reading failed before the header was parsed.
						return(Now_P);
				}

		// 描画イベント

				private void plFill_Paint(object sender,System.Windows.Forms.PaintEventArgs e)
				{
						g=e.Graphics;
						Color c=new Color();
					// 塗りつぶし
						g.Clear(Color.White);
					// FONT
						Font fn1=new Font("Tahoma",iFont,FontStyle.Bold);
						int Slen;
						string SP1;
						string SP2;
					// 四角を描く
						int i,j,k;
						int iPtr;
						iPtr=0;
						// Draws row by row, left to right, so iPtr matches the row-major array
						// slot.
						for(i=0;i<Tate;i++)
						{
								for(j=0;j<Yoko;j++)
								{
									// 顧客名
										// Position
										if(iPtr+1+(Page-1)*Disp_Max==Sel_P)
										{
												// Highlights the cell whose overall number equals
												// Sel_P.
												c=Color.FromArgb(128,255,192);
										}
										else
										{
												c=Color.FromArgb(255,255,255);
										}
										using(SolidBrush br=new SolidBrush(c)) g.FillRectangle(br,iWidth*j,i*iHeight,iWidth,iHeight);
										
									// 顧客名
										c=Color.FromArgb(00,00,00);
										string ST=Client[iPtr];
										Slen=ST.Length;
										// Names longer than 5 characters wrap, so "ABCDEFG" draws
										// "ABCDE" in the top half and "FG" from mid-cell.
										if(Slen>5)
										{
											SP1=ST.Substring(0,5);
											SP2=ST.Substring(5);
										}
										else
										{
											SP1=ST;
											SP2="";
										}
										using(SolidBrush br=new SolidBrush(c)) g.DrawString(SP1,fn1,br,iWidth*j,i*iHeight);
										using(SolidBrush br=new SolidBrush(c)) g.DrawString(SP2,fn1,br,iWidth*j,i*iHeight+iHeight/2);
									// 処理済 
										if(LAST[iPtr].Equals(Today))
										{ 
												// The markers share the bottom quarter at 7/10, 8/10
												// and 9/10 of the width, each a tenth wide; with
												// iWidth 60 and iHeight 32 this one is 6x8 at offset
												// (42,24).
												c=Color.Blue;
												using(SolidBrush br=new SolidBrush(c)) g.FillRectangle(br,iWidth*j+(iWidth*7/10),i*iHeight+(iHeight*3/4),iWidth/10,iHeight/4);
										}
									// フラグ
										if(HFLG[iPtr].Equals("1"))
										{
												c=Color.Yellow;
												using(SolidBrush br=new SolidBrush(c)) g.FillRectangle(br,iWidth*j+(iWidth*8/10),i*iHeight+(iHeight*3/4),iWidth/10,iHeight/4);
										}
									//	売掛あり
										k=int.Parse(S_ZENKAI[iPtr].Trim())-int.Parse(S_NYUKIN[iPtr].Trim());
										// A positive k, where S_ZENKAI minus S_NYUKIN is for
										// example 1500-1000=500, shows the red marker; both fields
										// must parse as integers after trimming.
										if(k>0)
										{
												c=Color.Red;
												using(SolidBrush br=new SolidBrush(c)) g.FillRectangle(br,iWidth*j+(iWidth*9/10),i*iHeight+(iHeight*3/4),iWidth/10,iHeight/4);
										}
									// 枠を描く
										c=Color.FromArgb(00,00,00);
										using(Pen pn=new Pen(c)) g.DrawRectangle(pn,iWidth*j,i*iHeight,iWidth,iHeight);
										
										iPtr++;
								}
						}
						// The font is created on each paint and released here.
						fn1.Dispose();
						
				}
				private void buttonExit_Click(object sender, System.EventArgs e)
				{
						// Disables the bottom buttons so that no further click runs while the form
						// closes.
						plBottom.Enabled=false;
					// This Form close
						Close();
				}
				
				private void buttonUp_Click(object sender, System.EventArgs e)
				{
						// The bottom panel stays disabled during the reload so that repeated taps
						// are ignored; on page 1 nothing changes.
						plBottom.Enabled=false;
						if(Page>1)
						{
								--Page;
								buttonPage.Text=" "+Page+"頁 ";
								menuItem2.Text=" "+Page+"頁 ";
								if(RouteNo>0)
								{
										RouteRead(Page);
								}
								else
								{
										ClientRead(Page);
								}
								plFill.Refresh();
						}
						plBottom.Enabled=true;
				}

				private void buttonDw_Click(object sender, System.EventArgs e)
				{
						plBottom.Enabled=false;
						// The last page is Kensu/28 rounded up, so Kensu 57 gives (57+27)/28 = 3;
						// with Kensu 0 the limit is 0 and Page never advances.
						if(Page<((Kensu+(Disp_Max-1))/Disp_Max))
						{
								++Page;
								buttonPage.Text=" "+Page+"頁 ";
								menuItem2.Text=" "+Page+"頁 ";
								if(RouteNo>0)
								{
										RouteRead(Page);
								}
								else
								{
										ClientRead(Page);
								}
								plFill.Refresh();
						}
						plBottom.Enabled=true;
				}
				
				/// <summary>
				/// A press only moves the highlight; selection and closing happen on release in
				/// plFill_MouseUp.
				/// </summary>
				private void plFill_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
				{
					// 座標
						int PosX=e.X;
						int PosY=e.Y;
					//	現在座標
						int PL = PosY/iHeight;
						// iWidth and iHeight come from plFill_Resize.
						int PR = PosX/iWidth;
						// Row-major index of the tapped cell on the current page. The strips past
						// the last row and column, left when the panel does not divide evenly,
						// hold no cell.
						int Pnt = PL*Yoko+PR;
					// 出力範囲
						if(PL<Tate && PR<Yoko && Pnt+1+(Page-1)*Disp_Max<=Kensu)
						{
							// On page 2, a tap at row 1, column 2 gives 1*4+2+1+28 = 35, which is
							// accepted only when Kensu is at least 35.
							Sel_P=Pnt+1+(Page-1)*Disp_Max;
							plFill.Refresh();
						}
				}

				private void plFill_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
				{
					// 座標
						int PosX=e.X;
						int PosY=e.Y;
					//	現在座標
						int PL = PosY/iHeight;
						int PR = PosX/iWidth;
						int Pnt = PL*Yoko+PR;
					// 出力範囲
						if(PL<Tate && PR<Yoko && Pnt+1+(Page-1)*Disp_Max<=Kensu)
						{
								// Sel_P keeps the chosen entry's overall number after the form
								// closes.
								Sel_P=Pnt+1+(Page-1)*Disp_Max;
								Close();
						}
				}

				/// <summary>
				/// Integer division leaves a strip at the right and the bottom uncovered; a 240x228
				/// panel gives 60x32 cells.
				/// </summary>
				private void plFill_Resize(object sender, System.EventArgs e)
				{
						windowWidth = plFill.Width;
						windowHeight= plFill.Height;
					//	Yoko spac
						iWidth = windowWidth / Yoko;
					//	Tate spac
						iHeight = windowHeight/Tate;
				}
		// Page Anywhere
				private void buttonPage_Click(object sender, System.EventArgs e)
				{
						// Max_P is Kensu/28 rounded up, as in buttonDw_Click.
						int Max_P;
						string strPage;
					//  How Many Page
						Max_P=(Kensu+(Disp_Max-1))/Disp_Max;
					//  Now Page
						strPage="何頁目？(1～"+Max_P+")";
						plBottom.Enabled=false;
						frmCalc clc = new frmCalc(strPage,Page,true);
						clc.ShowDialog();
						// NewVal replaces Page with whatever the dialog returned, so it is clamped
						// next.
						Page=clc.NewVal;
						clc.Dispose();
						
						// The order matters: with Kensu 0, Max_P is 0 and Page drops to 0, then
						// the second check lifts it to 1.
						if(Page>Max_P) Page=Max_P;
						if(Page<1) Page=1;
						buttonPage.Text=" "+Page+"頁 ";
						menuItem2.Text=" "+Page+"頁 ";
						if(RouteNo>0)
						{
								RouteRead(Page);
						}
						else
						{
								ClientRead(Page);
						}
						plFill.Refresh();
						plBottom.Enabled=true;
				}

				/// <summary>
				/// KeyPreview is set, so the form receives keys before the focused control.
				/// </summary>
				private void frmClientList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
				{
						switch(e.KeyCode)
						{
							// L and R share case labels with the arrow keys, but the inner checks
							// page only on Left and Right.
							case (Keys.L):
							case (Keys.Left):
							// PageUp
									if(e.KeyCode==Keys.Left)
									{
											buttonUp_Click(sender,e);
									}
									break;

							case (Keys.Right):
							case (Keys.R):
							// Page Down
									if(e.KeyCode==Keys.Right)
									{
											buttonDw_Click(sender,e);
									}
									break;
						}
				}
		}
}
