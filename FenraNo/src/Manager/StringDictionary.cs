/*
 * Data holders for translation lookup: an assembly and dictionary pair to search, and a found
 * string with the pair that supplied it.
 */
namespace FenraNo.Manager
{
    internal class StringDictionary
    {
        public string Assembly { get; set; }
        public string Dictionary { get; set; }

        public StringDictionary()
        {
        }
    }

    public class StringDictionaryValue
    {
        public string Assembly { get; set; }
        public string Dictionary { get; set; }
        /// <summary>
        /// Stays null when no searched dictionary held a non-blank string for the key.
        /// </summary>
        public string Value { get; set; }

        public StringDictionaryValue()
        {
        }
    }
}
