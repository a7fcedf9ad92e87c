using System;
using System.IO;
using System.Resources;
using System.Windows.Media;

namespace App
{
    /// <summary>
    /// Texts, paths, images and brushes by name. Texts come from the LocalizedStrings resources;
    /// a name they do not hold (or no resources at all) gives the name itself back, so a plain
    /// text passed in shows as it is.
    /// </summary>
    public static class BitmapFactory
    {
        public static string GetText(string name)
        {
            if (name == null)
            {
                return null;
            }
            try
            {
                return LocalizedStrings.ResourceManager.GetString(name, LocalizedStrings.Culture) ?? name;
            }
            catch (MissingManifestResourceException)
            {
                return name;
            }
        }

        public static string Localize(string name) { return GetText(name); }

        public static string Translate(string name) { return GetText(name); }

        public static string GetMessage(string name) { return GetText(name); }

        public static string FormatMessage(string name) { return GetText(name); }

        public static string Resolve(string name) { return GetText(name); }

        public static string Create(string name) { return GetText(name); }

        /// <summary>A path relative to the program's folder, with '/' or '\' as separator, made full.</summary>
        public static string ResolvePath(string relativePath)
        {
            return Path.Combine(AppSettings.AppDirectory, relativePath.Replace('/', Path.DirectorySeparatorChar).Replace('\\', Path.DirectorySeparatorChar));
        }

        public static ImageSource Load(string name)
        {
            return new ActivationChecker().LoadImage(name);
        }

        public static Brush CreateBrush(string name)
        {
            return new ActivationChecker().GetBrush(name);
        }
    }
}
