/*
 * Loads a WPF ResourceDictionary of UI strings for one culture and looks strings up by key, giving
 * an empty string instead of an error when the key or the dictionary is missing.
 */
using System;
using System.Windows;

namespace Talretec.GoogleDrive
{
    internal sealed class StringManager
    {
        public string CultureName { get; private set; } 
        private ResourceDictionary resourceDictionary;

        public StringManager()
        {
            resourceDictionary = new ResourceDictionary();
        }
        
        public void InitCulture(string cultureName)
        {
            // Clear
            resourceDictionary.Clear();

            // Reload
            CultureName = cultureName;
            // Builds a relative component URI from the culture name, so "en-US" loads
            // Resources/GoogleDrive.Strings.en-US.xaml from the Talretec.GoogleDrive assembly; the
            // Clear above drops the previous culture's entries.
            resourceDictionary.Source = new Uri(string.Format("Talretec.GoogleDrive;component/Resources/GoogleDrive.Strings.{0}.xaml", CultureName), UriKind.Relative);
        }

        public string GetString(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return string.Empty;
            }
            return Find(id);
        }

        private string Find(string id)
        {
            // Before InitCulture the dictionary is empty, so every lookup returns an empty string.
            if (string.IsNullOrEmpty(id) || resourceDictionary == null || resourceDictionary.Count == 0 || !resourceDictionary.Contains(id))
            {
                return string.Empty;
            }

            string result = string.Empty;
            try
            {
                // A stored value that is not a string comes back as null here, not as an empty
                // string.
                result = resourceDictionary[id] as string;
            }
            catch
            {
                return string.Empty;
            }

            return result;
        }
    }
}
