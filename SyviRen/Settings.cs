/*
 * Loads and saves the application's GUI language setting as an INI-style text file under the
 * all-users application data folder. The constructor fixes the directory and file path.
 * ReadSettings creates the directory if needed, writes a default file when none exists, and then
 * parses key = value lines. WriteSettings rewrites the whole file from the current field value in
 * the same quoted format that ReadSettings strips. Both methods report an exception by showing a
 * message box and returning false instead of throwing.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Linq;
using System.IO;



namespace SyviRen
{
    public class Settings
    {
        public const int MAX_NUM_PROD_STATIONS = 5;
        public const string settingsFilename = "ArcazeConfig_Settings.ini";
        public const string appDataSubDir = "\\SyviRen\\Arcaze\\";       // subdir from Generic App Data directory
        public string settingsFilePath;
        /// <summary>
        /// Ends in a backslash, so the file name can be appended directly.
        /// </summary>
        public string settingsFileDir;


        // GUI settings
        public String GuiLanguage = "";   // "de", "en"

        // constructor
        public Settings()
        {
            // define (and store in member vars) the settings file paths
            settingsFileDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + appDataSubDir;               // general settings dir (all users(
            // With appDataSubDir starting and ending in a backslash, the result is the common app
            // data folder followed by \SyviRen\Arcaze\ArcazeConfig_Settings.ini.
            settingsFilePath = settingsFileDir + settingsFilename;
        }

        public static byte[] ToByteArray(String str)
        {
            byte[] arr = new byte[str.Length];
            
            for (int i = 0; i < str.Length; i++)
            {
                // Each char is narrowed to its low 8 bits: 'A' (65) gives 65, but a char of 256
                // gives 0.
                arr[i] = (byte)str[i];
            }
 
 
            return arr;
        }


        // *************************************************************************
        // set default settings
        public void SetDefaultSettings()
        {
            // This is also the value ReadSettings falls back to for an unrecognised language.
            GuiLanguage = "system";
        }

        // *************************************************************************
        // read setting from file
        public bool ReadSettings()
        {
            try
            {

                // create dir if not exists
                if (!Directory.Exists(settingsFileDir))
                {
                    Directory.CreateDirectory(settingsFileDir);
                }

                // create setting file if not exits and fill with default values
                if (!File.Exists(settingsFilePath))
                {
                    SetDefaultSettings();
                    // If the default file cannot be created, reading stops here and returns false.
                    if (!WriteSettings())
                    {
                        return false;
                    }
                }

                // Read a text file line by line.
                String line;
                String[] parts;
                String itemValue;

                StreamReader file = new StreamReader(settingsFilePath);

                while (file.Peek() >= 0)
                {
                    line = file.ReadLine();

                    String trimmedLine = line.Trim();


                    // Section headers such as [GUI] are skipped and not remembered, so keys are
                    // matched regardless of which section they sit under.
                    if (trimmedLine.Length > 0 &&
                        trimmedLine[0] == '[' &&
                        trimmedLine[trimmedLine.Length - 1] == ']')
                    {
                        // this is just a section, nothing to do
                        trimmedLine.Trim(new char[] { ']', '[' });
                    }
                    else
                    {
                        // is it a token = value assignment
                        parts = line.Split(new char[] { '=' });

                        // Only lines with exactly one '=' are used; a value containing '=' splits
                        // into three parts and the line is ignored.
                        if (parts.Length == 2)
                        {
                            parts[0] = parts[0].Trim();
                            parts[1] = parts[1].Trim();

                            // Removes the quotes WriteSettings puts around values: GuiLanguage =
                            // "de" yields the value de.
                            parts[1] = parts[1].Trim(new char[] { '\"' });

                            String itemName = parts[0];
                            itemValue = parts[1];

                            // GUI
                            if (itemName == "GuiLanguage")
                            {
                                if (itemValue == "de" || itemValue == "en" || itemValue == "system")
                                {
                                    GuiLanguage = itemValue;
                                }
                                else
                                {
                                    // Any unrecognised value, including an empty one, falls back
                                    // to following the system language.
                                    GuiLanguage = "system";
                                }
                            }

                            

                        }
                    }
                }

                file.Close();

                return true;
            }
            catch (Exception e)
            {
                // Returns false without restoring GuiLanguage, so it keeps whatever was assigned
                // before the failure.
                MessageBox.Show("The process failed: " + e.ToString());
                return false;
            }
        }

        private bool WriteLine(String name, String value)
        {

            return true;
        }

        // *************************************************************************
        // write settings to file
        public bool WriteSettings()
        {
            try
            {
                StreamWriter file = new StreamWriter(settingsFilePath);

                // General Info
                file.WriteLine("// Settings File for Arcaze Config Tool");
                file.WriteLine("");

                // GUI
                file.WriteLine("[GUI]");
                // Quotes the value so that ReadSettings, which trims quotes, reads back exactly
                // what was written.
                file.WriteLine("GuiLanguage = \"" + GuiLanguage + "\"");

                // close file
                file.Close();

                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show("The process failed: " + e.ToString());
                return false;
            }
        }
    }
}
