using System;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;

namespace calvaLio.Tools
{
	/// <summary>
	/// INI Helper
	/// </summary>
	class INITool
	{
		#region DllImports

		/// <summary>
		/// Gets the INI data.
		/// </summary>
		/// <param name="section">The section.</param>
		/// <param name="key">The key.</param>
		/// <param name="defVal">The definition val.</param>
		/// <param name="retVal">The ret val.</param>
		/// <param name="size">The size.</param>
		/// <param name="filePath">The file path.</param>
		/// <returns></returns>
		[DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
		private static extern Int32 GetPrivateProfileString(String section, String key, String defVal, StringBuilder retVal, Int32 size, String filePath);

		/// <summary>
		/// Writes the INI data.
		/// </summary>
		/// <param name="section">The section.</param>
		/// <param name="key">The key.</param>
		/// <param name="val">The val.</param>
		/// <param name="filePath">The file path.</param>
		/// <returns></returns>
		[DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
		private static extern Int32 WritePrivateProfileString(String section, String key, String val, String filePath);
		#endregion

		/// <summary>
		/// 读取INI文件中指定节(section)、项(key)的数据
		/// </summary>
		/// <param name="iniFilePath">INI文件的地址</param>
		/// <param name="Section">区域</param>
		/// <param name="Key">项</param>
		/// <param name="NoText">如果不存在项则返回该值</param>
		/// <returns>读取到的数据</returns>
		public static String ReadIniData(String iniFilePath, String Section, String Key, String NoText)
		{
			try
			{
				// A missing file yields String.Empty, not NoText; NoText is returned only when the
				// file exists but the key does not.
				if (File.Exists(iniFilePath))
				{
					// Values longer than 1023 characters are cut off, since the 1024-character
					// buffer includes the terminating null.
					StringBuilder retVal = new StringBuilder(1024);
					GetPrivateProfileString(Section, Key, NoText, retVal, 1024, iniFilePath);
					return retVal.ToString();
				}
				else
				{
					return String.Empty;
				}
			}
			catch (Exception e)
			{
				System.Console.WriteLine("ReadIniData:" + e.Message);
				return String.Empty;
			}
		}


		/// <summary>
		/// 的INI文件中指定节(section)、项(key)写入数据
		/// </summary>
		/// <param name="iniFilePath">INI文件的地址</param>
		/// <param name="Section">区域</param>
		/// <param name="Key">项</param>
		/// <param name="Value">数据</param>
		/// <returns>是否写入成功</returns>
		public static Boolean WriteIniData(String iniFilePath, String Section, String Key, String Value)
		{
			try
			{
				// A missing file is never created; the call reports false instead, so the file has
				// to exist before any write.
				if (File.Exists(iniFilePath))
				{
					Int32 result = WritePrivateProfileString(Section, Key, Value, iniFilePath);
					// The Win32 call returns zero on failure.
					if (result == 0)
					{
						return false;
					}
					else
					{
						return true;
					}
				}
				else
				{
					return false;
				}

			}
			catch (Exception e)
			{
				System.Console.WriteLine("ReadIniData:" + e.Message);
				return false;
			}
		}
	}
}
