/*
 * Hosts a tab control with one tab per Config element of an Arcaze settings document, each tab
 * holding a ConfigControl bound to that element. The Navigator setter points the control at the
 * document's root element and reads its hexadecimal version. ReDraw rebuilds every tab from the
 * document, and CreateNewConfig and DeleteSelectedConfig change the document first and then call
 * ReDraw, so tabs and Config elements stay in the same order. CreateEmptyDocument builds a new
 * document holding only a version header.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using SyviRen.Xml;

namespace SyviRen
{
    public class ConfigSetControl : UserControl
    {
        /// <summary>
        /// Upper limit on tabs; CreateNewConfig does nothing once this many exist.
        /// </summary>
        const int               maxConfigs = 10;
        private IContainer      components;
        private TabControl      tabControl1;
        private XPathNavigator  navigator;
        private EditMacro       editMacro;
        private int             docVersion;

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
            this.tabControl1 = new TabControl();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabControl1.Location = new Point(3, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(594, 294);
            this.tabControl1.TabIndex = 1;
            // 
            // ConfigSetControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tabControl1);
            this.Name = "ConfigSetControl";
            this.Size = new Size(600, 300);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Write-only. ReDraw hands this value to each ConfigControl, so it must be set before
        /// ReDraw for the tabs to receive it.
        /// </summary>
        public EditMacro EditMacro
        {
            set { editMacro = value; }
        }

        public XPathNavigator Navigator
        {   
            // The navigator is expected to sit on the ArcazeConfig element, since Header/Version
            // here and child::Config in DeleteSelectedConfig are resolved relative to it.
            set
            {
                string stringVersion = "";
                
                navigator = value;

                if (navigator != null)
                {

                    //get version of Settings document
                    XPathNavigator version = navigator.SelectSingleNode("Header/Version");
                    
                    if (version != null)
                    {
                        stringVersion = version.Value;

                        try
                        {
                            // The version text is read as hexadecimal, so "10" gives 16. If the
                            // node is missing or a format error is caught, docVersion keeps its
                            // earlier value.
                            docVersion = int.Parse(stringVersion, System.Globalization.NumberStyles.HexNumber);
                        }
                        catch (FormatException)
                        {
                            MessageBox.Show("Versionsnummer der Konfiguration kann nicht gelesen werden");
                        }


                    }
                }
            }
            

           get { return navigator; }
        }

        public int DocVersion
        {
            get { return docVersion; }
        }


        public ConfigSetControl()
        {
            InitializeComponent();
        }

        public static ArcazeXmlDocument CreateEmptyDocument()
        {
            ArcazeXmlDocument document  = new ArcazeXmlDocument();
            XPathNavigator    navigator = document.CreateNavigator();

            XmlWriter writer = navigator.AppendChild();
            writer.WriteStartDocument();
            writer.WriteStartElement("ArcazeConfig");


            writer.WriteStartElement("Header");

            // write version of xml 
            writer.WriteStartElement("Version");
            // New documents start at version "0", which the Navigator setter parses as 0.
            writer.WriteValue("0");
            writer.WriteEndElement();
            writer.WriteEndElement();

            
            writer.WriteEndElement();
            writer.Close();
 
            return document;
        }

        // Erzeugt eine neue leere Config in der Settings.xml (die zugeordnet wurde)
        public void CreateNewConfig()
        {
            if (tabControl1.Controls.Count < maxConfigs) 
            {
                ConfigControl.CreateNewConfig(navigator);

                ReDraw();

                int selected = tabControl1.Controls.Count - 1;

                tabControl1.SelectedIndex = selected;
            }
        }

        public void ReDraw()
        {
            // Every tab is discarded and recreated, so ConfigControls from earlier calls are not
            // reused.
            tabControl1.TabPages.Clear();

            // Select all nodes defining a config
            XPathNodeIterator iterator = navigator.Select("//ArcazeConfig/Config");
            
            while (iterator.MoveNext())
            {
                ConfigControl configCtrl = new ConfigControl();

                configCtrl.Anchor      = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                configCtrl.Padding     = new Padding(3);
                configCtrl.Location    = new Point(0, 0);
                configCtrl.Size        = new Size(200, 100);
                configCtrl.Navigator   = iterator.Current;
                configCtrl.EditMacro   = editMacro;
                
                TabPage tabPage     = new TabPage();
                tabPage.Padding     = new Padding(10);
                tabPage.Controls.Add(configCtrl);
                tabPage.UseVisualStyleBackColor = true;
                
                tabControl1.Controls.Add(tabPage);

                // TabPage is set only after the page has been added to the tab control, and
                // UpDateControls runs last, once both links exist.
                configCtrl.TabPage = tabPage;

                configCtrl.UpDateControls();

            }
        }

        public void DeleteSelectedConfig()
        {

            if (tabControl1.Controls.Count == 0)
                return;

            // determine config to delete
            int selected = tabControl1.SelectedIndex + 1;

            // get node corresponding to selected tabControl
            XPathNavigator config = Navigator.SelectSingleNode("child::Config[position()=" + selected + "]");

			
            // If no Config node sits at that position, nothing is deleted and the tabs stay as
            // they are.
            if (config != null)
            {
                // delete selected configure
                config.DeleteSelf();

                // rebuild tabControl
                ReDraw();
            }
        }

    }
}
