using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace GaikoMain.Tests
{
    /// <summary>The start's screen loop on the sample data, as a user goes through the menus.</summary>
    public class StartTests : DataTest, IDisposable
    {
        // As the CE shell does, the window manager shows every form full-screen, which runs the
        // Resize handlers that lay out the forms' painted grids.
        readonly System.Diagnostics.Process shell;

        public new void Dispose()
        {
            shell.Kill();
            shell.WaitForExit();
            base.Dispose();
        }

        public StartTests()
        {
            shell = System.Diagnostics.Process.Start("matchbox-window-manager", "-use_titlebar no");
            System.Threading.Thread.Sleep(500);
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../data");
            foreach (string f in Directory.GetFiles(data)) File.Copy(f, Path.Combine(Dir, Path.GetFileName(f)));
        }

        /// <summary>The screen that comes up has this title; it is closed as the user closes it.</summary>
        static Action<Form> Screen(string title)
        {
            return w =>
            {
                Assert.Equal(title, w.Text);
                w.Close();
            };
        }

        static Action<Form> Menu(string title, string button)
        {
            return w => { Assert.Equal(title, w.Text); Modal.Click(w, button); };
        }

        [Fact]
        public void EveryMenuButtonOpensItsScreenAndComesBack()
        {
            var menus = new[]
            {
                new[] { "日常設定", "ルート選択", "定番選択", "担当者選択", "伝票メッセージ設定", "日付設定", "新規顧客登録" },
                new[] { "伝票処理", "伝票削除", "検索", "合計一覧表", "商品分析表" },
                new[] { "帳票印刷", "日計表", "預り明細表", "入金一覧表", "至急品一覧表", "未定品一覧表" },
                new[] { "データ保守", "データ交換", "環境設定", "インデックス再編成", "単価作成" },
            };
            var answers = new List<object> { Screen("顧客選択"), Menu("メインメニュー", "顧客選択"), Screen("顧客選択") };
            foreach (string[] m in menus)
            {
                answers.Add(Menu("メインメニュー", m[0]));
                for (int i = 1; i < m.Length; i++)
                {
                    answers.Add(Menu(m[0], m[i]));
                    answers.Add(Screen(m[i]));
                }
                answers.Add(Menu(m[0], "戻る"));
            }
            answers.Add(Menu("メインメニュー", "終了"));
            Modal.Answer(() => new GaikoMain.frmGaikoMain(), answers.ToArray());
        }

        [Fact]
        public void TheStartEndsCleanlyFromClientSelThroughTheMenu()
        {
            var main = typeof(GaikoMain.frmGaikoMain).Assembly.GetType("GaikoMain.Program")
                .GetMethod("Main", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            Modal.Answer(() => main.Invoke(null, null), Screen("顧客選択"), Menu("メインメニュー", "終了"));
        }
    }
}
