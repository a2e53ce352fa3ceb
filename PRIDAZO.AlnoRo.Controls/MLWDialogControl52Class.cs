/*
 * Runs a modal dialog for changing the login password. The constructor hides the old-password row
 * when it is given an empty current password, and each text box turns lavender while it has focus.
 * The set handler reads the stored password from MLWDialogLibrary52Class, checks the old and new
 * entries, asks for confirmation, writes the new password through the same library object and
 * closes with OK. The caller reads m_sLoginPassword only after an OK result; Cancel, the Escape
 * key or any failed step leaves it unset.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PRIDAZO.AlnoRo.Forms.CommonControl; 
using PRIDAZO.AlnoRo.Library; 

namespace PRIDAZO.AlnoRo.Controls
{
    public partial class MLWDialogControl52Class : Form
    {
        //-------------------------------------------------
        // (1) メンバ変数
        //-------------------------------------------------

        private CustomButtonHelper btnSetHelper;    // 「設定」ボタンヘルパー
        /// <summary>
        /// Both helpers are created in the constructor after InitializeComponent and are used only
        /// by the Paint handlers, which draw each button with CustomButtonPaint.
        /// </summary>
        private CustomButtonHelper btnCancelHelper; // 「キャンセル」ボタンヘルパー

        /// <summary>
        /// Assigned only after SetLoginPassword succeeds, so it stays null when the dialog is
        /// cancelled or any check fails.
        /// </summary>
        private string _m_sLoginPassword;           // ログインパスワード

        //-------------------------------------------------
        // (2) プロパティ
        //-------------------------------------------------

        /// <summary>
        /// ログインパスワードプロパティ。
        /// </summary>
        public string m_sLoginPassword
        {
            get
            {
                // Returns null unless the set button completed, so read it only when ShowDialog
                // returned OK.
                return _m_sLoginPassword;
            }
        }

        //-------------------------------------------------
        // (3) イベントプロセス
        //-------------------------------------------------

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="sLoginPassword">ログインパスワード</param>
        public MLWDialogControl52Class(string sLoginPassword)
        {
            //--------------------------------
            // コントロールの初期化
            //--------------------------------

            InitializeComponent();

            //--------------------------------
            // コントロールの初期化
            //--------------------------------

            // コントロールのスタイル設定
            SetDefaultControlStyle();

            // ヘルパーの作成
            btnSetHelper = new CustomButtonHelper(btnSet);
            // A null argument does not count as empty, because String.Compare ranks null below "",
            // so the old-password row stays visible.
            btnCancelHelper = new CustomButtonHelper(btnCancel);

            // パスワードが未設定の場合の対応
            if (String.Compare(sLoginPassword, "") == 0)
            {
                // [古いパスワード] テキストボックス、[古いパスワード] ラベルを非表示にする
                lblPwdOld.Visible = false;
                // With the old row hidden, each remaining label and box moves up 28 pixels. For
                // example, txtPwdNew1 goes from Top 54 to 26 and txtPwdNew2 from 89 to 61.
                txtPwdOld.Visible = false;

                // [新しいパスワード] ラベル、[新しいパスワード] テキストボックスの位置を上
                // にずらす
                lblPwdNew1.Location =
                    new Point(lblPwdNew1.Left, lblPwdNew1.Top - 28);
                // Without a TabIndex of 0, focus would start at the invisible txtPwdOld position
                // in the order. Tab order falls back to txtPwdNew1 then txtPwdNew2.
                txtPwdNew1.Location =
                    new Point(txtPwdNew1.Left, txtPwdNew1.Top - 28);

                // [新しいパスワード] テキストボックスからフォーカス開始できるようにする
                txtPwdNew1.TabIndex = 0;
                
                // [パスワードの確認入力] ラベル、[パスワードの確認入力] テキストボックスの位
                // 置を上にずらす
                lblPwdNew2.Location =
                    new Point(lblPwdNew2.Left, lblPwdNew2.Top - 28);
                // pnlBottom is docked to the bottom, so the buttons move up by the 20 pixels the
                // form loses.
                txtPwdNew2.Location =
                    new Point(txtPwdNew2.Left, txtPwdNew2.Top - 28);

                // フォームの高さを短くする
                this.Height = this.Height - 20;
            }
        }

        /// <summary>
        /// コントロールの既定のスタイルを設定します。
        /// </summary>
        private void SetDefaultControlStyle()
        {
            // テキストボックスの内容をクリア
            txtPwdOld.ResetText();
            txtPwdNew1.ResetText();
            // Clears all three boxes so the dialog always opens blank.
            txtPwdNew2.ResetText();
        }

        /// <summary>
        /// [古いパスワード] テキストボックスの Enter イベントを参照します。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtPwdOld_Enter(object sender, EventArgs e)
        {
            // Lavender marks the box that has focus. The matching Leave handler restores
            // SystemColors.Window.
            txtPwdOld.BackColor = Color.Lavender;
        }

        /// <summary>
        /// [古いパスワード] テキストボックスの Leave イベントを参照します。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtPwdOld_Leave(object sender, EventArgs e)
        {
            txtPwdOld.BackColor = SystemColors.Window;
        }

        /// <summary>
        /// [新しいパスワード] テキストボックスの Enter イベントを参照します。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtPwdNew1_Enter(object sender, EventArgs e)
        {
            txtPwdNew1.BackColor = Color.Lavender;
        }

        /// <summary>
        /// [新しいパスワード] テキストボックスの Leave イベントを参照します。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtPwdNew1_Leave(object sender, EventArgs e)
        {
            txtPwdNew1.BackColor = SystemColors.Window;
        }

        /// <summary>
        /// [パスワードの確認入力] テキストボックスの Enter イベントを参照します。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtPwdNew2_Enter(object sender, EventArgs e)
        {
            txtPwdNew2.BackColor = Color.Lavender;
        }

        /// <summary>
        /// [パスワードの確認入力] テキストボックスの Leave イベントを参照します。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtPwdNew2_Leave(object sender, EventArgs e)
        {
            txtPwdNew2.BackColor = SystemColors.Window;
        }

        /// <summary>
        /// [設定] ボタンの Click イベントを参照します。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSet_Click(object sender, EventArgs e)
        {
            // A new library object is created on each click, so the stored password is read again
            // every time rather than taken from the constructor argument.
            MLWDialogLibrary52Class clsDialogLibrary = null;
            string sLoginPassword = "";
            string sMsg = "";

            try
            {
                //--------------------------------
                // ライブラリ関数生成
                //--------------------------------

                clsDialogLibrary = new MLWDialogLibrary52Class();

                //--------------------------------
                // チェック
                //--------------------------------

                // ログインユーザパスワードの取得
                if (!(clsDialogLibrary.GetLoginPassword(out sLoginPassword)))
                {
                    // If the stored password cannot be read, the library's message is shown and
                    // the dialog stays open.
                    MessageBox.Show(clsDialogLibrary.m_ErrorMessage, "エラー", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }

                // [新しいパスワード] の設定
                if (String.Compare(sLoginPassword, "") != 0)
                {
                    // [古いパスワード] が正しいかどうかチェック
                    if (String.Compare(txtPwdOld.Text, sLoginPassword) != 0)
                    {
                        // The old-password check runs only when the freshly read stored password
                        // is non-empty. The typed text must equal it exactly.
                        MessageBox.Show(
                            "入力されたパスワードが一致しません。",
                            "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                // [新しいパスワード] と [パスワードの確認入力] が同一値かどうかチェック
                if (String.Compare(txtPwdNew1.Text, txtPwdNew2.Text) != 0)
                {
                    // A mismatch between the two new entries shows the same warning text as a
                    // wrong old password, and the dialog stays open.
                    MessageBox.Show("入力されたパスワードが一致しません。",
                        "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // 確認のメッセージの作成
                if (String.Compare(txtPwdNew1.Text, "") == 0 &&
                    String.Compare(txtPwdNew2.Text, "") == 0)
                {
                    // Reached only when both new boxes are empty. Because they already matched
                    // above, checking one box would give the same result.
                    sMsg = "パスワードには空の文字列が設定されます。\nよろしいですか？";
                }
                else
                {
                    sMsg = "パスワードを設定します。\nよろしいですか？";
                }

                // [新しいパスワードの設定] の確認のメッセージを表示
                if (MessageBox.Show(sMsg, "確認",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    // Button2 (No) is the default, so pressing Enter at the confirmation cancels.
                    // The form stays open with the input intact.
                    return;
                }

                //--------------------------------
                // パスワード設定のコマンドの発行
                //--------------------------------

                // カスタムライブラリからパスワードを設定
                if (!(clsDialogLibrary.SetLoginPassword(txtPwdNew1.Text)))
                {
                    // A failed write leaves _m_sLoginPassword unchanged and the dialog open.
                    MessageBox.Show(clsDialogLibrary.m_ErrorMessage, "エラー", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }

                // 画面で作成したパスワードを格納
                _m_sLoginPassword = txtPwdNew1.Text;

                //--------------------------------
                // ウィンドウ描画
                //--------------------------------

                // 処理が終了する前に、終了がキャンセルされること
                // を考慮して処理終了直前に実行
                this.DialogResult = DialogResult.OK;
                // btnSet has no DialogResult of its own, so this assignment is the only path that
                // closes the form with OK. Every earlier return keeps it open.
                return;
            }
            catch (Exception ex)
            {
                // Any exception from the library or the checks is shown as an error, and the
                // dialog remains open.
                MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }
            finally
            {
                // This only drops the local reference. No cleanup method is called on the library
                // object.
                if (clsDialogLibrary != null) clsDialogLibrary = null;
            }
        }

        /// <summary>
        /// 「設定」ボタンの Paint イベントを参照します。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSet_Paint(object sender, PaintEventArgs e)
        {
            // The helper draws the button itself. The second argument is true for both buttons.
            this.btnSetHelper.CustomButtonPaint(e, true);
        }

        /// <summary>
        /// [キャンセル] ボタンの Click イベントを参照します。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // ダイアログを閉じる
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// 「キャンセル」ボタンの Paint イベントを参照します。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Paint(object sender, PaintEventArgs e)
        {
            // btnCancel also has DialogResult.Cancel set in the designer and is the form's
            // CancelButton, so Escape closes the form the same way as its Click handler.
            this.btnCancelHelper.CustomButtonPaint(e, true);
        }
    }
}
