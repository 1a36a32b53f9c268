using System;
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
        /// The tool strip, menu or context menu item of that name, searched through all drop-downs.
        /// </summary>
        public static ToolStripItem Item(Control parent, string name)
        {
            IEnumerable<ToolStrip> strips = All<ToolStrip>(parent).Concat(All<Control>(parent).Select(c => c.ContextMenuStrip).Where(m => m != null));
            return strips.SelectMany(strip => items(strip.Items)).FirstOrDefault(item => item.Name == name);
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

        /// <summary>
        /// Runs action on the next dialog of type T that is shown, while it is shown modally.
        /// </summary>
        public static void Answer<T>(Action<T> action) where T : Form
        {
            EventHandler idle = null;
            idle = (sender, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (dialog != null)
                {
                    Application.Idle -= idle;
                    action(dialog);
                }
            };
            Application.Idle += idle;
        }

        public static void Press(Form dialog, string button)
        {
            ((Button)dialog.Controls.Find(button, true).Single()).PerformClick();
        }

        public static void Choose(Form dialog, string comboBox, string item)
        {
            ((ComboBox)dialog.Controls.Find(comboBox, true).Single()).SelectedItem = item;
        }

        public static string[] Rows(ListView listView)
        {
            return listView.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Select(s => s.Text))).ToArray();
        }
    }
}
