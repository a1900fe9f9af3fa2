/*
 * Edits the name of one com.Stand record on a Windows CE form. disp copies Stand1's code and
 * trimmed name into the controls. buttonOk_Click checks the entered name with ItemCheck, writes it
 * back to Stand1.NAME and sets Ret to "ok"; cancel sets Ret to "can". Both then close the form.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Text;
using com;


namespace StandMei {
	/// <summary>
	/// フォーム定番名のクラスです。
	/// </summary>
	public partial class frmStandMei : Form {
		public com.Stand Stand1 = new com.Stand();
		public string Ret;

		//============================================================================
		//==コンストラクタ
		//============================================================================
		public frmStandMei() {
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}
		//============================================================================
		//==コードからの表示
		//============================================================================
		public void disp() {
			label_Code.Text = Stand1.CODE;
			text_Name.Text = Stand1.NAME.Trim();
		}
		//============================================================================
		//==データチェック 0:正常 
		//============================================================================
		public int ItemCheck() {
			byte[] bUTF8 = new byte[19];
			string sTemp;

			sTemp = text_Name.Text;

			// A name of only spaces counts as empty and gives code 10.
			if (sTemp.Trim().Equals("")) return 10;

			bUTF8 = System.Text.Encoding.UTF8.GetBytes(sTemp.Trim());

			// The limit is in UTF-8 bytes, not characters: five kana at 3 bytes each make 15 and
			// pass, but six make 18 and return 11.
			if (bUTF8.Length > 15) return 11;

			return 0;
		}
		//============================================================================
		//==中止ボタンクリック
		//============================================================================
		private void buttonCan_Click(object sender, System.EventArgs e) {

			// Disabling the button panel before Close blocks a second click while the form shuts.
			plBottom.Enabled = false;
			Ret = "can";
			Close();
		}
		//============================================================================
		//==登録クリック
		//============================================================================
		private void buttonOk_Click(object sender, System.EventArgs e) {
			int iRet;

			iRet = ItemCheck();

			switch (iRet) {
				case 0:
					plBottom.Enabled = false;

					// Stores the untrimmed text padded to 15 characters, so "ABC" becomes "ABC"
					// followed by 12 spaces.
					Stand1.NAME = text_Name.Text.PadRight(15, ' ');

					Ret = "ok";
					Close();
					break;
				case 10:
					// The dialog's result is not read, so the form stays open for another edit.
					MessageBox.Show("定番名が空白です", "エラー", MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
					break;
				case 11:
					MessageBox.Show("定番名の桁数オーバーです", "エラー", MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
					break;
			}
		}
		//============================================================================
		//=入力エリアGotFocusイベント
		//============================================================================
		private void text_Name_GotFocus(object sender, System.EventArgs e) {
			// The soft keyboard shows only while the name box has focus.
			inputPanel1.Enabled = true;
		}
		
		//============================================================================
		//=入力エリアLostFocusイベント
		//============================================================================
		private void text_Name_LostFocus(object sender, System.EventArgs e)
		{
			inputPanel1.Enabled = false;
		}
	}
}
