/*
 * Converts image, PDF, AI and PowerPoint files into other formats with Magick.NET, and joins
 * several inputs into one animation. Convert and CreateAnimation build an output path from the
 * settings: the folder choice, an optional "s" suffix, and a numbered name when overwriting is
 * off. They then load the input, pass most frames or pages through ApplyEffects, and hand the
 * collection to WriteCollection. WriteCollection writes one multi-frame file, a multi-size icon,
 * or one file per page. PDF and AI pages are first rendered by PDFium at 300 dpi, with a plain
 * Magick read as the fallback. PowerPoint files go to PowerPoint over COM when it is registered,
 * otherwise to LibreOffice through a temporary PDF, and the AppSettings instance is only read,
 * never changed.
 */
using System;
using System.IO;
using ImageMagick;
using ImageMagick.Formats;

namespace GconApp
{
    /// <summary>
    /// Its only shared state is AppName, so calls share nothing but the files they read and write.
    /// </summary>
    public static class ImageConverter
    {
        /// <summary>
        /// Computed once, when the class is first used, from the running assembly's version. It is
        /// written as author, creator and producer into PDFs, and as author and company into
        /// presentations opened in PowerPoint.
        /// </summary>
        private static readonly string AppName = $"Ｇ・こんばーちゃ♪ {System.Reflection.Assembly.GetExecutingAssembly().GetName().Version}";

        /// <summary>
        /// Returns the written file's path; for PowerPoint input it returns the exported PDF, a
        /// folder, or an empty string. For other input it throws FileNotFoundException when the
        /// file is missing and NotSupportedException for an unknown target format.
        /// </summary>
        public static string Convert(string inputPath, string targetFormat, AppSettings settings)
        {
            if (!File.Exists(inputPath))
            {
                throw new FileNotFoundException("入力ファイルが見つかりません。", inputPath);
            }

            // The extension is compared in lower case, so "Slides.PPTX" also takes the PowerPoint
            // branch.
            string ext = Path.GetExtension(inputPath).ToLower();
            if (ext == ".ppt" || ext == ".pptx")
            {
                string returnedPath = ConvertPowerPointToImages(inputPath, targetFormat, settings);
                // A PDF export is one file, so its path is returned. Image exports may write one
                // file per slide, so the caller gets their folder instead, or an empty string when
                // nothing was written, for example when every target existed and Overwrite was
                // off.
                if (string.Equals(targetFormat, "pdf", StringComparison.OrdinalIgnoreCase) && File.Exists(returnedPath))
                {
                    return returnedPath;
                }
                else
                {
                    if (string.IsNullOrEmpty(returnedPath)) return "";
                    return Path.GetDirectoryName(returnedPath) ?? "";
                }
            }

            // Resolved before anything is read, so an unsupported format fails without touching
            // the input.
            string targetExt = GetTargetExtension(targetFormat);
            string outputPath = GetOutputPath(inputPath, targetExt, settings);

            // With Overwrite off an existing output is kept, and a numbered name such as
            // photo_1.png is used instead.
            if (File.Exists(outputPath) && !settings.Overwrite)
            {
                outputPath = GetIncrementedPath(outputPath);
            }

            using (MagickImageCollection collection = new MagickImageCollection())
            {
                bool loaded = false;
                // PDFium is tried first for PDF and AI and applies the effects per page itself. If
                // it throws, loaded stays false, the file is read by Magick below, and
                // ApplyEffects runs there instead.
                if (ext == ".pdf" || ext == ".ai")
                {
                    try
                    {
                        ReadWithPdfium(inputPath, collection, settings, targetFormat);
                        loaded = true;
                    }
                    catch { }
                }

                if (!loaded)
                {
                    collection.Read(inputPath);
                    foreach (var img in collection)
                    {
                        ApplyEffects(img, settings, targetFormat);
                    }
                }

                WriteCollection(collection, outputPath, targetFormat, settings);
            }

            // Copies the input's modification time onto the output. A failure here is ignored and
            // the converted path is still returned.
            if (settings.KeepOldDate)
            {
                try { File.SetLastWriteTime(outputPath, File.GetLastWriteTime(inputPath)); }
                catch { }
            }

            return outputPath;
        }

        /// <summary>
        /// Builds one multi-frame file from all inputs in order, named after the first input, and
        /// returns null for a null or empty array. Every frame gets GifDelay as its animation
        /// delay.
        /// </summary>
        public static string CreateAnimation(string[] inputPaths, string targetFormat, AppSettings settings)
        {
            if (inputPaths == null || inputPaths.Length == 0) return null;

            string targetExt = GetTargetExtension(targetFormat);
            string outputPath = GetOutputPath(inputPaths[0], targetExt, settings);

            if (File.Exists(outputPath) && !settings.Overwrite)
            {
                outputPath = GetIncrementedPath(outputPath);
            }

            using (MagickImageCollection animation = new MagickImageCollection())
            {
                foreach (var path in inputPaths)
                {
                    string iExt = Path.GetExtension(path).ToLower();
                    // PDF and AI pages become frames: only the first page unless MultiPdf is on,
                    // and always one page for AI. PDFium fills pdfCol before anything is copied,
                    // so a PDFium failure adds no frames before the fallback read below.
                    if (iExt == ".pdf" || iExt == ".ai")
                    {
                        try
                        {
                            using (var pdfCol = new MagickImageCollection())
                            {
                                ReadWithPdfium(path, pdfCol, settings, targetFormat);
                                foreach (var frame in pdfCol)
                                {
                                    frame.AnimationDelay = (uint)settings.GifDelay;
                                    // Cloned because pdfCol, together with its images, is disposed
                                    // when its using block ends.
                                    animation.Add(frame.Clone());
                                }
                            }
                            // Skips the Magick read below, which would otherwise add the same file
                            // a second time.
                            continue;
                        }
                        catch { }
                    }

                    // Other files, and PDFs that PDFium could not open, are read as one single
                    // image here.
                    var img = new MagickImage(path);
                    ApplyEffects(img, settings, targetFormat);
                    img.AnimationDelay = (uint)settings.GifDelay;
                    animation.Add(img);
                }

                // Only GIF output goes through Magick's frame optimization.
                if (targetFormat.ToLower() == "gif")
                {
                    animation.Optimize();
                }

                // Whether all frames land in one file depends on WriteCollection. GIF, WebP and
                // PNG keep every frame only when AnimeGif is on; otherwise the first frame alone
                // is written there, plus numbered files when MultiPdf is on.
                WriteCollection(animation, outputPath, targetFormat, settings);
            }

            return outputPath;
        }

        /// <summary>
        /// Tries PowerPoint through its registered COM ProgID first, then LibreOffice at one of two
        /// fixed install paths. It throws InvalidOperationException when neither is found.
        /// </summary>
        public static string ConvertPowerPointToImages(string sourcePath, string outFormat, AppSettings settings)
        {
            Type powerPointType = Type.GetTypeFromProgID("PowerPoint.Application");
            if (powerPointType != null)
            {
                return ConvertWithPowerPointInterop(sourcePath, outFormat, settings, powerPointType);
            }

            string libreOfficePath = GetLibreOfficePath();
            if (!string.IsNullOrEmpty(libreOfficePath))
            {
                return ConvertWithLibreOffice(libreOfficePath, sourcePath, outFormat, settings);
            }

            throw new InvalidOperationException("PowerPoint または LibreOffice がインストールされていないため、変換できません。");
        }

        /// <summary>
        /// Drives PowerPoint through late-bound dynamic calls. Returns the PDF or SVG path, or for
        /// other formats the first per-slide file written, which is an empty string when every
        /// target already existed with Overwrite off.
        /// </summary>
        private static string ConvertWithPowerPointInterop(string sourcePath, string outFormat, AppSettings settings, Type powerPointType)
        {
            dynamic ppt = null;
            dynamic presentation = null;
            string returnedPath = "";
            try
            {
                // The instance created here, and the presentation opened from it, are closed and
                // released in the finally block whichever way the method leaves.
                ppt = Activator.CreateInstance(powerPointType);
                presentation = ppt.Presentations.Open(sourcePath, -1, 0, 0);
                try
                {
                    // Stamps the opened presentation's author and company with AppName; a failure
                    // on either is skipped without stopping the export.
                    presentation.BuiltInDocumentProperties["Author"].Value = AppName;
                    presentation.BuiltInDocumentProperties["Company"].Value = AppName;
                }
                catch { }

                // PowerPoint's slide collection starts at index 1, which is why the loops below
                // run from 1 to slideCount inclusive.
                int slideCount = presentation.Slides.Count;
                string baseName = Path.GetFileNameWithoutExtension(sourcePath);
                // Only the folder of the computed output path is used, so the per-slide names
                // below keep the plain base name even with AddSuffixS.
                string exportDir = Path.GetDirectoryName(GetOutputPath(sourcePath, "." + outFormat, settings)) ?? ".";

                if (!Directory.Exists(exportDir))
                    Directory.CreateDirectory(exportDir);

                bool isPdfOrSvg = string.Equals(outFormat, "pdf", StringComparison.OrdinalIgnoreCase) ||
                                  string.Equals(outFormat, "svg", StringComparison.OrdinalIgnoreCase);

                // Full-colour PDF or SVG is exported by PowerPoint directly, without ApplyEffects.
                // Any other colour mode, or a direct export that fails, drops to the raster route
                // below.
                if (isPdfOrSvg && settings.ColorMode == "フルカラー")
                {
                    string newExt = "." + outFormat.ToLower();
                    string exportFile = GetOutputPath(sourcePath, newExt, settings);

                    if (string.Equals(outFormat, "pdf", StringComparison.OrdinalIgnoreCase))
                    {
                        // A GUID name keeps two conversions from sharing a temp file, and the
                        // finally block deletes it whichever way this branch leaves.
                        string tempPdfPath = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid():N}.pdf");
                        try
                        {
                            bool exported = false;
                            try
                            {
                                presentation.ExportAsFixedFormat(tempPdfPath, 2);
                                exported = File.Exists(tempPdfPath);
                            }
                            catch
                            {
                                // SaveAs with its PDF format code (32) is the fallback when
                                // ExportAsFixedFormat (PDF is 2) throws.
                                try
                                {
                                    presentation.SaveAs(tempPdfPath, 32);
                                    exported = File.Exists(tempPdfPath);
                                }
                                catch (Exception) { }
                            }

                            // If neither export produced the file, execution falls through to the
                            // raster route below.
                            if (exported)
                            {
                                // With Overwrite off an existing export file is left untouched,
                                // yet its path is still returned.
                                if (settings.Overwrite || !File.Exists(exportFile))
                                {
                                    File.Copy(tempPdfPath, exportFile, true);
                                }

                                return exportFile;
                            }
                        }
                        finally
                        {
                            try
                            {
                                if (File.Exists(tempPdfPath))
                                {
                                    File.Delete(tempPdfPath);
                                }
                            }
                            catch { }
                        }
                    }
                    else if (string.Equals(outFormat, "svg", StringComparison.OrdinalIgnoreCase))
                    {
                        try
                        {
                            for (int i = 1; i <= slideCount; i++)
                            {
                                // Suffixes appear only with more than one slide: three slides give
                                // name_01.svg to name_03.svg, while one slide gives name.svg.
                                string frameSuffix = slideCount > 1 ? $"_{i:D2}" : "";
                                string exportPath = Path.Combine(exportDir, baseName + frameSuffix + ".svg");
                                if (settings.Overwrite || !File.Exists(exportPath))
                                {
                                    presentation.Slides[i].Export(exportPath, "SVG");
                                }
                            }
                            // The returned path has no slide suffix; for SVG, Convert uses only
                            // its folder.
                            returnedPath = Path.Combine(exportDir, baseName + ".svg");
                            return returnedPath;
                        }
                        catch (Exception) { }
                    }
                }

                // Raster route: each slide is exported to a temporary PNG, loaded with effects,
                // and all slides go to WriteCollection together. That makes a multi-page PDF or,
                // for SVG, the first slide plus numbered files when MultiPdf is on.
                if (isPdfOrSvg)
                {
                    string newExt = "." + outFormat.ToLower();
                    string exportFile = GetOutputPath(sourcePath, newExt, settings);

                    using (MagickImageCollection pptCollection = new MagickImageCollection())
                    {
                        for (int i = 1; i <= slideCount; i++)
                        {
                            string tempPng = Path.Combine(Path.GetTempPath(), $"slide_{Guid.NewGuid():N}.png");
                            presentation.Slides[i].Export(tempPng, "PNG");

                            var img = new MagickImage(tempPng);
                            ApplyEffects(img, settings, outFormat);
                            pptCollection.Add(img);

                            // The PNG can go right away, because MagickImage has already read its
                            // pixels into memory.
                            try { File.Delete(tempPng); } catch { }
                        }

                        if (settings.Overwrite || !File.Exists(exportFile))
                        {
                            WriteCollection(pptCollection, exportFile, outFormat, settings);
                        }
                    }
                    returnedPath = exportFile;
                }
                else
                {
                    // Each slide becomes its own file: deck.pptx to png with three slides gives
                    // deck_01.png, deck_02.png and deck_03.png. Slides whose file exists are
                    // skipped when Overwrite is off.
                    for (int i = 1; i <= slideCount; i++)
                    {
                        string frameSuffix = slideCount > 1 ? $"_{i:D2}" : "";
                        string exportPath = Path.Combine(exportDir, baseName + frameSuffix + "." + outFormat);
                        if (settings.Overwrite || !File.Exists(exportPath))
                        {
                            // As above, the slide goes through a PNG so that the effects apply
                            // and Magick writes any target format.
                            string tempPng = Path.Combine(Path.GetTempPath(), $"slide_{Guid.NewGuid():N}.png");
                            presentation.Slides[i].Export(tempPng, "PNG");
                            using (var slide = new MagickImageCollection(tempPng))
                            {
                                ApplyEffects(slide[0], settings, outFormat);
                                // WriteCollection receives a one-image collection, so an ICO with
                                // マルチ still gets all six sizes for each slide.
                                WriteCollection(slide, exportPath, outFormat, settings);
                            }
                            try { File.Delete(tempPng); } catch { }
                            // The first slide written sets the result.
                            if (returnedPath == "") returnedPath = exportPath;
                        }
                    }
                }
            }
            finally
            {
                // The presentation is closed before PowerPoint quits, and each COM reference is
                // released even when Close or Quit throws. This also runs after the early returns
                // above.
                if (presentation != null)
                {
                    try { presentation.Close(); } catch { }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(presentation);
                }
                if (ppt != null)
                {
                    try { ppt.Quit(); } catch { }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(ppt);
                }
            }

            return returnedPath;
        }

        /// <summary>
        /// Looks only in the two default install folders and returns null when neither holds
        /// soffice.exe.
        /// </summary>
        private static string GetLibreOfficePath()
        {
            string[] possiblePaths = new[] {
                @"C:\Program Files\LibreOffice\program\soffice.exe",
                @"C:\Program Files (x86)\LibreOffice\program\soffice.exe"
            };
            foreach (var p in possiblePaths)
            {
                if (File.Exists(p)) return p;
            }
            return null;
        }

        /// <summary>
        /// LibreOffice, run headless, makes a temporary PDF that is then either copied or rendered
        /// with PDFium. All temporary output lives in one GUID-named folder that is removed in
        /// finally.
        /// </summary>
        private static string ConvertWithLibreOffice(string librePath, string sourcePath, string outFormat, AppSettings settings)
        {
            string tempDir = Path.Combine(Path.GetTempPath(), "gconv_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(tempDir);
            string returnedPath = "";

            try
            {
                // Quoting keeps a temp or source path with spaces as one argument, and no window
                // is shown.
                var psi = new System.Diagnostics.ProcessStartInfo
                {
                    FileName = librePath,
                    Arguments = $"--headless --convert-to pdf --outdir \"{tempDir}\" \"{sourcePath}\"",
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden
                };

                using (var p = System.Diagnostics.Process.Start(psi))
                {
                    if (p != null)
                    {
                        // Waits at most 60 seconds; a conversion that takes longer is stopped and
                        // caught by the file check below.
                        if (!p.WaitForExit(60000)) { try { p.Kill(); } catch { } }
                    }
                }

                // LibreOffice names its output after the source's base name, so deck.pptx is
                // expected as deck.pdf in tempDir. A missing file, including after a timeout,
                // throws.
                string baseName = Path.GetFileNameWithoutExtension(sourcePath);
                string pdfPath = Path.Combine(tempDir, baseName + ".pdf");

                if (!File.Exists(pdfPath))
                {
                    throw new Exception("LibreOffice による一時 PDF の作成に失敗しました。");
                }

                // Only a full colour PDF is the temp PDF itself; SVG goes through the pages below.
                if (string.Equals(outFormat, "pdf", StringComparison.OrdinalIgnoreCase) && settings.ColorMode == "フルカラー")
                {
                    string newExt = "." + outFormat.ToLower();
                    string exportFile = GetOutputPath(sourcePath, newExt, settings);

                    // When the target exists and Overwrite is off, this branch does not return.
                    // The render route below checks the same condition, writes nothing, and
                    // returns the existing path.
                    if (settings.Overwrite || !File.Exists(exportFile))
                    {
                        File.Copy(pdfPath, exportFile, true);
                        return exportFile;
                    }
                }

                using (MagickImageCollection collection = new MagickImageCollection())
                {
                    // Pages are rendered at 300 dpi with effects applied; without MultiPdf only
                    // the first page is read, so image output then gets a single file.
                    ReadWithPdfium(pdfPath, collection, settings, outFormat);

                    string exportDir = Path.GetDirectoryName(GetOutputPath(sourcePath, "." + outFormat, settings)) ?? ".";

                    if (string.Equals(outFormat, "pdf", StringComparison.OrdinalIgnoreCase))
                    {
                        string exportFile = GetOutputPath(sourcePath, ".pdf", settings);
                        if (settings.Overwrite || !File.Exists(exportFile))
                        {
                            WriteCollection(collection, exportFile, outFormat, settings);
                        }
                        returnedPath = exportFile;
                    }
                    else
                    {
                        // Each page is written directly by Magick, with the format taken from the
                        // extension, not through WriteCollection. So the six-size icon and the PDF
                        // metadata handling do not apply here, while naming follows the same _01
                        // scheme as the PowerPoint route.
                        for (int i = 0; i < collection.Count; i++)
                        {
                            string frameSuffix = collection.Count > 1 ? $"_{i + 1:D2}" : "";
                            string exportPath = Path.Combine(exportDir, baseName + frameSuffix + "." + outFormat);
                            if (settings.Overwrite || !File.Exists(exportPath))
                            {
                                collection[i].Write(exportPath);
                                if (returnedPath == "") returnedPath = exportPath;
                            }
                        }
                    }
                }
            }
            finally
            {
                try
                {
                    if (Directory.Exists(tempDir))
                    {
                        // The recursive delete removes the temp PDF along with its folder. A
                        // failure is ignored, so it cannot replace the result or an exception
                        // thrown above.
                        Directory.Delete(tempDir, true);
                    }
                }
                catch { }
            }

            return returnedPath;
        }

        /// <summary>
        /// Renders each page with PDFium into a bitmap and hands it to Magick as an in-memory PNG,
        /// then applies effects and appends it to collection. It stops after the first page for AI
        /// files or when MultiPdf is off.
        /// </summary>
        private static void ReadWithPdfium(string path, MagickImageCollection collection, AppSettings settings, string targetFormat)
        {
            using (var doc = PdfiumViewer.PdfDocument.Load(path))
            {
                for (int i = 0; i < doc.PageCount; i++)
                {
                    var size = doc.PageSizes[i];
                    int targetDpi = 300;

                    // Page sizes are in points, 1/72 inch each. An A4 page of 595 x 842 points
                    // gives 595*300/72 = 2479 by 842*300/72 = 3508 pixels after truncation.
                    int width = (int)(size.Width * targetDpi / 72.0);
                    int height = (int)(size.Height * targetDpi / 72.0);

                    // The Annotations flag draws the page's annotations as well.
                    using (var pdfImage = doc.Render(i, width, height, targetDpi, targetDpi, PdfiumViewer.PdfRenderFlags.Annotations))
                    {
                        using (var pngStream = new MemoryStream())
                        {
                            // PNG keeps the hand-off lossless, and Position returns to 0 so Magick
                            // reads from the start of the stream.
                            pdfImage.Save(pngStream, System.Drawing.Imaging.ImageFormat.Png);
                            pngStream.Position = 0;
                            var img = new MagickImage(pngStream);
                            ApplyEffects(img, settings, targetFormat);
                            collection.Add(img);
                        }
                    }
                    if (Path.GetExtension(path).ToLower() == ".ai") break;
                    if (!settings.MultiPdf && i == 0) break;
                }
            }
        }

        /// <summary>
        /// Maps a format name to its dotted extension, ignoring case. Any name not listed throws
        /// NotSupportedException, so "JPG" gives ".jpg" while "JPEG" fails.
        /// </summary>
        private static string GetTargetExtension(string targetFormat)
        {
            switch (targetFormat.ToLower())
            {
                case "jpg": return ".jpg";
                case "png": return ".png";
                case "gif": return ".gif";
                case "bmp": return ".bmp";
                case "webp": return ".webp";
                case "mag": return ".mag";
                case "tif": return ".tif";
                case "pdf": return ".pdf";
                case "ico": return ".ico";
                case "avif": return ".avif";
                case "heic": return ".heic";
                case "jxl": return ".jxl";
                case "svg": return ".svg";
                case "psd": return ".psd";
                case "ai": return ".ai";
                default: throw new NotSupportedException("未対応のフォーマットです: " + targetFormat);
            }
        }

        /// <summary>
        /// Writes nothing for an empty collection. Otherwise it writes a six-size icon from the
        /// first image; or the whole collection as one file for PDF, ICO, TIF and animated GIF,
        /// WebP or PNG; or the first image with further pages numbered beside it.
        /// </summary>
        private static void WriteCollection(MagickImageCollection images, string outputPath, string targetFormat, AppSettings settings)
        {
            if (images.Count == 0) return;

            string ext = targetFormat.ToLower();
            if (ext == "ico" && settings.IconSize == "マルチ")
            {
                using (MagickImageCollection multi = new MagickImageCollection())
                {
                    // Each size is a clone of the first image stretched to a square, so a 300x200
                    // source becomes 16x16 up to 256x256 with its aspect ignored. Later images in
                    // the collection are not used.
                    uint[] sizes = { 16, 32, 48, 64, 128, 256 };
                    foreach (uint s in sizes)
                    {
                        var clone = images[0].Clone();
                        clone.Resize(new MagickGeometry(s, s) { IgnoreAspectRatio = true });
                        multi.Add(clone);
                    }
                    multi.Write(outputPath);
                }
            }
            else if (ext == "pdf" || ext == "ico" || ext == "tif" || (ext == "gif" && settings.AnimeGif) || (ext == "webp" && settings.AnimeGif) || (ext == "png" && settings.AnimeGif))
            {
                if (ext == "pdf")
                {
                    // The metadata goes in twice: through PdfWriteDefines and as pdf: attributes
                    // in two spellings on every page.
                    var pdfDefines = new PdfWriteDefines(MagickFormat.Pdf)
                    {
                        Author = AppName,
                        Creator = AppName,
                        Producer = $"Magick.NET ({AppName})",
                        Title = Path.GetFileNameWithoutExtension(outputPath),
                    };
                    foreach (var img in images)
                    {
                        img.SetAttribute("pdf:Author", AppName);
                        img.SetAttribute("pdf:Producer", AppName);
                        img.SetAttribute("pdf:Creator", AppName);
                        img.SetAttribute("pdf:author", AppName);
                        img.SetAttribute("pdf:producer", AppName);
                        img.SetAttribute("pdf:creator", AppName);
                    }
                    images.Write(outputPath, pdfDefines);
                    return;
                }
                images.Write(outputPath);
            }
            else
            {
                images[0].Write(outputPath);
                // With MultiPdf the further pages go beside the first as _02, _03 and so on.
                for (int i = 1; settings.MultiPdf && i < images.Count; i++)
                {
                    // out.png with three pages gives out.png, out_02.png and out_03.png. The first
                    // page is written without a check, while these further pages are skipped if
                    // present and Overwrite is off.
                    string pagePath = Path.Combine(Path.GetDirectoryName(outputPath), $"{Path.GetFileNameWithoutExtension(outputPath)}_{i + 1:D2}{Path.GetExtension(outputPath)}");
                    if (settings.Overwrite || !File.Exists(pagePath)) images[i].Write(pagePath);
                }
            }
        }

        /// <summary>
        /// The folder comes from SaveLocationType: 1 is the application folder, 2 the custom folder
        /// (or the input's folder when none is set), and anything else the input's folder. With
        /// AddSuffixS, cat.png converted to jpg becomes cats.jpg; existence is not checked here.
        /// </summary>
        private static string GetOutputPath(string inputPath, string targetExt, AppSettings settings)
        {
            string outDir;
            switch (settings.SaveLocationType)
            {
                case 1: // 実行ファイルと同じフォルダ
                    outDir = AppDomain.CurrentDomain.BaseDirectory;
                    break;
                case 2: // 指定フォルダ
                    outDir = string.IsNullOrEmpty(settings.CustomSaveFolder) ? Path.GetDirectoryName(inputPath) : settings.CustomSaveFolder;
                    break;
                default: // 入力ファイルと同じフォルダ
                    outDir = Path.GetDirectoryName(inputPath);
                    break;
            }

            string baseName = Path.GetFileNameWithoutExtension(inputPath);
            if (settings.AddSuffixS)
            {
                baseName += "s";
            }

            return Path.Combine(outDir, baseName + targetExt);
        }

        /// <summary>
        /// Keeps the original name and tries _1, _2 and so on until a free name is found: with
        /// photo.png and photo_1.png present it returns photo_2.png. A path that does not exist
        /// comes back unchanged.
        /// </summary>
        private static string GetIncrementedPath(string path)
        {
            string dir = Path.GetDirectoryName(path);
            string nameWithoutExt = Path.GetFileNameWithoutExtension(path);
            string ext = Path.GetExtension(path);
            int count = 1;
            while (File.Exists(path))
            {
                path = Path.Combine(dir, $"{nameWithoutExt}_{count}{ext}");
                count++;
            }
            return path;
        }

        /// <summary>
        /// Runs in a fixed order: quality, then size, then alpha, then colour reduction, so
        /// quantizing works on the final pixel size.
        /// </summary>
        private static void ApplyEffects(IMagickImage image, AppSettings settings, string targetFormat)
        {
            // JpegQuality is set on every image, whatever the target format.
            image.Quality = (uint)settings.JpegQuality;

            if (targetFormat.ToLower() == "ico")
            {
                // A numeric IconSize such as 48 forces a 48x48 square. マルチ, or text that is not a
                // number, leaves sizing to WriteCollection.
                if (settings.IconSize != "マルチ" && int.TryParse(settings.IconSize, out int s))
                {
                    image.Resize(new MagickGeometry((uint)s, (uint)s) { IgnoreAspectRatio = true });
                }
            }
            else
            {
                if (settings.ResizeScale != "1/1")
                {
                    // An unrecognized ResizeScale falls to 1.0 and leaves the size as it is. A
                    // 1000x600 image at 1/2 becomes 500x300, x4 makes it 4000x2400, and odd sizes
                    // truncate, so 333 at 1/2 gives 166.
                    double scale = settings.ResizeScale switch
                    {
                        "1/4" => 0.25,
                        "1/2" => 0.5,
                        "x2" => 2.0,
                        "x4" => 4.0,
                        _ => 1.0
                    };
                    image.Resize((uint)(image.Width * scale), (uint)(image.Height * scale));
                }
            }

            if (settings.Transparent)
            {
                image.Alpha(AlphaOption.Set);
            }

            // 256色 limits the palette to 256 colours; 白黒 turns the image grey first, then reduces
            // it to two grey levels.
            if (settings.ColorMode == "256色")
            {
                image.Quantize(new QuantizeSettings { Colors = 256 });
            }
            else if (settings.ColorMode == "白黒")
            {
                image.Grayscale();
                image.Quantize(new QuantizeSettings { Colors = 2, ColorSpace = ColorSpace.Gray });
            }
        }
    }
}
