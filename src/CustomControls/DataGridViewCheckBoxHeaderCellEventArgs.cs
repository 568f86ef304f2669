/*
 * Carries the checked state of a checkbox header cell to event handlers; the value is fixed when
 * the arguments are created.
 */
using System;

namespace IpPbx.RemoteAdminConnector.CustomControls
{
    public class DataGridViewCheckBoxHeaderCellEventArgs : EventArgs
    {
        public DataGridViewCheckBoxHeaderCellEventArgs(bool bChecked)
        {
            Checked = bChecked;
        }
        public bool Checked { get; }
    }
}
