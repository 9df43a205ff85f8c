/*
 * Checks how Settings keeps templates by name and by content, how TemplateDASC decides equality,
 * and how SaveLoad writes and reads template and settings files. The file tests use random temp
 * paths and delete what they create.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DuckerLibrary;
using Xunit;

namespace SelviTec.Tests
{
    /// <summary>
    /// Settings' template book-keeping, TemplateDASC equality and SaveLoad's files.
    /// </summary>
    public class SettingsTests
    {
        private static TemplateDASC Template(string name, bool trigger)
        {
            // The one name serves as both DisplayName and SessionIdentifier, so two templates made
            // with the same arguments compare equal.
            return new TemplateDASC { DisplayName = name, SessionIdentifier = name, Trigger = trigger };
        }

        [Fact]
        public void AddTemplateRefusesARepeatUnderAnyNameAndReplacesAName()
        {
            Settings settings = new Settings();
            List<TemplateDASC> first = new List<TemplateDASC> { Template("a", true), Template("b", false) };
            Assert.True(settings.AddTemplate("one", first));

            List<TemplateDASC> reordered = new List<TemplateDASC> { Template("b", false), Template("a", true) };
            // The same templates in another order are refused, and TemplateName still finds "one",
            // so the comparison ignores order. A list that only partly matches has no name ("").
            Assert.False(settings.AddTemplate("two", reordered));
            Assert.Equal("one", settings.TemplateName(reordered));
            Assert.Equal("", settings.TemplateName(new List<TemplateDASC> { Template("a", true) }));

            List<TemplateDASC> second = new List<TemplateDASC> { Template("a", false) };
            // Reusing a name replaces its list by reference, so the first list no longer has a
            // name.
            Assert.True(settings.AddTemplate("one", second));
            Assert.Same(second, settings.TemplateDictionary["one"]);
            Assert.Equal("", settings.TemplateName(first));
        }

        [Fact]
        public void DefaultTemplateAndRemoval()
        {
            Settings settings = new Settings();
            List<TemplateDASC> list = new List<TemplateDASC> { Template("a", true) };
            settings.AddTemplate("one", list);
            // GetDefaultTemplate gives an empty list, not null, when no default is set.
            Assert.Empty(settings.GetDefaultTemplate());

            settings.DefaultTemplate = "one";
            Assert.Same(list, settings.GetDefaultTemplate());

            // Removing a name that does not exist must not throw. Removing the default's template
            // leaves GetDefaultTemplate empty again.
            settings.RemoveTemplate("missing");
            settings.RemoveTemplate("one");
            Assert.Empty(settings.TemplateDictionary);
            Assert.Empty(settings.GetDefaultTemplate());
        }

        [Fact]
        public void TemplatesAreEqualWhenEveryPropertyIs()
        {
            TemplateDASC a = Template("a", true), b = Template("a", true);
            // The two arrays are separate instances, so equality and GetHashCode have to compare
            // their contents.
            a.InputCoefficients = new float[] { 1 };
            b.InputCoefficients = new float[] { 1 };
            Assert.True(a == b);
            Assert.True(a.Equals((object)b));
            Assert.Equal(a.GetHashCode(), b.GetHashCode());

            b.TriggerThreshold = 0.3f;
            Assert.True(a != b);
            // Comparing with null gives false, and == is true only when both sides are null.
            Assert.False(a.Equals(null));
            Assert.False(a == null);
            Assert.True((TemplateDASC)null == null);
        }

        [Fact]
        public void SaveAndLoadATemplateFileOfTheTriggersAndTargets()
        {
            using (StandIn audio = new StandIn())
            {
                int[] pids = { audio.Start("sleep", "60"), audio.Start("tail", "-f /dev/null") };
                audio.Write(pids[0] + " 0.5", pids[1] + " 0.5");
                Ducker ducker = new Ducker();
                DuckerASC target = ducker.AudioSessions.Single(s => s.ProcessID == pids[1]);
                target.Target = true;
                // Only the tail session is marked; the sleep session is neither trigger nor target
                // and is expected to be left out of the file.
                target.DuckThreshold = 0.25f;
                string path = audio.Path + ".json";

                SaveLoad.Save(path, ducker.AudioSessions, ducker.Mic);
                List<TemplateDASC> loaded = SaveLoad.Load(path);
                File.Delete(path);

                TemplateDASC template = Assert.Single(loaded);
                Assert.Equal(target.SessionIdentifier, template.SessionIdentifier);
                Assert.True(template.Target);
                Assert.Equal(0.25f, template.DuckThreshold);
            }
        }

        [Fact]
        public void SaveAndLoadTheSettingsFile()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Settings settings = new Settings { DefaultTemplate = "one" };
            settings.AddTemplate("one", new List<TemplateDASC> { Template("a", true) });
            // A Length of 1234 has to survive the round trip through the file.
            settings.TriggerDuckFunction.Length = 1234;

            // The random folder does not exist yet, so SaveSettings has to create it before
            // writing.
            SaveLoad.SaveSettings(folder, "settings.json", settings);
            Settings loaded = SaveLoad.LoadSettings(folder, "settings.json");

            Assert.Equal("one", loaded.DefaultTemplate);
            Assert.Equal("a", loaded.TemplateDictionary["one"].Single().DisplayName);
            Assert.Equal(1234, loaded.TriggerDuckFunction.Length);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void SavingOverAnExistingSettingsFileNeedsOverwrite()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            SaveLoad.SaveSettings(folder, "settings.json", new Settings { DefaultTemplate = "one" });

            // Without the overwrite flag the existing file is kept, so "one" is still read back.
            SaveLoad.SaveSettings(folder, "settings.json", new Settings { DefaultTemplate = "two" });
            Assert.Equal("one", SaveLoad.LoadSettings(folder, "settings.json").DefaultTemplate);

            SaveLoad.SaveSettings(folder, "settings.json", new Settings { DefaultTemplate = "two" }, true);
            Assert.Equal("two", SaveLoad.LoadSettings(folder, "settings.json").DefaultTemplate);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void MissingOrEmptyFilesLoadNothing()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // Neither the folder nor the file exists. Load returns an empty list, while
            // LoadSettings returns null.
            Assert.Empty(SaveLoad.Load(Path.Combine(folder, "missing.json")));
            Assert.Null(SaveLoad.LoadSettings(folder, "settings.json"));

            Directory.CreateDirectory(folder);
            // An empty settings file is expected to load as null as well.
            File.WriteAllText(Path.Combine(folder, "settings.json"), "");
            Assert.Null(SaveLoad.LoadSettings(folder, "settings.json"));
            Directory.Delete(folder, true);
        }
    }
}
