/*
 * Parses the argument array in a single pass into a source path, output formats, an output folder
 * and a silent flag. Properties that no argument sets stay null or false.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GconApp
{
    /// <summary>
    /// コマンドライン引数 (sendto 経由) を解析する軽量クラス。
    /// </summary>
    public class CommandLineOptions
    {
        public string SourcePath { get; set; }
        public List<string> OutFormats { get; set; }
        public string OutDir { get; set; }
        public bool Silent { get; set; }

        public static CommandLineOptions Parse(string[] args)
        {
            var opt = new CommandLineOptions();
            foreach (var arg in args)
            {
                if (arg.StartsWith("/out:", StringComparison.OrdinalIgnoreCase))
                {
                    string val = arg.Substring(5);
                    // For /out:PNG,,Jpg each entry is trimmed and lowercased and empty entries are
                    // dropped, giving png and jpg. A later /out: replaces the earlier list.
                    opt.OutFormats = val.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                                        .Select(f => f.Trim().ToLower()).ToList();
                }
                else if (arg.StartsWith("/dir:", StringComparison.OrdinalIgnoreCase))
                {
                    // /dir:"C:\Path" や /dir:C:\Path の両方に対応
                    opt.OutDir = arg.Substring(5).Trim('\"');
                }
                else if (arg.Equals("/silent", StringComparison.OrdinalIgnoreCase))
                {
                    opt.Silent = true;
                }
                else if (!arg.StartsWith("/"))
                {
                    // 先頭が / でなければファイルパスとして扱う
                    if (string.IsNullOrEmpty(opt.SourcePath))
                    {
                        // Only the first non-switch argument is kept and later ones are ignored.
                        // Unrecognised arguments starting with / match no branch and are skipped.
                        opt.SourcePath = arg.Trim('\"');
                    }
                }
            }
            return opt;
        }
    }
}
