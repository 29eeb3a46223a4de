/*
 * Holds the app's user settings as public properties with defaults and stores them as XML in
 * settings.xml beside the executable. Load reads that file with XmlSerializer. When the file is
 * absent or unreadable, Load falls back to a fresh instance with png preselected. Save writes the
 * current instance back and ignores any failure. XmlSerializer relies on the public parameterless
 * constructor and the public read/write properties.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace GconApp
{
   public class AppSettings
  {
    // 出力先
    public int SaveLocationType { get; set; } = 0;
    public string CustomSaveFolder { get; set; } = "";

    // 動作設定
    public bool Overwrite { get; set; } = true;
    public bool SilentMode { get; set; }
    public bool TopMost { get; set; }
    public string ColorMode { get; set; } = "フルカラー";
    public bool ClipboardWatch { get; set; }
    public bool DeleteSource { get; set; }
    public bool AddSuffixS { get; set; } = false;
    public bool KeepOldDate { get; set; } = false;

    // アニメーション設定
    public bool TransPerImg { get; set; }
    public bool Transparent { get; set; }
    public int GifDelay { get; set; } = 30;

    // エフェクト設定
    public int JpegQuality { get; set; } = 80;
    public string IconSize { get; set; } = "32";
    public string ResizeScale { get; set; } = "1/1";

    // PDF 設定
    public bool MultiPdf { get; set; }
    public bool AnimeGif { get; set; }

    // UI 状態
    public int WindowLeft { get; set; } = -1;
    public int WindowTop { get; set; } = -1;
    public int WindowWidth { get; set; } = 446;
    public int WindowHeight { get; set; } = 336;
    public bool ShowEffectPanel { get; set; } = false;
    public bool ShowOptionPanel { get; set; } = false;
    public List<string> SelectedFormats { get; set; } = new List<string>();
    public bool IsFirstRun { get; set; } = true;

    /// <summary>
    /// Built once from the application base directory, so the file location does not depend on the
    /// current working directory.
    /// </summary>
    private static readonly string SettingsPath =
        Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.xml");

    public void Save()
    {
      // Any I/O or serialization exception is discarded, so callers get no signal that the write
      // failed.
      try
      {
        var xs = new XmlSerializer(typeof(AppSettings));
        using (var sw = new StreamWriter(SettingsPath))
        { xs.Serialize(sw, this); }
      }
      catch { }
    }

    public static AppSettings Load()
    {
      if (!File.Exists(SettingsPath))
      {
        // The collection initializer adds png to the empty list that the property initializer
        // already created, instead of replacing that list.
        return new AppSettings
        {
          SelectedFormats = { "png" }
        };
      }

      try
      {
        var xs = new XmlSerializer(typeof(AppSettings));
        using (var sr = new StreamReader(SettingsPath))
        {
          // A null result yields defaults with an empty SelectedFormats, unlike the missing-file
          // and exception paths, which preselect png.
          return xs.Deserialize(sr) as AppSettings ?? new AppSettings();
        }
      }
      catch
      {
        return new AppSettings
        {
          SelectedFormats = { "png" }
        };
      }
    }
  }
}
