using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using PRIDAZO.AlnoRo.Library;
using PRIDAZO.AlnoRo.PridazoDatabaseLibrary;
using Xunit;

namespace PRIDAZO.Tests
{
    /// <summary>
    /// Starts the partner product's database stand-in (stubs/partnerdb) and registers the partner
    /// product in Mono's registry as its installer does (HKLM\SOFTWARE\PRIDAZO\MJSNC\MJSOFFE1).
    /// </summary>
    public class PartnerDatabaseHost
    {
        public static readonly string ServerPath = Environment.GetEnvironmentVariable("PARTNERDB_DIR") ?? "/tmp/mjsnc-server";

        public PartnerDatabaseHost()
        {
            Process p = Process.Start("bash", "\"" + Path.Combine(TestHost.BinDir, "..", "stubs", "partnerdb", "start.sh") + "\"");
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
            TestInstall.Create();
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\PRIDAZO\MJSNC\MJSOFFE1"))
            {
                key.SetValue("EnvKey", "ENV1");
                key.SetValue("ServerPath", ServerPath);
            }
        }
    }

    /// <summary>The partner product's database (036) found through the registry and its ini file and read over ODBC.</summary>
    public class PartnerDatabaseTests : IClassFixture<PartnerDatabaseHost>
    {
        private static MLWPridazoEnvironmentClass Partner()
        {
            MLWPridazoEnvironmentClass env = new MLWPridazoEnvironmentClass();
            Assert.True(env.CheckEnvironment(), env.GetLastErrorMessage());
            Assert.Equal(MLWPridazoEnvironmentClass.PridazoProductsType.ACELINK_NAVI, env.ProductsType);
            return env;
        }

        [Fact]
        public void ConnectAndQueryAllReturnsTheRows()
        {
            MLWPridazoEnvironmentClass env = Partner();
            MLWPridazoDatabaseClass db = new MLWPridazoDatabaseClass();
            Assert.True(db.Connect(env.DefaultDBName, env.CommonDBName, env.CommonDBFile,
                "MJSSESSION", "<SESSION_PASSWORD>", "MJSDBOWNER", "<DBOWNER_PASSWORD>"), db.GetLastErrorMessage());
            MLWPridazoCommonDataSet ds = db.QuerySDT_DCTLCommand(new MLWPridazoCommonDataSet(), MLWPridazoDatabaseClass.SystemClassified.ALL, 0);
            Assert.True(db.Disconnect());
            Assert.NotNull(ds);
            Assert.Equal(new decimal[] { 4110, 4210, 4410, 4430 }, ds.SDT_DCTL.Rows.Cast<MLWPridazoCommonDataSet.SDT_DCTLRow>().Select(r => r.SysCD));
        }

        // What 006 takes in database mode: one file per navi entry, each lying in the partner's folder.
        [Fact]
        public void ExtractionListsTheDatabaseFiles()
        {
            MLWPridazoEnvironmentClass env = Partner();
            MLWBackupInfoParamClass param = new MLWBackupInfoParamClass();
            param.szInstallPath = TestInstall.Create();
            param.szWorkFolder = param.szInstallPath + "Temp";
            param.szConnectUrl = "http://127.0.0.1:18080/dav/partner";
            MLWPridazoDBExtractionClass extraction = new MLWPridazoDBExtractionClass(param, env, (s, e, t, i) => { }, (s, t, n, m, i) => { });
            MLWPridazoDBInfoDataSet info = extraction.PridazoDBExtraction(MLWPridazoDatabaseClass.SystemClassified.All, 16, true);
            Assert.True(info != null, extraction.GetLastErrorMessage());
            string[] files = info.NaviDB.Rows.Cast<MLWPridazoDBInfoDataSet.NaviDBRow>().Select(r => r.FileName).ToArray();
            Assert.Equal(new[] { @"DATA\MAS\MASDT0000000100000001.DB", @"DATA\INC\INCDT0000000400000001.DB", "MJSDEFAULT.DB", @"DATA\MJSCOMMON.DB" }, files);
            Assert.All(files, f => Assert.True(File.Exists(Path.Combine(env.InstallPath, f))));
        }
    }
}
