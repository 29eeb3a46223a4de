/*
 * Checks ImageConverter end to end on small images written into a fresh temp folder: animation
 * frames and delay, icon sizes, how output path and date follow the settings, resize and colour
 * effects, and the exceptions for a bad format or a missing file. Results are read back with
 * Magick.NET, not trusted from the returned path alone.
 */
using System;
using System.IO;
using System.Linq;
using ImageMagick;
using Xunit;

namespace GconApp.Tests
{
    public class ConverterTests
    {
        [Fact]
        public void CreateAnimationMakesOneGifFrameEachWithTheDelay()
        {
            using (var temp = new TempFolder())
            {
                string[] paths = { temp.Image("a.png", color: "red"), temp.Image("b.png", color: "lime"), temp.Image("c.png", color: "blue") };
                // The animation is named after the first input, so a.png gives a.gif beside it,
                // and GifDelay reaches every frame's AnimationDelay unchanged.
                string gif = ImageConverter.CreateAnimation(paths, "gif", new AppSettings { AnimeGif = true, GifDelay = 25 });

                Assert.Equal(Path.Combine(temp.Path, "a.gif"), gif);
                using (var frames = new MagickImageCollection(gif))
                {
                    Assert.Equal(3, frames.Count);
                    Assert.All(frames, frame => Assert.Equal(25u, frame.AnimationDelay));
                }
            }
        }

        [Fact]
        public void IconsAreSquareAtTheFixedSizeOrAtEachMultiSize()
        {
            using (var temp = new TempFolder())
            {
                // The 120 x 80 source is not square, so a 32 x 32 result shows the icon is made
                // square rather than scaled to 32 x 21.
                string source = temp.Image("wide.png", 120, 80);
                using (var icon = new MagickImage(ImageConverter.Convert(source, "ico", new AppSettings { IconSize = "32" })))
                {
                    Assert.Equal(new uint[] { 32, 32 }, new[] { icon.Width, icon.Height });
                }

                // IconSize "マルチ" puts one square frame per size, 16 up to 256, into a single .ico.
                using (var icons = new MagickImageCollection(ImageConverter.Convert(source, "ico", new AppSettings { IconSize = "マルチ" })))
                {
                    Assert.Equal(new uint[] { 16, 32, 48, 64, 128, 256 }, icons.Select(i => i.Width));
                    Assert.All(icons, i => Assert.Equal(i.Width, i.Height));
                }
            }
        }

        [Fact]
        public void OutputPathFollowsOverwriteSuffixFolderAndDateSettings()
        {
            using (var temp = new TempFolder())
            {
                string source = temp.Image("a.png");
                // With Overwrite off, a name already taken gets _1 before the extension instead of
                // replacing the first file.
                var keep = new AppSettings { Overwrite = false };
                Assert.Equal(Path.Combine(temp.Path, "a.jpg"), ImageConverter.Convert(source, "jpg", keep));
                Assert.Equal(Path.Combine(temp.Path, "a_1.jpg"), ImageConverter.Convert(source, "jpg", keep));

                // AddSuffixS appends s to the base name; a folder setting of 2 with an empty
                // CustomSaveFolder still writes beside the source.
                Assert.Equal(Path.Combine(temp.Path, "as.bmp"), ImageConverter.Convert(source, "bmp", new AppSettings { AddSuffixS = true }));
                Assert.Equal(Path.Combine(temp.Path, "a.webp"), ImageConverter.Convert(source, "webp", new AppSettings { SaveLocationType = 2, CustomSaveFolder = "" }));

                var date = new DateTime(2001, 2, 3, 4, 5, 6);
                // Setting a known last-write time first lets KeepOldDate be proven by an exact
                // match on the copy.
                File.SetLastWriteTime(source, date);
                Assert.Equal(date, File.GetLastWriteTime(ImageConverter.Convert(source, "tif", new AppSettings { KeepOldDate = true })));
            }
        }

        [Fact]
        public void EffectsHalveTheSizeAndLeaveTwoGreyLevels()
        {
            using (var temp = new TempFolder())
            {
                using (var gradient = new MagickImage("gradient:white-black", new MagickReadSettings { Width = 120, Height = 80 }))
                {
                    // Written relative to the current directory, which TempFolder has made the
                    // temp folder, so the next line's path finds it.
                    gradient.Write("g.png");
                }
                string source = Path.Combine(temp.Path, "g.png");

                // ResizeScale "1/2" halves each side: 120 x 80 becomes 60 x 40.
                using (var half = new MagickImage(ImageConverter.Convert(source, "jpg", new AppSettings { ResizeScale = "1/2" })))
                {
                    Assert.Equal(new uint[] { 60, 40 }, new[] { half.Width, half.Height });
                }

                using (var mono = new MagickImage(ImageConverter.Convert(source, "bmp", new AppSettings { ColorMode = "白黒" })))
                {
                    // A white-to-black gradient has many greys, so exactly two histogram colours,
                    // each with equal R, G and B, show the mode leaves two grey levels.
                    var levels = mono.Histogram().Keys.ToList();
                    Assert.Equal(2, levels.Count);
                    Assert.All(levels, c => Assert.True(c.R == c.G && c.G == c.B));
                }
            }
        }

        [Fact]
        public void UnsupportedFormatAndMissingFileThrow()
        {
            using (var temp = new TempFolder())
            {
                string source = temp.Image("a.png");
                Assert.Throws<NotSupportedException>(() => ImageConverter.Convert(source, "xyz", new AppSettings()));
                Assert.Throws<FileNotFoundException>(() => ImageConverter.Convert(Path.Combine(temp.Path, "none.png"), "png", new AppSettings()));
            }
        }
    }
}
