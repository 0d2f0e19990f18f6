/*
 * Checks the built executable through reflection and resource reading instead of creating WPF
 * types. One test requires all nine "str" resource properties to hold text. The other requires the
 * compiled window and three images in g.resources. Both tests share the assembly loaded once into
 * Widget.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using Xunit;

namespace FnHotkeyWidget.Tests
{
    /// <summary>
    /// Reads the built FnHotkeyWidget.exe, since no WPF type loads off Windows.
    /// </summary>
    public class WidgetTests
    {
        /// <summary>
        /// The exe must sit in the test output directory; if loading fails, the static initializer
        /// throws and every test fails.
        /// </summary>
        private static readonly Assembly Widget = Assembly.LoadFrom(Path.Combine(AppContext.BaseDirectory, "FnHotkeyWidget.exe"));

        [Fact]
        public void EveryTextOfPropertiesResourcesResolves()
        {
            // Passing true makes a missing type throw instead of returning null; NonPublic is
            // needed because the generated properties are internal.
            var resources = Widget.GetType("FnHotkeyWidget.Properties.Resources", true);
            // The text properties are the "str" ones; the others' types (Bitmap) don't load here.
            var texts = resources.GetProperties(BindingFlags.Static | BindingFlags.NonPublic)
                .Where(p => p.Name.StartsWith("str"))
                .ToList();
            // Nine matches the strings the window constructor uses, so adding a resource string
            // means changing this count.
            Assert.Equal(9, texts.Count);
            foreach (var text in texts)
            {
                // A value that is not a string becomes null through "as" and fails; the property
                // name labels the failure.
                Assert.False(string.IsNullOrEmpty(text.GetValue(null) as string), text.Name);
            }
        }

        [Fact]
        public void MainWindowAndItsImagesAreCompiledIn()
        {
            using (var reader = new ResourceReader(Widget.GetManifestResourceStream("FnHotkeyWidget.g.resources")))
            {
                // The keys are lowercased paths, which is why the names below are all lowercase.
                var names = reader.Cast<DictionaryEntry>().Select(entry => (string)entry.Key).ToList();
                Assert.Contains("mainwindow.baml", names);
                Assert.Contains("resources/close.png", names);
                Assert.Contains("resources/copy.png", names);
                Assert.Contains("resources/evritra_logo.png", names);
            }
        }
    }
}
