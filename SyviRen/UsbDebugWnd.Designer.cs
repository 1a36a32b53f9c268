namespace SyviRen
{
    partial class UsbDebugWnd
    {
        private System.ComponentModel.IContainer components = null;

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
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.buttonReadRam = new System.Windows.Forms.Button();
            this.textBoxAddr = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxNumBytes = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.buttonWriteRam = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxWriteAddr = new System.Windows.Forms.TextBox();
            this.textBoxString = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonBlockWriteRam = new System.Windows.Forms.Button();
            this.buttonBlockReadRam = new System.Windows.Forms.Button();
            this.buttonClearRam = new System.Windows.Forms.Button();
            this.buttonCopyFlashToRam = new System.Windows.Forms.Button();
            this.textBoxSectorNo = new System.Windows.Forms.TextBox();
            this.buttonProgFlash = new System.Windows.Forms.Button();
            this.textBoxConfigSize = new System.Windows.Forms.TextBox();
            this.buttonGetConfigSize = new System.Windows.Forms.Button();
            this.buttonReadConfig = new System.Windows.Forms.Button();
            this.buttonValidateConfig = new System.Windows.Forms.Button();
            this.buttonInvalidateConfig = new System.Windows.Forms.Button();
            this.buttonStartMacros = new System.Windows.Forms.Button();
            this.buttonStopMacros = new System.Windows.Forms.Button();
            this.buttonReadInputs = new System.Windows.Forms.Button();
            this.buttonPrintMacros = new System.Windows.Forms.Button();
            this.buttonPrintInReports = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.buttonClearFlash = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.progressBarAdc5 = new System.Windows.Forms.ProgressBar();
            this.progressBarAdc4 = new System.Windows.Forms.ProgressBar();
            this.progressBarAdc3 = new System.Windows.Forms.ProgressBar();
            this.progressBarAdc2 = new System.Windows.Forms.ProgressBar();
            this.progressBarAdc1 = new System.Windows.Forms.ProgressBar();
            this.progressBarAdc0 = new System.Windows.Forms.ProgressBar();
            this.buttonReadADC = new System.Windows.Forms.Button();
            this.buttonPrintADC = new System.Windows.Forms.Button();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.buttonConfigMode = new System.Windows.Forms.Button();
            this.buttonSetNormalMode = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.SuspendLayout();
            // 
            // listBox1
            // 
            this.listBox1.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 14;
            this.listBox1.Location = new System.Drawing.Point(12, 12);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(966, 256);
            this.listBox1.TabIndex = 0;
            // 
            // buttonReadRam
            // 
            this.buttonReadRam.Location = new System.Drawing.Point(31, 86);
            this.buttonReadRam.Name = "buttonReadRam";
            this.buttonReadRam.Size = new System.Drawing.Size(75, 23);
            this.buttonReadRam.TabIndex = 1;
            this.buttonReadRam.Text = "Read Ram";
            this.buttonReadRam.UseVisualStyleBackColor = true;
            this.buttonReadRam.Click += new System.EventHandler(this.buttonReadRam_Click);
            // 
            // textBoxAddr
            // 
            this.textBoxAddr.Location = new System.Drawing.Point(109, 19);
            this.textBoxAddr.Name = "textBoxAddr";
            this.textBoxAddr.Size = new System.Drawing.Size(100, 20);
            this.textBoxAddr.TabIndex = 2;
            this.textBoxAddr.Text = "0";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(28, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Addr";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(28, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "numBytes";
            // 
            // textBoxNumBytes
            // 
            this.textBoxNumBytes.Location = new System.Drawing.Point(109, 45);
            this.textBoxNumBytes.Name = "textBoxNumBytes";
            this.textBoxNumBytes.Size = new System.Drawing.Size(100, 20);
            this.textBoxNumBytes.TabIndex = 4;
            this.textBoxNumBytes.Text = "0x1000";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buttonReadRam);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.textBoxAddr);
            this.groupBox1.Controls.Add(this.textBoxNumBytes);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(6, 149);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(238, 126);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Read Ram";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.buttonWriteRam);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.textBoxWriteAddr);
            this.groupBox2.Controls.Add(this.textBoxString);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Location = new System.Drawing.Point(6, 17);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(238, 126);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Write Ram";
            // 
            // buttonWriteRam
            // 
            this.buttonWriteRam.Location = new System.Drawing.Point(31, 86);
            this.buttonWriteRam.Name = "buttonWriteRam";
            this.buttonWriteRam.Size = new System.Drawing.Size(75, 23);
            this.buttonWriteRam.TabIndex = 1;
            this.buttonWriteRam.Text = "Write Ram";
            this.buttonWriteRam.UseVisualStyleBackColor = true;
            this.buttonWriteRam.Click += new System.EventHandler(this.buttonWriteRam_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(28, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(34, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "String";
            // 
            // textBoxWriteAddr
            // 
            this.textBoxWriteAddr.Location = new System.Drawing.Point(109, 19);
            this.textBoxWriteAddr.Name = "textBoxWriteAddr";
            this.textBoxWriteAddr.Size = new System.Drawing.Size(100, 20);
            this.textBoxWriteAddr.TabIndex = 2;
            this.textBoxWriteAddr.Text = "0";
            // 
            // textBoxString
            // 
            this.textBoxString.Location = new System.Drawing.Point(109, 45);
            this.textBoxString.Name = "textBoxString";
            this.textBoxString.Size = new System.Drawing.Size(100, 20);
            this.textBoxString.TabIndex = 4;
            this.textBoxString.Text = "Test";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(28, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Addr";
            // 
            // buttonBlockWriteRam
            // 
            this.buttonBlockWriteRam.Location = new System.Drawing.Point(277, 29);
            this.buttonBlockWriteRam.Name = "buttonBlockWriteRam";
            this.buttonBlockWriteRam.Size = new System.Drawing.Size(121, 23);
            this.buttonBlockWriteRam.TabIndex = 8;
            this.buttonBlockWriteRam.Text = "Block Write Ram";
            this.buttonBlockWriteRam.UseVisualStyleBackColor = true;
            this.buttonBlockWriteRam.Click += new System.EventHandler(this.buttonBlockWriteRam_Click);
            // 
            // buttonBlockReadRam
            // 
            this.buttonBlockReadRam.Location = new System.Drawing.Point(277, 58);
            this.buttonBlockReadRam.Name = "buttonBlockReadRam";
            this.buttonBlockReadRam.Size = new System.Drawing.Size(121, 23);
            this.buttonBlockReadRam.TabIndex = 9;
            this.buttonBlockReadRam.Text = "Block Read Ram";
            this.buttonBlockReadRam.UseVisualStyleBackColor = true;
            this.buttonBlockReadRam.Click += new System.EventHandler(this.buttonBlockReadRam_Click);
            // 
            // buttonClearRam
            // 
            this.buttonClearRam.Location = new System.Drawing.Point(277, 87);
            this.buttonClearRam.Name = "buttonClearRam";
            this.buttonClearRam.Size = new System.Drawing.Size(121, 23);
            this.buttonClearRam.TabIndex = 10;
            this.buttonClearRam.Text = "Clear Ram";
            this.buttonClearRam.UseVisualStyleBackColor = true;
            this.buttonClearRam.Click += new System.EventHandler(this.buttonClearRam_Click);
            // 
            // buttonCopyFlashToRam
            // 
            this.buttonCopyFlashToRam.Location = new System.Drawing.Point(277, 190);
            this.buttonCopyFlashToRam.Name = "buttonCopyFlashToRam";
            this.buttonCopyFlashToRam.Size = new System.Drawing.Size(121, 23);
            this.buttonCopyFlashToRam.TabIndex = 11;
            this.buttonCopyFlashToRam.Text = "Copy Flash To Ram";
            this.buttonCopyFlashToRam.UseVisualStyleBackColor = true;
            this.buttonCopyFlashToRam.Click += new System.EventHandler(this.buttonCopyFlashToRam_Click);
            // 
            // textBoxSectorNo
            // 
            this.textBoxSectorNo.Location = new System.Drawing.Point(339, 248);
            this.textBoxSectorNo.Name = "textBoxSectorNo";
            this.textBoxSectorNo.Size = new System.Drawing.Size(59, 20);
            this.textBoxSectorNo.TabIndex = 12;
            this.textBoxSectorNo.Text = "0";
            // 
            // buttonProgFlash
            // 
            this.buttonProgFlash.Location = new System.Drawing.Point(277, 219);
            this.buttonProgFlash.Name = "buttonProgFlash";
            this.buttonProgFlash.Size = new System.Drawing.Size(121, 23);
            this.buttonProgFlash.TabIndex = 13;
            this.buttonProgFlash.Text = "Prog Ram To Flash";
            this.buttonProgFlash.UseVisualStyleBackColor = true;
            this.buttonProgFlash.Click += new System.EventHandler(this.buttonProgFlash_Click);
            // 
            // textBoxConfigSize
            // 
            this.textBoxConfigSize.Location = new System.Drawing.Point(161, 41);
            this.textBoxConfigSize.Name = "textBoxConfigSize";
            this.textBoxConfigSize.Size = new System.Drawing.Size(51, 20);
            this.textBoxConfigSize.TabIndex = 15;
            this.textBoxConfigSize.Text = "0";
            // 
            // buttonGetConfigSize
            // 
            this.buttonGetConfigSize.Location = new System.Drawing.Point(34, 38);
            this.buttonGetConfigSize.Name = "buttonGetConfigSize";
            this.buttonGetConfigSize.Size = new System.Drawing.Size(121, 23);
            this.buttonGetConfigSize.TabIndex = 14;
            this.buttonGetConfigSize.Text = "Get Config Size";
            this.buttonGetConfigSize.UseVisualStyleBackColor = true;
            this.buttonGetConfigSize.Click += new System.EventHandler(this.buttonGetConfigSize_Click);
            // 
            // buttonReadConfig
            // 
            this.buttonReadConfig.Location = new System.Drawing.Point(34, 67);
            this.buttonReadConfig.Name = "buttonReadConfig";
            this.buttonReadConfig.Size = new System.Drawing.Size(121, 23);
            this.buttonReadConfig.TabIndex = 16;
            this.buttonReadConfig.Text = "ReadConfig";
            this.buttonReadConfig.UseVisualStyleBackColor = true;
            this.buttonReadConfig.Click += new System.EventHandler(this.buttonReadConfig_Click);
            // 
            // buttonValidateConfig
            // 
            this.buttonValidateConfig.Location = new System.Drawing.Point(34, 96);
            this.buttonValidateConfig.Name = "buttonValidateConfig";
            this.buttonValidateConfig.Size = new System.Drawing.Size(121, 23);
            this.buttonValidateConfig.TabIndex = 17;
            this.buttonValidateConfig.Text = "Validate Config";
            this.buttonValidateConfig.UseVisualStyleBackColor = true;
            this.buttonValidateConfig.Click += new System.EventHandler(this.buttonValidateConfig_Click);
            // 
            // buttonInvalidateConfig
            // 
            this.buttonInvalidateConfig.Location = new System.Drawing.Point(34, 125);
            this.buttonInvalidateConfig.Name = "buttonInvalidateConfig";
            this.buttonInvalidateConfig.Size = new System.Drawing.Size(121, 23);
            this.buttonInvalidateConfig.TabIndex = 18;
            this.buttonInvalidateConfig.Text = "Invalidate Config";
            this.buttonInvalidateConfig.UseVisualStyleBackColor = true;
            this.buttonInvalidateConfig.Click += new System.EventHandler(this.buttonInvalidateConfig_Click);
            // 
            // buttonStartMacros
            // 
            this.buttonStartMacros.Location = new System.Drawing.Point(16, 17);
            this.buttonStartMacros.Name = "buttonStartMacros";
            this.buttonStartMacros.Size = new System.Drawing.Size(121, 23);
            this.buttonStartMacros.TabIndex = 19;
            this.buttonStartMacros.Text = "Start Macros";
            this.buttonStartMacros.UseVisualStyleBackColor = true;
            this.buttonStartMacros.Click += new System.EventHandler(this.buttonStartMacros_Click);
            // 
            // buttonStopMacros
            // 
            this.buttonStopMacros.Location = new System.Drawing.Point(16, 46);
            this.buttonStopMacros.Name = "buttonStopMacros";
            this.buttonStopMacros.Size = new System.Drawing.Size(121, 23);
            this.buttonStopMacros.TabIndex = 20;
            this.buttonStopMacros.Text = "Stop Macros";
            this.buttonStopMacros.UseVisualStyleBackColor = true;
            this.buttonStopMacros.Click += new System.EventHandler(this.buttonStopMacros_Click);
            // 
            // buttonReadInputs
            // 
            this.buttonReadInputs.Location = new System.Drawing.Point(16, 132);
            this.buttonReadInputs.Name = "buttonReadInputs";
            this.buttonReadInputs.Size = new System.Drawing.Size(121, 23);
            this.buttonReadInputs.TabIndex = 21;
            this.buttonReadInputs.Text = "Read Inputs";
            this.buttonReadInputs.UseVisualStyleBackColor = true;
            this.buttonReadInputs.Click += new System.EventHandler(this.buttonReadInputs_Click);
            // 
            // buttonPrintMacros
            // 
            this.buttonPrintMacros.Location = new System.Drawing.Point(143, 17);
            this.buttonPrintMacros.Name = "buttonPrintMacros";
            this.buttonPrintMacros.Size = new System.Drawing.Size(121, 23);
            this.buttonPrintMacros.TabIndex = 22;
            this.buttonPrintMacros.Text = "Print Macros";
            this.buttonPrintMacros.UseVisualStyleBackColor = true;
            this.buttonPrintMacros.Click += new System.EventHandler(this.buttonPrintMacros_Click);
            // 
            // buttonPrintInReports
            // 
            this.buttonPrintInReports.Location = new System.Drawing.Point(143, 46);
            this.buttonPrintInReports.Name = "buttonPrintInReports";
            this.buttonPrintInReports.Size = new System.Drawing.Size(121, 23);
            this.buttonPrintInReports.TabIndex = 23;
            this.buttonPrintInReports.Text = "Print InReports";
            this.buttonPrintInReports.UseVisualStyleBackColor = true;
            this.buttonPrintInReports.Click += new System.EventHandler(this.buttonPrintInReports_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Location = new System.Drawing.Point(12, 298);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(966, 418);
            this.tabControl1.TabIndex = 24;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.buttonClearFlash);
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Controls.Add(this.buttonProgFlash);
            this.tabPage1.Controls.Add(this.buttonBlockWriteRam);
            this.tabPage1.Controls.Add(this.buttonBlockReadRam);
            this.tabPage1.Controls.Add(this.buttonClearRam);
            this.tabPage1.Controls.Add(this.buttonCopyFlashToRam);
            this.tabPage1.Controls.Add(this.textBoxSectorNo);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(958, 392);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "RAM / Flash Commands";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // buttonClearFlash
            // 
            this.buttonClearFlash.Location = new System.Drawing.Point(277, 161);
            this.buttonClearFlash.Name = "buttonClearFlash";
            this.buttonClearFlash.Size = new System.Drawing.Size(121, 23);
            this.buttonClearFlash.TabIndex = 14;
            this.buttonClearFlash.Text = "Clear Flash";
            this.buttonClearFlash.UseVisualStyleBackColor = true;
            this.buttonClearFlash.Click += new System.EventHandler(this.buttonClearFlash_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.buttonStartMacros);
            this.tabPage2.Controls.Add(this.buttonReadInputs);
            this.tabPage2.Controls.Add(this.buttonPrintInReports);
            this.tabPage2.Controls.Add(this.buttonStopMacros);
            this.tabPage2.Controls.Add(this.buttonPrintMacros);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(958, 392);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Macros";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.buttonReadConfig);
            this.tabPage3.Controls.Add(this.buttonValidateConfig);
            this.tabPage3.Controls.Add(this.textBoxConfigSize);
            this.tabPage3.Controls.Add(this.buttonInvalidateConfig);
            this.tabPage3.Controls.Add(this.buttonGetConfigSize);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(958, 392);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Configuration";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.progressBarAdc5);
            this.tabPage4.Controls.Add(this.progressBarAdc4);
            this.tabPage4.Controls.Add(this.progressBarAdc3);
            this.tabPage4.Controls.Add(this.progressBarAdc2);
            this.tabPage4.Controls.Add(this.progressBarAdc1);
            this.tabPage4.Controls.Add(this.progressBarAdc0);
            this.tabPage4.Controls.Add(this.buttonReadADC);
            this.tabPage4.Controls.Add(this.buttonPrintADC);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(958, 392);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Analog Inputs";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // progressBarAdc5
            // 
            this.progressBarAdc5.Location = new System.Drawing.Point(87, 240);
            this.progressBarAdc5.Maximum = 1024;
            this.progressBarAdc5.Name = "progressBarAdc5";
            this.progressBarAdc5.Size = new System.Drawing.Size(284, 23);
            this.progressBarAdc5.TabIndex = 7;
            // 
            // progressBarAdc4
            // 
            this.progressBarAdc4.Location = new System.Drawing.Point(87, 211);
            this.progressBarAdc4.Maximum = 1024;
            this.progressBarAdc4.Name = "progressBarAdc4";
            this.progressBarAdc4.Size = new System.Drawing.Size(284, 23);
            this.progressBarAdc4.TabIndex = 6;
            // 
            // progressBarAdc3
            // 
            this.progressBarAdc3.Location = new System.Drawing.Point(87, 182);
            this.progressBarAdc3.Maximum = 1024;
            this.progressBarAdc3.Name = "progressBarAdc3";
            this.progressBarAdc3.Size = new System.Drawing.Size(284, 23);
            this.progressBarAdc3.TabIndex = 5;
            // 
            // progressBarAdc2
            // 
            this.progressBarAdc2.Location = new System.Drawing.Point(87, 153);
            this.progressBarAdc2.Maximum = 1024;
            this.progressBarAdc2.Name = "progressBarAdc2";
            this.progressBarAdc2.Size = new System.Drawing.Size(284, 23);
            this.progressBarAdc2.TabIndex = 4;
            // 
            // progressBarAdc1
            // 
            this.progressBarAdc1.Location = new System.Drawing.Point(87, 124);
            this.progressBarAdc1.Maximum = 1024;
            this.progressBarAdc1.Name = "progressBarAdc1";
            this.progressBarAdc1.Size = new System.Drawing.Size(284, 23);
            this.progressBarAdc1.TabIndex = 3;
            // 
            // progressBarAdc0
            // 
            this.progressBarAdc0.Location = new System.Drawing.Point(87, 95);
            this.progressBarAdc0.Maximum = 1024;
            this.progressBarAdc0.Name = "progressBarAdc0";
            this.progressBarAdc0.Size = new System.Drawing.Size(284, 23);
            this.progressBarAdc0.TabIndex = 2;
            // 
            // buttonReadADC
            // 
            this.buttonReadADC.Location = new System.Drawing.Point(87, 25);
            this.buttonReadADC.Name = "buttonReadADC";
            this.buttonReadADC.Size = new System.Drawing.Size(75, 23);
            this.buttonReadADC.TabIndex = 1;
            this.buttonReadADC.Text = "Read Inputs";
            this.buttonReadADC.UseVisualStyleBackColor = true;
            this.buttonReadADC.Click += new System.EventHandler(this.buttonReadADC_Click);
            // 
            // buttonPrintADC
            // 
            this.buttonPrintADC.Location = new System.Drawing.Point(6, 25);
            this.buttonPrintADC.Name = "buttonPrintADC";
            this.buttonPrintADC.Size = new System.Drawing.Size(75, 23);
            this.buttonPrintADC.TabIndex = 0;
            this.buttonPrintADC.Text = "Print Inputs";
            this.buttonPrintADC.UseVisualStyleBackColor = true;
            this.buttonPrintADC.Click += new System.EventHandler(this.buttonPrintADC_Click);
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.buttonConfigMode);
            this.tabPage5.Controls.Add(this.buttonSetNormalMode);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(958, 392);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "tabPage5";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(280, 251);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(38, 13);
            this.label5.TabIndex = 15;
            this.label5.Text = "Sector";
            // 
            // UsbDebugWnd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(990, 738);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.listBox1);
            this.Name = "UsbDebugWnd";
            this.Text = "UsbDebugWnd";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage5.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Button buttonReadRam;
        private System.Windows.Forms.TextBox textBoxAddr;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxNumBytes;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button buttonWriteRam;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxWriteAddr;
        private System.Windows.Forms.TextBox textBoxString;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button buttonBlockWriteRam;
        private System.Windows.Forms.Button buttonBlockReadRam;
        private System.Windows.Forms.Button buttonClearRam;
        private System.Windows.Forms.Button buttonCopyFlashToRam;
        private System.Windows.Forms.TextBox textBoxSectorNo;
        private System.Windows.Forms.Button buttonProgFlash;
        private System.Windows.Forms.TextBox textBoxConfigSize;
        private System.Windows.Forms.Button buttonGetConfigSize;
        private System.Windows.Forms.Button buttonReadConfig;
        private System.Windows.Forms.Button buttonValidateConfig;
        private System.Windows.Forms.Button buttonInvalidateConfig;
        private System.Windows.Forms.Button buttonStartMacros;
        private System.Windows.Forms.Button buttonStopMacros;
        private System.Windows.Forms.Button buttonReadInputs;
        private System.Windows.Forms.Button buttonPrintMacros;
        private System.Windows.Forms.Button buttonPrintInReports;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.Button buttonPrintADC;
        private System.Windows.Forms.Button buttonReadADC;
        private System.Windows.Forms.ProgressBar progressBarAdc0;
        private System.Windows.Forms.ProgressBar progressBarAdc5;
        private System.Windows.Forms.ProgressBar progressBarAdc4;
        private System.Windows.Forms.ProgressBar progressBarAdc3;
        private System.Windows.Forms.ProgressBar progressBarAdc2;
        private System.Windows.Forms.ProgressBar progressBarAdc1;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.Button buttonConfigMode;
        private System.Windows.Forms.Button buttonSetNormalMode;
        private System.Windows.Forms.Button buttonClearFlash;
        private System.Windows.Forms.Label label5;
    }
}
