/*
 * Runs Program.Main as Send To would, inside a TempFolder that makes a fresh temp directory
 * current and removes it and settings.xml afterwards.
 */
using System;
using System.IO;
using ImageMagick;
using Xunit;

namespace GconApp.Tests
{
    /// <summary>A temp folder that is the current directory for the test; settings.xml goes with it.</summary>
    public sealed class TempFolder : IDisposable
    {
        /// <summary>
        /// Captured before the constructor changes the current directory, so Dispose can restore
        /// it.
        /// </summary>
        private readonly string _previous = Environment.CurrentDirectory;
        public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        // Loads the native libraries in the order that the program's start does.
        static TempFolder()
        {
            Program.LoadNativeLibraries();
        }

        public TempFolder()
        {
            Directory.CreateDirectory(Path);
            Environment.CurrentDirectory = Path;
        }

        /// <summary>
        /// The relative name lands in the current directory, Path, and the full path is returned.
        /// </summary>
        public string Image(string name, int width = 120, int height = 80, string color = "red")
        {
            using (var image = new MagickImage(new MagickColor(color), (uint)width, (uint)height))
            {
                image.Write(name);
            }
            return System.IO.Path.Combine(Path, name);
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = _previous;
            Directory.Delete(Path, true);
            File.Delete(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.xml"));
        }
    }

    public class StartTests
    {
        [Fact]
        public void MainWritesEachFormatIntoDirAndDeletesSourceOnlyWhenAsked()
        {
            using (var temp = new TempFolder())
            {
                temp.Image("a.png");
                // The out folder doesn't exist yet, so Main must create it; /silent keeps message
                // boxes from blocking the test.
                string[] args = { "/out:jpg,webp", "/dir:" + Path.Combine(temp.Path, "out"), "/silent", "a.png" };

                Program.Main(args);
                Assert.True(File.Exists(Path.Combine(temp.Path, "out", "a.jpg")));
                Assert.True(File.Exists(Path.Combine(temp.Path, "out", "a.webp")));
                Assert.True(File.Exists("a.png"));

                // Only saved settings can turn on DeleteSource, so just this second run removes
                // a.png, sending it to the recycle bin.
                new AppSettings { DeleteSource = true }.Save();
                Program.Main(args);
                Assert.False(File.Exists("a.png"));
            }
        }
    }
}
