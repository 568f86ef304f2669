/*
 * Tests the start-up settings upgrade and the tenant selection form by calling their private
 * handlers through Priv, then checks both the grid rows and the saved Settings.Default.Tenants.
 * Tenants are stored as "name|address" strings. Entries without exactly one pipe stay in settings
 * but are not listed, so a grid row index can differ from its settings index. All tests share
 * Settings.Default and belong to the "ui" collection, so xUnit runs them one after another.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Forms;
using IpPbx.RemoteAdminConnector.Forms;
using IpPbx.RemoteAdminConnector.Properties;
using Xunit;

namespace IpPbx.RemoteAdminConnector.Tests
{
    [Collection("ui")]
    public class StartAndTenantsTests
    {
        [Fact]
        public void UpgradeMovesOldAddressesToNamelessTenantsOnce()
        {
            var settings = Settings.Default;
            settings.NeedsUpgrade = true;
            settings.Adresses = new StringCollection { "pbx01", "pbx02:8443" };
            settings.Tenants = new StringCollection { "Mine|pbx.mine" };
            settings.Save();

            Priv.Call(typeof(Program), "UpgradeSettingsIfNeeded");

            // Tenants already stored stay beside the moved addresses.
            Assert.Equal(new[] { "Mine|pbx.mine", "|pbx01", "|pbx02:8443" }, settings.Tenants.Cast<string>());
            // The upgrade may leave Adresses null or empty, and the null-coalescing accepts
            // either.
            Assert.Empty(settings.Adresses?.Cast<string>() ?? new string[0]);
            Assert.False(settings.NeedsUpgrade);

            // Cleared and saved: the next start leaves the tenants alone.
            settings.Tenants.Add("x|y");
            // NeedsUpgrade is now false, so this call must not move anything: the count stays at 3
            // moved or kept entries plus "x|y".
            Priv.Call(typeof(Program), "UpgradeSettingsIfNeeded");
            Assert.Equal(4, settings.Tenants.Count);
        }

        /// <summary>
        /// Replaces the saved tenants with the given entries before the Load handler fills the grid
        /// from them.
        /// </summary>
        private static SelectionForm LoadSelectionForm(params string[] tenants)
        {
            Settings.Default.Tenants = new StringCollection();
            Settings.Default.Tenants.AddRange(tenants);
            var form = Priv.Keep(new SelectionForm());
            Priv.Call(form, "SelectionForm_Load", form, EventArgs.Empty);
            return form;
        }

        /// <summary>
        /// Joins the name and address cells with a pipe so rows compare directly with settings
        /// entries, e.g. Alpha and alpha.example:8443 give "Alpha|alpha.example:8443".
        /// </summary>
        private static string[] Rows(SelectionForm form) =>
            Priv.Get<DataGridView>(form, "dataGridView").Rows.Cast<DataGridViewRow>()
                .Select(r => r.Cells[0].Value + "|" + r.Cells[1].Value).ToArray();

        [Fact]
        public void SavedTenantsListedAddedRenamedAndDeleted()
        {
            var form = LoadSelectionForm("Alpha|alpha.example:8443", "no pipe", "|beta.example", "a|b|c");
            Assert.Equal(new[] { "Alpha|alpha.example:8443", "|beta.example" }, Rows(form));

            // An address already saved, in any case, keeps one entry under the new name.
            Priv.Call(form, "AddTenantEntry", "BETA.example", "Beta");
            Priv.Call(form, "AddTenantEntry", "gamma.example", "Gamma");
            Assert.Equal(new[] { "Alpha|alpha.example:8443", "no pipe", "Beta|BETA.example", "a|b|c", "Gamma|gamma.example" },
                Settings.Default.Tenants.Cast<string>());
            Assert.Equal(new[] { "Alpha|alpha.example:8443", "Beta|BETA.example", "Gamma|gamma.example" }, Rows(form));

            // The clicked row's own entry goes, not the one at its index among all entries.
            var grid = Priv.Get<DataGridView>(form, "dataGridView");
            // Row 1 is Beta, but settings index 1 is "no pipe". Removing by index would drop "no
            // pipe", which the next assertions rule out.
            Priv.Call(form, "dataGridView_CellClick", grid, new DataGridViewCellEventArgs(grid.Columns["deleteColumn"].Index, 1));
            Assert.Equal(new[] { "Alpha|alpha.example:8443", "Gamma|gamma.example" }, Rows(form));
            Assert.Equal(new[] { "Alpha|alpha.example:8443", "no pipe", "a|b|c", "Gamma|gamma.example" },
                Settings.Default.Tenants.Cast<string>());
        }

        [Fact]
        public void ClosedSelectionFormLeavesTheDefaultFontUsable()
        {
            // Not built through LoadSelectionForm, so it loads whatever tenants earlier tests left
            // behind.
            var form = new SelectionForm();
            Priv.Call(form, "SelectionForm_Load", form, EventArgs.Empty);
            form.Dispose();
            // Measuring with the shared default font after Dispose only succeeds if the form did
            // not dispose that font.
            Assert.True(TextRenderer.MeasureText("Tenant", Control.DefaultFont).Width > 0);
        }

        [Fact]
        public void SearchHidesRowsMatchingNeitherNameNorAddress()
        {
            var form = LoadSelectionForm("Alpha|pbx.one", "Beta|pbx.two", "Gamma|TWO.example");
            Priv.Get<TextBox>(form, "txtBoxSearch").Text = "two";
            Priv.Set(form, "hasSearchCriteria", true);
            Priv.Call(form, "FilterSearchResult");

            var grid = Priv.Get<DataGridView>(form, "dataGridView");
            // "two" matches pbx.two by address and TWO.example regardless of case, so only Alpha
            // is hidden.
            Assert.Equal(new[] { false, true, true }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Visible));
        }
    }
}
