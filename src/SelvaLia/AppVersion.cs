/*
 * Holds the version and release-date constants and joins them into one display string, with the
 * date in full-width parentheses after the version.
 */
using System;

namespace SelvaLia
{
    /// <summary>
    /// 应用程序版本集中定义（修改这里即可全局生效）。
    /// VERSION = 1.037 RELEASE_DATE = 2026-09-22
    /// </summary>
    internal static class AppVersion
    {
        public const string Version = "1.037";   // ★同步修改版本号
        public const string ReleaseDate = "2026-09-22";  // ★同步修改发布日期（yyyy-MM-dd）
        public static string Full { get { return Version + "（" + ReleaseDate + "）"; } }
    }
}
