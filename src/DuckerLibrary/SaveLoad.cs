using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace DuckerLibrary
{
    /// <summary>
    /// Class handling saving and loading of templates to an external file.
    /// </summary>
    public static class SaveLoad
    {
        /// <summary>
        /// Saving function, exports settings to an external file.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="sessions">The sessions being saved.</param>
        /// <param name="mic">The mic.</param>
        public static void Save(string path, List<DuckerASC> sessions, Microphone mic)
        {
            List<TemplateDASC> templates = Templates(sessions, mic);
            try
            {
                string output = JsonConvert.SerializeObject(templates);
                // Overwrites any existing file without asking; failures are only logged.
                File.WriteAllText(path, output);
                Logger.Log.AddEntry("Save success");
            }
            catch (Exception e)
            {
                Logger.Log.AddEntry("Save error: " + e.Message);
            }
        }

        /// <summary>
        /// The templates of the current triggers and targets.
        /// </summary>
        /// <param name="sessions">The sessions being saved.</param>
        /// <param name="mic">The mic.</param>
        public static List<TemplateDASC> Templates(List<DuckerASC> sessions, Microphone mic)
        {
            List<TemplateDASC> templates = new List<TemplateDASC>();
            // The microphone is saved only if it is a trigger; sessions are saved if they are a
            // trigger or a target.
            if (mic.Trigger)
            {
                templates.Add(mic.GetTemplate());
            }
            for (int n = 0; n < sessions.Count; n++)
            {
                if (sessions[n].Target || sessions[n].Trigger)
                {
                    templates.Add(sessions[n].GetTemplate());
                }
            }
            return templates;
        }

        /// <summary>
        /// Function handling the loading of past templates.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        public static List<TemplateDASC> Load(string path)
        {
            List<TemplateDASC> returnList = new List<TemplateDASC>();
            try
            {
                string input = File.ReadAllText(path);
                // Content that deserialises to null, such as the text "null", yields an empty
                // list.
                returnList = JsonConvert.DeserializeObject<List<TemplateDASC>>(input) ?? new List<TemplateDASC>();
                Logger.Log.AddEntry("Load: Success");
            }
            catch(Exception e)
            {
                returnList = new List<TemplateDASC>();
                Logger.Log.AddEntry("Load error: " + e.Message);
            }
            return returnList;
        }

        /// <summary>
        /// Saving the general app settings, included in the Setting class.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="set">The set.</param>
        public static void SaveSettings(string path, string fileName, Settings set, bool overwrite=false)
        {
            // The non-short-circuit & evaluates both sides; an existing file is written only when
            // overwrite is true.
            if (FileExists(Path.Combine(path, fileName)) & overwrite)
            {
                try
                {
                    string output = JsonConvert.SerializeObject(set);
                    File.WriteAllText(Path.Combine(path, fileName), output);
                    Logger.Log.AddEntry("Save success.");
                }
                catch (Exception e)
                {
                    Logger.Log.AddEntry("Save error: " + e.Message);
                }
            }
            else if (!FileExists(Path.Combine(path, fileName)))
            {
                try
                {
                    if (!FolderExists(path))
                    {
                        // The folder is created only when the file does not already exist.
                        Directory.CreateDirectory(path);
                    }
                    string output = JsonConvert.SerializeObject(set);
                    File.WriteAllText(Path.Combine(path, fileName), output);
                    Logger.Log.AddEntry("Save success.");
                }
                catch (Exception e)
                {
                    Logger.Log.AddEntry("Save error: " + e.Message);
                }
            }
            else
            {
                Logger.Log.AddEntry("Save error: File exists, overwrite not allowed.");
            }
        }

        /// <summary>
        /// Loads the general app settings, included in the Setting class.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        public static Settings LoadSettings(string path, string fileName)
        {
            Settings set = null;
            if (FileExists(Path.Combine(path, fileName)))
            {
                try
                {
                    string output = File.ReadAllText(Path.Combine(path, fileName));
                    if (output != "")
                    {
                        set = JsonConvert.DeserializeObject<Settings>(output);
                        Logger.Log.AddEntry("Load success.");
                    }
                    else
                    {
                        Logger.Log.AddEntry("Load error: Empty file.");
                    }
                }
                catch (Exception e)
                {
                    Logger.Log.AddEntry("Load error: " + e.Message);
                }
            }
            // Returns null when the file is missing, empty or fails to parse, so callers must
            // handle null.
            return set;
        }

        /// <summary>
        /// Checks if file exists.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        public static bool FileExists(string path)
        {
            // An empty path is checked before the call to the file system.
            if (path == "")
            {
                return false;
            }
            return File.Exists(path);
        }
        /// <summary>
        /// Check if folder exists.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        public static bool FolderExists(string path)
        {
            if (path == "")
            {
                return false;
            }
            return Directory.Exists(path);
        }
    }
}
