/*
 * Collects the second-factor PIN in a masked text box. ValidateControls only checks that the box
 * is not empty, and marks an empty box through the error provider. Pin returns the text exactly as
 * typed, so a caller learns that it is empty only from ValidateControls.
 */
using System.Drawing;
using System.Windows.Forms;
using IpPbx.RemoteAdminConnector.Properties;

namespace IpPbx.RemoteAdminConnector.CustomControls
{
    /// <summary>
    /// Second step of a two-factor sign-in: the PIN.
    /// </summary>
    public class PinControl : UserControl
    {
        private readonly TextBox pinTextBox;
        private readonly ErrorProvider errorProvider;

        public PinControl()
        {
            Size = new Size(264, 207);
            var enterPinLabel = new Label { Text = Resources.LabelEnterPin, Location = new Point(0, 3), AutoSize = true };
            var pinLabel = new Label { Text = Resources.LabelPin, Location = new Point(0, 29), AutoSize = true };
            pinTextBox = new TextBox { Name = "pinTextBox", Location = new Point(60, 26), Size = new Size(180, 20), UseSystemPasswordChar = true };
            // Setting ContainerControl to this control places the error icons within this
            // control's layout.
            errorProvider = new ErrorProvider { ContainerControl = this };
            Controls.AddRange(new Control[] { enterPinLabel, pinLabel, pinTextBox });
        }

        public string Pin => pinTextBox.Text;

        public bool ValidateControls()
        {
            // Clearing first removes an earlier error icon once the PIN has been entered. A PIN of
            // only spaces passes, because only null or empty text fails.
            errorProvider.Clear();
            if (string.IsNullOrEmpty(pinTextBox.Text))
            {
                errorProvider.SetError(pinTextBox, Resources.Required);
                return false;
            }

            return true;
        }
    }
}
