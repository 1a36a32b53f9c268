using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>
    /// Reaches the controls of a form the way a user does: by type and by the names the designer
    /// code gives them.
    /// </summary>
    public static class Gui
    {
        public static IEnumerable<T> All<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T)
                    yield return (T)child;
                foreach (T inner in All<T>(child))
                    yield return inner;
            }
        }

        public static T First<T>(Control parent) where T : Control
        {
            return All<T>(parent).First();
        }

        /// <summary>
        /// The tool strip or menu item of that name, searched through all drop-downs.
        /// </summary>
        public static ToolStripItem Item(Control parent, string name)
        {
            return All<ToolStrip>(parent).SelectMany(strip => items(strip.Items)).FirstOrDefault(item => item.Name == name);
        }

        private static IEnumerable<ToolStripItem> items(ToolStripItemCollection collection)
        {
            foreach (ToolStripItem item in collection)
            {
                yield return item;
                if (item is ToolStripDropDownItem)
                    foreach (ToolStripItem inner in items(((ToolStripDropDownItem)item).DropDownItems))
                        yield return inner;
            }
        }

        public static void Click(Control parent, string name)
        {
            Item(parent, name).PerformClick();
        }

        public static string[] Rows(ListView listView)
        {
            return listView.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Select(s => s.Text))).ToArray();
        }
    }
}
