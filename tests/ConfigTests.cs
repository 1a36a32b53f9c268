/*
 * Exercises MainForm's configuration editor with UsbHid.Root pointed at /nonexistent. Configs,
 * interfaces and macros are made through menu and toolbar items, saved and opened again, and
 * checked both in the controls and in the XML the controls edit through their Navigator. No
 * fixture is shared, so each test builds its own form. Any macro editor that becomes visible is
 * cancelled from Application.Idle. Some tests write steps straight into the XML and then call
 * UpdateControls to check how the list sums them up.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using SyviRen;
using SyviRen.Usb;
using Xunit;

namespace Tests
{
    public class ConfigTests : System.IDisposable
    {
        private MainForm form;

        public ConfigTests()
        {
            UsbHid.Root = "/nonexistent";
            form = new MainForm();
            form.Show();
            Application.Idle += cancelEditors;
        }

        /// <summary>
        /// Navigator of the first ConfigSetControl, used for XPath counts over the whole document.
        /// </summary>
        private XPathNavigator document()
        {
            return Gui.First<ConfigSetControl>(form).Navigator;
        }

        public void Dispose()
        {
            // Application.Idle is static, so without this unhooking it would keep calling
            // cancelEditors on this instance after the test ends.
            Application.Idle -= cancelEditors;
            form.Dispose();
        }

        /// <summary>
        /// New macros open the macro editor; these tests leave each one with Cancel.
        /// </summary>
        private void cancelEditors(object sender, System.EventArgs e)
        {
            // ToArray copies the editors first, since pressing Cancel can change
            // Application.OpenForms while it is being walked.
            foreach (MacroEditor editor in Application.OpenForms.OfType<MacroEditor>().Where(f => f.Visible).ToArray())
                Gui.Press(editor, "buttonCancel");
        }

        /// <summary>
        /// Takes the last InterfaceControl that Gui.All finds, which in these tests is the
        /// interface added most recently.
        /// </summary>
        private InterfaceControl selectedInterface()
        {
            return Gui.All<InterfaceControl>(form).Last();
        }

        private ListView list(InterfaceControl control)
        {
            return Gui.First<ListView>(control);
        }

        [Fact]
        public void ConfigsInterfacesAndMacrosAreSavedAndOpenedAgain()
        {
            // Two clicks give Config 1 and Config 2, and the interface and macros below go into
            // the second.
            Gui.Click(form, "newConfigMenuItem");
            Gui.Click(form, "newConfigMenuItem");
            ConfigControl config = Gui.All<ConfigControl>(form).Last();
            Gui.Click(config, "toolStripButtonNewInterface");
            InterfaceControl mouse = selectedInterface();
            ((ToolStripComboBox)Gui.Item(mouse, "toolStripComboBoxIType")).SelectedIndex = 3;
            // The name is taken when the box is left (Validated).
            Gui.Item(mouse, "toolStripTextBoxIName").Text = "Maus";
            // Invokes the private INameChanged handler by name through reflection, with a null
            // sender, so the string must match the method's name.
            typeof(InterfaceControl).GetMethod("INameChanged", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(mouse, new object[] { null, System.EventArgs.Empty });
            Gui.Click(mouse, "toolStripButtonNewButton");
            Gui.Click(mouse, "toolStripNewRotaryWheel");
            // The first interface of the second config gets an output macro, which lists as
            // A01|RisingEdge after reopening.
            Gui.Click(Gui.All<InterfaceControl>(config).First(), "toolStripButtonNewOutput");
            string path = Path.GetTempFileName();
            form.SaveFile(path);

            // NewDocument leaves no configs, so everything found after OpenFile comes from the
            // saved file.
            form.NewDocument();
            Assert.Empty(Gui.All<ConfigControl>(form));
            form.OpenFile(path);
            Assert.Equal(new[] { "Config 1", "Config 2" }, Gui.All<TabControl>(form).First().TabPages.Cast<TabPage>().Select(p => p.Text));
            InterfaceControl[] interfaces = Gui.All<InterfaceControl>(Gui.All<ConfigControl>(form).Last()).ToArray();
            // The interface renamed to Maus comes second, after the default one named New.
            Assert.Equal(new[] { "New", "Maus" }, interfaces.Select(i => i.Navigator.SelectSingleNode("Header/Name").Value));
            Assert.Equal(new[] { "A01|Repeat|1|1|New Macro|", "ENC01 (A01/A02)|Endless|2|1|New Macro|" }, Gui.Rows(list(interfaces[1])));
            Assert.Equal(new[] { "A01|RisingEdge|1|1|New Macro|" }, Gui.Rows(list(interfaces[0])));

            Gui.Click(form, "deleteConfigMenuItem");
            Assert.Single(Gui.All<ConfigControl>(form));
        }

        [Fact]
        public void AtMostTenConfigs()
        {
            // Eleven clicks leave ten Config elements, so the click past ten adds none.
            for (int i = 0; i < 11; i++)
                Gui.Click(form, "newConfigMenuItem");
            Assert.Equal(10, document().Select("Config").Count);
        }

        [Fact]
        public void TypeChangeDeletesTheMacrosAndSwitchesTheKindsOffered()
        {
            Gui.Click(form, "newConfigMenuItem");
            Gui.Click(form, "toolStripButtonNewInterface");
            InterfaceControl control = selectedInterface();
            // The type box of the config's first interface is disabled.
            Assert.False(Gui.Item(Gui.All<InterfaceControl>(form).First(), "toolStripComboBoxIType").Enabled);
            Gui.Click(control, "toolStripButtonNewButton");
            Assert.True(Gui.Item(control, "toolStripButtonNewOutput").Enabled);
            ((ToolStripComboBox)Gui.Item(control, "toolStripComboBoxIType")).SelectedIndex = 2;
            Assert.Empty(list(control).Items);
            Assert.Equal("Analog Gamepad", control.Navigator.SelectSingleNode("Header/Type").Value);
            Assert.True(Gui.Item(control, "toolStripButtonNewAnalogChannel").Enabled);
            Assert.False(Gui.Item(control, "toolStripNewRotaryWheel").Enabled);
            Assert.False(Gui.Item(control, "toolStripButtonNewOutput").Enabled);

            // Two deletes leave one Interface in the document, so the second delete removes
            // nothing more.
            Gui.Click(form, "toolStripButtonDeleteInterface");
            Gui.Click(form, "toolStripButtonDeleteInterface");
            Assert.Equal(1, document().Select("//Interface").Count);
        }

        [Fact]
        public void MacrosMoveWithinTheListAndDeleteKeepsASelection()
        {
            Gui.Click(form, "newConfigMenuItem");
            InterfaceControl control = selectedInterface();
            ListView listView = list(control);
            foreach (string button in new[] { "toolStripButtonNewButton", "toolStripNewRotaryWheel", "toolStripButtonNewOutput" })
                Gui.Click(control, button);
            // The starting order is button (A01|Repeat), encoder (ENC01), output (A01|RisingEdge).
            // Moving the top item up leaves it in place, and moving it down swaps it with ENC01,
            // with the selection following it to index 1.
            listView.Items[0].Selected = true;
            Gui.Click(control, "toolStripButtonMoveUp");
            listView.Items[0].Selected = true;
            Gui.Click(control, "toolStripButtonMoveDown");
            Assert.Equal(new[] { "ENC01", "A01|Repeat", "A01|RisingEdge" }, Gui.Rows(listView).Select(r => string.Join("|", r.Split('|').Take(2))).Select(r => r.StartsWith("ENC01") ? "ENC01" : r));
            Assert.True(listView.Items[1].Selected);
            listView.Items[1].Selected = false;
            listView.Items[2].Selected = true;
            // Moving the last item down keeps it at index 2, still selected.
            Gui.Click(control, "toolStripButtonMoveDown");
            Assert.True(listView.Items[2].Selected);
            listView.Items[2].Selected = false;
            listView.Items[1].Selected = true;
            // Deleting index 1 leaves two items and selects index 1, which now holds the output
            // that moved up.
            Gui.Click(control, "toolStripButtonDeleteMacro");
            Assert.Equal(2, listView.Items.Count);
            Assert.Equal(1, listView.SelectedIndices[0]);
        }

        [Fact]
        public void StepsAreSummedUpInTheList()
        {
            Gui.Click(form, "newConfigMenuItem");
            InterfaceControl control = selectedInterface();
            Gui.Click(control, "toolStripButtonNewButton");
            XPathNavigator steps = control.Navigator.SelectSingleNode("Macros/Macro/Steps");
            // The steps are appended in order under the first macro's Steps node. UpdateControls
            // is then called so the list reflects XML changed outside the controls: key 4, key 40
            // and gamepad button 3 read as [A][Enter][GP3].
            new KeyCode { Key = 4 }.WriteXml(steps);
            new KeyCode { Key = 40 }.WriteXml(steps);
            new GPKey { Button = 3 }.WriteXml(steps);
            control.UpdateControls();
            Assert.EndsWith("|[A][Enter][GP3]", Gui.Rows(list(control))[0]);
            // Each pass drops the first Step and appends one, so three steps remain. After the
            // last pass they are AnalogIn, Output and the encoder step, which ends the row.
            foreach (Step step in new Step[] { new RotWheel { Left = 4, Right = 5 }, new AnalogIn { Axis = 1 }, new Output("Toggle Output") { Pin = 21 }, new CommandMouseEncoder { Axis = 2, StepSize = 255 } })
            {
                steps.SelectSingleNode("Step").DeleteSelf();
                step.WriteXml(steps);
                control.UpdateControls();
            }
            // StepSize 255 is listed as -1, so the summary reads it as a signed byte.
            Assert.EndsWith("|EncoderMove(Axis: Wheel, Stepsize: -1)", Gui.Rows(list(control))[0]);
            string[] shown = new Step[] { new RotWheel { Left = 4, Right = 5 }, new AnalogIn { Axis = 1 }, new Output("Toggle Output") { Pin = 21 } }.Select(s => s.ToString()).ToArray();
            Assert.Equal(new[] { "RotWheel(Left: 4, Right: 5)", "AnalogIn(Axis: Y)", "Toggle Output(B02)" }, shown);
        }

        [Fact]
        public void DocumentVersionIsReadAsHex()
        {
            ArcazeXmlDocument document = ConfigSetControl.CreateEmptyDocument();
            // "10" read as hex gives 16, whereas read as decimal it would give 10.
            document.SelectSingleNode("ArcazeConfig/Header/Version").InnerText = "10";
            ConfigSetControl control = new ConfigSetControl();
            control.Navigator = document.CreateNavigator().SelectSingleNode("ArcazeConfig");
            Assert.Equal(16, control.DocVersion);
        }
    }
}
