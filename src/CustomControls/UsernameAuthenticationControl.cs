/*
 * Collects a user name and a masked password for sign-in. ValidateControls marks every empty box
 * through the error provider and returns false if any box is empty. Username and Password return
 * the boxes' text untrimmed, so spaces typed around a name are kept.
 */
using System.Drawing;
using System.Windows.Forms;
using IpPbx.RemoteAdminConnector.Properties;

namespace IpPbx.RemoteAdminConnector.CustomControls
{
    /// <summary>
    /// User name panel of the sign-in dialog: user name and masked password.
    /// </summary>
    public class UsernameAuthenticationControl : UserControl
    {
        private readonly TextBox usernameTextBox;
        private readonly TextBox passwordTextBox;
        private readonly ErrorProvider errorProvider;

        public UsernameAuthenticationControl()
        {
            Size = new Size(264, 207);
            var usernameLabel = new Label { Text = Resources.LabelUsername, Location = new Point(0, 3), AutoSize = true };
            usernameTextBox = new TextBox { Name = "usernameTextBox", Location = new Point(0, 19), Size = new Size(240, 20) };
            var passwordLabel = new Label { Text = Resources.LabelPassword, Location = new Point(0, 46), AutoSize = true };
            // UseSystemPasswordChar masks the password on screen, but the Password property still
            // returns the plain text.
            passwordTextBox = new TextBox { Name = "passwordTextBox", Location = new Point(0, 62), Size = new Size(240, 20), UseSystemPasswordChar = true };
            errorProvider = new ErrorProvider { ContainerControl = this };
            Controls.AddRange(new Control[] { usernameLabel, usernameTextBox, passwordLabel, passwordTextBox });
        }

        public string Username => usernameTextBox.Text;

        public string Password => passwordTextBox.Text;

        public bool ValidateControls()
        {
            // Clearing first removes icons from an earlier check, so a field filled in since then
            // no longer shows an error.
            errorProvider.Clear();
            var valid = true;
            // The loop checks both boxes without stopping at the first empty one, so every missing
            // field is flagged at once. For example, with both boxes empty there are two error
            // icons and the result is false; with only the password empty there is one icon and
            // the result is still false.
            foreach (var textBox in new[] { usernameTextBox, passwordTextBox })
            {
                if (string.IsNullOrEmpty(textBox.Text))
                {
                    errorProvider.SetError(textBox, Resources.Required);
                    valid = false;
                }
            }

            return valid;
        }
    }
}
