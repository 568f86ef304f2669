/*
 * Signs in through CdsClientApi and ConnectToTenantForm against the server given by RAC_SERVER.
 * The tests fetch tenant info, turn a user name and password, or a password plus a two-factor PIN,
 * into a token, and exchange the token for the user's connector certificate. Certificates come
 * back as a password-protected PFX, which is imported to read its subject and private key. The
 * dialog test walks the form through its user name, PIN and token steps by setting text boxes and
 * calling its handlers.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Windows.Forms;
using IpPbx.RemoteAdminConnector.CustomControls;
using IpPbx.RemoteAdminConnector.Domain;
using IpPbx.RemoteAdminConnector.Forms;
using Xunit;

namespace IpPbx.RemoteAdminConnector.Tests
{
    /// <summary>
    /// Against the server stand-in that test.sh starts; its address is in RAC_SERVER.
    /// </summary>
    [Collection("ui")]
    public class SignInTests
    {
        /// <summary>
        /// Falls back to a local default when the variable is unset; the port part must match the
        /// tenant's first connector port.
        /// </summary>
        public static readonly string Server = Environment.GetEnvironmentVariable("RAC_SERVER") ?? "localhost:8443";

        /// <summary>
        /// Requests the PFX protected with a fixed password and imports it with the same password,
        /// so the collection's first entry is the user's certificate.
        /// </summary>
        private static async Task<X509Certificate2Collection> Certificate(string accessToken)
        {
            using (var api = new CdsClientApi(Server))
            {
                var pfx = await api.GetConnectorCertificate("pfx-pass", accessToken);
                var collection = new X509Certificate2Collection();
                collection.Import(pfx, "pfx-pass", X509KeyStorageFlags.DefaultKeySet);
                // Loading the PFX without its password fails, which shows the server really
                // protected it.
                Assert.ThrowsAny<CryptographicException>(() => new X509Certificate2(pfx));
                return collection;
            }
        }

        [Fact]
        public async Task TokenFromTheDataFileGetsTheUsersCertificate()
        {
            using (var api = new CdsClientApi(Server))
            {
                // The tenant info for the name "*" reports no two-factor requirement and the
                // server's own port as its first connector port.
                var tenantInfo = await api.GetTenantInfo("*");
                Assert.False(tenantInfo.TwoFactorAuthEnabledRequired);
                Assert.Equal(Server.Split(':')[1], tenantInfo.ConnectorPorts[0].ToString());
            }

            // A token taken from the server's data file maps to its user, whose name shows in the
            // certificate subject together with a private key.
            var certificate = (await Certificate("token-recorder"))[0];
            Assert.Equal("CN=recorder", certificate.Subject);
            Assert.True(certificate.HasPrivateKey);
        }

        [Fact]
        public async Task UserNameAndPasswordGetAToken()
        {
            using (var api = new CdsClientApi(Server))
            {
                // A token acquired with user name and password yields that same user's
                // certificate.
                var token = await api.AcquireToken("admin", "admin-pass");
                Assert.Equal("CN=admin", (await Certificate(token))[0].Subject);

                // A wrong password surfaces as CdsClientApiException with the server's text in
                // Details, while an unknown token gives the ErrorGetCertificate resource text as
                // Message.
                var wrong = await Assert.ThrowsAsync<CdsClientApiException>(() => api.AcquireToken("admin", "wrong"));
                Assert.Contains("The user name or the password is wrong.", wrong.Details);
                var noToken = await Assert.ThrowsAsync<CdsClientApiException>(() => api.GetConnectorCertificate("p", "unknown"));
                Assert.Equal(Properties.Resources.ErrorGetCertificate, noToken.Message);
            }
        }

        [Fact]
        public void SignInDialogAsksForThePinOfATwoFactorUser()
        {
            // The dialog's awaits come back through the message loop, as in the program.
            var testContext = System.Threading.SynchronizationContext.Current;
            System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            using (var form = new ConnectToTenantForm(Server, "Tenant"))
            {
                var ok = Priv.Get<Button>(form, "buttonOk");
                Priv.Call(form, "usernameAuthenticationBtn_Click", form, EventArgs.Empty);
                var user = Priv.Get<UsernameAuthenticationControl>(form, "usernameAuthenticationControl");
                Priv.Get<TextBox>(user, "usernameTextBox").Text = "secure";
                var pin = Priv.Get<PinControl>(form, "pinControl");
                var panel = Priv.Get<Panel>(form, "ctrlAuthentication");

                // Without a password the dialog stays on the user name step.
                Priv.Call(form, "buttonOk_Click", ok, EventArgs.Empty);
                // OK comes back once the click's handling has ended, so the panel is checked only
                // after that.
                Priv.PumpUntil(() => ok.Enabled);
                Assert.True(panel.Controls.Contains(user));
                Assert.False(panel.Controls.Contains(pin));

                Priv.Get<TextBox>(user, "passwordTextBox").Text = "secure-pass";
                Priv.Call(form, "buttonOk_Click", ok, EventArgs.Empty);
                // The correct password gets a first factor, and the panel swaps the user name
                // control for the PIN control.
                Priv.PumpUntil(() => panel.Controls.Contains(pin));
                Assert.True(panel.Controls.Contains(pin));
                Priv.PumpUntil(() => ok.Enabled);

                // Token mode shows the token box alone; back in user name mode the PIN step returns.
                Priv.Call(form, "tokenAuthenticationBtn_Click", form, EventArgs.Empty);
                Assert.Equal(new Control[] { Priv.Get<TokenAuthenticationControl>(form, "tokenAuthenticationControl") }, panel.Controls.Cast<Control>());
                Priv.Call(form, "usernameAuthenticationBtn_Click", form, EventArgs.Empty);
                // The first factor is kept across the mode switch, so user name mode returns
                // straight to the PIN control.
                Assert.Equal(new Control[] { pin }, panel.Controls.Cast<Control>());

                Priv.Get<TextBox>(pin, "pinTextBox").Text = "4711";
                Priv.Call(form, "buttonOk_Click", ok, EventArgs.Empty);
                // A right PIN closes the dialog with OK and leaves AuthenticationToken set.
                Priv.PumpUntil(() => form.DialogResult == DialogResult.OK);
                Assert.Equal(DialogResult.OK, form.DialogResult);
                // Certificate runs on a pool thread, because blocking on Result here would
                // otherwise wait on this thread's form context.
                Assert.Equal("CN=secure", Task.Run(() => Certificate(form.AuthenticationToken)).Result[0].Subject);
            }
            System.Threading.SynchronizationContext.SetSynchronizationContext(testContext);
        }

        [Fact]
        public async Task WrongPinIsRefused()
        {
            using (var api = new CdsClientApi(Server))
            {
                // This tenant requires two-factor sign-in, so the password yields only a first
                // factor, which is then sent together with the PIN.
                Assert.True((await api.GetTenantInfo("SECURE")).TwoFactorAuthEnabledRequired);
                var firstFactor = await api.AcquireFirstFactor("secure", "secure-pass");
                // A wrong PIN throws CdsClientApiException with the server's message in Details.
                var wrong = await Assert.ThrowsAsync<CdsClientApiException>(() => api.AcquireBySecondFactor(firstFactor, "0000"));
                Assert.Contains("The PIN is wrong.", wrong.Details);
            }
        }
    }
}
