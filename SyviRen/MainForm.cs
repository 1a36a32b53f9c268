/*
 * Holds the open configuration document and its file name and shows it through configSetControl,
 * which gets the document's ArcazeConfig element and the editMacro callback that opens a
 * MacroEditor on a Macro node. New, Open and Save all run through showDocument or SaveFile, which
 * also keep the window title in step. The board side keeps one ArcazeHid: findBoards fills the
 * combo box from the devices found, choosing an entry connects to that device, and the firmware
 * and USB debug dialogs are handed the same connection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.XPath;
using SyviRen.Usb;

namespace SyviRen
{
    /// <summary>
    /// The main window: the configuration document with its configs, the board selection and the
    /// menus that open the firmware updater and the USB debug window.
    /// </summary>
    public class MainForm : Form
    {
        private IContainer              components;
        private MenuStrip               menuStrip1;
        private ToolStripMenuItem       fileMenuItem;
        private ToolStripMenuItem       newMenuItem;
        private ToolStripMenuItem       openMenuItem;
        private ToolStripMenuItem       saveMenuItem;
        private ToolStripMenuItem       saveAsMenuItem;
        private ToolStripMenuItem       exitMenuItem;
        private ToolStripMenuItem       configMenuItem;
        private ToolStripMenuItem       newConfigMenuItem;
        private ToolStripMenuItem       deleteConfigMenuItem;
        private ToolStripMenuItem       boardMenuItem;
        private ToolStripMenuItem       findBoardsMenuItem;
        private ToolStripMenuItem       firmwareUpdateMenuItem;
        private ToolStripMenuItem       usbDebugMenuItem;
        private ToolStripComboBox       boardComboBox;
        private OpenFileDialog          openFileDialog;
        private SaveFileDialog          saveFileDialog;
        private ConfigSetControl        configSetControl;

        private ArcazeXmlDocument       document;
        private string                  fileName;
        /// <summary>
        /// The one board connection, shared with the firmware updater and the debug window.
        /// </summary>
        private ArcazeHid               arcazeHid = new ArcazeHid();
        /// <summary>
        /// Kept in the same order as the entries of boardComboBox, so a combo index picks its
        /// device here.
        /// </summary>
        private List<DeviceInfo>        presentArcaze = new List<DeviceInfo>();
        private DeviceInfo              selectedArcaze;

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
            this.menuStrip1 = new MenuStrip();
            this.fileMenuItem = new ToolStripMenuItem();
            this.newMenuItem = new ToolStripMenuItem();
            this.openMenuItem = new ToolStripMenuItem();
            this.saveMenuItem = new ToolStripMenuItem();
            this.saveAsMenuItem = new ToolStripMenuItem();
            this.exitMenuItem = new ToolStripMenuItem();
            this.configMenuItem = new ToolStripMenuItem();
            this.newConfigMenuItem = new ToolStripMenuItem();
            this.deleteConfigMenuItem = new ToolStripMenuItem();
            this.boardMenuItem = new ToolStripMenuItem();
            this.findBoardsMenuItem = new ToolStripMenuItem();
            this.firmwareUpdateMenuItem = new ToolStripMenuItem();
            this.usbDebugMenuItem = new ToolStripMenuItem();
            this.boardComboBox = new ToolStripComboBox();
            this.openFileDialog = new OpenFileDialog();
            this.saveFileDialog = new SaveFileDialog();
            this.configSetControl = new ConfigSetControl();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.fileMenuItem,
            this.configMenuItem,
            this.boardMenuItem,
            this.boardComboBox});
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.TabIndex = 0;
            // 
            // fileMenuItem
            // 
            this.fileMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.newMenuItem,
            this.openMenuItem,
            this.saveMenuItem,
            this.saveAsMenuItem,
            this.exitMenuItem});
            this.fileMenuItem.Name = "fileMenuItem";
            this.fileMenuItem.Text = "Datei";
            this.newMenuItem.Name = "newMenuItem";
            this.newMenuItem.Text = "Neu";
            this.newMenuItem.Click += new EventHandler(this.newMenuItem_Click);
            this.openMenuItem.Name = "openMenuItem";
            this.openMenuItem.Text = "Öffnen...";
            this.openMenuItem.Click += new EventHandler(this.openMenuItem_Click);
            this.saveMenuItem.Name = "saveMenuItem";
            this.saveMenuItem.Text = "Speichern";
            this.saveMenuItem.Click += new EventHandler(this.saveMenuItem_Click);
            this.saveAsMenuItem.Name = "saveAsMenuItem";
            this.saveAsMenuItem.Text = "Speichern unter...";
            this.saveAsMenuItem.Click += new EventHandler(this.saveAsMenuItem_Click);
            this.exitMenuItem.Name = "exitMenuItem";
            this.exitMenuItem.Text = "Beenden";
            this.exitMenuItem.Click += new EventHandler(this.exitMenuItem_Click);
            // 
            // configMenuItem
            // 
            this.configMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.newConfigMenuItem,
            this.deleteConfigMenuItem});
            this.configMenuItem.Name = "configMenuItem";
            this.configMenuItem.Text = "Config";
            this.newConfigMenuItem.Name = "newConfigMenuItem";
            this.newConfigMenuItem.Text = "Neue Config";
            this.newConfigMenuItem.Click += new EventHandler(this.newConfigMenuItem_Click);
            this.deleteConfigMenuItem.Name = "deleteConfigMenuItem";
            this.deleteConfigMenuItem.Text = "Config löschen";
            this.deleteConfigMenuItem.Click += new EventHandler(this.deleteConfigMenuItem_Click);
            // 
            // boardMenuItem
            // 
            this.boardMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.findBoardsMenuItem,
            this.firmwareUpdateMenuItem,
            this.usbDebugMenuItem});
            this.boardMenuItem.Name = "boardMenuItem";
            this.boardMenuItem.Text = "Modul";
            this.findBoardsMenuItem.Name = "findBoardsMenuItem";
            this.findBoardsMenuItem.Text = "Module suchen";
            this.findBoardsMenuItem.Click += new EventHandler(this.findBoardsMenuItem_Click);
            this.firmwareUpdateMenuItem.Name = "firmwareUpdateMenuItem";
            this.firmwareUpdateMenuItem.Text = "Firmware Update...";
            this.firmwareUpdateMenuItem.Click += new EventHandler(this.firmwareUpdateMenuItem_Click);
            this.usbDebugMenuItem.Name = "usbDebugMenuItem";
            this.usbDebugMenuItem.Text = "USB Debug...";
            this.usbDebugMenuItem.Click += new EventHandler(this.usbDebugMenuItem_Click);
            // 
            // boardComboBox
            // 
            this.boardComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.boardComboBox.Name = "boardComboBox";
            this.boardComboBox.Size = new Size(300, 23);
            this.boardComboBox.SelectedIndexChanged += new EventHandler(this.boardComboBox_SelectedIndexChanged);
            // 
            // openFileDialog, saveFileDialog
            // 
            this.openFileDialog.Filter = "XML (*.xml)|*.xml";
            this.saveFileDialog.Filter = "XML (*.xml)|*.xml";
            // 
            // configSetControl
            // 
            this.configSetControl.Dock = DockStyle.Fill;
            this.configSetControl.Name = "configSetControl";
            this.configSetControl.TabIndex = 1;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(760, 480);
            this.Controls.Add(this.configSetControl);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public MainForm()
        {
            InitializeComponent();
            // The callback is handed over before NewDocument draws the first document.
            configSetControl.EditMacro = editMacro;
            NewDocument();
            findBoards();
        }

        internal void NewDocument()
        {
            fileName = null;
            showDocument(ConfigSetControl.CreateEmptyDocument());
        }

        internal void OpenFile(string path)
        {
            ArcazeXmlDocument opened = new ArcazeXmlDocument();
            // fileName and the shown document change only after Load returns, so a file that fails
            // to load leaves the current document in place.
            opened.Load(path);
            fileName = path;
            showDocument(opened);
        }

        internal void SaveFile(string path)
        {
            document.Save(path);
            fileName = path;
            // The title shows only the file name, without its folder.
            Text = "SyviRen - " + Path.GetFileName(fileName);
        }

        private void showDocument(ArcazeXmlDocument newDocument)
        {
            document = newDocument;
            releaseFocus();
            configSetControl.Navigator = document.CreateNavigator().SelectSingleNode("ArcazeConfig");
            configSetControl.ReDraw();
            // An unsaved document is titled Neu until it gets a file name.
            Text = "SyviRen - " + (fileName == null ? "Neu" : Path.GetFileName(fileName));
        }

        /// <summary>
        /// The EditMacro callback: the macro editor, which writes into the macro on OK.
        /// </summary>
        private void editMacro(XPathNavigator macro)
        {
            using (MacroEditor editor = new MacroEditor(macro))
            {
                // The result is not checked; the editor itself writes into the macro only on OK.
                editor.ShowDialog(this);
            }
        }

        /// <summary>
        /// Lists the boards that are plugged in, each with serial, firmware version and name.
        /// </summary>
        private void findBoards()
        {
            List<DeviceInfo> foundArcaze = new List<DeviceInfo>();
            arcazeHid.Find(foundArcaze);
            // The reduced list replaces the previous one and the combo box is refilled from it, so
            // the two stay index-aligned.
            presentArcaze = arcazeHid.RemoveSameSerialDevices(foundArcaze);
            boardComboBox.Items.Clear();
            foreach (DeviceInfo device in presentArcaze)
            {
                // X3 gives at least three hex digits: version 0x412 becomes 412 and shows as
                // V4.12, while 0x9A is padded to 09A and shows as V0.9A.
                String firmware = device.DeviceAttributes.VersionNumber.ToString("X3");
                boardComboBox.Items.Add(device.Serial + "  V" + firmware.Substring(0, 1) + "." + firmware.Substring(1, 2) + "  " + device.DeviceName);
            }
        }

        private void boardComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index -1 means no entry is chosen and is ignored.
            if (boardComboBox.SelectedIndex >= 0)
            {
                selectedArcaze = presentArcaze[boardComboBox.SelectedIndex];
                // A failed connection is only reported; selectedArcaze still points at the chosen
                // device.
                if (!arcazeHid.Connect(selectedArcaze.Path))
                    MessageBox.Show("Verbindung zum Modul fehlgeschlagen");
            }
        }

        private void newMenuItem_Click(object sender, EventArgs e)
        {
            NewDocument();
        }

        private void openMenuItem_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                OpenFile(openFileDialog.FileName);
        }

        private void saveMenuItem_Click(object sender, EventArgs e)
        {
            // A document that has never been saved goes through Save As to get a name.
            if (fileName == null)
                saveAsMenuItem_Click(sender, e);
            else
                SaveFile(fileName);
        }

        private void saveAsMenuItem_Click(object sender, EventArgs e)
        {
            if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                SaveFile(saveFileDialog.FileName);
        }

        private void exitMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Mono's TabControl throws when the tab page that holds the focus is removed, as
        /// ConfigSetControl.ReDraw does; the focus moves to its tab control first.
        /// </summary>
        private void releaseFocus()
        {
            configSetControl.Controls[0].Focus();
        }

        private void newConfigMenuItem_Click(object sender, EventArgs e)
        {
            // Adding or deleting a config changes the tab pages, so the focus is released first.
            releaseFocus();
            configSetControl.CreateNewConfig();
        }

        private void deleteConfigMenuItem_Click(object sender, EventArgs e)
        {
            releaseFocus();
            configSetControl.DeleteSelectedConfig();
        }

        private void findBoardsMenuItem_Click(object sender, EventArgs e)
        {
            findBoards();
        }

        /// <summary>
        /// Opens the firmware updater with the firmware file beside the program and the selected
        /// board, if one is connected; firmware below V4.00 takes the old commands.
        /// </summary>
        private void firmwareUpdateMenuItem_Click(object sender, EventArgs e)
        {
            // connected is read from the connection itself, not from the combo selection.
            bool connected = arcazeHid.Info.Connected;
            // selectedArcaze is read only when connected; a board at 0x3FF takes the old commands,
            // one at 0x400 or above the new ones.
            bool useOldCommands = connected && selectedArcaze.DeviceAttributes.VersionNumber < 0x400;
            // Without a connection the updater gets null in place of the ArcazeHid; the bootloader
            // link gets this form's window handle.
            using (FirmwareUpdaterDlg dialog = new FirmwareUpdaterDlg(Path.Combine(Application.StartupPath, "Firmware.xml"), new BootloaderHid(Handle), connected ? arcazeHid : null, useOldCommands))
            {
                dialog.ShowDialog(this);
            }
        }

        private void usbDebugMenuItem_Click(object sender, EventArgs e)
        {
            // Each click opens a new modeless debug window owned by this form, sharing the same
            // connection.
            UsbDebugWnd usbDebugWnd = new UsbDebugWnd();
            usbDebugWnd.Arcaze = arcazeHid;
            usbDebugWnd.Show(this);
        }
    }
}
