/*
 * Covers the command-line parser, the round trip of AppSettings through settings.xml with its
 * fallback to defaults, and Form2 loading from and saving to that file. Every test runs in a
 * TempFolder, whose disposal deletes settings.xml, so one test's saved settings don't reach the
 * next.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GconApp.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// The file TempFolder.Dispose deletes, beside the test assembly rather than in the temp
        /// folder.
        /// </summary>
        private static readonly string SettingsPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.xml");

        [Fact]
        public void ParseReadsTheSendToOptions()
        {
            // Switch names ignore case, formats are lowercased with empty entries dropped, quotes
            // around the /dir: value are stripped, unknown switches are ignored, and only the
            // first plain argument becomes SourcePath.
            var options = CommandLineOptions.Parse(new[] { "/OUT:PNG,,jpg", "/dir:\"C:\\My Out\"", "/silent", "/unknown", "first.png", "\"second.png\"" });
            Assert.Equal(new[] { "png", "jpg" }, options.OutFormats);
            Assert.Equal("C:\\My Out", options.OutDir);
            Assert.True(options.Silent);
            Assert.Equal("first.png", options.SourcePath);

            // An empty /out: gives an empty list, while no /out: leaves OutFormats null so Main
            // uses the saved formats.
            Assert.Empty(CommandLineOptions.Parse(new[] { "/out:" }).OutFormats);
            var none = CommandLineOptions.Parse(new[] { "/unknown" });
            Assert.Null(none.OutFormats);
            Assert.Null(none.SourcePath);
            Assert.False(none.Silent);
        }

        [Fact]
        public void SaveThenLoadGivesTheValuesBackAndBadFilesGiveDefaults()
        {
            using (new TempFolder())
            {
                Assert.Equal(new[] { "png" }, AppSettings.Load().SelectedFormats);

                new AppSettings { SaveLocationType = 2, CustomSaveFolder = "out", Overwrite = false, GifDelay = 5, SelectedFormats = { "jpg", "webp" } }.Save();
                var loaded = AppSettings.Load();
                Assert.Equal(2, loaded.SaveLocationType);
                Assert.Equal("out", loaded.CustomSaveFolder);
                Assert.False(loaded.Overwrite);
                Assert.Equal(5, loaded.GifDelay);
                Assert.Equal(new[] { "jpg", "webp" }, loaded.SelectedFormats);

                // A file whose root is not the settings element loads as defaults instead of
                // throwing.
                File.WriteAllText(SettingsPath, "<NotSettings/>");
                Assert.Equal(new[] { "png" }, AppSettings.Load().SelectedFormats);
            }
        }

        [Fact]
        public void Form2ShowsTheSettingsAndCloseSavesTheEdits()
        {
            using (new TempFolder())
            {
                new AppSettings { SaveLocationType = 2, CustomSaveFolder = "out", DeleteSource = true }.Save();
                using (var form = new Form2())
                {
                    // Searches all nested controls and fails unless exactly one has the name.
                    T Find<T>(string name) where T : Control => (T)form.Controls.Find(name, true).Single();
                    Assert.True(Find<RadioButton>("rbFolder").Checked);
                    Assert.True(Find<TextBox>("txtFolder").Enabled);
                    Assert.True(Find<Button>("btnSelectFolder").Enabled);
                    Assert.Equal("out", Find<TextBox>("txtFolder").Text);
                    Assert.True(Find<CheckBox>("chkDeleteSource").Checked);

                    form.Show();
                    // Choosing rbSource saves SaveLocationType 0, yet the folder text out is kept,
                    // as checked after closing.
                    Find<RadioButton>("rbSource").Checked = true;
                    Find<CheckBox>("chkSilent").Checked = true;
                    Find<CheckBox>("chkOverwrite").Checked = false;
                    Find<Button>("btnClose").PerformClick();
                }

                var saved = AppSettings.Load();
                Assert.Equal(0, saved.SaveLocationType);
                Assert.Equal("out", saved.CustomSaveFolder);
                Assert.True(saved.SilentMode);
                Assert.False(saved.Overwrite);
                Assert.True(saved.DeleteSource);
            }
        }
    }
}
