// Stand-ins for the host's shared UI library: the list view with its column chooser, the tab
// control, the message box, window helpers and the shared toolbar images (blank placeholders).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List
{
    public enum ColumnState { Visible, Hidden, Optional, Required, NotRequired, Available, CanChange, Mandatory }

    public enum SortOrder { Ascending, Descending }

    /// <summary>A column the chooser knows: its key, its text and whether it may be removed.</summary>
    public class ColumnInfo
    {
        public string Key { get; private set; }
        public string Text { get; private set; }
        public ColumnState State { get; set; }

        public ColumnInfo(string key, string text, ColumnState state)
        {
            Key = key;
            Text = text;
            State = state;
        }

        public bool Removable
        {
            get { return State != ColumnState.Required && State != ColumnState.Mandatory; }
        }
    }

    /// <summary>Offers the standard columns of a list view; choosing one asks for it to be added or removed.</summary>
    public class ColumnChooser
    {
        public delegate void ColumnSelectedEventHandler(string selectedColumnKey, bool bRemoveSelectedColumn);

        public event ColumnSelectedEventHandler OnColumnSelected;

        readonly MediaFrameListView m_listView;
        readonly List<ColumnInfo> m_columns = new List<ColumnInfo>();

        public ColumnChooser(MediaFrameListView listView)
        {
            m_listView = listView;
        }

        public IList<ColumnInfo> Columns
        {
            get { return m_columns; }
        }

        public void AddStdColumn(ColumnInfo info)
        {
            m_columns.Add(info);
        }

        public void SetColumnState(string key, ColumnState state)
        {
            foreach (ColumnInfo info in m_columns.Where(c => c.Key == key))
            {
                if (info.Removable)
                    info.State = state;
            }
        }

        /// <summary>Asks for the column to be removed when the list view shows it, else added.</summary>
        public void ChooseColumn(string key)
        {
            ColumnSelectedEventHandler handler = OnColumnSelected;
            if (handler != null)
                handler(key, m_listView.Columns.ContainsKey(key));
        }
    }

    /// <summary>A ListView with a column chooser and sorting by a column.</summary>
    public class MediaFrameListView : ListView
    {
        public enum HilightingMode { None, Row, Cell }

        public ColumnChooser ColumnChooser { get; set; }
        public HilightingMode HilightMode { get; set; }
        public Color AlternateRowBackgroundColor { get; set; }
        public Color StandardRowBackgroundColor { get; set; }
        public Color NoFocusHighlightColor { get; set; }
        public Color SeparatorLineColor { get; set; }
        public bool UseAlternatingRowColors { get; set; }
        public bool UseRowSeparators { get; set; }
        public bool AutoResizeOnColumnDoubleClick { get; set; }
        public bool FocusRect { get; set; }
        public int MaximumMultiLineTextAutoResizeWidth { get; set; }
        public ImageList OverlayImageList { get; set; }

        public MediaFrameListView()
        {
            View = View.Details;
            FullRowSelect = true;
            // The host draws rows itself when OwnerDraw is set; here the standard drawing does.
            DrawColumnHeader += (s, e) => e.DrawDefault = true;
            DrawItem += (s, e) => e.DrawDefault = true;
            DrawSubItem += (s, e) => e.DrawDefault = true;
            ColumnClick += (s, e) => SetSortColumn(e.Column, m_sortColumn == e.Column && m_sortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending);
        }

        int m_sortColumn;
        SortOrder m_sortOrder;

        public void SetSortColumn(int column, SortOrder order)
        {
            m_sortColumn = column;
            m_sortOrder = order;
            ListViewItemSorter = new RowComparer(column, order);
            Sort();
        }

        class RowComparer : IComparer
        {
            readonly int m_column;
            readonly SortOrder m_order;

            public RowComparer(int column, SortOrder order)
            {
                m_column = column;
                m_order = order;
            }

            public int Compare(object x, object y)
            {
                int result = string.Compare(Cell((ListViewItem)x), Cell((ListViewItem)y), StringComparison.CurrentCultureIgnoreCase);
                return m_order == SortOrder.Ascending ? result : -result;
            }

            string Cell(ListViewItem item)
            {
                return m_column < item.SubItems.Count ? item.SubItems[m_column].Text : string.Empty;
            }
        }

        /// <summary>The height of the column header band, or 0 when headers are not shown.</summary>
        public int GetVisibleHeaderHeight()
        {
            if (View != View.Details || HeaderStyle == ColumnHeaderStyle.None)
                return 0;
            return Font.Height + 8;
        }

        /// <summary>
        /// Adds to the menu a Columns entry (replacing an earlier one) with a checked item per
        /// removable standard column; choosing an item adds or removes that column.
        /// </summary>
        public void AppendColumnChooserSubMenu(ContextMenuStrip menu)
        {
            menu.Items.RemoveByKey(ColumnChooserMenuName);
            if (ColumnChooser == null)
                return;
            ToolStripMenuItem columns = new ToolStripMenuItem("Columns") { Name = ColumnChooserMenuName };
            foreach (ColumnInfo info in ColumnChooser.Columns.Where(c => c.Removable))
            {
                string key = info.Key;
                ToolStripMenuItem item = new ToolStripMenuItem(info.Text) { Name = key, Checked = Columns.ContainsKey(key) };
                item.Click += (s, e) => ColumnChooser.ChooseColumn(key);
                columns.DropDownItems.Add(item);
            }
            menu.Items.Add(columns);
        }

        public const string ColumnChooserMenuName = "ColumnChooser";
    }
}

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls
{
    public class TabControlEX : TabControl
    {
        public Color HotColor { get; set; }
        public Color SelectedTabColor { get; set; }
        public Color TabColor { get; set; }
        public bool RotateThemedTabPageTexture { get; set; }
    }

    public class TabPageEX : TabPage
    {
        public bool Closeable { get; set; }
    }

    /// <summary>A message box that also shows the message of the exception behind it.</summary>
    public static class MessageBoxEx
    {
        public static DialogResult Show(IWin32Window owner, string text, Exception exception, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            string full = exception == null ? text : text + Environment.NewLine + Environment.NewLine + exception.Message;
            return MessageBox.Show(owner, full, caption, buttons, icon);
        }
    }
}

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared
{
    public static class Globals
    {
        /// <summary>Makes the control and its children draw text with GDI rather than GDI+.</summary>
        public static void SwitchOffCompatibleTextRendering(Control control)
        {
            foreach (Control child in control.Controls)
                SwitchOffCompatibleTextRendering(child);
            ButtonBase button = control as ButtonBase;
            if (button != null)
                button.UseCompatibleTextRendering = false;
            Label label = control as Label;
            if (label != null)
                label.UseCompatibleTextRendering = false;
        }

        /// <summary>The application's main window, or the active form when there is none.</summary>
        public static IWin32Window GetTopLevelWindow()
        {
            return Application.OpenForms.Count > 0 ? Application.OpenForms[0] : Form.ActiveForm;
        }
    }
}

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ResourceManager
{
    /// <summary>The host's shared toolbar images, blank placeholders here.</summary>
    public class MAMUISharedResourceManager
    {
        public enum SharedToolbarItem { Save, Delete, Refresh, Find, Reset }

        static readonly MAMUISharedResourceManager s_instance = new MAMUISharedResourceManager();

        public static MAMUISharedResourceManager GetInstance()
        {
            return s_instance;
        }

        public ToolbarImages SharedToolbarItemImageList { get; } = new ToolbarImages();

        public class ToolbarImages
        {
            public Image GetImage(SharedToolbarItem item)
            {
                return new Bitmap(16, 16);
            }
        }
    }
}
