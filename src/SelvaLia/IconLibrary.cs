/*
 * Loads a categorized set of image assets once, on first use, and serves them by category. Every
 * public member calls EnsureLoaded first. That method reads an embedded resource whose name ends
 * in icon.pack and, only if that yields no category, scans an icon folder on disk instead. Both
 * loaders append to the same two static lists: category names in load order, and files tagged with
 * their category name. Both swallow all exceptions, so a failed load simply leaves fewer or no
 * entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace SelvaLia
{
    /// <summary>
    /// 首次使用时加载 icon 库（按类目分类）。
    /// </summary>
    public static class IconLibrary
    {
        /// <summary>
        /// Category names in load order. A disk folder appears here only once one of its files has
        /// been added, while the pack adds every category it lists even when that category has zero
        /// files.
        /// </summary>
        private static readonly List<string> _categories = new List<string>();
        private static readonly List<IconFile> _files = new List<IconFile>();
        private static bool _loaded;

        public sealed class IconFile
        {
            public string Category;
            public string Name;          // 文件名
            public byte[] Data;
        }

        /// <summary>确保已加载 icon 库（仅首次生效）</summary>
        private static void EnsureLoaded()
        {
            if (_loaded) return;
            // The flag is set before loading, so a load that throws or finds nothing is never
            // retried and HasData stays false for the rest of the process.
            _loaded = true;
            LoadFromPack();
            if (_categories.Count == 0)
                LoadFromDisk();
        }

        public static string[] GetCategories()
        {
            EnsureLoaded();
            return _categories.ToArray();
        }

        /// <summary>取指定类目下的全部素材</summary>
        public static List<IconFile> GetIcons(string category)
        {
            EnsureLoaded();
            var result = new List<IconFile>();
            // A null or empty category returns an empty list. Matching is ordinal, so case must
            // agree exactly. Each call builds a new list, but the IconFile objects and their byte
            // arrays are the shared cached ones.
            if (string.IsNullOrEmpty(category)) return result;
            foreach (var ic in _files)
                if (string.Equals(ic.Category, category, StringComparison.Ordinal))
                    result.Add(ic);
            return result;
        }

        // ----------- 加载逻辑 -----------

        /// <summary>从内嵌资源 icon.pack 加载素材</summary>
        private static void LoadFromPack()
        {
            try
            {
                var asm = Assembly.GetExecutingAssembly();
                string resName = null;
                foreach (var n in asm.GetManifestResourceNames())
                    if (n.EndsWith("icon.pack", StringComparison.OrdinalIgnoreCase)) { resName = n; break; }
                if (resName == null) return;
                using (var s = asm.GetManifestResourceStream(resName))
                using (var br = new BinaryReader(s, Encoding.UTF8))
                {
                    // Pack layout is the 7 ASCII bytes ICONPK1 and an Int32 category count. Each
                    // category then has a UInt16-length UTF-8 name and an Int32 file count, and
                    // each file has a UInt16-length UTF-8 name, an Int32 byte length and the
                    // bytes. If the stream ends early, entries already added stay in place.
                    byte[] magic = br.ReadBytes(7);
                    if (magic.Length != 7 || Encoding.ASCII.GetString(magic) != "ICONPK1") return;
                    int catCount = br.ReadInt32();
                    for (int i = 0; i < catCount; i++)
                    {
                        string cat = Encoding.UTF8.GetString(br.ReadBytes(br.ReadUInt16()));
                        _categories.Add(cat);
                        int fileCount = br.ReadInt32();
                        for (int j = 0; j < fileCount; j++)
                        {
                            string name = Encoding.UTF8.GetString(br.ReadBytes(br.ReadUInt16()));
                            int len = br.ReadInt32();
                            byte[] data = br.ReadBytes(len);
                            _files.Add(new IconFile { Category = cat, Name = name, Data = data });
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>从 exe 同目录或上级目录的 icon\ 文件夹加载素材</summary>
        private static void LoadFromDisk()
        {
            try
            {
                // Looks first for an icon folder in the application base directory, then for one a
                // level above it.
                string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "icon");
                if (!Directory.Exists(dir))
                    dir = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "icon"));
                if (!Directory.Exists(dir)) return;
                // 顶层子文件夹视为类目；子文件夹内直接放素材文件
                var subs = Directory.GetDirectories(dir);
                // Culture-aware sorting makes category and file order follow the current locale
                // rather than the file system's enumeration order.
                Array.Sort(subs, StringComparer.CurrentCulture);
                foreach (string sub in subs)
                {
                    string catName = Path.GetFileName(sub);
                    var files = Directory.GetFiles(sub);
                    Array.Sort(files, StringComparer.CurrentCulture);
                    bool added = false;
                    foreach (var f in files)
                    {
                        string ext = Path.GetExtension(f).ToLowerInvariant();
                        // Extensions are compared in lower case, so A.PNG is accepted; any other
                        // file is skipped silently.
                        if (ext != ".svg" && ext != ".svgz" && ext != ".png" && ext != ".jpg" && ext != ".jpeg" && ext != ".bmp" && ext != ".gif")
                            continue;
                        byte[] data;
                        try { data = File.ReadAllBytes(f); }
                        catch { continue; }   // 读不出的文件跳过，其余照常加载
                        var item = new IconFile
                        {
                            Category = catName,
                            Name = Path.GetFileName(f),
                            Data = data
                        };
                        // A subfolder becomes a category only when its first readable image is
                        // added, so empty folders and folders of unreadable files are left out.
                        if (!added) { _categories.Add(catName); added = true; }
                        _files.Add(item);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Reading this triggers loading; it is true when either source produced at least one
        /// category.
        /// </summary>
        public static bool HasData { get { EnsureLoaded(); return _categories.Count > 0; } }
    }
}
