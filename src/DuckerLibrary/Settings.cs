using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace DuckerLibrary
{
    /// <summary>
    /// Class for saving the settings used in this app.
    /// </summary>
    public class Settings
    {        
        /// <summary>
        /// Current stored templates.
        /// </summary>
        public Dictionary<string, List<TemplateDASC>> TemplateDictionary { get; set; }
        /// <summary>
        /// The trigger peak function.
        /// </summary>
        public DuckFunction TriggerPeakFunction { get; set; }
        /// <summary>
        /// The trigger duck function.
        /// </summary>
        public DuckFunction TriggerDuckFunction { get; set; }
        /// <summary>
        /// The target peak function.
        /// </summary>
        public DuckFunction TargetPeakFunction { get; set; }
        /// <summary>
        /// The trigger peak filter.
        /// </summary>
        public PeakFilter TriggerPeakFilter { get; set; }
        /// <summary>
        /// The target peak filter.
        /// </summary>
        public PeakFilter TargetPeakFilter { get; set; }

        /// <summary>
        /// The default template.
        /// </summary>
        public string DefaultTemplate { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Settings"/> class.
        /// </summary>
        public Settings()
        {
            DefaultTemplate = "";
            TemplateDictionary = new Dictionary<string, List<TemplateDASC>>();
            TriggerPeakFunction = new DuckFunction();
            TriggerDuckFunction = new DuckFunction();
            TargetPeakFunction = new DuckFunction();
            TriggerPeakFilter = new PeakFilter();
            TargetPeakFilter = new PeakFilter();
        }

        /// <summary>
        /// Gets the default template.
        /// </summary>
        /// <returns></returns>
        public List<TemplateDASC> GetDefaultTemplate()
        {
            // The empty default name works as a real key if a template was stored under it.
            if (TemplateDictionary.ContainsKey(DefaultTemplate))
            {
                return TemplateDictionary[DefaultTemplate];
            }
            return new List<TemplateDASC>();
        }

        /// <summary>
        /// Adds the template.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="tempList">The temp list.</param>
        /// <returns></returns>
        public bool AddTemplate(string name, List<TemplateDASC> tempList)
        {            
            // A list equal to a stored one under any name is rejected even when the name differs;
            // an existing name is replaced.
            if (TemplateDictionary.Values.Any(a => ScrambledEquals(a, tempList)))
            {
                return false;
            }
            if (TemplateDictionary.ContainsKey(name))
            {
                TemplateDictionary.Remove(name);
            }
            TemplateDictionary.Add(name, tempList);
            return true;
        }

        /// <summary>
        /// Removes the template.
        /// </summary>
        /// <param name="name">The name.</param>
        public void RemoveTemplate(string name)
        {
            if (TemplateDictionary.ContainsKey(name))
            {
                TemplateDictionary.Remove(name);
            }
        }

        /// <summary>
        /// Gets the template name.
        /// </summary>
        /// <param name="listTemp">The list temporary.</param>
        /// <returns></returns>
        public string TemplateName(List<TemplateDASC> listTemp)
        {
            KeyValuePair<string, List<TemplateDASC>> templatePair = TemplateDictionary.Where(a => ScrambledEquals(a.Value, listTemp)).FirstOrDefault();
            // FirstOrDefault on key/value pairs gives a null key when nothing matches, which is
            // mapped to "".
            if (!string.IsNullOrEmpty(templatePair.Key))
            {
                return templatePair.Key;
            }
            return "";
        }

        /// <summary>
        /// <para>Scrambleds the equals Returning if list integers matches regardless of order. </para>
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list1">List1.</param>
        /// <param name="list2">List2.</param>
        /// <returns></returns>
        public static bool ScrambledEquals<T>(IEnumerable<T> list1, IEnumerable<T> list2)
        {
            // Comparison uses T's Equals; without value equality, separately loaded templates
            // never match. Duplicates must occur equally often in both lists.
            var cnt = new Dictionary<T, int>();
            foreach (T s in list1)
            {
                if (cnt.ContainsKey(s))
                {
                    cnt[s]++;
                }
                else
                {
                    cnt.Add(s, 1);
                }
            }
            foreach (T s in list2)
            {
                if (cnt.ContainsKey(s))
                {
                    cnt[s]--;
                }
                else
                {
                    return false;
                }
            }
            // Any nonzero count means list1 had extra elements.
            return cnt.Values.All(c => c == 0);
        }
    }
}
