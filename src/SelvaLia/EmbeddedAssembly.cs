/*
 * Lets the executable run from its embedded resources. Init hooks assembly resolution once and
 * writes the embedded native DLLs to the base directory. When the runtime cannot find a managed
 * assembly, OnAssemblyResolve loads the resource named after it from bytes. It caches the result
 * by resource name so later requests get the same Assembly. Init must run before code that needs
 * these assemblies, as Main does.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Reflection;

namespace SelvaLia
{
    /// <summary>
    /// 内嵌DLL加载器（加载 exe 内 manifest 资源中的程序集，如 ZXing）。
    /// </summary>
    internal static class EmbeddedAssembly
    {
        private static bool _init = false;
        private static readonly Dictionary<string, Assembly> _loaded = new Dictionary<string, Assembly>();   // 已加载的内嵌程序集：再次请求时返回同一份

        public static void Init()
        {
            if (_init) return;
            // The flag prevents the resolve handler from being subscribed twice when Init is
            // called again.
            _init = true;
            AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
            // 将嵌入 EXE 的原生 DLL 释放到程序目录，确保能被解析（已存在则跳过）。
            foreach (var pair in NativeDlls) ExtractNativeDll(pair[0], pair[1]);
        }

        /// <summary>
        /// Each entry is a pair of manifest resource name and target file name.
        /// </summary>
        private static readonly string[][] NativeDlls = new string[][]
        {
            new string[] { "SelvaLia.pdfium.dll", "pdfium.dll" },
        };
        private static byte[] ReadAllBytes(Stream stream)
        {
            byte[] buffer = new byte[stream.Length];
            int offset = 0;
            // Read may return fewer bytes than requested, so the loop repeats until the buffer is
            // full or the stream ends. An early end leaves the rest of the buffer zero.
            while (offset < buffer.Length)
            {
                int n = stream.Read(buffer, offset, buffer.Length - offset);
                if (n <= 0) break;
                offset += n;
            }
            return buffer;
        }

        /// <summary>将嵌入的原生 DLL 释放到程序目录（已存在且大小相同则跳过）。</summary>
        private static void ExtractNativeDll(string resourceName, string fileName)
        {
            try
            {
                Assembly ass = Assembly.GetExecutingAssembly();
                using (Stream s = ass.GetManifestResourceStream(resourceName))
                {
                    if (s == null) return;
                    String filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
                    if (File.Exists(filePath))
                    {
                        FileInfo fi = new FileInfo(filePath);
                        // Only the lengths are compared: an existing file of equal size is kept,
                        // and one of any other size is overwritten. Errors such as a locked file
                        // are swallowed.
                        if (fi.Length == s.Length) return;
                    }
                    File.WriteAllBytes(filePath, ReadAllBytes(s));
                }
            }
            catch { }
        }

        private static Assembly OnAssemblyResolve(Object sender, ResolveEventArgs args)
        {
            // Maps e.g. "ZXing, Version=..., Culture=..." to the resource "SelvaLia.ZXing.dll".
            String shortName = new AssemblyName(args.Name).Name;
            String resName = "SelvaLia." + shortName + ".dll";
            Assembly loaded;
            if (_loaded.TryGetValue(resName, out loaded)) return loaded;
            Assembly ass = Assembly.GetExecutingAssembly();
            using (Stream s = ass.GetManifestResourceStream(resName))
            {
                // Returning null lets resolution fail as it would without the handler.
                if (s == null) return null;
                return _loaded[resName] = Assembly.Load(ReadAllBytes(s));
            }
        }
    }
}
