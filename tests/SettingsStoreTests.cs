/*
 * Each test checks the settings classes against a fresh install folder that TestInstall registers
 * in the registry. A test builds a settings object, changes its Row or list, saves it, and then
 * reads it back through a separate instance, so the checks only pass if the values were written to
 * the folder. The constructors that take true find the folder through the registered InstallPath,
 * which is why removing that value makes them fail with a read error.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using PRIDAZO.AlnoRo.Library;
using Xunit;

namespace PRIDAZO.Tests
{
    public class SettingsStoreTests
    {
        [Fact]
        public void ASettingIsCreatedWithItsDefaultsAndKeepsWhatIsSaved()
        {
            string install = TestInstall.Create();
            // On an empty install, this constructor writes EnvSetting.xml with defaults, so
            // ErrorCode 0 and KeepGenerations 2 are the stored defaults and not values from the
            // test.
            MLWFundamentalESClass es = new MLWFundamentalESClass(true);
            Assert.Equal(0, es.ErrorCode);
            Assert.Equal(2, es.Row.KeepGenerations);
            Assert.True(File.Exists(install + "DataBase/EnvSetting.xml"));
            // A different settings class read from the same folder also starts from its own
            // defaults; TimeOut is a decimal, hence 600000m.
            Assert.Equal(600000m, new MLWFundamentalNSClass(install).Row.TimeOut);
            es.Row.KeepGenerations = 5;
            es.Row.SkipUnfinishFlag = false;
            // SetParam writes Row to disk; the fresh instance at the next step shows that 5 and
            // false survive outside this object.
            Assert.True(es.SetParam());

            MLWFundamentalESClass again = new MLWFundamentalESClass(install);
            Assert.Equal(5, again.Row.KeepGenerations);
            Assert.False(again.Row.SkipUnfinishFlag);
        }

        [Fact]
        public void FilterSettingsComeBackByTypeAndInitializeReplacesOnlyExtensions()
        {
            string install = TestInstall.Create();
            ArrayList filters = new ArrayList();
            filters.Add(Filter("/data/skip", MLWFundamentalFSClass.FilterMode.FullPath, MLWFundamentalFSClass.FilterType.Folder));
            filters.Add(Filter("tmp", MLWFundamentalFSClass.FilterMode.Extension, MLWFundamentalFSClass.FilterType.NoFilter));
            // The folder filter is saved first and the extension filter second, so the order read
            // back below is not simply the save order.
            Assert.True(new MLWFundamentalFSClass(install).SetParams(filters));

            // The parameterless constructor finds the install registered by Create above.
            MLWFundamentalFSClass fs = new MLWFundamentalFSClass();
            ArrayList read = null;
            Assert.True(fs.GetParams(ref read));
            // Filters come back grouped by type, with the extension before the folder entry,
            // although they were saved the other way round.
            Assert.Equal(new[] { "tmp", "/data/skip" }, Names(read));
            Assert.True(((MLWFundamentalFSClass.FilterSetting)read[0]).bCheckFilter);

            // InitializeSetting replaces only the extension entries with bpl, dll and exe; the
            // folder filter is kept, as the fresh read shows.
            Assert.True(fs.InitializeSetting());
            Assert.True(new MLWFundamentalFSClass(install).GetParams(ref read));
            Assert.Equal(new[] { "bpl", "dll", "exe", "/data/skip" }, Names(read));
        }

        [Fact]
        public void DirectorySettingsAreReplacedAsAWhole()
        {
            string install = TestInstall.Create();
            MLWFundamentalDSClass ds = new MLWFundamentalDSClass();
            ArrayList dirs = new ArrayList();
            foreach (string path in new[] { "/data/a", "/data/b" })
            {
                MLWFundamentalDSClass.DirectorySetting dir = new MLWFundamentalDSClass.DirectorySetting();
                dir.BackupPath = path;
                dirs.Add(dir);
            }
            Assert.True(ds.SetParams(dirs));
            dirs.RemoveAt(0);
            // Saving a shorter list replaces the stored list as a whole instead of merging it,
            // which leaves only /data/b.
            Assert.True(ds.SetParams(dirs));
            MLWFundamentalDSClass.DirectorySetting empty = new MLWFundamentalDSClass.DirectorySetting();
            empty.BackupPath = "";
            // A list with an empty BackupPath is refused, and the later read still finds the
            // single /data/b entry, so the refused call left the stored list unchanged.
            Assert.False(ds.SetParams(new ArrayList { dirs[0], empty }));

            ArrayList read = null;
            Assert.True(new MLWFundamentalDSClass(install).GetParams(ref read));
            Assert.Equal("/data/b", ((MLWFundamentalDSClass.DirectorySetting)Assert.Single(read)).BackupPath);
        }

        [Fact]
        public void AnHttpsDomainKeepsItsSchemeInTheConnectUrl()
        {
            TestInstall.Create("https://127.0.0.1:18443/", "coll", "");
            MLWBackupInfoParamClass p = null;
            // LoadData joins domain and collection into szConnectUrl and keeps the https scheme,
            // even though TestInstall stores SSL as 0.
            Assert.True(new MLWGenericDSClass(true).LoadData(ref p, false));
            Assert.Equal("https://127.0.0.1:18443/coll", p.szConnectUrl);
        }

        [Fact]
        public void SettingsFailWithReadErrorWithoutInstallPath()
        {
            // Passing null deletes the InstallPath value, so the settings class cannot locate its
            // folder.
            TestInstall.SetInstallPath(null);
            MLWFundamentalESClass es = new MLWFundamentalESClass(true);
            // -9998 is the read error, and Row stays null, so callers must check ErrorCode before
            // they use Row.
            Assert.Equal(-9998, es.ErrorCode);
            Assert.Null(es.Row);
        }

        [Fact]
        public void InitializePresetCopiesThePresetOverFCSettingAfterYes()
        {
            string install = TestInstall.Create();
            Assert.Equal(string.Empty, new MLWFundamentalFCClass(install).Row.DomainFC);
            Directory.CreateDirectory(install + "Preset");
            // The preset FCSetting.xml comes from the stubs folder next to the build output.
            File.Copy(Path.Combine(TestHost.BinDir, "../stubs/install/Preset/FCSetting.xml"), install + "Preset/FCSetting.xml");

            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(TestHost.BinDir, "MLWInitializePreset.exe") + "\"");
            info.UseShellExecute = false;
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            Process preset = Process.Start(info);
            try
            {
                // xdotool waits up to 60 s for a visible window titled exactly Yes and clicks
                // inside it; 70 s leaves room over that timeout.
                Process yes = Process.Start("bash", "-c \"W=$(timeout 60 xdotool search --sync --onlyvisible --name '^Yes$' | head -1) && xdotool mousemove --window $W 40 11 click 1\"");
                Assert.True(yes.WaitForExit(70000));
                Assert.Equal(0, yes.ExitCode);
                // Once Yes has been clicked, an empty line on standard input lets the program go
                // on, and it must then exit within 30 s.
                preset.StandardInput.WriteLine();
                Assert.True(preset.WaitForExit(30000));
            }
            finally
            {
                // Kills the program if it is still running, so a stuck dialog does not outlive the
                // test.
                if (!preset.HasExited) preset.Kill();
            }

            MLWFundamentalFCClass fc = new MLWFundamentalFCClass(install);
            // These values come from the copied preset file, which proves it replaced
            // FCSetting.xml.
            Assert.Equal("http://127.0.0.1:18080/", fc.Row.DomainFC);
            Assert.Equal("mlwuser", fc.Row.DavIdFC);
        }

        /// <summary>
        /// Builds an enabled filter entry; bCheckFilter is always true here.
        /// </summary>
        private static MLWFundamentalFSClass.FilterSetting Filter(string filter, MLWFundamentalFSClass.FilterMode mode, MLWFundamentalFSClass.FilterType type)
        {
            MLWFundamentalFSClass.FilterSetting fs = new MLWFundamentalFSClass.FilterSetting();
            fs.bCheckFilter = true;
            fs.sFilter = filter;
            fs.nMode = mode;
            fs.nType = type;
            return fs;
        }

        /// <summary>
        /// Picks out sFilter in list order so that the tests can compare order and content in one
        /// assertion.
        /// </summary>
        private static string[] Names(ArrayList filters)
        {
            string[] names = new string[filters.Count];
            for (int i = 0; i < names.Length; i++) names[i] = ((MLWFundamentalFSClass.FilterSetting)filters[i]).sFilter;
            return names;
        }
    }
}
