using System;
using System.Linq;
using System.Diagnostics;

namespace calvaLio.Tools
{
	class ProcessTool
	{
		/// <summary>
		/// 判断进程名是否存在
		/// </summary>
		/// <param name="name"></param>
		/// <param name="NoWindow">指示进程是否是无窗口进程，默认为true</param>
		/// <returns></returns>
		public static bool Exist(string name, bool NoWindow = true)
		{
			try
			{
				// Any error while listing processes is reported as "not running". Another program's
				// start info is not readable, so a process counts as windowless when it has no main window.
				return System.Diagnostics.Process.GetProcessesByName(name).Any(m => (m.MainWindowHandle == IntPtr.Zero) == NoWindow);
			}
			catch (Exception)
			{
				return false;
			}
		}

		public static bool Exist(int id)
		{
			try
			{
				// An unknown or already reused id makes GetProcessById throw, which also yields
				// false.
				Process p = Process.GetProcessById(id);
				return !p.HasExited;
			}
			catch (Exception)
			{
				return false;
			}
		}

	}
}
