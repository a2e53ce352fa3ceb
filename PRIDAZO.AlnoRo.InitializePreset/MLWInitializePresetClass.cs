/*
 * Resets a settings file after a Yes/No confirmation by copying FCSetting.xml from the Preset
 * folder under the install path over the copy in the DataBase folder. Any error is printed and
 * ends the program at once, while success waits for Enter.
 */
#region Using Directives

using System;
using System.IO;
using System.Windows.Forms;

using PRIDAZO.AlnoRo.Library;

#endregion

namespace PRIDAZO.AlnoRo.InitializePreset
{
	class MLWInitializePresetClass
	{
        /// <summary>
        /// Windows Forms dialogs such as MessageBox expect a single-threaded apartment.
        /// </summary>
        [STAThread]
		static void Main(string[] args)
		{
            Console.WriteLine("セキュアストレージ接続情報ファイルの初期化を行います...");
            // Button2 makes No the default, so pressing Enter cancels before anything is copied.
            if (MessageBox.Show("セキュアストレージ接続情報ファイルの初期化を行います。\nよろしいですか？", "初期化確認", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk,MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return;
            }

            MLWBaseInfoClass oAlnoRoClass = null;
            string strInstallPath = "";
            string strFCSettingPath = "";
            string strFCSettingSourcePath = "";
            string strFCSettingDestPath = "";
            try
            {
                oAlnoRoClass = new MLWBaseInfoClass();
                strFCSettingPath = Path.Combine(oAlnoRoClass.InstallPath, "DataBase");
                strInstallPath = Path.Combine(oAlnoRoClass.InstallPath, "Preset");
                strFCSettingSourcePath = Path.Combine(strInstallPath, "FCSetting.xml");
                strFCSettingDestPath = Path.Combine(strFCSettingPath, "FCSetting.xml");
                // With overwrite set to true, an existing destination file is replaced, while a
                // missing source file or DataBase folder throws into the catch below.
                File.Copy(strFCSettingSourcePath, strFCSettingDestPath, true);
                Console.WriteLine("接続情報ファイルを初期化しました。");
            }
            catch (Exception oEx)
            {
                Console.WriteLine("*** エラーが発生しました ***");
                Console.WriteLine(oEx.Message);
                return;
            }
            Console.WriteLine("Enterキーで終了します。");
            Console.ReadLine();
            return;
		}
	}
}
