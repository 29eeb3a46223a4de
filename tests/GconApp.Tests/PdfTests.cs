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
                    Assert.Equal(MagickColors.Red, image.GetPixels().GetPixel(10, 10).ToColor());
                }
            }
        }

        [Fact]
        public void MultiPdfReadsEveryPageButAiOnlyTheFirst()
        {
            using (var temp = new TempFolder())
            {
                string pdf = TwoPagePdf(temp);
                var settings = new AppSettings { MultiPdf = true, AnimeGif = true };
                using (var frames = new MagickImageCollection(ImageConverter.Convert(pdf, "webp", settings)))
                {
                    Assert.Equal(2, frames.Count);
                }

                File.Copy(pdf, "art.ai");
                using (var frames = new MagickImageCollection(ImageConverter.Convert("art.ai", "webp", settings)))
                {
                    Assert.Single(frames);
                }
            }
        }
    }
}
