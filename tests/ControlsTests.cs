/*
 * Checks the input validation of the sign-in controls and dialog, and the selection behaviour of
 * the trunk recordings grid and the trace file tree, by setting text or check states directly and
 * calling handlers by name. Each validation result is read back from the control's errorProvider,
 * where an empty string means the field was accepted.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using IpPbx.Configuration.Model.Info;
using IpPbx.RemoteAdminConnector.CustomControls;
using IpPbx.RemoteAdminConnector.Forms;
using IpPbx.RemoteAdminConnector.Properties;
using IpPbx.Web.Model;
using Xunit;

namespace IpPbx.RemoteAdminConnector.Tests
{
    [Collection("ui")]
    public class ControlsTests
    {
        /// <summary>
        /// Returns the text the owner's errorProvider shows beside the named text box;
        /// ErrorProvider.GetError gives an empty string when no error is set.
        /// </summary>
        private static string Error(Control owner, string textBox) =>
            Priv.Get<ErrorProvider>(owner, "errorProvider").GetError(Priv.Get<TextBox>(owner, textBox));

        [Fact]
        public void AuthenticationControlsMarkEachEmptyField()
        {
            var token = new TokenAuthenticationControl();
            // An empty token fails and is marked; once text is entered, the same call passes and
            // clears the mark.
            Assert.False(token.ValidateControls());
            Assert.Equal(Resources.ErrorTokenEmpty, Error(token, "tokenTextBox"));
            Priv.Get<TextBox>(token, "tokenTextBox").Text = "abc";
            Assert.True(token.ValidateControls());
            Assert.Equal("", Error(token, "tokenTextBox"));

            var user = new UsernameAuthenticationControl();
            Priv.Get<TextBox>(user, "usernameTextBox").Text = "alice";
            // With only a user name, validation fails and only the password box is marked, so each
            // field is judged on its own.
            Assert.False(user.ValidateControls());
            Assert.Equal("", Error(user, "usernameTextBox"));
            Assert.Equal(Resources.Required, Error(user, "passwordTextBox"));

            var pin = new PinControl();
            // An empty PIN is marked with the generic Required text, not with a PIN-specific
            // message.
            Assert.False(pin.ValidateControls());
            Assert.Equal(Resources.Required, Error(pin, "pinTextBox"));
        }

        /// <summary>
        /// Each row breaks one field, and the third argument names the box that must carry an
        /// error: a pipe in the name, an empty address, and a pipe in the address.
        /// </summary>
        [Theory]
        [InlineData("a|b", "host:1", "tenantNameTextBox")]
        [InlineData("name", "", "remoteConnectorAddressTextBox")]
        [InlineData("name", "host|1", "remoteConnectorAddressTextBox")]
        public void SignInDialogRejectsPipesAndEmptyAddress(string name, string address, string marked)
        {
            using (var form = new ConnectToTenantForm())
            {
                Priv.Get<TextBox>(form, "tenantNameTextBox").Text = name;
                Priv.Get<TextBox>(form, "remoteConnectorAddressTextBox").Text = address;
                Assert.False((bool)Priv.Call(form, "ValidateControls"));
                Assert.NotEqual("", Error(form, marked));
            }
        }

        [Fact]
        public void HeaderCheckBoxDrivesEveryRow()
        {
            // Load fills the form from the single trunk name before the test adds rows.
            using (var form = new TrunkRecordingsForm("token", new List<string> { "trunk1" }))
            {
                Priv.Call(form, "TrunkRecordingsForm_Load", form, System.EventArgs.Empty);
                // Three rows, r1 to r3, all on the trunk the form was given.
                var entries = Enumerable.Range(1, 3).Select(i => new TrunkRecordingViewEntry { Name = "r" + i, TrunkName = "trunk1" }).ToList();
                Priv.Call(form, "FillDataGrid", entries);
                var grid = Priv.Get<DataGridView>(form, "dataGridTrunkRecordings");
                // Reads the first cell of every row as bool; the cast throws if a cell holds null.
                bool[] Checks() => grid.Rows.Cast<DataGridViewRow>().Select(r => (bool)r.Cells[0].Value).ToArray();

                Assert.IsType<DatagridViewCheckBoxHeaderCell>(grid.Columns[0].HeaderCell);
                // Row index -1 on column 0 makes this a click on the header cell, which checks
                // every row.
                Priv.Call(grid, "OnColumnHeaderMouseClick", new DataGridViewCellMouseEventArgs(0, -1, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)));
                Assert.Equal(new[] { true, true, true }, Checks());

                // One row is cleared first, so Select All has a mixed state to set back.
                grid.Rows[1].Cells[0].Value = false;
                Priv.Call(form, "mnuSelectAll_Click", form, System.EventArgs.Empty);
                Assert.Equal(new[] { true, true, true }, Checks());
                Priv.Call(form, "mnuDeselectAll_Click", form, System.EventArgs.Empty);
                Assert.Equal(new[] { false, false, false }, Checks());
            }
        }

        [Fact]
        public void TraceFilesAreGroupedByNodeAndOnlyCheckedOnesSelected()
        {
            // Files are grouped by the text before the first hyphen, with groups and files kept in
            // input order: n1 gets both trace files, n2 gets n2-a.log, and install.log, which has
            // no hyphen, goes to a last Misc group.
            var files = new[] { "n1-trace-1.log", "n2-a.log", "n1-trace-2.log", "install.log" }
                .Select(n => new TraceFileInfo { Name = n }).ToList();
            using (var form = new FileDownloadSelectionForm(files))
            {
                var tree = Priv.Get<TreeView>(form, "fileTreeView");
                Assert.Equal(new[] { "n1:n1-trace-1.log,n1-trace-2.log", "n2:n2-a.log", "Misc:install.log" },
                    tree.Nodes.Cast<TreeNode>().Select(n => n.Text + ":" + string.Join(",", n.Nodes.Cast<TreeNode>().Select(c => c.Text))));

                // Every box is cleared and only the second file under n1 is checked again, so
                // SelectedFiles must hold that file alone.
                Priv.Call(form, "btnDeselectAll_Click", form, System.EventArgs.Empty);
                tree.Nodes[0].Nodes[1].Checked = true;
                Priv.Call(form, "btnOk_Click", form, System.EventArgs.Empty);
                Assert.Equal(new[] { "n1-trace-2.log" }, form.SelectedFiles.Select(f => f.Name));
            }
        }
    }
}
