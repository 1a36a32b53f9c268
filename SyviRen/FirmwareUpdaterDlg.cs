/*
 * Runs one firmware flash on a BackgroundWorker and reports its result. Start disables both
 * buttons and queues the worker; DoWork then builds a new FirmWareUpdater from the XML file name,
 * passes it the two HID handles and the command flag that the constructor stored, and shows the
 * result in a message box. ProgressChanged moves the bar while the worker runs. UpdateCompleted
 * resets the bar, re-enables the buttons and shows any exception the worker did not catch.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SyviRen
{
    /// <summary>
    /// Dialog that flashes firmware on a BackgroundWorker. The Start and Close buttons stay
    /// disabled from Start until the worker completes.
    /// </summary>
    public class FirmwareUpdaterDlg : Form
    {
        FirmWareUpdater         firmwareUpdater;
        string                  xmlFileName;
        BootloaderHid           bootloaderHid;
        Usb.UsbHid              arcazeHid;
        
        /// <summary>
        /// Passed to every new updater unchanged. It keeps the value given to the constructor for
        /// the dialog's whole life.
        /// </summary>
        bool UseOldCommands;

        private IContainer              components;
        private BackgroundWorker        backgroundWorker;
        private Button                  buttonStart;
        private Button                  buttonCancel;
        private ProgressBar             progressBar;
        private Label                   label1;
        private Label                   label2;
        private Label                   label3;
        private Label                   label4;
        private Label                   label5;
        private ToolStripStatusLabel    toolStripStatusLabel;
        private StatusStrip             statusStrip1;

        // Getter für updater
        public FirmWareUpdater FirmwareUpdater
        {
            // Null until the first run of DoWork. Every start replaces it with a new updater.
            get { return firmwareUpdater;  }
        }
        

        //
        // C'TOR
        //
        public FirmwareUpdaterDlg(string xmlFile, BootloaderHid bootloaderHid, Usb.UsbHid arcazeHid, bool UseOldCommands)
        {
            // These fields are set once here and only read later by DoWork on the worker thread.
            // They must therefore hold their final values before any run starts.
            xmlFileName       = xmlFile;
            this.bootloaderHid = bootloaderHid;
            this.arcazeHid     = arcazeHid;

            this.UseOldCommands = UseOldCommands;
            
           
            InitializeComponent();

            // Clears the placeholder text that InitializeComponent sets.
            toolStripStatusLabel.Text = "";
            
        }
        
        /// <summary>
        /// Runs on the worker thread, so these message boxes are not owned by the dialog. A missing
        /// firmware file returns before Start, but UpdateCompleted still runs and re-enables the
        /// buttons.
        /// </summary>
        private void DoWork(object sender, DoWorkEventArgs e)
        {
            // Only building and setting up the updater is inside this try. Exceptions from Start
            // leave DoWork and reach UpdateCompleted through e.Error.
            try
            {
                // get updater
                firmwareUpdater = new FirmWareUpdater(backgroundWorker, xmlFileName);

                // make sure we are using the right the bootloader hid
                firmwareUpdater.Bootloader      = bootloaderHid;

                // make sure we are using the right hid
                firmwareUpdater.DeviceToUpdate  = arcazeHid;

                firmwareUpdater.UseOldCommands = UseOldCommands;
               
            }
            catch (System.IO.FileNotFoundException)
            {
                MessageBox.Show("Firmware file not found!");
                return;
            }

            // Blocks the worker thread until the updater returns one of its Messages values. The
            // dialog stays responsive meanwhile.
            FirmWareUpdater.Messages result = firmwareUpdater.Start(false);

            switch (result)
            {
                case FirmWareUpdater.Messages.Success:
                    MessageBox.Show("Update erfolgreich", "Success", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    break;

                // This run only invalidated the firmware on the module. The user has to start a
                // second run to flash it.
                case FirmWareUpdater.Messages.FirmwareInvalidated:
                    MessageBox.Show("Firmware ungültig gemacht. Bitte kurz warten und noch mal auf \"Update starten\" klicken!", "Firmware Invalidated", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;

                case FirmWareUpdater.Messages.Failed:
                    MessageBox.Show("Update fehlgeschlagen. Versuchen Sie es erneut, oder kontaktieren Sie den Support.", "Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;

                case FirmWareUpdater.Messages.NoBootloaderFound:
                    MessageBox.Show("Kein Bootloader gefunden!\nHaben Sie das Modul eingesteckt? Ist die Anmeldung schon durchgelaufen?\nBitte ggf. etwas warten und das Update nochmal starten.", "Kein Bootloader gefunden!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;

                // Catches any Messages value not listed above, so every return from Start gets a
                // message box.
                default:
                    MessageBox.Show("Unbekannte Rückmeldung des Updaters! Configsoftware bitte neu starten.", "Unknown Result", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
       }

        private void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The worker raises this on the UI thread, so the bar can be set directly. The value
            // must stay inside the bar's Minimum..Maximum, which is 0..100 unless changed, or the
            // setter throws.
            progressBar.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Runs on the UI thread after every run, including failed and aborted ones.
        /// </summary>
        private void UpdateCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Sets the bar back to empty so a second run, such as the one after
            // FirmwareInvalidated, starts from 0.
            progressBar.Value   = 0;
            buttonStart.Enabled = true;
            buttonCancel.Enabled = true;
            // DoWork catches only a missing file; any other error of the updater ends up here.
            if (e.Error != null)
            {
                MessageBox.Show("Update fehlgeschlagen: " + e.Error.Message, "Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        
        #region eventhandlers
        /// <summary>
        /// Disabling both buttons blocks a second RunWorkerAsync while busy, which would throw. It
        /// also blocks closing the dialog during a flash.
        /// </summary>
        private void buttonStart_Click(object sender, EventArgs e)
        {
            buttonStart.Enabled  = false;
            buttonCancel.Enabled = false;
 
            // Returns at once and DoWork runs on a pool thread. Calling it again while the worker
            // is busy throws InvalidOperationException, which the disabled Start button prevents.
            backgroundWorker.RunWorkerAsync();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Only reachable when no flash is running, because the button is disabled between
            // Start and UpdateCompleted.
            Close();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// WorkerReportsProgress must be true, or progress reports from the worker throw instead of
        /// moving the bar. Equal MinimumSize and MaximumSize keep the form at a fixed 491 by 250.
        /// </summary>
        private void InitializeComponent()
        {
            this.backgroundWorker = new BackgroundWorker();
            this.buttonStart = new Button();
            this.buttonCancel = new Button();
            this.progressBar = new ProgressBar();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.toolStripStatusLabel = new ToolStripStatusLabel();
            this.statusStrip1 = new StatusStrip();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.DoWork += new DoWorkEventHandler(this.DoWork);
            this.backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.UpdateCompleted);
            this.backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(this.ProgressChanged);
            // 
            // buttonStart
            // 
            this.buttonStart.Location = new Point(35, 153);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new Size(109, 23);
            this.buttonStart.TabIndex = 2;
            this.buttonStart.Text = "Update Starten";
            this.buttonStart.UseVisualStyleBackColor = true;
            this.buttonStart.Click += new EventHandler(this.buttonStart_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new Point(336, 153);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(109, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Schließen";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // progressBar
            // 
            this.progressBar.Location = new Point(35, 119);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(410, 23);
            this.progressBar.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(37, 17);
            this.label1.Name = "label1";
            this.label1.Size = new Size(406, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Klicken Sie auf \"Update starten\", um die neueste Firmware in Ihr Modul einzuspielen.";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(52, 39);
            this.label2.Name = "label2";
            this.label2.Size = new Size(265, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "- Falls Sie schon eine Firmware Version >= V4.x haben,";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(61, 56);
            this.label3.Name = "label3";
            this.label3.Size = new Size(318, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "wählen Sie zunächst das gewünschte Modul im Hauptfenster aus.";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(61, 91);
            this.label4.Name = "label4";
            this.label4.Size = new Size(281, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "aber es darf dann nur ein einziges Modul eingesteckt sein.";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(52, 75);
            this.label5.Name = "label5";
            this.label5.Size = new Size(379, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "- Andernfalls (alte Version oder nur Bootloader) brauchen Sie nichts auswählen,";
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new Size(109, 17);
            this.toolStripStatusLabel.Text = "toolStripStatusLabel1";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripStatusLabel});
            this.statusStrip1.Location = new Point(0, 194);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new Size(483, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // FirmwareUpdaterDlg
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(483, 216);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonStart);
            this.Controls.Add(this.statusStrip1);
            this.MaximizeBox = false;
            this.MaximumSize = new Size(491, 250);
            this.MinimumSize = new Size(491, 250);
            this.Name = "FirmwareUpdaterDlg";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.Text = "Arcaze Firmware Updater";
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
