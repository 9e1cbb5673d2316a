/*
 * Round-trips application settings through Save and Reload, reaching the Settings class by
 * reflection on the assembly that holds PowerZoomType. Reset runs first to start from the
 * defaults, with SkipUpdate false and JsonString empty. It runs again in finally so that saved
 * values do not carry over into later runs.
 */
using System.Collections.Specialized;
using System.Linq;
using System.Configuration;
using NXTether.ViewModel;
using Xunit;

namespace NXTether.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SavedValuesReadBack()
        {
            // The program reaches its settings through Settings.Default and the indexer.
            var settings = (ApplicationSettingsBase)typeof(PowerZoomType).Assembly
                .GetType("NXTether.Properties.Settings").GetProperty("Default").GetValue(null);
            try
            {
                settings.Reset();
                Assert.False((bool)settings["SkipUpdate"]);
                Assert.Empty((StringCollection)settings["JsonString"]);

                settings["SkipUpdate"] = true;
                settings["profVersion"] = "1.2.3";
                // Assigned rather than changed in place: Mono saves only values that were set.
                settings["JsonString"] = new StringCollection { "{\"id\":7}" };
                settings.Save();
                // Reload drops the in-memory values and reads the saved ones, so the asserts below
                // test what was persisted.
                settings.Reload();

                Assert.True((bool)settings["SkipUpdate"]);
                Assert.Equal("1.2.3", settings["profVersion"]);
                Assert.Equal(new[] { "{\"id\":7}" }, ((StringCollection)settings["JsonString"]).Cast<string>());
            }
            finally
            {
                settings.Reset();
            }
        }
    }
}
