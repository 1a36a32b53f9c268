/*
 * Drives the real MainForm to test the macro editor, both through the configuration and directly.
 * Each test builds its own form with UsbHid.Root pointing at a path that does not exist, starts a
 * new configuration, and works through the single InterfaceControl it holds. Gui.Answer is set up
 * before the toolbar click that opens a MacroEditor. Results are read back two ways: from the
 * ListView rows and from the XML behind ConfigSetControl.Navigator. The static editor helper
 * builds a MacroEditor over a small hand-written document, so step kinds can be checked without
 * the main form.
 */
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using SyviRen;
using SyviRen.Usb;
using Xunit;

namespace Tests
{
    public class EditorTests : System.IDisposable
    {
        /// <summary>
        /// xUnit creates a new class instance for every test, so each test gets a fresh form, which
        /// Dispose releases.
        /// </summary>
        private MainForm form;

        public EditorTests()
        {
            // UsbHid.Root is static and shared with FirmwareTests, which sets it to StandIn.Root.
            // It must be assigned before MainForm is constructed.
            UsbHid.Root = "/nonexistent";
            form = new MainForm();
            form.Show();
            // Creates the configuration that document() and keyboard() read from.
            Gui.Click(form, "newConfigMenuItem");
        }

        private XPathNavigator document()
        {
            // Returns a navigator over the live configuration XML, so edits made through the GUI
            // show up here.
            return Gui.First<ConfigSetControl>(form).Navigator;
        }

        public void Dispose()
        {
            form.Dispose();
        }

        private InterfaceControl keyboard()
        {
            // Single() throws unless the new configuration holds exactly one InterfaceControl.
            return Gui.All<InterfaceControl>(form).Single();
        }

        [Fact]
        public void NewMacroOpensTheEditorWhichWritesOnOk()
        {
            // The handler fills the editor and presses Ok when the editor opens. It is registered
            // before the click on toolStripButtonNewButton.
            Gui.Answer<MacroEditor>(editor =>
            {
                editor.Controls.Find("textBoxDescription", true).Single().Text = "Zwei Tasten";
                Gui.Choose(editor, "comboBoxEvent", "FallingEdge");
                Gui.Choose(editor, "comboBoxValue", "A");
                Gui.Press(editor, "buttonAddStep");
                Gui.Choose(editor, "comboBoxValue", "Enter");
                Gui.Press(editor, "buttonAddStep");
                Gui.Press(editor, "buttonOk");
            });
            Application.DoEvents();
            Gui.Click(keyboard(), "toolStripButtonNewButton");
            // The two added steps appear together in the last column as [A][Enter], after the
            // description.
            Assert.Equal(new[] { "A01|FallingEdge|1|1|Zwei Tasten|[A][Enter]" }, Gui.Rows(Gui.First<ListView>(keyboard())));
            // Each key step is stored as a Step element whose Command is Key, so two steps give a
            // count of 2.
            Assert.Equal(2, document().Select("//Step[Command='Key']").Count);
        }

        [Fact]
        public void CancelLeavesTheMacroAsItWas()
        {
            // Cancelling this first editor still leaves a new output macro in row 0, which the
            // rest of the test selects.
            Gui.Answer<MacroEditor>(editor => Gui.Press(editor, "buttonCancel"));
            Application.DoEvents();
            Gui.Click(keyboard(), "toolStripButtonNewOutput");
            // The snapshot is taken after the macro exists, so the comparison covers only the
            // cancelled edit.
            string before = document().OuterXml;
            Gui.First<ListView>(keyboard()).Items[0].Selected = true;
            Gui.Answer<MacroEditor>(editor =>
            {
                editor.Controls.Find("textBoxDescription", true).Single().Text = "anders";
                Gui.Press(editor, "buttonAddStep");
                Gui.Press(editor, "buttonCancel");
            });
            Application.DoEvents();
            // The edit changes the description and adds a step, then cancels. The XML must match
            // the snapshot exactly.
            Gui.Click(keyboard(), "editToolStripMenuItem");
            Assert.Equal(before, document().OuterXml);
        }

        private static MacroEditor editor(string interfaceType, string macroType)
        {
            XmlDocument document = new XmlDocument();
            // The two type strings are spliced in unescaped, so they must be plain text without
            // markup characters.
            document.LoadXml("<Interface><Header><Type>" + interfaceType + "</Type><Name>n</Name></Header><Macros><Macro><Header><Type>" + macroType
                + "</Type><Input>A01</Input><Event>Repeat</Event><Delay>1</Delay><Pulse>1</Pulse><Description>d</Description></Header><Steps/></Macro></Macros></Interface>");
            // The editor receives the Macro node, not the document root. The Interface header
            // above it remains reachable from that node.
            return new MacroEditor(document.CreateNavigator().SelectSingleNode("Interface/Macros/Macro"));
        }

        [Fact]
        public void StepKindsFitInterfaceAndMacroType()
        {
            // Each case lists interface type, macro type, and the expected step-kind items joined
            // by single spaces. Items such as "Set Output" therefore read as consecutive words.
            string[][] cases =
            {
                new[] { "Keyboard", "Button", "Key" },
                new[] { "Digital Gamepad", "Button", "GPKey" },
                new[] { "Mouse", "Button", "ButtonDown ButtonMove" },
                new[] { "Keyboard", "RotaryWheel", "RotWheel" },
                new[] { "Mouse", "RotaryWheel", "EncoderMove" },
                new[] { "Analog Gamepad", "Analog Input", "AnalogIn" },
                new[] { "Keyboard", "Output", "Set Output Clear Output Toggle Output" }
            };
            foreach (string[] c in cases)
            {
                ComboBox kinds = (ComboBox)editor(c[0], c[1]).Controls.Find("comboBoxStepKind", true).Single();
                Assert.Equal(c[2], string.Join(" ", kinds.Items.Cast<object>()));
            }
        }

        [Fact]
        public void MouseButtonMacroTakesOneStep()
        {
            // The editor is shown modelessly, which is enough for Gui.Choose and Gui.Press to act
            // on it.
            using (MacroEditor mouse = editor("Mouse", "Button"))
            {
                mouse.Show();
                Gui.Choose(mouse, "comboBoxValue", "Right");
                Gui.Press(mouse, "buttonAddStep");
                Gui.Choose(mouse, "comboBoxValue", "Left");
                Gui.Press(mouse, "buttonAddStep");
                // The second add replaces the first rather than appending. The list holds one
                // step, and it uses the last value chosen.
                Assert.Equal(new[] { "ButtonDown(Left)" }, ((ListBox)mouse.Controls.Find("listBoxSteps", true).Single()).Items.Cast<object>().Select(o => o.ToString()));
            }
        }
    }
}
