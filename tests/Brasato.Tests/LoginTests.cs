/*
 * Drives the login window through its private controls and handlers by reflection, against the
 * local test site that Site.Start runs, and checks online sign-in, saved accounts, offline
 * sign-in, the renewal prompt and sign-out. The constructor gives each test a fresh LoginFrm, an
 * empty users table and no signed-in user, so a test that needs a saved account adds its own row
 * first. Dispose closes the form and points the default web proxy back at the site, which undoes
 * the offline test's dead proxy.
 */
using calvaLio;
using calvaLio.VR;
using CSFunction;
using System;
using System.Data;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Xunit;

namespace Brasato.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so the constructor and Dispose wrap every single
    /// test.
    /// </summary>
    public class LoginTests : IDisposable
    {
        /// <summary>
        /// The form the tests below sign in through. Tests that need the form to pick up rows they
        /// add create a second LoginFrm after adding them.
        /// </summary>
        private readonly LoginFrm frm;

        public LoginTests()
        {
            // Start returns at once after its first call, so the site process and proxy are set up
            // once for the whole run.
            Site.Start();
            frm = new LoginFrm();
            // Clearing the table and Loginer.user stops one test from seeing accounts or a
            // signed-in user left by another. Tests run one at a time, as Support disables
            // parallel runs.
            ASSQL.ExecuteSql("delete from users");
            Loginer.user = null;
        }

        public void Dispose()
        {
            frm.Dispose();
            // OfflineSignInChecksTheSavedAccount aims the proxy at a port with no listener.
            // Without this reset, the tests after it would run offline too.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + Site.Port);
        }

        /// <summary>
        /// Shows the form so its controls exist, fills them as a user would, then invokes the
        /// sign-in button's private click handler. save and auto set the two checkboxes.
        /// </summary>
        private void signIn(string user, string pwd, bool save = false, bool auto = false)
        {
            frm.Show();
            UI.Field<ComboBox>(frm, "cbbUser").Text = user;
            UI.Field<TextBox>(frm, "txtPwd").Text = pwd;
            UI.Field<CheckBox>(frm, "ckbAuto").Checked = auto;
            UI.Field<CheckBox>(frm, "ckbSave").Checked = save;
            // The handler is found by name at run time, so renaming it in LoginFrm breaks these
            // tests only when they run.
            UI.Call(frm, "c_Button2_Click", null, EventArgs.Empty);
        }

        /// <summary>
        /// Status label text, used both in assertions and as the failure message when a wait times
        /// out.
        /// </summary>
        private string message { get { return UI.Field<Label>(frm, "lbMsg").Text; } }

        [Fact]
        public void OnlineSignInFillsTheAccountAndSavesIt()
        {
            // Tells the test site this account exists, with this end time. The assertions below
            // expect that end time to leave the account not expired.
            Site.TestCall("/__test/account", "{\"username\":\"tester\",\"endtime\":1924992000,\"groupid\":\"1\"}");
            signIn("tester", "test456", save: true);
            // Online sign-in may finish after the handler returns, so messages are pumped until
            // OK. On a timeout the status text is reported.
            Assert.True(UI.WaitFor(() => frm.DialogResult == DialogResult.OK), message);
            Assert.Equal("1002", Loginer.user.userid);
            Assert.Equal("openid-tester-1002", AppConfig.openid);
            Assert.False(AppConfig.isExpired);
            DataTable saved = new calvaLio.DAL.User().GetList("");
            Assert.Equal("tester", saved.Rows[0]["u_username"]);
            // The saved row holds the MD5 of the typed password, not the password. Because save:
            // true was passed, u_isSave reads "True".
            Assert.Equal(Encrypt.Get32MD5("test456"), saved.Rows[0]["u_pwd"]);
            Assert.Equal("True", saved.Rows[0]["u_isSave"]);
        }

        [Fact]
        public void WrongPasswordShowsTheSitesMessage()
        {
            // The expected text is what the site returns for a wrong password. Auto-login must
            // stay enabled after the failure.
            signIn("tester", "nope");
            Assert.True(UI.WaitFor(() => message == "用户名或密码错误"));
            Assert.True(UI.Field<CheckBox>(frm, "ckbAuto").Enabled);
        }

        [Fact]
        public void EmptyFieldIsRefused()
        {
            // An empty user name is refused without any request, so the message is already set and
            // no wait is needed.
            signIn("", "x");
            Assert.Equal("用户名或密码不能为空!", message);
        }

        [Fact]
        public void ExpiredUnpaidAccountIsAskedToRenew()
        {
            // The assertions expect this end time to make isExpired true while UnPay stays false.
            Site.TestCall("/__test/account", "{\"username\":\"demo\",\"endtime\":1483228800,\"groupid\":\"1\"}");
            // Answer is armed before the click because the renewal box can open during the
            // handler. The box is answered No.
            var shown = UI.Answer(DialogResult.No);
            signIn("demo", "demo123");
            // shown gains entries only once the timer has found and answered the box.
            Assert.True(UI.WaitFor(() => shown.Count > 0));
            Assert.True(AppConfig.isExpired);
            Assert.False(AppConfig.UnPay);
        }

        [Fact]
        public void OfflineSignInChecksTheSavedAccount()
        {
            // The offline check compares against this stored MD5 of "pw1".
            new calvaLio.DAL.User().Add(new calvaLio.Model.User { userid = "7", username = "local", password = Encrypt.Get32MD5("pw1") });
            // Nothing listens on port 9 on loopback, so requests fail and the form falls back to
            // the saved accounts.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:9");
            signIn("local", "bad");
            // Offline results are set before signIn returns, so both attempts are asserted without
            // WaitFor.
            Assert.Equal("用户名或密码错误！", message);
            signIn("local", "pw1");
            Assert.Equal(DialogResult.OK, frm.DialogResult);
            Assert.False(Loginer.isOnLine);
            Assert.Equal("7", Loginer.user.userid);
        }

        [Fact]
        public void SavedAccountFillsTheFormAndAutoLogsInOnShown()
        {
            Site.TestCall("/__test/account", "{\"username\":\"tester\",\"endtime\":1924992000,\"groupid\":\"1\"}");
            // The row has both isSave and isAuto set. A LoginFrm created after it exists is
            // expected to fill the form from it and sign in by itself.
            new calvaLio.DAL.User().Add(new calvaLio.Model.User { userid = "1002", username = "tester", password = Encrypt.Get32MD5("test456"), isSave = true, isAuto = true });
            using (var again = new LoginFrm())
            {
                again.Show();
                ComboBox users = UI.Field<ComboBox>(again, "cbbUser");
                Assert.Equal("tester", users.Text);
                Assert.True(UI.Field<CheckBox>(again, "ckbAuto").Checked);
                // The password box holds the stored hash, not a typed password.
                Assert.Equal(Encrypt.Get32MD5("test456"), UI.Field<TextBox>(again, "txtPwd").Text);
                // No click is made, so reaching OK shows that the sign-in started on its own once
                // the form was shown.
                Assert.True(UI.WaitFor(() => again.DialogResult == DialogResult.OK));
            }
        }

        [Fact]
        public void NewPasswordTypedOverASavedOneSignsInWithEnter()
        {
            Site.TestCall("/__test/account", "{\"username\":\"tester\",\"endtime\":1924992000,\"groupid\":\"1\"}");
            // The saved hash is of "old". Only isSave is set, so no automatic sign-in is expected.
            new calvaLio.DAL.User().Add(new calvaLio.Model.User { userid = "1002", username = "tester", password = Encrypt.Get32MD5("old"), isSave = true });
            using (var again = new LoginFrm())
            {
                again.Show();
                TextBox pwd = UI.Field<TextBox>(again, "txtPwd");
                Assert.Equal(Encrypt.Get32MD5("old"), pwd.Text);
                pwd.Focus();
                // The box clears in response to focus, so messages are pumped until it is empty.
                Assert.True(UI.WaitFor(() => pwd.Text == ""));
                pwd.Text = "test456";
                // Enter in the password box is expected to sign in just as the button does.
                UI.Call(again, "txtPwd_KeyDown", pwd, new KeyEventArgs(Keys.Enter));
                Assert.True(UI.WaitFor(() => again.DialogResult == DialogResult.OK), UI.Field<Label>(again, "lbMsg").Text);
            }
        }

        [Fact]
        public void CloseIconDeletesTheSavedAccount()
        {
            // The stored password is never checked; only deletion is tested.
            new calvaLio.DAL.User().Add(new calvaLio.Model.User { userid = "9", username = "gone", password = "x", isSave = true });
            using (var again = new LoginFrm())
            {
                again.Show();
                ComboBox users = UI.Field<ComboBox>(again, "cbbUser");
                using (var bmp = new Bitmap(200, 20))
                using (var g = Graphics.FromImage(bmp))
                    UI.Call(again, "cbbUser_DrawItem", users, new DrawItemEventArgs(g, users.Font, new Rectangle(0, 0, 200, 18), 0, DrawItemState.Selected));
                // Answers the delete confirmation with Yes.
                UI.Answer(DialogResult.Yes);
                UI.Call(again, "comboListMouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, 190, 8, 0));
                Assert.Empty(new calvaLio.DAL.User().GetList("").Rows);
                // Both the saved row and the combo's item must be gone.
                Assert.Empty(users.Items);
            }
        }

        [Fact]
        public void SigningOutReturnsToTheLoginWindow()
        {
            // Set to false first, so the assertion below shows that logout set it.
            Program.mainFrmResult = false;
            // A user is assigned directly, without signing in, before MainFrm is built.
            Loginer.user = new calvaLio.Model.User { userid = "1001", username = "demo" };
            using (var main = new MainFrm())
            {
                main.Show();
                Assert.Same(main, MainFrm.getInstance());
                UI.Call(main, "logout");
                Assert.True(Program.mainFrmResult);
                // Either disposing or hiding the main window passes.
                Assert.True(main.IsDisposed || !main.Visible);
            }
        }
    }
}
