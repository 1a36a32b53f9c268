/*
 * A WinForms control that shows and edits one Interface element of an XML document through an
 * XPathNavigator held in a private field. The owner builds it with the first flag, then sets
 * TabPage, EditMacro and Navigator, and only then calls UpdateControls, because that method reads
 * the header and macros through the navigator and writes the interface name into the tab page.
 * Every toolbar and context-menu command changes the XML first and then calls UpdateControls to
 * rebuild the list. List rows are mapped back to Macro elements by row index plus one. The static
 * createNewInterface writes the skeleton Interface that UpdateControls expects to find.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml;
using SyviRen.Xml;

namespace SyviRen
{
    /// <summary>
    /// Edits one Interface element: its name, its type and its list of macros. Every change is
    /// written to the XML straight away, and the list is then rebuilt from it.
    /// </summary>
    public class InterfaceControl : UserControl
    {
        /// <summary>
        /// Owns the context menu and the timer, because both were created with this container, so
        /// Dispose releases them together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ListView listView;
        private ColumnHeader columnHeaderType;
        private ColumnHeader columnHeaderDescription;
        private ColumnHeader columnHeaderInput;
        private ColumnHeader columnHeaderEvent;
        private ColumnHeader columnHeaderFunction;
        private ToolStrip toolStrip2;
        private ToolStripTextBox toolStripTextBoxIName;
        private ToolStripComboBox toolStripComboBoxIType;
        private ToolStripButton toolStripButtonNewButton;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripNewRotaryWheel;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton toolStripButtonDeleteMacro;
        private ToolStripButton toolStripButtonDeletAllMacros;
        private ToolStripButton toolStripButtonMoveUp;
        private ToolStripButton toolStripButtonMoveDown;
        private ToolStripSeparator toolStripSeparator3;
        private ColumnHeader columnHeaderDelay;
        private ColumnHeader columnHeaderPulse;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripMenuItem newButton;
        private ToolStripMenuItem newRotaryWheel;
        private Timer timer;
        private ToolStripButton toolStripButtonNewAnalogChannel;
        private ToolStripLabel toolStripLabel1;
        private ToolStripLabel toolStripLabel2;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem newAnalogInput;
        private ToolStripButton toolStripButtonNewOutput;
        private ToolStripMenuItem newOutput;

        /// <summary>
        /// Converts the type strings in the XML to and from the indexes used by the combo box and
        /// the image list.
        /// </summary>
        XmlKeyWords xmlKeyWords = new XmlKeyWords();

        /// <summary>
        /// This points at this interface's element. The code below only selects relative paths and
        /// never moves it.
        /// </summary>
        private XPathNavigator navigator;
        /// <summary>
        /// A delegate that is handed a navigator on one Macro element. createMacro and
        /// editSelectedMacro call it and rebuild the list afterwards.
        /// </summary>
        private EditMacro editMacro;
        /// <summary>
        /// UpdateControls writes the interface name into this page's Text, and it dereferences the
        /// page without a null check.
        /// </summary>
        private TabPage tabPage;

        /// <summary>
        /// Standard designer dispose. Releasing components also frees contextMenuStrip1 and timer,
        /// which were registered with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar, the seven-column list and the context menu, and wires their events.
        /// Three orders here are relied on elsewhere. The column order must match the order in
        /// which UpdateControls adds subitems. The four combo items must line up with indexes 0 to
        /// 3 in IFaceChanged. The menu item Name strings are the keys that IFaceChanged passes to
        /// Items.Find.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InterfaceControl));
            this.listView = new ListView();
            this.columnHeaderType = new ColumnHeader();
            this.columnHeaderInput = new ColumnHeader();
            this.columnHeaderEvent = new ColumnHeader();
            this.columnHeaderDelay = new ColumnHeader();
            this.columnHeaderPulse = new ColumnHeader();
            this.columnHeaderDescription = new ColumnHeader();
            this.columnHeaderFunction = new ColumnHeader();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.editToolStripMenuItem = new ToolStripMenuItem();
            this.deleteToolStripMenuItem = new ToolStripMenuItem();
            this.newButton = new ToolStripMenuItem();
            this.newRotaryWheel = new ToolStripMenuItem();
            this.newAnalogInput = new ToolStripMenuItem();
            this.newOutput = new ToolStripMenuItem();
            this.toolStrip2 = new ToolStrip();
            this.toolStripLabel1 = new ToolStripLabel();
            this.toolStripTextBoxIName = new ToolStripTextBox();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.toolStripLabel2 = new ToolStripLabel();
            this.toolStripComboBoxIType = new ToolStripComboBox();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripButtonNewButton = new ToolStripButton();
            this.toolStripNewRotaryWheel = new ToolStripButton();
            this.toolStripButtonNewAnalogChannel = new ToolStripButton();
            this.toolStripButtonNewOutput = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.toolStripButtonDeleteMacro = new ToolStripButton();
            this.toolStripButtonDeletAllMacros = new ToolStripButton();
            this.toolStripButtonMoveUp = new ToolStripButton();
            this.toolStripButtonMoveDown = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.timer = new Timer(this.components);
            this.contextMenuStrip1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.listView.Columns.AddRange(new ColumnHeader[] {
            this.columnHeaderType,
            this.columnHeaderInput,
            this.columnHeaderEvent,
            this.columnHeaderDelay,
            this.columnHeaderPulse,
            this.columnHeaderDescription,
            this.columnHeaderFunction});
            this.listView.ContextMenuStrip = this.contextMenuStrip1;
            this.listView.FullRowSelect = true;
            this.listView.GridLines = true;
            this.listView.Location = new System.Drawing.Point(6, 28);
            this.listView.Margin = new Padding(3, 0, 3, 3);
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(688, 266);
            this.listView.TabIndex = 3;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = View.Details;
            this.listView.MouseDoubleClick += new MouseEventHandler(this.listView_MouseDoubleClick);
            this.listView.Leave += new EventHandler(this.OnLeave);
            this.listView.Enter += new EventHandler(this.OnEnter);
            // 
            // columnHeaderType
            // 
            this.columnHeaderType.Text = "Art";
            // 
            // columnHeaderInput
            // 
            this.columnHeaderInput.Text = "Eingang";
            this.columnHeaderInput.Width = 100;
            // 
            // columnHeaderEvent
            // 
            this.columnHeaderEvent.Text = "Startbedingung";
            this.columnHeaderEvent.Width = 100;
            // 
            // columnHeaderDelay
            // 
            this.columnHeaderDelay.Text = "Periode";
            // 
            // columnHeaderPulse
            // 
            this.columnHeaderPulse.Text = "Pulsweite";
            // 
            // columnHeaderDescription
            // 
            this.columnHeaderDescription.Text = "Beschreibung";
            this.columnHeaderDescription.Width = 100;
            // 
            // columnHeaderFunction
            // 
            this.columnHeaderFunction.Text = "Schritte";
            this.columnHeaderFunction.Width = 220;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
            this.editToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.newButton,
            this.newRotaryWheel,
            this.newAnalogInput,
            this.newOutput});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(172, 136);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.editToolStripMenuItem.Text = "Edit";
            this.editToolStripMenuItem.Click += new EventHandler(this.editSelectedMacro);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new EventHandler(this.DeleteOneMacro);
            // 
            // newButton
            // 
            this.newButton.Name = "newButton";
            this.newButton.Size = new System.Drawing.Size(171, 22);
            this.newButton.Text = "New Button";
            this.newButton.Click += new EventHandler(this.toolStripButtonNewButton_Click);
            // 
            // newRotaryWheel
            // 
            this.newRotaryWheel.Name = "newRotaryWheel";
            this.newRotaryWheel.Size = new System.Drawing.Size(171, 22);
            this.newRotaryWheel.Text = "New Rotary Wheel";
            this.newRotaryWheel.Click += new EventHandler(this.toolStripNewRotaryWheel_Click);
            // 
            // newAnalogInput
            // 
            this.newAnalogInput.Name = "newAnalogInput";
            this.newAnalogInput.Size = new System.Drawing.Size(171, 22);
            this.newAnalogInput.Text = "New Analog Input";
            this.newAnalogInput.Click += new EventHandler(this.toolStripButtonNewAnalogChannel_Click);
            // 
            // newOutput
            // 
            this.newOutput.Name = "newOutput";
            this.newOutput.Size = new System.Drawing.Size(171, 22);
            this.newOutput.Text = "New Output";
            this.newOutput.Click += new EventHandler(this.toolStripButtonNewOutput_Click);
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripTextBoxIName,
            this.toolStripSeparator4,
            this.toolStripLabel2,
            this.toolStripComboBoxIType,
            this.toolStripSeparator1,
            this.toolStripButtonNewButton,
            this.toolStripNewRotaryWheel,
            this.toolStripButtonNewAnalogChannel,
            this.toolStripButtonNewOutput,
            this.toolStripSeparator2,
            this.toolStripButtonDeleteMacro,
            this.toolStripButtonDeletAllMacros,
            this.toolStripButtonMoveUp,
            this.toolStripButtonMoveDown,
            this.toolStripSeparator3});
            this.toolStrip2.Location = new System.Drawing.Point(3, 3);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(694, 25);
            this.toolStrip2.TabIndex = 5;
            this.toolStrip2.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(91, 22);
            this.toolStripLabel1.Text = "Interface Name:";
            // 
            // toolStripTextBoxIName
            // 
            this.toolStripTextBoxIName.MaxLength = 10;
            this.toolStripTextBoxIName.Name = "toolStripTextBoxIName";
            this.toolStripTextBoxIName.Size = new System.Drawing.Size(100, 25);
            this.toolStripTextBoxIName.Validated += new EventHandler(this.INameChanged);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(36, 22);
            this.toolStripLabel2.Text = "Type:";
            // 
            // toolStripComboBoxIType
            // 
            this.toolStripComboBoxIType.Items.AddRange(new object[] {
            "Keyboard",
            "Digital Gamepad",
            "Analog Gamepad",
            "Mouse"});
            this.toolStripComboBoxIType.Name = "toolStripComboBoxIType";
            this.toolStripComboBoxIType.Size = new System.Drawing.Size(121, 25);
            this.toolStripComboBoxIType.SelectedIndexChanged += new EventHandler(this.IFaceChanged);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonNewButton
            // 
            this.toolStripButtonNewButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNewButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonNewButton.Image")));
            this.toolStripButtonNewButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNewButton.Name = "toolStripButtonNewButton";
            this.toolStripButtonNewButton.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonNewButton.Text = "Neuer Schalter";
            this.toolStripButtonNewButton.Click += new EventHandler(this.toolStripButtonNewButton_Click);
            // 
            // toolStripNewRotaryWheel
            // 
            this.toolStripNewRotaryWheel.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripNewRotaryWheel.Image = ((System.Drawing.Image)(resources.GetObject("toolStripNewRotaryWheel.Image")));
            this.toolStripNewRotaryWheel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripNewRotaryWheel.Name = "toolStripNewRotaryWheel";
            this.toolStripNewRotaryWheel.Size = new System.Drawing.Size(23, 22);
            this.toolStripNewRotaryWheel.Text = "Neuer Drehknopf";
            this.toolStripNewRotaryWheel.Click += new EventHandler(this.toolStripNewRotaryWheel_Click);
            // 
            // toolStripButtonNewAnalogChannel
            // 
            this.toolStripButtonNewAnalogChannel.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNewAnalogChannel.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonNewAnalogChannel.Image")));
            this.toolStripButtonNewAnalogChannel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNewAnalogChannel.Name = "toolStripButtonNewAnalogChannel";
            this.toolStripButtonNewAnalogChannel.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonNewAnalogChannel.Text = "Neuer Analoger Kanal";
            this.toolStripButtonNewAnalogChannel.Click += new EventHandler(this.toolStripButtonNewAnalogChannel_Click);
            // 
            // toolStripButtonNewOutput
            // 
            this.toolStripButtonNewOutput.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNewOutput.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonNewOutput.Image")));
            this.toolStripButtonNewOutput.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNewOutput.Name = "toolStripButtonNewOutput";
            this.toolStripButtonNewOutput.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonNewOutput.Text = "Neuer Ausgang";
            this.toolStripButtonNewOutput.Click += new EventHandler(this.toolStripButtonNewOutput_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonDeleteMacro
            // 
            this.toolStripButtonDeleteMacro.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeleteMacro.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDeleteMacro.Image")));
            this.toolStripButtonDeleteMacro.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteMacro.Name = "toolStripButtonDeleteMacro";
            this.toolStripButtonDeleteMacro.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDeleteMacro.Text = "Ein Makro löschen";
            this.toolStripButtonDeleteMacro.Click += new EventHandler(this.toolStripButtonDeleteMacro_Click);
            // 
            // toolStripButtonDeletAllMacros
            // 
            this.toolStripButtonDeletAllMacros.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeletAllMacros.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDeletAllMacros.Image")));
            this.toolStripButtonDeletAllMacros.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeletAllMacros.Name = "toolStripButtonDeletAllMacros";
            this.toolStripButtonDeletAllMacros.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDeletAllMacros.Text = "Alle Makros löschen";
            this.toolStripButtonDeletAllMacros.Click += new EventHandler(this.toolStripButtonDeletAllMacros_Click);
            // 
            // toolStripButtonMoveUp
            // 
            this.toolStripButtonMoveUp.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonMoveUp.Image")));
            this.toolStripButtonMoveUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonMoveUp.Name = "toolStripButtonMoveUp";
            this.toolStripButtonMoveUp.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonMoveUp.Text = "Makro nach oben schieben";
            this.toolStripButtonMoveUp.Click += new EventHandler(this.toolStripButtonMoveUp_Click);
            // 
            // toolStripButtonMoveDown
            // 
            this.toolStripButtonMoveDown.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonMoveDown.Image")));
            this.toolStripButtonMoveDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonMoveDown.Name = "toolStripButtonMoveDown";
            this.toolStripButtonMoveDown.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonMoveDown.Text = "Makro nach unten schieben";
            this.toolStripButtonMoveDown.Click += new EventHandler(this.toolStripButtonMoveDown_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // InterfaceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip2);
            this.Controls.Add(this.listView);
            this.Name = "InterfaceControl";
            this.Padding = new Padding(3);
            this.Size = new System.Drawing.Size(700, 300);
            this.contextMenuStrip1.ResumeLayout(false);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// first is true for the interface whose type the user may not change. No XML is read here,
        /// because the navigator is not assigned until later.
        /// </summary>
        public InterfaceControl(bool first)
        {
            InitializeComponent();

            // These images replace the designer images, so this must run after
            // InitializeComponent.
            toolStripButtonNewButton.Image = Resources.NewButton.ToBitmap(); 
            toolStripNewRotaryWheel.Image = Resources.NewCounter.ToBitmap();
            toolStripButtonDeleteMacro.Image = Resources.Delete.ToBitmap();
            toolStripButtonDeletAllMacros.Image = Resources.DeleteAll.ToBitmap();
            toolStripButtonMoveUp.Image = Resources.Up.ToBitmap();
            toolStripButtonMoveDown.Image = Resources.Down.ToBitmap();
            toolStripButtonNewAnalogChannel.Image = Resources.NewAnalogChannel.ToBitmap();
            toolStripButtonNewOutput.Image = Resources.NewOutput.ToBitmap();
            // Mono gives a ToolStripTextBox no width of its own; this keeps the designed width.
            toolStripTextBoxIName.TextBox.MinimumSize = new System.Drawing.Size(100, 0);


            // A disabled combo box still shows the type that UpdateControls selects from the XML.
            if (first)
            {
                // Disabling only blocks the user. UpdateControls still sets SelectedIndex, so
                // IFaceChanged still runs and updates the create commands.
                toolStripComboBoxIType.Enabled = false; // das erste Interface immer auf Keyboard
            }
            else
            {
                toolStripComboBoxIType.Enabled = true;
            }
        }

        /// <summary>
        /// Write-only; the page is read back only in UpdateControls.
        /// </summary>
        public TabPage TabPage
        {
            set { tabPage = value; }
        }
        /// <summary>
        /// If this is left null, new macros are created without opening the editor.
        /// </summary>
        public EditMacro EditMacro
        {
            set { editMacro = value; }
        }
        /// <summary>
        /// The getter hands out the control's own clone and not a copy of it, so a caller that
        /// moves the returned navigator also moves the one this control uses.
        /// </summary>
        public XPathNavigator Navigator
        {
            get { return navigator; }
            // The control keeps its own copy, so the caller may move its navigator afterwards. A
            // null value throws here.
            set { navigator = value.Clone(); }
        }

        /// <summary>
        /// Rebuilds the whole view from the XML: the name goes into the tab and the text box, the
        /// type into the combo, a fresh image list is created, and one row is built per Macro in
        /// document order. Every edit path calls this afterwards, so the rows always match the
        /// Macro positions that the index-plus-one lookups elsewhere assume.
        /// </summary>
        public void UpdateControls()
        {

            // The navigator must point at an Interface element that has Header/Name and
            // Header/Type. TabPage must be set before this call.
            string iName = navigator.SelectSingleNode("Header/Name").Value;
            // Throws if TabPage was never set.
            tabPage.Text = iName;
            toolStripTextBoxIName.Text = iName;

            // The index must fall within the combo's four items. Any other value except -1 makes
            // the SelectedIndex assignment throw.
            int iType = xmlKeyWords.InterfaceType.ToInt(navigator.SelectSingleNode("Header/Type").Value);
            // Assigning SelectedIndex raises SelectedIndexChanged and so runs IFaceChanged. The
            // stored type equals the new index here, so no macros are deleted and only the create
            // commands are enabled or disabled.
            toolStripComboBoxIType.SelectedIndex = iType;

            // add small images to the list; the list of the last update is released first
            if (listView.SmallImageList != null)
            {
                // The previous list is disposed because a new ImageList is created on every
                // rebuild.
                listView.SmallImageList.Dispose();
            }
            listView.SmallImageList = new ImageList();
            // The position in this list is the image index that MacroType.ToInt returns for a
            // macro type. Reordering these lines changes which icon each row shows.
            listView.SmallImageList.Images.Add(Resources.Button);
            listView.SmallImageList.Images.Add(Resources.Counter);
            listView.SmallImageList.Images.Add(Resources.AnalogChannel);
            listView.SmallImageList.Images.Add(Resources.Output);


            // update the macro list
            XPathNodeIterator macroNodes;
            XPathNavigator macroNode;
            XPathNodeIterator stepNodes;
            XPathNavigator stepNode;

            // If the interface has no Macros element, the iterator is empty and the list ends up
            // with no rows.
            macroNodes = navigator.Select("Macros/Macro");
            // The list is cleared before rows are added, so row n always corresponds to the
            // (n+1)-th Macro.
            listView.Items.Clear();
            while (macroNodes.MoveNext())
            {
                macroNode = macroNodes.Current;
                // The subitems must be added in the column order Input, Event, Delay, Pulse,
                // Description, Steps. The Type column only shows the icon. Each macro needs all
                // six Header children, or .Value on a null node throws.
                ListViewItem listItem = new ListViewItem("", xmlKeyWords.MacroType.ToInt(macroNode.SelectSingleNode("Header/Type").Value));
                listView.Items.Add(listItem);
                listItem.SubItems.Add(macroNode.SelectSingleNode("Header/Input").Value);
                listItem.SubItems.Add(macroNode.SelectSingleNode("Header/Event").Value);
                listItem.SubItems.Add(macroNode.SelectSingleNode("Header/Delay").Value);
                listItem.SubItems.Add(macroNode.SelectSingleNode("Header/Pulse").Value);
                listItem.SubItems.Add(macroNode.SelectSingleNode("Header/Description").Value);
                // The step text for this row is built from every Step in order.
                stepNodes = macroNode.Select("Steps/Step");
                // Key and GPKey steps are joined one after another. Every other known command
                // replaces the text, so only the last such step is shown. Commands not listed here
                // add nothing.
                string functions = "";
                while (stepNodes.MoveNext())
                {
                    stepNode = stepNodes.Current;
                    // Each Step needs a Command child, or Value throws on the null node. The
                    // command strings are distinct, so each step matches at most one branch below.
                    string command = stepNode.SelectSingleNode("Command").Value;
                    if (command == "Key")
                    {
                        // The step object fills itself from the Step element via ReadXml, and its
                        // ToString supplies the displayed text. No separator is inserted between
                        // Key texts.
                        KeyCode step = new KeyCode();
                        step.ReadXml(stepNode);
                        functions += step.ToString();
                    }
                    if (command == "GPKey")
                    {
                        GPKey step = new GPKey();
                        step.ReadXml(stepNode);
                        functions += step.ToString();
                    }
                    // Example: the steps Key, Key, RotWheel show only the RotWheel text, while
                    // RotWheel, Key show the RotWheel text followed by the Key text.
                    if (command == "RotWheel")
                    {
                        RotWheel step = new RotWheel();
                        step.ReadXml(stepNode);
                        functions = step.ToString();
                    }
                    if (command == "AnalogIn")
                    {
                        AnalogIn step = new AnalogIn();
                        step.ReadXml(stepNode);
                        functions = step.ToString();
                    }
                    if (command == "Set Output")
                    {
                        // The three output commands build the same Output class and differ only in
                        // the command string passed to its constructor.
                        Output step = new Output("Set Output");
                        step.ReadXml(stepNode);
                        functions = step.ToString();
                    }
                    if (command == "Clear Output")
                    {
                        Output step = new Output("Clear Output");
                        step.ReadXml(stepNode);
                        functions = step.ToString();
                    }
                    if (command == "Toggle Output")
                    {
                        Output step = new Output("Toggle Output");
                        step.ReadXml(stepNode);
                        functions = step.ToString();
                    }
                    if (command == "Mouse_Encoder_Move")
                    {
                        CommandMouseEncoder step = new CommandMouseEncoder();
                        step.ReadXml(stepNode);
                        functions = step.ToString();
                    }
                    // Both mouse-button commands are read and shown through CommandMouseButton.
                    if (command == "Mouse_Button_ButtonDown")
                    {
                        CommandMouseButton step = new CommandMouseButton();
                        step.ReadXml(stepNode);
                        functions = step.ToString();
                    }
                    if (command == "Mouse_Button_Move")
                    {
                        CommandMouseButton step = new CommandMouseButton();
                        step.ReadXml(stepNode);
                        functions = step.ToString();
                    }

                }
                // The accumulated text fills the last column, Steps. It stays empty if no step
                // matched.
                listItem.SubItems.Add(functions);
            }
        }

        /// <summary>
        /// Appends an Interface of type Keyboard named New, with an empty Macros list, under the
        /// navigator's current node.
        /// </summary>
        static public void createNewInterface(XPathNavigator navigator)
        {
            // AppendChild adds the content as the last child of the navigator's current node. It
            // is written there when the writer is closed.
            XmlWriter writer = navigator.AppendChild();
            // The nesting produced here is Interface/Header/(Type, Name) followed by an empty
            // Macros element. These are exactly the paths UpdateControls and createMacro select.
            writer.WriteStartElement("Interface");
            writer.WriteStartElement("Header");
            writer.WriteStartElement("Type");
            writer.WriteString("Keyboard");
            writer.WriteEndElement();
            writer.WriteStartElement("Name");
            writer.WriteString("New");
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteStartElement("Macros");
            writer.WriteEndElement();
            writer.WriteEndElement();
            // Closing the writer is what inserts the content. Without it nothing is appended.
            writer.Close();
        }

        /// <summary>
        /// Appends a Macro with Header (Type, Input, Event, Delay, Pulse, Description) and an empty
        /// Steps element under the given navigator, which createMacro positions on Macros. Example:
        /// "Button" gives Input A01, Event Repeat, Delay 1, Pulse 1 and Description New Macro.
        /// </summary>
        private void createNewMacro(XPathNavigator navigator, string type)
        {
            XmlWriter writer = navigator.AppendChild();
            writer.WriteStartElement("Macro");
            writer.WriteStartElement("Header");
            writer.WriteStartElement("Type");
            writer.WriteString(type);
            writer.WriteEndElement();
            // Other type strings get no Input or Event element.
            switch (type)
            {
                // These labels must match the strings passed by the four click handlers exactly,
                // including the space in "Analog Input". Any other string produces a macro without
                // Input and Event, whose Value lookup in UpdateControls then throws.
                case "RotaryWheel":
                    writer.WriteStartElement("Input");
                    writer.WriteString("ENC01 (A01/A02)");
                    writer.WriteEndElement();
                    writer.WriteStartElement("Event");
                    writer.WriteString("Endless");
                    writer.WriteEndElement();
                    break;
                case "Button":
                    writer.WriteStartElement("Input");
                    writer.WriteString("A01");
                    writer.WriteEndElement();
                    writer.WriteStartElement("Event");
                    writer.WriteString("Repeat");
                    writer.WriteEndElement();
                    break;
                case "Analog Input":
                    writer.WriteStartElement("Input");
                    writer.WriteString("0");
                    writer.WriteEndElement();
                    writer.WriteStartElement("Event");
                    writer.WriteString("Endless");
                    writer.WriteEndElement();
                    break;
                case "Output":
                    writer.WriteStartElement("Input");
                    writer.WriteString("A01");
                    writer.WriteEndElement();
                    writer.WriteStartElement("Event");
                    writer.WriteString("RisingEdge");
                    writer.WriteEndElement();
                    break;
                default:
                    break;
            }
            writer.WriteStartElement("Delay");
            // New rotary wheel macros start with a Delay of 2. All others start with 1.
            if (type == "RotaryWheel") { writer.WriteString("2"); } else { writer.WriteString("1"); }
            writer.WriteEndElement();
            writer.WriteStartElement("Pulse");
            writer.WriteString("1");
            writer.WriteEndElement();
            writer.WriteStartElement("Description");
            writer.WriteString("New Macro");
            writer.WriteEndElement();            
            // Closes Header, so Steps becomes its sibling inside Macro.
            writer.WriteEndElement();
            writer.WriteStartElement("Steps");
            writer.WriteEndElement();
            writer.WriteEndElement();
            // The macro appears in the document only once the writer is closed.
            writer.Close();
        }

        /// <summary>
        /// Adds one macro of the given type to this interface, refreshes the list, lets the
        /// optional editor change it, and refreshes again.
        /// </summary>
        private void createMacro(string type)
        {
            // The path is relative to the interface element the field navigator points at.
            XPathNavigator macrosNode = navigator.SelectSingleNode("Macros");
            // If Macros is missing it is created first and then selected again, because
            // AppendChild does not move this navigator onto the new element.
            if (macrosNode == null)
            {
                XmlWriter writer = navigator.AppendChild();
                writer.WriteStartElement("Macros");
                writer.WriteEndElement();
                writer.Close();
            }
            macrosNode = navigator.SelectSingleNode("Macros");
            // After the creation step above, this is expected to find the element.
            if (macrosNode != null)
            {
                // write the macro
                createNewMacro(macrosNode, type);
                
                // The list is refreshed before the editor opens. Macro[last()] is the macro just
                // appended by createNewMacro.
                UpdateControls();
                
                // With no editor set, the new macro keeps the defaults written by createNewMacro.
                if (editMacro != null)
                {
                    // open macro & edit
                    editMacro(macrosNode.SelectSingleNode("child::Macro[position()=last()]"));
                }
                // A second refresh shows whatever the editor changed.
                UpdateControls();
            }

        }

        /// <summary>
        /// The toolbar button and the context menu share this delete path.
        /// </summary>
        private void toolStripButtonDeleteMacro_Click(object sender, EventArgs e)
        {
            DeleteOneMacro(sender, e);
        }

        /// <summary>
        /// Acts on the first selected row only. After deletion it selects the same row index, which
        /// now holds the following macro. Example with three rows: deleting row 0 selects the
        /// former second macro at row 0. Deleting row 2 leaves two rows and selects nothing.
        /// </summary>
        private void DeleteOneMacro(object sender, EventArgs e)                   
        {
            // No selection means there is nothing to delete.
            if (listView.SelectedIndices.Count == 0)
                return;
            int index;
            // ListView rows are 0-based and XPath positions are 1-based. UpdateControls builds one
            // row per Macro in document order, so row 0 is Macro[position()=1].
            index = listView.SelectedIndices[0] + 1;
            // child::Macros is the same step as Macros. The path is relative to the interface
            // element.
            XPathNavigator node = navigator.SelectSingleNode("child::Macros/Macro[position()=" + index + "]");
            if (node != null)
            {
                // DeleteSelf removes the Macro from the document. The list is rebuilt before any
                // row is reselected, so the indexes refer to the new list.
                node.DeleteSelf();
                UpdateControls();
                // falls noch Items aus der ListView vorhanden sind, muss was selected werden
                if (listView.Items.Count > index-1)
                    listView.Items[index-1].Selected = true;  
            }
        }

        /// <summary>
        /// Shared by the confirmed toolbar command and by IFaceChanged, which calls it without
        /// asking the user.
        /// </summary>
        private void DeleteAllMacros()
        {
            XPathNavigator node = navigator.SelectSingleNode("child::Macros/Macro[position()=1]");
            if (node == null)
                return;
            XPathNavigator lastNode = navigator.SelectSingleNode("child::Macros/Macro[position()=last()]");
            if (lastNode == null)
                return;
            // Removes every Macro from the first to the last, both included. The Macros element
            // itself stays. An empty list returns above.
            node.DeleteRange(lastNode);
            UpdateControls();
        }

        private void toolStripButtonDeletAllMacros_Click(object sender, EventArgs e)
        {
            // Deletes only after the user answers Yes.
            if (MessageBox.Show("Alle Makros löschen?", "Warnung", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                DeleteAllMacros();
            }
        }

        /// <summary>
        /// Opens the first selected row's macro in the editor, then rebuilds the list even when no
        /// editor is set.
        /// </summary>
        private void editSelectedMacro(object sender, EventArgs e)
        {
            if (listView.SelectedIndices.Count == 0)
                return;
            XPathNavigator macrosNode = navigator.SelectSingleNode("Macros");
            // Row 0 maps to position 1, the same mapping DeleteOneMacro uses.
            int index = listView.SelectedIndices[0]+1;
            if (macrosNode != null)
            {
                // open macro edit window
                if (editMacro != null)
                {
                    editMacro(macrosNode.SelectSingleNode("child::Macro[position()=" + index + "]"));
                }
                // Rebuilds the list so changes made through editMacro are shown.
                UpdateControls();
            }
        }

        /// <summary>
        /// Edits whichever row is selected when the double click arrives.
        /// </summary>
        private void listView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            editSelectedMacro(sender, e);
        }

        /// <summary>
        /// Validated fires after the text box loses focus and passes validation, so the name is
        /// written only then and not on every keystroke. The rebuild also copies the new name into
        /// the tab text.
        /// </summary>
        private void INameChanged(object sender, EventArgs e)
        {
            // Validated can fire before a navigator has been assigned. The name length is limited
            // to 10 characters by MaxLength.
            if (Navigator != null)
            {
                Navigator.SelectSingleNode("Header/Name").SetValue(toolStripTextBoxIName.Text);
                UpdateControls();
            }
        }

        /// <summary>
        /// Runs both when the user picks a type and when UpdateControls sets SelectedIndex.
        /// Example: stored type Keyboard (0) and the user picks Mouse (3). The indexes differ, so
        /// Type is rewritten as the string for 3, all macros are removed, and case 3 leaves Button
        /// and Rotary Wheel enabled.
        /// </summary>
        private void IFaceChanged(object sender, EventArgs e)
        {
            // Any change of the interface type deletes all of its macros without asking. The
            // switch below then allows only the macro kinds offered for that type.
            int oldVal = xmlKeyWords.InterfaceType.ToInt(Navigator.SelectSingleNode("Header/Type").Value);
            // The combo index is compared with the stored type, so a programmatic set to the
            // stored value changes nothing in the XML.
            int newVal = toolStripComboBoxIType.SelectedIndex;
            if (oldVal != newVal)
            {
                // ToString maps the index back to the type string stored in Header/Type, the
                // reverse of the ToInt used in UpdateControls.
                Navigator.SelectSingleNode("Header/Type").SetValue(xmlKeyWords.InterfaceType.ToString(newVal));
                DeleteAllMacros();
                // From here on the switch works with the newly chosen type.
                oldVal = newVal;
            }

            // Each case keeps the toolbar and the context menu in step. Keyboard allows button,
            // wheel and output. Digital Gamepad allows button and wheel. Analog Gamepad allows
            // button and analog input. Mouse allows button and wheel. Any other index leaves the
            // current states as they are.
            switch (oldVal)
            {
                case 0: // Keyboard
                    toolStripButtonNewButton.Enabled = true;
                    toolStripNewRotaryWheel.Enabled = true;
                    toolStripButtonNewAnalogChannel.Enabled = false;
                    toolStripButtonNewOutput.Enabled = true;
                    // Find looks up the Name set in InitializeComponent. Renaming an item makes
                    // the lookup empty, and [0] then throws.
                    contextMenuStrip1.Items.Find("newButton", false)[0].Enabled = true;
                    contextMenuStrip1.Items.Find("newRotaryWheel", false)[0].Enabled = true;
                    contextMenuStrip1.Items.Find("newAnalogInput", false)[0].Enabled = false;
                    contextMenuStrip1.Items.Find("newOutput", false)[0].Enabled = true;
                    break;
                case 1: // Digital Gamepad
                    toolStripButtonNewButton.Enabled = true;
                    toolStripNewRotaryWheel.Enabled = true;
                    toolStripButtonNewAnalogChannel.Enabled = false;
                    toolStripButtonNewOutput.Enabled = false;
                    contextMenuStrip1.Items.Find("newButton", false)[0].Enabled = true;
                    contextMenuStrip1.Items.Find("newRotaryWheel", false)[0].Enabled = true;
                    contextMenuStrip1.Items.Find("newAnalogInput", false)[0].Enabled = false;
                    contextMenuStrip1.Items.Find("newOutput", false)[0].Enabled = false;
                    break;
                case 2: // Analog Gamepad
                    toolStripButtonNewButton.Enabled = true;
                    toolStripNewRotaryWheel.Enabled = false;
                    toolStripButtonNewAnalogChannel.Enabled = true;
                    toolStripButtonNewOutput.Enabled = false;
                    contextMenuStrip1.Items.Find("newButton", false)[0].Enabled = true;
                    contextMenuStrip1.Items.Find("newRotaryWheel", false)[0].Enabled = false;
                    contextMenuStrip1.Items.Find("newAnalogInput", false)[0].Enabled = true;
                    contextMenuStrip1.Items.Find("newOutput", false)[0].Enabled = false;
                    break;
                case 3: // Mouse
                    toolStripButtonNewButton.Enabled = true;
                    toolStripNewRotaryWheel.Enabled = true;
                    toolStripButtonNewAnalogChannel.Enabled = false;
                    toolStripButtonNewOutput.Enabled = false;
                    contextMenuStrip1.Items.Find("newButton", false)[0].Enabled = true;
                    contextMenuStrip1.Items.Find("newRotaryWheel", false)[0].Enabled = true;
                    contextMenuStrip1.Items.Find("newAnalogInput", false)[0].Enabled = false;
                    contextMenuStrip1.Items.Find("newOutput", false)[0].Enabled = false;
                    break;
                default:
                    break;
            }
        }

        private void OnLeave(object sender, EventArgs e)
        {
            // The timer runs only while the list has focus.
            timer.Enabled = false;
        }

        /// <summary>
        /// Paired with OnLeave; both are wired to the list's Enter and Leave events.
        /// </summary>
        private void OnEnter(object sender, EventArgs e)
        {
            timer.Enabled = true;
        }

        /// <summary>
        /// The toolbar button and the New Button menu item both land here. The string must be one
        /// that createNewMacro's switch knows.
        /// </summary>
        private void toolStripButtonNewButton_Click(object sender, EventArgs e)
        {
            createMacro("Button");
        }

        private void toolStripNewRotaryWheel_Click(object sender, EventArgs e)
        {
            createMacro("RotaryWheel");
        }

        private void toolStripButtonNewAnalogChannel_Click(object sender, EventArgs e)
        {
            // The type string contains a space, matching the case label in createNewMacro.
            createMacro("Analog Input");
        }

        private void toolStripButtonNewOutput_Click(object sender, EventArgs e)
        {
            createMacro("Output");
        }

        /// <summary>
        /// Moves the first selected macro one place up in the XML and keeps it selected.
        /// </summary>
        private void toolStripButtonMoveUp_Click(object sender, EventArgs e)
        {
            ListView.SelectedIndexCollection indexes = listView.SelectedIndices;
            int index = 0;
            if (indexes.Count > 0)
            {
                index = indexes[0];
                // The top row cannot move up.
                if (index > 0)
                {
                    // The source macro is copied as a subtree before its upper neighbour, and only
                    // then deleted. Deleting first would leave the reader nothing to read.
                    // Example: row 2 is Macro 3, which goes before Macro 2, and row 1 is selected
                    // afterwards.
                    XPathNavigator fromNode = navigator.SelectSingleNode("child::Macros/Macro[position()=" + (index + 1) + "]");
                    XPathNavigator toNode = navigator.SelectSingleNode("child::Macros/Macro[position()=" + index + "]");
                    // ReadSubtree reads the whole Macro element, including its Header and Steps,
                    // and InsertBefore inserts a copy of it ahead of toNode.
                    XmlReader reader = fromNode.ReadSubtree();
                    toNode.InsertBefore(reader);
                    fromNode.DeleteSelf();
                    UpdateControls();
                    // The rebuilt list puts the moved macro one row higher, so that row is
                    // selected.
                    listView.Items[index - 1].Selected = true;
                }
            }
        }

        /// <summary>
        /// Moves the first selected macro one place down in the XML and keeps it selected.
        /// </summary>
        private void toolStripButtonMoveDown_Click(object sender, EventArgs e)
        {
            ListView.SelectedIndexCollection indexes = listView.SelectedIndices;
            int index = 0;
            if (indexes.Count > 0)
            {
                index = indexes[0];
                // The bottom row cannot move down.
                if (index < (listView.Items.Count - 1))
                {
                    // Example: row 0 is Macro 1, which is copied after Macro 2. The original is
                    // then deleted, so the moved macro ends up at row 1, which is selected.
                    XPathNavigator fromNode = navigator.SelectSingleNode("child::Macros/Macro[position()=" + (index + 1) + "]");
                    // The guard above ensures a following Macro exists, so this is not null.
                    XPathNavigator toNode = navigator.SelectSingleNode("child::Macros/Macro[position()=" + (index + 2) + "]");
                    XmlReader reader = fromNode.ReadSubtree();
                    // The copy is placed after the lower neighbour. Once the original is deleted,
                    // the neighbour moves up by one.
                    toNode.InsertAfter(reader);
                    fromNode.DeleteSelf();
                    UpdateControls();
                    // The moved macro now sits one row lower, so that row is selected.
                    listView.Items[index + 1].Selected = true;
                }
            }
        }

    }
}
