/*
 * Shows one Config as a strip of tabs, one per Interface child, and keeps the document and the
 * tabs in step. Every change is written into the XML through the cloned navigator first;
 * UpDateControls then throws the tabs away and rebuilds them from the document. The owner must set
 * TabPage, EditMacro and Navigator before the first UpDateControls. CreateNewConfig is the static
 * entry that appends a Config together with its first Interface.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

namespace SyviRen
{
    /// <summary>
    /// Shows one Config element: each Interface as one tab, in document order. The first
    /// interface is always the Keyboard and cannot be deleted.
    /// </summary>
    public class ConfigControl : UserControl
    {
        private IContainer              components;
        private ToolStrip               toolStrip1;
        private ToolStripButton         toolStripButtonNewInterface;
        private ToolStripButton         toolStripButtonDeleteInterface;
        private TabControl              tabControl1;
        private XPathNavigator          navigator;
        private EditMacro               editMacro;
        /// <summary>
        /// The outer tab page that shows this config; UpDateControls writes the config's
        /// Header/Name into its caption.
        /// </summary>
        private TabPage                 tabPage;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.toolStrip1 = new ToolStrip();
            this.toolStripButtonNewInterface = new ToolStripButton();
            this.toolStripButtonDeleteInterface = new ToolStripButton();
            this.tabControl1 = new TabControl();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripButtonNewInterface,
            this.toolStripButtonDeleteInterface});
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.TabIndex = 0;
            // 
            // toolStripButtonNewInterface
            // 
            this.toolStripButtonNewInterface.Name = "toolStripButtonNewInterface";
            this.toolStripButtonNewInterface.Text = "Neues Interface";
            this.toolStripButtonNewInterface.Click += new EventHandler(this.toolStripButtonNewInterface_Click);
            // 
            // toolStripButtonDeleteInterface
            // 
            this.toolStripButtonDeleteInterface.Name = "toolStripButtonDeleteInterface";
            this.toolStripButtonDeleteInterface.Text = "Interface löschen";
            this.toolStripButtonDeleteInterface.Click += new EventHandler(this.toolStripButtonDeleteInterface_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.TabIndex = 1;
            // 
            // ConfigControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "ConfigControl";
            this.Size = new Size(700, 350);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public ConfigControl()
        {
            InitializeComponent();
        }

        public EditMacro EditMacro
        {
            set { editMacro = value; }
        }

        public TabPage TabPage
        {
            set { tabPage = value; }
        }

        public XPathNavigator Navigator
        {
            get { return navigator; }
            // Cloned so that the owner can move its own navigator on without moving this control
            // off its Config element.
            set { navigator = value.Clone(); }
        }

        /// <summary>
        /// Appends a Config named after its position, with its Header and a first Interface,
        /// under the ArcazeConfig element the navigator points at.
        /// </summary>
        static public void CreateNewConfig(XPathNavigator navigator)
        {
            // Counts the existing Config children, so with two configs already present the new one
            // is named Config 3.
            int number = navigator.Select("Config").Count + 1;
            XmlWriter writer = navigator.AppendChild();
            writer.WriteStartElement("Config");
            writer.WriteStartElement("Header");
            writer.WriteStartElement("Name");
            writer.WriteString("Config " + number);
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();
            // The writer must be closed before the new Config exists as a node that the following
            // select can find.
            writer.Close();
            InterfaceControl.createNewInterface(navigator.SelectSingleNode("child::Config[position()=last()]"));
        }

        /// <summary>
        /// Rebuilds the interface tabs from the document. TabPage must be set before this call.
        /// </summary>
        public void UpDateControls()
        {
            tabPage.Text = navigator.SelectSingleNode("Header/Name").Value;
            // Mono's TabControl throws when the tab page that holds the focus is removed.
            tabControl1.Focus();
            tabControl1.TabPages.Clear();

            XPathNodeIterator iterator = navigator.Select("Interface");
            while (iterator.MoveNext())
            {
                // The flag is true only for the first interface in the document, since the tab
                // count is still zero then.
                InterfaceControl interfaceCtrl = new InterfaceControl(tabControl1.TabPages.Count == 0);
                interfaceCtrl.Dock = DockStyle.Fill;
                interfaceCtrl.Navigator = iterator.Current;
                interfaceCtrl.EditMacro = editMacro;

                TabPage interfacePage = new TabPage();
                interfacePage.Controls.Add(interfaceCtrl);
                interfacePage.UseVisualStyleBackColor = true;
                tabControl1.TabPages.Add(interfacePage);

                // The page is handed over only after it has joined the tab control, and
                // UpdateControls runs last, once navigator, callback and page are all in place.
                interfaceCtrl.TabPage = interfacePage;
                interfaceCtrl.UpdateControls();
            }
        }

        private void toolStripButtonNewInterface_Click(object sender, EventArgs e)
        {
            InterfaceControl.createNewInterface(navigator);
            UpDateControls();
            // The new Interface was appended last, so its tab is the last one.
            tabControl1.SelectedIndex = tabControl1.TabPages.Count - 1;
        }

        private void toolStripButtonDeleteInterface_Click(object sender, EventArgs e)
        {
            int selected = tabControl1.SelectedIndex;
            // Index 0 is the first interface and -1 means no tab is selected; both are left alone.
            if (selected > 0)
            {
                // Tab indices start at 0 and XPath positions at 1, so the tab at index 2 deletes
                // Interface[position()=3].
                navigator.SelectSingleNode("child::Interface[position()=" + (selected + 1) + "]").DeleteSelf();
                UpDateControls();
                // The tab before the deleted one is selected; it exists because selected was at
                // least 1.
                tabControl1.SelectedIndex = selected - 1;
            }
        }
    }
}
