/*
 * Writes a small dictionary file, initialises TranslationDictionary from it, and checks how keys
 * are resolved: surrounding whitespace is trimmed, an escaped newline is expanded, a $$ alias
 * points to another key, an unknown m_ key is marked, and text that is not a key passes through
 * unchanged. The file is deleted in finally.
 */
using System.IO;
using Com.Sydevan.GET.ConfigurationLayer;
using Xunit;

namespace GET.Tests.ConfigurationLayer
{
    public class TranslationDictionaryTests
    {
        [Fact]
        public void TranslatesKeysFromTheDictionaryFileAndMarksUnknownOnes()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<Dictionary language=\"FR\"><Element key=\"m_Save\"> Enregistrer </Element>" +
                "<Element key=\"m_Two\">a\\nb</Element><Element key=\"m_Alias\">$$Save</Element></Dictionary>");
            try
            {
                // The third argument is a wildcard path in the temp folder, so only the written
                // file supplies the entries.
                TranslationDictionary.Initialize("test", file, Path.Combine(Path.GetTempPath(), "no-such-cc-*.xml"));
                // The language code comes from the root element's language attribute.
                Assert.Equal("FR", TranslationDictionary.Instance.LangCode);
                // The spaces around the element's text are trimmed.
                Assert.Equal("Enregistrer", TranslationDictionary.TranslateKey("m_Save"));
                // The two characters backslash and n in the file become a real newline.
                Assert.Equal("a\nb", TranslationDictionary.TranslateKey("m_Two"));
                // "$$Save" resolves to the entry of m_Save.
                Assert.Equal("Enregistrer", TranslationDictionary.TranslateKey("m_Alias"));
                // A key starting with m_ that has no entry comes back as '*' followed by the key
                // without its m_ prefix.
                Assert.Equal("*Missing", TranslationDictionary.TranslateKey("m_Missing"));
                // Text without the m_ prefix is returned as it is.
                Assert.Equal("plain text", TranslationDictionary.TranslateKey("plain text"));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
