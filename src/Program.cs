using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualBasic.FileIO;

namespace GconApp
{
    public static class Program
    {
        /// <summary>
        /// With no file the settings dialog opens; with one (Send To) each format is converted and,
        /// unless silent, the written paths or the error are shown.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            var options = CommandLineOptions.Parse(args);
            if (string.IsNullOrEmpty(options.SourcePath))
            {
                Application.Run(new Form2());
                return;
            }

            LoadNativeLibraries();
            // /dir: applies to this run only; nothing is saved.
            var settings = AppSettings.Load();
            if (options.OutDir != null)
            {
                settings.SaveLocationType = 2;
                settings.CustomSaveFolder = options.OutDir;
            }

            bool silent = options.Silent || settings.SilentMode;
            var written = new List<string>();
            try
            {
                // A folder given by /dir: may not exist yet; an empty one means the source's folder.
                if (!string.IsNullOrEmpty(options.OutDir)) Directory.CreateDirectory(options.OutDir);
                foreach (var format in options.OutFormats ?? settings.SelectedFormats)
                {
                    written.Add(ImageConverter.Convert(options.SourcePath, format, settings));
                }
                if (settings.DeleteSource)
                {
                    FileSystem.DeleteFile(options.SourcePath, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
                }
            }
            catch (Exception ex)
            {
                Environment.ExitCode = 1;
                if (!silent) MessageBox.Show(ex.Message, "GconApp", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (!silent) MessageBox.Show(string.Join(Environment.NewLine, written), "GconApp");
        }

        /// <summary>
        /// Under Mono on Linux, Magick.NET's native library carries its own GLib, cairo and
        /// fontconfig, which clash with those of libgdiplus, the drawing library of Windows Forms.
        /// libgdiplus is loaded first, then Magick's library binding to its own copies (RTLD_DEEPBIND).
        /// </summary>
        public static void LoadNativeLibraries()
        {
            if (Environment.OSVersion.Platform != PlatformID.Unix) return;
            new System.Drawing.Bitmap(1, 1).Dispose();
            string arch = RuntimeInformation.OSArchitecture == Architecture.Arm64 ? "arm64" : "x64";
            dlopen(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, $"libMagick.Native-Q8-{arch}.dll.so"), RtldLazy | RtldDeepBind);
        }

        private const int RtldLazy = 0x1, RtldDeepBind = 0x8;

        [DllImport("libdl.so.2")]
        private static extern IntPtr dlopen(string file, int mode);
    }
}
