/*
 * Opens the login window over the shipped database, pumps messages once, and checks that
 * SysInfo.dll exists in SysApi.docPath.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Brasato.Tests
{
    public class StartTests
    {
        [Fact]
        public void LoginFrmOpensOverTheShippedDatabase()
        {
            using (var frm = new calvaLio.LoginFrm())
            {
                frm.Show();
                Application.DoEvents();
                Assert.True(File.Exists(CSFunction.SysApi.docPath + "\\SysInfo.dll"));
                frm.Close();
            }
        }
    }
}
