/*
 * Maps names to integer values, looks them up in either direction, and fills combo boxes with the
 * names. Lookups by name use the dictionary directly, while lookups by value scan all entries and
 * return the first matching name in enumeration order. Neither lookup throws on unknown input:
 * ToInt gives 0 and ToString gives an empty string, so a result of 0 can also mean the name is
 * missing.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Collections.Generic;

namespace SyviRen.Xml
{
    public class BiDictionary
    {
        private Dictionary<String, Int32> dict = new Dictionary<String, Int32>(10);

        public void Add(String str, Int32 val)
        {
            // Dictionary.Add throws if the name is already present, but the same value may be
            // added under several names.
            dict.Add(str, val);
        }

        public void Remove(String str)
        {
            if (dict.ContainsKey(str))
                dict.Remove(str);
        }

        public int ToInt(String str)
        {
            if (dict.ContainsKey(str))
                return dict[str];

            return 0;
        }

        public String ToString(int val)
        {
            foreach (KeyValuePair<String, Int32> kp in dict)
            {
                if (kp.Value == val)
                    return kp.Key;
            }

            return "";
        }

        public void WriteToComboBox(ComboBox comboBox)
        {
            // Items are listed in the dictionary's enumeration order, and the first one is then
            // selected.
            comboBox.Items.Clear();

            foreach (KeyValuePair<String, Int32> kp in dict)
            {
               comboBox.Items.Add(kp.Key);
            }

            comboBox.SelectedIndex = 0;
        }

        public void WriteToComboBox(ToolStripComboBox comboBox)
        {
            comboBox.Items.Clear();

            foreach (KeyValuePair<String, Int32> kp in dict)
            {
                comboBox.Items.Add(kp.Key);
            }

            comboBox.SelectedIndex = 0;
        }

    }

}
