/*
 * Entry point: installs crash handlers that log and report unhandled exceptions, loads embedded
 * assemblies and language data, and registers the .spn file association. If args[0] names an
 * existing file, CommandLinePrinter.Run opens, prints or previews it and Main returns; otherwise
 * MainForm starts with no file.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace SelvaLia
{
	internal static class Program
	{
		/// <summary>
		/// 应用程序的主入口点。
		/// </summary>
		
		[STAThread]
		private static void Main(string[] args)
		{
			// 捕获未处理异常：打开程序时直接弹"该程序已停止工作"多半是异常导致，
			// 开启后可弹出具体原因（界面缺失的运行库等）并记录日志便于排查。
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
			// With CatchException mode, UI-thread exceptions arrive here; exceptions on other
			// threads reach the AppDomain handler below.
			Application.ThreadException += delegate(object s, System.Threading.ThreadExceptionEventArgs e) {
				HandleCrash(e.Exception);
			};
			AppDomain.CurrentDomain.UnhandledException += delegate(object s, UnhandledExceptionEventArgs e) {
				// A thrown object that is not an Exception becomes null, which is logged as
				// unknown and shows no message box.
				HandleCrash(e.ExceptionObject as Exception);
			};

			//首先装载内嵌的DLL资源
			EmbeddedAssembly.Init();
			LangService.Load();

			// 程序每次启动都接管 .spn 文件的默认打开方式
			try { FileAssociator.EnsureAssociation(); } catch { }

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			// A path that does not exist skips command-line handling and opens an empty main
			// window.
			if (args != null && args.Length >= 1 && File.Exists(args[0]) && CommandLinePrinter.Run(args)) return;
			Application.Run(new MainForm());
		}

		/// <summary>
		/// 未处理异常的统一处理：把异常详情写入日志文件（优先程序目录下的 crash 文件夹，目录
		/// 不可写时退回系统临时目录），并尽量给出可读的中文提示。
		/// 日志可用于定位"打开就崩溃"类问题（如缺少依赖、界面加载失败）。
		/// </summary>
		private static void HandleCrash(Exception ex) {
			try {
				string detail =
					"时间: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + Environment.NewLine +
					"版本: " + Application.ProductVersion + Environment.NewLine +
					"异常: " + (ex == null ? "未知" : ex.ToString()) + Environment.NewLine +
					"系统: " + Environment.OSVersion + "  .NET: " + Environment.Version;
				// Names have one-second resolution, so two crashes in the same second write the
				// same file, and the later one replaces the earlier.
				string logName = "crash_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".txt";
				try {
					string crashDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "crash");
					if (!Directory.Exists(crashDir)) Directory.CreateDirectory(crashDir);
					File.WriteAllText(Path.Combine(crashDir, logName), detail);
				} catch {
					// 目录不可写（老路径/权限）→ 退回系统临时目录
					try {
						File.WriteAllText(Path.Combine(Path.GetTempPath(), "SelvaLia_" + logName), detail);
					} catch { }
				}
				if (ex != null) {
					string msg = ex.Message;
					// Missing file or DLL exceptions get an extra hint about incomplete program
					// files and the required runtime.
					if (ex is FileNotFoundException || ex is DllNotFoundException) msg = "缺少运行库文件：" + msg + "\r\n\r\n请确认程序目录完整（含所需 DLL），或安装 .NET Framework 4.0 后重试。";
					MessageBox.Show("程序发生未处理的异常：\r\n\r\n" + msg + "\r\n\r\n详细信息已保存到程序目录 crash 文件夹（目录不可写时保存在系统临时目录），可发给开发者定位问题。",
						"SelvaLia 提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			} catch {
				// 即便日志写失败也不要抛出，避免弹二次异常
			}
		}
	}
}
