/*
 * Round-trips UserSettings through a file in a temporary location. A first Load fails, SetDefaults
 * provides defaults, values are changed and saved, and then loaded back. The second test forces
 * settings data sent by the server and checks that it overrides the local file on the next Load.
 */
using System.Drawing;
using System.IO;
using Com.Sydevan.GET.BusinessLayer.Other;
using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.Exceptions;
using Xunit;

namespace GET.Tests.ClientAppConfig
{
    // UserSettings is one static state: never beside the tests that load it for windows (GETServer collection)
    [Collection("ClientSettings users")]
    public class UserSettingsTests
    {
        [Fact]
        public void SavedSettingsKeepTheirValuesWhenLoadedAgain()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            // The file lives in a new temporary folder, under the name UserSettings uses by
            // default.
            string file = Path.Combine(dir, UserSettings.DefaultFileName);
            try
            {
                // As at first start: no file yet, so the defaults are written.
                Assert.Throws<SettingsException>(() => UserSettings.Load(file));
                // Save later writes to the file given here, since Save takes no path of its own.
                UserSettings.SetDefaults(file);
                Assert.Equal("EN", UserSettings.LanguageCode);

                UserSettings.LanguageCode = "FR";
                UserSettings.Decimals = 4;
                UserSettings.ExpertSearch = true;
                UserSettings.WindowSizeAndPosition = new Rectangle(10, 20, 640, 480);
                UserSettings.Save();

                // Load replaces the in-memory values from the file, so what follows is what Save
                // wrote.
                UserSettings.Load(file);
                Assert.Equal("FR", UserSettings.LanguageCode);
                Assert.Equal(4, UserSettings.Decimals);
                Assert.True(UserSettings.ExpertSearch);
                Assert.Equal(new Rectangle(10, 20, 640, 480), UserSettings.WindowSizeAndPosition);
                // Aggregate columns were never set, so they come back null.
                Assert.Null(UserSettings.ColumnsForAggregates);

                // A settings dialog that is cancelled puts the backed up values back.
                UserSettings.Backup();
                UserSettings.LanguageCode = "DE";
                // Restore puts back the values captured by Backup, undoing the change to DE.
                UserSettings.Restore();
                Assert.Equal("FR", UserSettings.LanguageCode);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void SettingsFromTheServerOverrideTheLocalOnes()
        {
            // Cleanup removes this file and a .bak file beside it.
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            try
            {
                Assert.Throws<SettingsException>(() => UserSettings.Load(file));
                UserSettings.SetDefaults(file);
                SettingsData sd = new SettingsData();
                // Keys are section.name, each with a type name and its value as text.
                sd.Add("General.LanguageCode", "String", "DE");
                sd.Add("General.NumberOfDecimals", "Int32", "3");
                UserSettings.ForceSettingsData(sd, true);

                // Loading the local file again still yields the forced values, so they win over
                // what the file holds.
                UserSettings.Load(file);
                Assert.Equal("DE", UserSettings.LanguageCode);
                Assert.Equal(3, UserSettings.Decimals);
                // A value the forced data leaves out keeps its default, here WarnBeforeExit set to
                // true.
                Assert.True(UserSettings.WarnBeforeExit);
            }
            finally
            {
                File.Delete(file);
                File.Delete(file + ".bak");
            }
        }
    }
}
