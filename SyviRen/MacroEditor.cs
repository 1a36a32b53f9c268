/*
 * Opens as a modal dialog on one Macro node and copies its Header values and its Step children
 * into the controls. The macro's own Type and the Type of the Interface above it decide which
 * input list is offered and which step kinds appear. Each StepKind carries its value lists and a
 * factory, so adding a step only turns the chosen texts back into numbers and calls that factory.
 * The list box of Step objects is the working copy, and the OK handler writes header and steps
 * back in one pass.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.XPath;
using SyviRen.Xml;

namespace SyviRen
{
    /// <summary>
    /// Edits one Macro element: its Header fields and its Steps. Nothing is written to the
    /// document before OK, so Cancel leaves the macro as it was.
    /// </summary>
    public class MacroEditor : Form
    {
        /// <summary>
        /// A kind of step the macro takes: its name, the values of its first and second choice
        /// (null where it has none), whether it has a step size, and how it is made from them.
        /// </summary>
        private class StepKind
        {
            public string Name;
            public BiDictionary Values;
            public BiDictionary Values2;
            public bool HasStepSize;
            /// <summary>
            /// Called with the first value, the second value (0 when Values2 is null) and the step
            /// size; each factory uses only the arguments its kind needs.
            /// </summary>
            public Func<int, int, int, Step> Create;

            /// <summary>
            /// The combo box shows a StepKind by this text.
            /// </summary>
            public override string ToString()
            {
                return Name;
            }
        }

        private ComboBox        comboBoxInput;
        private ComboBox        comboBoxEvent;
        private NumericUpDown   numericDelay;
        private NumericUpDown   numericPulse;
        private TextBox         textBoxDescription;
        private ListBox         listBoxSteps;
        private ComboBox        comboBoxStepKind;
        private ComboBox        comboBoxValue;
        private ComboBox        comboBoxValue2;
        private NumericUpDown   numericStepSize;
        private Button          buttonAddStep;
        private Button          buttonDeleteStep;
        private Button          buttonOk;
        private Button          buttonCancel;

        private XPathNavigator  macro;
        private XmlKeyWords     xmlKeyWords = new XmlKeyWords();
        /// <summary>
        /// Button macros on keyboards and gamepads take a sequence of steps, all others one step.
        /// </summary>
        private bool            manySteps;

        private void InitializeComponent()
        {
            this.comboBoxInput = new ComboBox();
            this.comboBoxEvent = new ComboBox();
            this.numericDelay = new NumericUpDown();
            this.numericPulse = new NumericUpDown();
            this.textBoxDescription = new TextBox();
            this.listBoxSteps = new ListBox();
            this.comboBoxStepKind = new ComboBox();
            this.comboBoxValue = new ComboBox();
            this.comboBoxValue2 = new ComboBox();
            this.numericStepSize = new NumericUpDown();
            this.buttonAddStep = new Button();
            this.buttonDeleteStep = new Button();
            this.buttonOk = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // header fields, each behind its label
            // 
            string[] labels = { "Eingang", "Startbedingung", "Periode", "Pulsweite", "Beschreibung" };
            Control[] fields = { comboBoxInput, comboBoxEvent, numericDelay, numericPulse, textBoxDescription };
            for (int i = 0; i < fields.Length; i++)
            {
                Label label = new Label();
                label.AutoSize = true;
                label.Location = new Point(12, 15 + i * 27);
                label.Text = labels[i] + ":";
                this.Controls.Add(label);
                fields[i].Location = new Point(110, 12 + i * 27);
                fields[i].Size = new Size(160, 21);
                fields[i].TabIndex = i;
                this.Controls.Add(fields[i]);
            }
            this.comboBoxInput.Name = "comboBoxInput";
            this.comboBoxInput.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxEvent.Name = "comboBoxEvent";
            this.comboBoxEvent.DropDownStyle = ComboBoxStyle.DropDownList;
            this.numericDelay.Name = "numericDelay";
            this.numericDelay.Maximum = 9999;
            this.numericPulse.Name = "numericPulse";
            this.numericPulse.Maximum = 9999;
            this.textBoxDescription.Name = "textBoxDescription";
            // 
            // listBoxSteps
            // 
            this.listBoxSteps.Location = new Point(290, 12);
            this.listBoxSteps.Name = "listBoxSteps";
            this.listBoxSteps.Size = new Size(280, 160);
            this.listBoxSteps.TabIndex = 5;
            // 
            // comboBoxStepKind, comboBoxValue, comboBoxValue2, numericStepSize
            // 
            this.comboBoxStepKind.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxStepKind.Location = new Point(290, 180);
            this.comboBoxStepKind.Name = "comboBoxStepKind";
            this.comboBoxStepKind.Size = new Size(100, 21);
            this.comboBoxStepKind.TabIndex = 6;
            this.comboBoxStepKind.SelectedIndexChanged += new EventHandler(this.comboBoxStepKind_SelectedIndexChanged);
            this.comboBoxValue.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxValue.Location = new Point(395, 180);
            this.comboBoxValue.Name = "comboBoxValue";
            this.comboBoxValue.Size = new Size(85, 21);
            this.comboBoxValue.TabIndex = 7;
            this.comboBoxValue2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxValue2.Location = new Point(485, 180);
            this.comboBoxValue2.Name = "comboBoxValue2";
            this.comboBoxValue2.Size = new Size(85, 21);
            this.comboBoxValue2.TabIndex = 8;
            this.numericStepSize.Location = new Point(485, 180);
            this.numericStepSize.Minimum = -128;
            this.numericStepSize.Maximum = 127;
            this.numericStepSize.Name = "numericStepSize";
            this.numericStepSize.Size = new Size(85, 21);
            this.numericStepSize.TabIndex = 9;
            // 
            // buttonAddStep
            // 
            this.buttonAddStep.Location = new Point(290, 207);
            this.buttonAddStep.Name = "buttonAddStep";
            this.buttonAddStep.Size = new Size(137, 23);
            this.buttonAddStep.TabIndex = 10;
            this.buttonAddStep.Text = "Schritt hinzufügen";
            this.buttonAddStep.Click += new EventHandler(this.buttonAddStep_Click);
            // 
            // buttonDeleteStep
            // 
            this.buttonDeleteStep.Location = new Point(433, 207);
            this.buttonDeleteStep.Name = "buttonDeleteStep";
            this.buttonDeleteStep.Size = new Size(137, 23);
            this.buttonDeleteStep.TabIndex = 11;
            this.buttonDeleteStep.Text = "Schritt löschen";
            this.buttonDeleteStep.Click += new EventHandler(this.buttonDeleteStep_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Location = new Point(376, 245);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(94, 23);
            this.buttonOk.TabIndex = 12;
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(476, 245);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(94, 23);
            this.buttonCancel.TabIndex = 13;
            this.buttonCancel.Text = "Abbrechen";
            // 
            // MacroEditor
            // 
            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(584, 280);
            this.Controls.Add(this.listBoxSteps);
            this.Controls.Add(this.comboBoxStepKind);
            this.Controls.Add(this.comboBoxValue);
            this.Controls.Add(this.comboBoxValue2);
            this.Controls.Add(this.numericStepSize);
            this.Controls.Add(this.buttonAddStep);
            this.Controls.Add(this.buttonDeleteStep);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MacroEditor";
            this.Text = "Makro bearbeiten";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public MacroEditor(XPathNavigator macro)
        {
            this.macro = macro;
            InitializeComponent();

            string macroType = header("Type");
            // The macro sits two levels below its Interface, whose Header/Type names the kind of
            // device, such as Mouse or one of the gamepads.
            string interfaceType = macro.SelectSingleNode("../../Header/Type").Value;
            Text = "Makro bearbeiten: " + macroType + " (" + interfaceType + ")";

            // A RotaryWheel picks from the encoders, an Analog Input from the analog inputs and
            // every other type from the pins.
            BiDictionary inputs = macroType == "RotaryWheel" ? xmlKeyWords.Encoders : macroType == "Analog Input" ? xmlKeyWords.AnalogInputs : xmlKeyWords.Pins;
            inputs.WriteToComboBox(comboBoxInput);
            comboBoxInput.SelectedItem = header("Input");
            xmlKeyWords.Events.WriteToComboBox(comboBoxEvent);
            comboBoxEvent.SelectedItem = header("Event");
            numericDelay.Value = int.Parse(header("Delay"));
            numericPulse.Value = int.Parse(header("Pulse"));
            textBoxDescription.Text = header("Description");

            addStepKinds(macroType, interfaceType);
            // Setting the index raises SelectedIndexChanged, which fills the value lists and shows
            // or hides the second list and the step size for the first kind.
            comboBoxStepKind.SelectedIndex = 0;

            XPathNodeIterator stepNodes = macro.Select("Steps/Step");
            while (stepNodes.MoveNext())
            {
                // Steps whose command readStep does not know come back null and are left out;
                // since OK rewrites Steps from the list, they are not written back.
                Step step = readStep(stepNodes.Current);
                if (step != null)
                    listBoxSteps.Items.Add(step);
            }
        }

        private string header(string name)
        {
            XPathNavigator node = macro.SelectSingleNode("Header/" + name);
            // A missing Header child reads as an empty string rather than null.
            return node == null ? "" : node.Value;
        }

        /// <summary>
        /// The step kinds that fit the macro's type on this type of interface.
        /// </summary>
        private void addStepKinds(string macroType, string interfaceType)
        {
            bool gamepad = interfaceType == "Digital Gamepad" || interfaceType == "Analog Gamepad";
            switch (macroType)
            {
                case "Button":
                    // Only Button macros set this flag, so on a mouse and for every other macro
                    // type the list holds a single step.
                    manySteps = interfaceType != "Mouse";
                    if (interfaceType == "Mouse")
                    {
                        BiDictionary buttons = new BiDictionary();
                        // The mouse buttons are the first three entries of MouseButtons, each
                        // mapped to its index 0 to 2.
                        for (int i = 0; i < 3; i++)
                        {
                            buttons.Add(xmlKeyWords.MouseButtons.ToString(i), i);
                        }
                        addStepKind("ButtonDown", buttons, null, false, (v, v2, size) => new CommandMouseButton { Command = CommandMouseButton.Commands.Button, Button = v });
                        addStepKind("ButtonMove", xmlKeyWords.MouseAxes, null, true, (v, v2, size) => new CommandMouseButton { Command = CommandMouseButton.Commands.Axis, Axis = v, StepSize = size });
                    }
                    else if (gamepad)
                        addStepKind("GPKey", xmlKeyWords.GamepadButtons, null, false, (v, v2, size) => new GPKey { Button = v });
                    else
                        addStepKind("Key", xmlKeyWords.KeyCodes, null, false, (v, v2, size) => new KeyCode { Key = v });
                    break;
                case "RotaryWheel":
                    if (interfaceType == "Mouse")
                        addStepKind("EncoderMove", xmlKeyWords.MouseAxes, null, true, (v, v2, size) => new CommandMouseEncoder { Axis = v, StepSize = size });
                    else
                    {
                        // Both choices of a RotWheel come from the same list, one for turning left
                        // and one for turning right.
                        BiDictionary values = gamepad ? xmlKeyWords.GamepadButtons : xmlKeyWords.KeyCodes;
                        addStepKind("RotWheel", values, values, false, (v, v2, size) => new RotWheel { Left = v, Right = v2 });
                    }
                    break;
                case "Analog Input":
                    addStepKind("AnalogIn", xmlKeyWords.AnalogAxes, null, false, (v, v2, size) => new AnalogIn { Axis = v });
                    break;
                case "Output":
                    foreach (string command in new[] { "Set Output", "Clear Output", "Toggle Output" })
                    {
                        // Each pass of foreach has its own command variable, so every factory
                        // builds an Output with its own command string.
                        addStepKind(command, xmlKeyWords.Pins, null, false, (v, v2, size) => new Output(command) { Pin = v });
                    }
                    break;
            }
        }

        private void addStepKind(string name, BiDictionary values, BiDictionary values2, bool hasStepSize, Func<int, int, int, Step> create)
        {
            comboBoxStepKind.Items.Add(new StepKind { Name = name, Values = values, Values2 = values2, HasStepSize = hasStepSize, Create = create });
        }

        /// <summary>
        /// The step a Step element holds; null for a command this program does not know.
        /// </summary>
        private static Step readStep(XPathNavigator stepNode)
        {
            string command = stepNode.SelectSingleNode("Command").Value;
            Step step;
            switch (command)
            {
                case "Key": step = new KeyCode(); break;
                case "GPKey": step = new GPKey(); break;
                case "RotWheel": step = new RotWheel(); break;
                case "AnalogIn": step = new AnalogIn(); break;
                case "Set Output":
                case "Clear Output":
                case "Toggle Output": step = new Output(command); break;
                case "Mouse_Encoder_Move": step = new CommandMouseEncoder(); break;
                case "Mouse_Button_ButtonDown":
                case "Mouse_Button_Move": step = new CommandMouseButton(); break;
                default: return null;
            }
            // The object is chosen by the Command text and then fills its own fields from the
            // node.
            step.ReadXml(stepNode);
            return step;
        }

        private void comboBoxStepKind_SelectedIndexChanged(object sender, EventArgs e)
        {
            StepKind kind = (StepKind)comboBoxStepKind.SelectedItem;
            kind.Values.WriteToComboBox(comboBoxValue);
            // Kinds with a second list never have a step size and the other way round, so at most
            // one of the two controls that share one spot is shown.
            comboBoxValue2.Visible = kind.Values2 != null;
            if (kind.Values2 != null)
                kind.Values2.WriteToComboBox(comboBoxValue2);
            numericStepSize.Visible = kind.HasStepSize;
        }

        private void buttonAddStep_Click(object sender, EventArgs e)
        {
            StepKind kind = (StepKind)comboBoxStepKind.SelectedItem;
            // Texts are turned back into numbers through the kind's lists; the step size is always
            // read, and factories that don't use it drop it.
            Step step = kind.Create(kind.Values.ToInt(comboBoxValue.Text), kind.Values2 == null ? 0 : kind.Values2.ToInt(comboBoxValue2.Text), (int)numericStepSize.Value);
            // In a single-step macro a new step replaces the one already listed.
            if (!manySteps)
                listBoxSteps.Items.Clear();
            listBoxSteps.Items.Add(step);
        }

        private void buttonDeleteStep_Click(object sender, EventArgs e)
        {
            // Nothing happens when no step is selected.
            if (listBoxSteps.SelectedIndex >= 0)
                listBoxSteps.Items.RemoveAt(listBoxSteps.SelectedIndex);
        }

        /// <summary>
        /// Writes the header fields and the steps into the macro.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // buttonOk carries DialogResult.OK, so the dialog closes once this handler has written
            // the macro.
            setHeader("Input", comboBoxInput.Text);
            setHeader("Event", comboBoxEvent.Text);
            // Values are whole numbers from 0 to 9999, written as plain digits such as 250.
            setHeader("Delay", numericDelay.Value.ToString());
            setHeader("Pulse", numericPulse.Value.ToString());
            setHeader("Description", textBoxDescription.Text);

            XPathNavigator steps = macro.SelectSingleNode("Steps");
            XPathNavigator first = steps.SelectSingleNode("Step");
            // DeleteRange runs from the first to the last Step child and needs a start node, so it
            // is skipped when Steps is empty.
            if (first != null)
                first.DeleteRange(steps.SelectSingleNode("Step[last()]"));
            foreach (Step step in listBoxSteps.Items)
            {
                // Each step writes itself under Steps, in list order.
                step.WriteXml(steps);
            }
        }

        private void setHeader(string name, string value)
        {
            XPathNavigator node = macro.SelectSingleNode("Header/" + name);
            // Header fields that the macro lacks are not created, and their values are dropped.
            if (node != null)
                node.SetValue(value);
        }
    }
}
