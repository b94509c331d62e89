using System.ComponentModel;
using System.Windows.Forms;

namespace EZContactBook
{
    /// <summary>
    /// Selects its first node when it gets the focus with no node selected, as on .NET. Mono's
    /// Select() makes it the active control (Enter) without giving it the focus.
    /// </summary>
    public class MyTreeView : TreeView
    {
        protected override void OnEnter(System.EventArgs e)
        {
            base.OnEnter(e);
            if (SelectedNode == null && Nodes.Count > 0) SelectedNode = Nodes[0];
        }
    }

    /// <summary>
    /// Binds its columns again when the columns of its list change, as when the first query fills
    /// the empty table it was bound to. A right click leaves the selection as it is, as on .NET
    /// (Mono's grid selects the row under it), so the context menu acts on all selected rows.
    /// </summary>
    public class MyDataGridView : DataGridView
    {
        private IBindingList boundList;

        protected override void OnDataSourceChanged(System.EventArgs e)
        {
            base.OnDataSourceChanged(e);
            if (boundList != null) boundList.ListChanged -= List_ListChanged;
            boundList = DataSource as IBindingList;
            if (boundList != null) boundList.ListChanged += List_ListChanged;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) base.OnMouseDown(e);
        }

        // .NET lets the cell and header fonts follow the grid's font when the designer wrote them
        // as the system's default font; they do not here, so Set font would leave the grid as it
        // was. They follow the grid's font always, and so does the rows' height, which Mono keeps
        // at 22 pixels, leaving out the text of a cell it does not fit.
        protected override void OnFontChanged(System.EventArgs e)
        {
            base.OnFontChanged(e);
            DefaultCellStyle.Font = Font;
            ColumnHeadersDefaultCellStyle.Font = Font;
            RowTemplate.Height = Font.Height + 9;
            foreach (DataGridViewRow row in Rows) row.Height = RowTemplate.Height;
        }

        // Mono shares out the width of Fill columns only when the grid is laid out, so a column
        // sized to its cells (AutoResizeColumns) would keep that width.
        private bool sharingOut;

        protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e)
        {
            base.OnColumnWidthChanged(e);
            if (sharingOut || AutoSizeColumnsMode != DataGridViewAutoSizeColumnsMode.Fill) return;
            sharingOut = true;
            PerformLayout();
            sharingOut = false;
        }

        private void List_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.PropertyDescriptorAdded)
            {
                object source = DataSource;
                DataSource = null;
                DataSource = source;
            }
        }
    }
}
