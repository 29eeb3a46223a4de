// Stand-in for the PdfiumViewer package, which the registry does not serve. It holds only the
// members that ImageConverter calls and renders through the native PDFium library of the
// bblanchon.PDFium.Linux package.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace PdfiumViewer
{
    /// <summary>
    /// Opens a PDF with PDFium, reads every page's size once at load, and renders one page at a
    /// time by letting PDFium draw straight into the locked pixels of a GDI+ bitmap; Dispose closes
    /// the document.
    /// </summary>
    [Flags]
    public enum PdfRenderFlags
    {
        /// <summary>
        /// Only this flag is defined here, while the PdfiumViewer package's enum also has others
        /// such as ForPrinting and Transparent.
        /// </summary>
        Annotations = 0x01 // FPDF_ANNOT
    }

    public sealed class PdfDocument : IDisposable
    {
        private IntPtr _document;

        static PdfDocument()
        {
            NativeMethods.FPDF_InitLibrary();
        }

        private PdfDocument(IntPtr document)
        {
            _document = document;
            int count = NativeMethods.FPDF_GetPageCount(document);
            var sizes = new List<SizeF>(count);
            for (int i = 0; i < count; i++)
            {
                NativeMethods.FPDF_GetPageSizeByIndex(document, i, out double width, out double height);
                sizes.Add(new SizeF((float)width, (float)height));
            }
            PageSizes = sizes.AsReadOnly();
        }

        public int PageCount => PageSizes.Count;

        /// <summary>Page sizes in points (1/72 inch).</summary>
        public IList<SizeF> PageSizes { get; }

        /// <summary>Throws when PDFium can't open the file.</summary>
        public static PdfDocument Load(string path)
        {
            IntPtr document = NativeMethods.FPDF_LoadDocument(path, null);
            if (document == IntPtr.Zero)
            {
                // A file PDFium can't open gives an IOException here, where the PdfiumViewer
                // package throws its own PdfException.
                throw new IOException("PDFium could not open the document: " + path);
            }
            return new PdfDocument(document);
        }

        /// <summary>Renders a page on white into a width x height bitmap that records the given DPI.</summary>
        public Image Render(int page, int width, int height, float dpiX, float dpiY, PdfRenderFlags flags)
        {
            var bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            bitmap.SetResolution(dpiX, dpiY);
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadWrite, bitmap.PixelFormat);
            IntPtr pdfPage = NativeMethods.FPDF_LoadPage(_document, page);
            IntPtr pdfBitmap = NativeMethods.FPDFBitmap_CreateEx(width, height, NativeMethods.FPDFBitmap_BGRA, data.Scan0, data.Stride);
            try
            {
                NativeMethods.FPDFBitmap_FillRect(pdfBitmap, 0, 0, width, height, 0xFFFFFFFF);
                NativeMethods.FPDF_RenderPageBitmap(pdfBitmap, pdfPage, 0, 0, width, height, 0, (int)flags);
            }
            finally
            {
                NativeMethods.FPDFBitmap_Destroy(pdfBitmap);
                NativeMethods.FPDF_ClosePage(pdfPage);
                bitmap.UnlockBits(data);
            }
            return bitmap;
        }

        public void Dispose()
        {
            if (_document != IntPtr.Zero)
            {
                NativeMethods.FPDF_CloseDocument(_document);
                _document = IntPtr.Zero;
            }
        }

        private static class NativeMethods
        {
            private const string Lib = "pdfium";
            public const int FPDFBitmap_BGRA = 4;

            [DllImport(Lib)] public static extern void FPDF_InitLibrary();
            [DllImport(Lib)] public static extern IntPtr FPDF_LoadDocument([MarshalAs(UnmanagedType.LPStr)] string path, [MarshalAs(UnmanagedType.LPStr)] string password);
            [DllImport(Lib)] public static extern int FPDF_GetPageCount(IntPtr document);
            [DllImport(Lib)] public static extern int FPDF_GetPageSizeByIndex(IntPtr document, int index, out double width, out double height);
            [DllImport(Lib)] public static extern IntPtr FPDF_LoadPage(IntPtr document, int index);
            [DllImport(Lib)] public static extern void FPDF_ClosePage(IntPtr page);
            [DllImport(Lib)] public static extern IntPtr FPDFBitmap_CreateEx(int width, int height, int format, IntPtr firstScan, int stride);
            [DllImport(Lib)] public static extern bool FPDFBitmap_FillRect(IntPtr bitmap, int left, int top, int width, int height, uint color);
            [DllImport(Lib)] public static extern void FPDF_RenderPageBitmap(IntPtr bitmap, IntPtr page, int startX, int startY, int sizeX, int sizeY, int rotate, int flags);
            [DllImport(Lib)] public static extern void FPDFBitmap_Destroy(IntPtr bitmap);
            [DllImport(Lib)] public static extern void FPDF_CloseDocument(IntPtr document);
        }
    }
}
