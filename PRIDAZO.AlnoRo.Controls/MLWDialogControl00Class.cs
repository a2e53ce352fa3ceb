/*
 * Shows a borderless, topmost splash window until the main window appears. ShowSplash must be
 * called before the main window is shown, because it hooks that window's Shown event to close the
 * splash; CloseSplash can also be called directly, from any thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PRIDAZO.AlnoRo.Controls
{
    /// <summary>
    /// 起動時のスプラッシュ画面です。メインウィンドウの表示前に ShowSplash で表示し、メインウィンドウが
    /// 表示されたとき（またはホーム画面から CloseSplash を呼んだとき）に閉じます。
    /// </summary>
    public class MLWDialogControl00Class : Form
    {
        /// <summary>表示中のスプラッシュ画面（ShowSplash で設定）</summary>
        public MLWDialogControl00Class Dlg00;
        private Label lblProduct;
        private Label lblMessage;

        public MLWDialogControl00Class()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblProduct = new Label();
            this.lblMessage = new Label();
            this.SuspendLayout();
            // 
            // lblProduct
            // 
            this.lblProduct.Font = new Font("Meiryo UI", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.lblProduct.ForeColor = Color.White;
            this.lblProduct.Location = new Point(0, 60);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Size = new Size(420, 32);
            this.lblProduct.Text = "PRIDAZO セキュアストレージサービス";
            this.lblProduct.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblMessage
            // 
            this.lblMessage.ForeColor = Color.White;
            this.lblMessage.Location = new Point(0, 150);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(420, 20);
            this.lblMessage.Text = "起動しています。しばらくお待ち下さい...";
            this.lblMessage.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // MLWDialogControl00Class
            // 
            this.BackColor = Color.FromArgb(24, 63, 124);
            this.ClientSize = new Size(420, 220);
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.lblMessage);
            this.Font = new Font("Meiryo UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "MLWDialogControl00Class";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "PRIDAZO セキュアストレージサービス";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// スプラッシュ画面を表示します。メインウィンドウが表示されたら閉じます。
        /// </summary>
        /// <param name="main">メインウィンドウ</param>
        public void ShowSplash(Form main)
        {
            Dlg00 = this;
            main.Shown += delegate(object sender, EventArgs e) { CloseSplash(); };
            this.Show();
            // Paints at once, because startup work may keep the message loop from painting the
            // window for a while.
            this.Refresh();
        }

        /// <summary>
        /// スプラッシュ画面を閉じます。
        /// </summary>
        public void CloseSplash()
        {
            // A second call, such as Shown firing after an explicit close, stops here because
            // Close disposes a modelessly shown form.
            if (this.IsDisposed) return;
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(CloseSplash));
                return;
            }
            this.Close();
        }
    }
}
