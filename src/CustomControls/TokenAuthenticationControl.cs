/*
 * Holds one multiline box for a pasted authentication token. ValidateControls rejects an empty box
 * and shows ErrorTokenEmpty beside it through the error provider. AuthenticationToken returns the
 * text unchanged, including any spaces or line breaks that were pasted with it.
 */
using System.Drawing;
using System.Windows.Forms;
using IpPbx.RemoteAdminConnector.Properties;

namespace IpPbx.RemoteAdminConnector.CustomControls
{
    /// <summary>
    /// Token panel of the sign-in dialog: one box for a token the user pastes.
    /// </summary>
    public class TokenAuthenticationControl : UserControl
    {
        private readonly TextBox tokenTextBox;
        private readonly ErrorProvider errorProvider;

        public TokenAuthenticationControl()
        {
            Size = new Size(264, 207);
            var tokenLabel = new Label { Text = Resources.LabelToken, Location = new Point(0, 3), AutoSize = true };
            // The box is multiline with a vertical scroll bar, so a long token wraps and stays
            // fully visible instead of scrolling sideways on one line.
            tokenTextBox = new TextBox { Name = "tokenTextBox", Location = new Point(0, 19), Size = new Size(240, 180), Multiline = true, ScrollBars = ScrollBars.Vertical };
            errorProvider = new ErrorProvider { ContainerControl = this };
            Controls.Add(tokenLabel);
            Controls.Add(tokenTextBox);
        }

        public string AuthenticationToken => tokenTextBox.Text;

        public bool ValidateControls()
        {
            // Clearing first drops an error from an earlier check. A token made only of whitespace
            // or line breaks passes, because only empty text fails.
            errorProvider.Clear();
            if (string.IsNullOrEmpty(tokenTextBox.Text))
            {
                errorProvider.SetError(tokenTextBox, Resources.ErrorTokenEmpty);
                return false;
            }

            return true;
        }
    }
}
