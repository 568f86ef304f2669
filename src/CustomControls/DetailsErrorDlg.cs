/*
 * Shows a fixed-size modal dialog with a system icon, a message, an OK button and a Details
 * button. The details text sits in a hidden, read-only box that starts just below the visible
 * area. ShowDetails makes the box visible and makes the form taller to show it. The static Show is
 * the only way to create the dialog: it builds the dialog, sets the start position, shows it
 * modally against the owner, disposes it and returns only the DialogResult.
 */
using System.Drawing;
using System.Windows.Forms;
using IpPbx.RemoteAdminConnector.Properties;

namespace IpPbx.RemoteAdminConnector.CustomControls
{
    /// <summary>
    /// Modal error dialog: icon and message, and a Details button that shows the details text.
    /// </summary>
    public class DetailsErrorDlg : Form
    {
        /// <summary>
        /// Kept as a field because ShowDetails, which runs long after the constructor, has to make
        /// it visible.
        /// </summary>
        private readonly TextBox detailsTextBox;

        /// <summary>
        /// Private, so every instance comes from Show, which disposes it.
        /// </summary>
        private DetailsErrorDlg(string title, string message, string details, MessageBoxIcon icon)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 130);

            // ToSystemIcon returns null for icons it does not map, and the null-conditional then
            // leaves the picture box empty instead of throwing.
            var iconBox = new PictureBox { Location = new Point(12, 12), Size = new Size(32, 32), Image = ToSystemIcon(icon)?.ToBitmap() };
            var messageLabel = new Label { Name = "messageLabel", Text = message, Location = new Point(56, 12), Size = new Size(352, 60) };
            var okButton = new Button { Text = Resources.OK, DialogResult = DialogResult.OK, Location = new Point(252, 95), Size = new Size(75, 23) };
            var detailsButton = new Button { Name = "detailsButton", Text = Resources.BtnDetails, Location = new Point(333, 95), Size = new Size(75, 23) };
            // Its top edge at y 130 equals the initial client height, so the box stays out of view
            // even before Visible is set.
            detailsTextBox = new TextBox
            {
                Name = "detailsTextBox", Text = details, Location = new Point(12, 130), Size = new Size(396, 150),
                Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Visible = false
            };
            detailsButton.Click += (sender, e) => ShowDetails();
            Controls.AddRange(new Control[] { iconBox, messageLabel, okButton, detailsButton, detailsTextBox });
            // Enter and Escape both press OK, so either one closes the dialog with
            // DialogResult.OK; the Details button has no DialogResult, so clicking it leaves the
            // dialog open.
            AcceptButton = okButton;
            CancelButton = okButton;
        }

        public static DialogResult Show(string title, string message, string details, MessageBoxIcon icon,
            FormStartPosition startPosition, IWin32Window owner)
        {
            using (var dialog = new DetailsErrorDlg(title, message, details, icon) { StartPosition = startPosition })
            {
                // The using block disposes the form after ShowDialog returns, because closing a
                // modal form only hides it.
                return dialog.ShowDialog(owner);
            }
        }

        private void ShowDetails()
        {
            detailsTextBox.Visible = true;
            // 292 is the box top (130), plus its height (150), plus a 12-pixel bottom margin. The
            // width is kept, and a second click sets the same size again.
            ClientSize = new Size(ClientSize.Width, 292);
        }

        // Hand, Question, Exclamation and Asterisk share their values with Error, Stop, Warning
        // and Information.
        private static Icon ToSystemIcon(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Hand: return SystemIcons.Error;
                case MessageBoxIcon.Question: return SystemIcons.Question;
                case MessageBoxIcon.Exclamation: return SystemIcons.Warning;
                case MessageBoxIcon.Asterisk: return SystemIcons.Information;
                // MessageBoxIcon.None and any value outside the four mapped ones give null, so the
                // dialog shows no icon.
                default: return null;
            }
        }
    }
}
