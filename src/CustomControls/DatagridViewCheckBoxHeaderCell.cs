using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace IpPbx.RemoteAdminConnector.CustomControls
{
    public delegate void CheckBoxClickedHandler(bool state);

    /// <summary>
    /// Column header cell that draws a check box. A click on the header toggles it; setting
    /// Checked from code does the same, and both raise OnCheckBoxClicked.
    /// </summary>
    public class DatagridViewCheckBoxHeaderCell : DataGridViewColumnHeaderCell
    {
        private bool isChecked;

        public event CheckBoxClickedHandler OnCheckBoxClicked;

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                DataGridView?.InvalidateCell(this);
                OnCheckBoxClicked?.Invoke(value);
            }
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates dataGridViewElementState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, value, formattedValue,
                errorText, cellStyle, advancedBorderStyle, paintParts);
            var size = CheckBoxRenderer.GetGlyphSize(graphics, CheckBoxState.UncheckedNormal);
            var location = new Point(cellBounds.X + (cellBounds.Width - size.Width) / 2, cellBounds.Y + (cellBounds.Height - size.Height) / 2);
            CheckBoxRenderer.DrawCheckBox(graphics, location, isChecked ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal);
        }

        // The grid's header click event, since Mono does not hand header clicks to the cell.
        protected override void OnDataGridViewChanged()
        {
            base.OnDataGridViewChanged();
            if (DataGridView != null)
            {
                DataGridView.ColumnHeaderMouseClick += (sender, e) =>
                {
                    if (e.ColumnIndex == ColumnIndex)
                    {
                        Checked = !Checked;
                    }
                };
            }
        }
    }
}
