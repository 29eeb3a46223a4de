/*
 * Builds a two-page red and blue PDF with Magick.NET and checks that ImageConverter renders only
 * page one by default, or every page when MultiPdf is set, except for .ai files.
 */
using System.IO;
using ImageMagick;
using Xunit;

namespace GconApp.Tests
{
    public class PdfTests
    {
        private static string TwoPagePdf(TempFolder temp)
        {
            using (var pages = new MagickImageCollection())
            {
                // Read as points, 612 x 792 is an 8.5 x 11 inch page; at 300 DPI that is 2550 x
                // 3300 pixels.
                pages.Add(new MagickImage(MagickColors.Red, 612, 792));
                pages.Add(new MagickImage(MagickColors.Blue, 612, 792));
                pages.Write("doc.pdf");
            }
            return Path.Combine(temp.Path, "doc.pdf");
        }

        [Fact]
        public void PdfGivesPageOneAt300Dpi()
        {
            using (var temp = new TempFolder())
            {
                string png = ImageConverter.Convert(TwoPagePdf(temp), "png", new AppSettings());
                using (var image = new MagickImage(png))
                {
                    Assert.Equal(2550u, image.Width);
                    Assert.Equal(3300u, image.Height);
                    // Red at (10, 10) shows the first page was used, not the blue second one.
                    Assert.Equal(MagickColors.Red, image.GetPixels().GetPixel(10, 10).ToColor());
                }
            }
        }

        [Fact]
        public void MultiPdfWritesEveryPageButAiOnlyTheFirst()
        {
            using (var temp = new TempFolder())
            {
                string pdf = TwoPagePdf(temp);
                var settings = new AppSettings { MultiPdf = true, AnimeGif = true };
                using (var frames = new MagickImageCollection(ImageConverter.Convert(pdf, "webp", settings)))
                {
                    Assert.Equal(2, frames.Count);
                }
                using (var pages = new MagickImageCollection(ImageConverter.Convert(pdf, "tif", settings)))
                {
                    Assert.Equal(2, pages.Count);
                }
                // For jpg the returned path names the first page; the second is written as
                // doc_02.jpg.
                Assert.Equal(Path.Combine(temp.Path, "doc.jpg"), ImageConverter.Convert(pdf, "jpg", settings));
                Assert.True(File.Exists("doc_02.jpg"));

                // The same content under an .ai name gives one frame despite MultiPdf.
                File.Copy(pdf, "art.ai");
                using (var frames = new MagickImageCollection(ImageConverter.Convert("art.ai", "webp", settings)))
                {
                    Assert.Single(frames);
                }
            }
        }
    }
}
