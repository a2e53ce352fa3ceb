using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace PRIDAZO.AlnoRo.Library
{
    /// <summary>
    /// 認証用の暗号化クラス（ライセンスチェックの一部）
    /// Serial code to the name looked up at the registration site, this machine's ID and its
    /// registration code. The name is a one-way digest: nothing here can turn it back into the
    /// serial code. Values the registration site hides are never decoded here.
    /// </summary>
    public class MLWEncryptClass
    {
        /// <summary>
        /// マシンIDの読み込み先（このマシンのデータ）
        /// </summary>
        private static readonly string[] MachineIdFiles = { "/etc/machine-id", "/var/lib/dbus/machine-id" };

        private string LastError = string.Empty;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MLWEncryptClass()
        {
        }

        /// <summary>
        /// 文字列を暗号化する。FileNameFlag が true なら登録サイトで使えるファイル名（16進）で、
        /// false なら Base64 で返す。失敗時は null。
        /// </summary>
        public string EncodeEncryptString(string Source, bool FileNameFlag)
        {
            try
            {
                if (Source == null || Source.Length == 0)
                {
                    LastError = "暗号化する文字列が指定されていません。";
                    return null;
                }
                byte[] Digest = Hash(Source);
                return FileNameFlag ? ToHex(Digest).ToLowerInvariant() : Convert.ToBase64String(Digest);
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// 登録サイトの値を復号する。登録サイトの値はこのクラスでは復号しないため、常に null を返す。
        /// </summary>
        public string DecodeEncryptString(string Source)
        {
            LastError = "登録サイトの値は復号できません。";
            return null;
        }

        /// <summary>
        /// このマシンのID。取得できなければ空文字列。
        /// </summary>
        public string GetHardDrvieID()
        {
            try
            {
                foreach (string IdFile in MachineIdFiles)
                {
                    if (File.Exists(IdFile))
                    {
                        string Id = File.ReadAllText(IdFile).Trim();
                        if (Id.Length > 0)
                            return Id;
                    }
                }
                LastError = "マシンIDを取得できません。";
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
            }
            return string.Empty;
        }

        /// <summary>
        /// このマシンの登録コード（マシンIDのダイジェスト）。マシンIDが取得できなければ null。
        /// </summary>
        public string GetRegistCode2()
        {
            string Id = GetHardDrvieID();
            if (Id.Length == 0)
                return null;
            return ToHex(Hash(Id));
        }

        /// <summary>
        /// 最終エラーメッセージ
        /// </summary>
        public string GetLastErrorMessage()
        {
            return LastError;
        }

        private static byte[] Hash(string Source)
        {
            using (SHA256 Sha = SHA256.Create())
            {
                return Sha.ComputeHash(Encoding.UTF8.GetBytes(Source));
            }
        }

        private static string ToHex(byte[] Data)
        {
            return BitConverter.ToString(Data).Replace("-", "");
        }
    }
}
