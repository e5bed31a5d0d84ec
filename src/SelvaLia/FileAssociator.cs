using System;
using Microsoft.Win32;

namespace SelvaLia
{
    /// <summary>
    /// 在当前用户注册表下注册 .spn 标签文件类型、图标及打开命令。
    /// 不需要管理员权限；只写入当前用户的 HKEY_CURRENT_USER\Software\Classes 下。
    /// </summary>
    public static class FileAssociator
    {
        const string Ext = ".spn";
        const string ProgId = "SelvaLia.Document";

        /// <summary>
        /// Everything is written under HKCU. Failures are swallowed, so a failed run can leave only
        /// some keys written. takeOver (the Settings menu) also replaces another program's mapping.
        /// </summary>
        public static void EnsureAssociation(bool takeOver = false)
        {
            try
            {
                using (RegistryKey ck = Registry.CurrentUser.CreateSubKey(@"Software\Classes\" + Ext))
                {
                    // Without takeOver the extension's default value is set only when it is missing
                    // or empty, so an existing mapping to another ProgId is kept.
                    if (takeOver || ck.GetValue("") == null || String.IsNullOrEmpty("" + ck.GetValue("")))
                        ck.SetValue("", ProgId);
                }
                using (RegistryKey ck = Registry.CurrentUser.CreateSubKey(@"Software\Classes\" + ProgId))
                {
                    // The ProgId, icon and command values are rewritten on every call, so they
                    // follow the current exe location.
                    ck.SetValue("", "SelvaLia 标签模板");
                }
                using (RegistryKey ck = Registry.CurrentUser.CreateSubKey(@"Software\Classes\" + ProgId + @"\DefaultIcon"))
                {
                    // Quotes keep paths with spaces intact. ",0" selects the exe's first icon.
                    ck.SetValue("", "\"" + ApplicationExePath() + "\",0");
                }
                using (RegistryKey ck = Registry.CurrentUser.CreateSubKey(@"Software\Classes\" + ProgId + @"\shell\open\command"))
                {
                    // A quoted "%1" passes a file path containing spaces as one argument.
                    ck.SetValue("", "\"" + ApplicationExePath() + "\" \"%1\"");
                }
            }
            catch { }
        }

        static String ApplicationExePath()
        {
            return System.Reflection.Assembly.GetEntryAssembly().Location;
        }

        /// <summary>
        /// True only when the extension's default value equals ProgId exactly. A missing key or any
        /// error gives false.
        /// </summary>
        public static Boolean IsAssociated()
        {
            try
            {
                using (RegistryKey ck = Registry.CurrentUser.OpenSubKey(@"Software\Classes\" + Ext))
                {
                    if (ck == null) return false;
                    Object v = ck.GetValue("");
                    return v != null && "" + v == ProgId;
                }
            }
            catch { return false; }
        }
    }
}
